/*
 * Lets a supervisor change a four-digit PIN. The current PIN is checked against the employee row
 * in vw_TMS_Emp, and the new PIN is written to EmpLocks. The constructor loads the name and PIN
 * status, and a blocked row or a 9999 PIN disables input. Leaving the current-PIN box verifies it
 * and enables the new and confirm boxes. Ok then re-verifies, validates and updates. Wrong
 * attempts are counted in a shared dictionary keyed by company and employee; the third sets BlkPwd
 * to 'Y' and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace MINONO.Shared
{
	/// <summary>
	/// Summary description for frmSupChangePwd.
	/// </summary>
	public class frmSupChangePwd : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtConfirm;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbEmpName;
		private System.Windows.Forms.Label lbEmp;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtNew;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtOld;
		private System.Windows.Forms.Label lblSup;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtHide;
		private System.Windows.Forms.Label lblPINStatus;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblCveCia;
		private System.Windows.Forms.Label lblAttemps;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		// Wrong PINs are counted per employee for the session, not per opening of the form.
		private int intTries
		{
			// The key joins company and employee with a bar, as in "1|0042". A missing key leaves
			// i at 0 from TryGetValue, so a new employee starts with no tries. The labels must be
			// filled before this is read.
			get { int i; Minono.g_dicPinTries.TryGetValue(lblCveCia.Text.Trim() + "|" + lbEmp.Text.Trim(), out i); return i; }
			set { Minono.g_dicPinTries[lblCveCia.Text.Trim() + "|" + lbEmp.Text.Trim()] = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.lbEmpName = new System.Windows.Forms.Label();
			this.lbEmp = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNew = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtOld = new System.Windows.Forms.TextBox();
			this.lblSup = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtHide = new System.Windows.Forms.TextBox();
			this.lblPINStatus = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblCveCia = new System.Windows.Forms.Label();
			this.lblAttemps = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtConfirm
			// 
			this.txtConfirm.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtConfirm.Location = new System.Drawing.Point(98, 123);
			this.txtConfirm.MaxLength = 4;
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.PasswordChar = '*';
			this.txtConfirm.Size = new System.Drawing.Size(42, 20);
			this.txtConfirm.TabIndex = 12;
			this.txtConfirm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtConfirm_KeyDown);
			this.txtConfirm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtConfirm_KeyPress);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 123);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(86, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "Confirm new NIP";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbEmpName
			// 
			this.lbEmpName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbEmpName.Location = new System.Drawing.Point(152, 16);
			this.lbEmpName.Name = "lbEmpName";
			this.lbEmpName.Size = new System.Drawing.Size(351, 20);
			this.lbEmpName.TabIndex = 2;
			// 
			// lbEmp
			// 
			this.lbEmp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbEmp.Location = new System.Drawing.Point(98, 16);
			this.lbEmp.Name = "lbEmp";
			this.lbEmp.Size = new System.Drawing.Size(48, 20);
			this.lbEmp.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Supervisor:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNew
			// 
			this.txtNew.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtNew.Location = new System.Drawing.Point(98, 97);
			this.txtNew.MaxLength = 4;
			this.txtNew.Name = "txtNew";
			this.txtNew.PasswordChar = '*';
			this.txtNew.Size = new System.Drawing.Size(42, 20);
			this.txtNew.TabIndex = 8;
			this.txtNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNew_KeyDown);
			this.txtNew.Leave += new System.EventHandler(this.txtNew_Leave);
			this.txtNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNew_KeyPress);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 97);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "New NIP";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(451, 172);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtOld
			// 
			this.txtOld.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtOld.Location = new System.Drawing.Point(98, 71);
			this.txtOld.MaxLength = 4;
			this.txtOld.Name = "txtOld";
			this.txtOld.PasswordChar = '*';
			this.txtOld.Size = new System.Drawing.Size(42, 20);
			this.txtOld.TabIndex = 6;
			this.txtOld.TextChanged += new System.EventHandler(this.txtOld_TextChanged);
			this.txtOld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOld_KeyDown);
			this.txtOld.Leave += new System.EventHandler(this.txtOld_Leave);
			this.txtOld.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOld_KeyPress);
			// 
			// lblSup
			// 
			this.lblSup.AutoSize = true;
			this.lblSup.Location = new System.Drawing.Point(7, 71);
			this.lblSup.Name = "lblSup";
			this.lblSup.Size = new System.Drawing.Size(62, 13);
			this.lblSup.TabIndex = 5;
			this.lblSup.Text = "Current NIP";
			this.lblSup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(370, 172);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(19, 182);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(239, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "NOTE: 9999 CANNOT BE USED AS PIN.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtHide
			// 
			this.txtHide.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtHide.Location = new System.Drawing.Point(439, 120);
			this.txtHide.MaxLength = 5;
			this.txtHide.Name = "txtHide";
			this.txtHide.PasswordChar = '*';
			this.txtHide.Size = new System.Drawing.Size(42, 20);
			this.txtHide.TabIndex = 10;
			this.txtHide.Visible = false;
			// 
			// lblPINStatus
			// 
			this.lblPINStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPINStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPINStatus.Location = new System.Drawing.Point(98, 44);
			this.lblPINStatus.Name = "lblPINStatus";
			this.lblPINStatus.Size = new System.Drawing.Size(66, 20);
			this.lblPINStatus.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(7, 44);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "PIN Status";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(152, 102);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(274, 13);
			this.label6.TabIndex = 9;
			this.label6.Text = "PIN MUST BE 4 DIGITS. NO SYMBOLS OR LETTERS.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblAttemps,
																					this.lblCveCia,
																					this.label6,
																					this.lbEmp,
																					this.lblPINStatus,
																					this.lblSup,
																					this.label4,
																					this.txtOld,
																					this.txtHide,
																					this.label1,
																					this.txtNew,
																					this.txtConfirm,
																					this.label2,
																					this.label5,
																					this.lbEmpName});
			this.groupBox1.Location = new System.Drawing.Point(12, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(514, 156);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// lblCveCia
			// 
			this.lblCveCia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCveCia.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCveCia.Location = new System.Drawing.Point(439, 64);
			this.lblCveCia.Name = "lblCveCia";
			this.lblCveCia.Size = new System.Drawing.Size(17, 20);
			this.lblCveCia.TabIndex = 23;
			this.lblCveCia.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCveCia.Visible = false;
			// 
			// lblAttemps
			// 
			this.lblAttemps.ForeColor = System.Drawing.Color.Red;
			this.lblAttemps.Location = new System.Drawing.Point(152, 71);
			this.lblAttemps.Name = "lblAttemps";
			this.lblAttemps.Size = new System.Drawing.Size(120, 20);
			this.lblAttemps.TabIndex = 87;
			this.lblAttemps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmSupChangePwd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(538, 207);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOk,
																		  this.groupBox1,
																		  this.label3,
																		  this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmSupChangePwd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PIN Change";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		  
		/// <summary>
		/// SupervisorCom fills the hidden company label and Supervisor fills the employee label.
		/// Both values feed every query and the tries key.
		/// </summary>
		public frmSupChangePwd(string SupervisorCom, string Supervisor)
		{
			InitializeComponent();

			lblCveCia.Text  = SupervisorCom;
			lbEmp.Text = Supervisor;
			
			// The new and confirm boxes start empty and disabled. Only a verified current PIN in
			// txtOld_Leave enables them.
			LockNIP();
			
			lblPINStatus.Text    = "";
			// The button's colour serves as a neutral background until the status is known. With
			// an empty employee the status stays blank and the current-PIN box keeps its designer
			// state.
			lblPINStatus.BackColor = btnOk.BackColor;

			if (lbEmp.Text != "")
			{
				DataTable dt;
				// Quote doubles any single quotes in the keys before they are placed inside the
				// SQL string literals.
				dt = DataManager.ExecuteDataset(CommandType.Text, "select Nombre, BlkPwd, Pwd FROM vw_TMS_Emp E WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' AND Emp = '" + Quote(lbEmp.Text) +  "' ").Tables[0];
				if (dt.Rows.Count > 0)
				{
					lbEmpName.Text = dt.Rows[0]["Nombre"].ToString();
					
					// The blocked check comes first, so a blocked row shows BLOCKED even when its
					// PIN is 9999.
					if (dt.Rows[0]["BlkPwd"].ToString() == "Y")
					{
						lblPINStatus.Text      = "BLOCKED" ;
						lblPINStatus.BackColor = Color.Red;
						LockCurrentNIP();
						btnOk.Enabled = false;

						UserMsgBox.ShowMsgStop("NIP is blocked. Please contact HR Dept.");
					}
					else if (dt.Rows[0]["Pwd"].ToString() == "9999")
					{
						lblPINStatus.Text      = "9999";
						lblPINStatus.BackColor = Color.Orange;
						LockCurrentNIP();
						btnOk.Enabled = false;

						UserMsgBox.ShowMsgStop("NIP is not initialized or it has been reseted. Please contact HR Dept.");
					}
					else
					{
						lblPINStatus.Text      = "OK";
						lblPINStatus.BackColor = Color.Green;
						UnLockCurrentNIP();
					}
				}
			}
		}

		// The PIN is compared in the database: Pwd comes back only when it is the one typed (@Pwd) or 9999.
		internal const string PwdCheck = "E.BlkPwd, CASE WHEN E.Pwd IN ('9999', @Pwd) THEN E.Pwd ELSE '' END AS Pwd";

		private static string Quote(string value)
		{
			// Doubles each single quote, so ab'c becomes ab''c inside a T-SQL literal. Null
			// becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Only the first failing check reports. Every branch then reaches the block check at
			// the end, so a mismatch or a wrong PIN can block in the same click.
			if (lbEmp.Text != "")
			{
				string Cmd;
				DataTable dt;

				if (txtOld.Text == "")
				{
					UserMsgBox.ShowMsgStop("Enter current PIN.");
					txtOld.Focus();
				}
				else if(txtNew.Text == "")
				{
					UserMsgBox.ShowMsgStop("Enter new PIN.");
					txtNew.Focus();
				}
				else if (txtNew.Text == "9999")
				{
					UserMsgBox.ShowMsgStop("The new PIN cannot be 9999.");
					txtNew.Text     = "";
					txtConfirm.Text = "";
					txtNew.Focus();
				}
				else if (txtNew.Text != txtConfirm.Text)
				{
					UserMsgBox.ShowMsgStop("The PIN you typed does not match. Type the new PIN in both text boxes.");
					// A mismatch between new and confirm also counts as a failed attempt.
					intTries++;
					txtNew.Text     = "";
					txtConfirm.Text = "";
					txtNew.Focus();
				}
				else
				{
					Cmd = "SELECT " + PwdCheck + " FROM vw_TMS_Emp E WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' AND Emp = '"  + Quote(lbEmp.Text) + "' ";
					dt = DataManager.ExecuteDataset(CommandType.Text, Cmd, new SqlParameter[] { new SqlParameter("@Pwd", txtOld.Text) }).Tables[0];

					// No row means the company and employee keys matched nothing in the view. This
					// is reported the same way as a wrong PIN.
					if (dt.Rows.Count == 0)
					{
						UserMsgBox.ShowMsgStop("The current PIN is incorrect.");
						intTries++;
						txtOld.Text     = "";
						txtNew.Text     = "";
						txtConfirm.Text = "";
						txtOld.Focus();
					}
					else
					{
						// If 1234 is stored and 1111 is typed, PwdCheck returns an empty Pwd. That
						// does not equal "1111", so the else branch counts a try.
						if (txtOld.Text == dt.Rows[0]["Pwd"].ToString())
						{
							// The new PIN is written to dbo.EmpLocks in the TMS database, while
							// the reads come from vw_TMS_Emp.
							Cmd = "UPDATE E SET Pwd = '" + Quote(txtNew.Text) + "' " +
								"FROM dbo.EmpLocks E " +
								"WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' " +
								"AND Emp = '" + Quote(lbEmp.Text) + "' " ;
							DataManager.ExecuteNonQuery(DataManager.DataBaseName.TMS, CommandType.Text, Cmd);

							// A success resets the shared counter, so earlier misses do not carry
							// into a later opening of the form.
							intTries = 0;
							UserMsgBox.ShowMsgStop("PIN has been changed.");
							Close();
						}
						else
						{
							UserMsgBox.ShowMsgStop("The current PIN is incorrect.");
							intTries++;
							txtOld.Text     = "";
							txtNew.Text     = "";
							txtConfirm.Text = "";
							txtOld.Focus();
						}
					}
				}

				// Reaching exactly 3 blocks the PIN. The counter is reset to 0 first, then BlkPwd
				// is set to 'Y' for this company and employee.
				if (intTries == 3)
				{
					intTries = 0;
					Cmd = "UPDATE E SET BlkPwd = 'Y' FROM dbo.EmpLocks E WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' " +
						"AND Emp = '" + Quote(lbEmp.Text) + "' " ;
					DataManager.ExecuteNonQuery(DataManager.DataBaseName.TMS, CommandType.Text, Cmd);

					UserMsgBox.ShowMsgStop("The PIN has been blocked. Please contact Human Resources department.");
					Close();
				}
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtOld_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// All three PIN boxes pass their key events to the same shared Tools checks, so they
			// are treated alike.
			MINONO.Shared.Tools.CheckNumbers(e);
		}

		private void txtNew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			MINONO.Shared.Tools.CheckNumbers(e);
		}

		private void txtConfirm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			MINONO.Shared.Tools.CheckNumbers(e);
		}

		private void txtOld_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			MINONO.Shared.Tools.CheckKeyPress(e);
		}

		private void txtNew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			MINONO.Shared.Tools.CheckKeyPress(e);		
		}

		private void txtConfirm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            MINONO.Shared.Tools.CheckKeyPress(e);		
		}

		private void txtOld_Leave(object sender, System.EventArgs e)
		{
			// Verifies the current PIN as soon as focus leaves the box, before Ok is pressed. An
			// empty box or employee skips the query but still runs the attempts and block checks
			// below.
			if (txtOld.Text != "" && lbEmp.Text != "")
			{
				string Cmd;
				DataTable dt;

				Cmd = "SELECT " + PwdCheck + " FROM vw_TMS_Emp E WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' AND Emp = '"  + Quote(lbEmp.Text) + "' ";
                dt = DataManager.ExecuteDataset(CommandType.Text, Cmd, new SqlParameter[] { new SqlParameter("@Pwd", txtOld.Text) }).Tables[0];

				if (dt.Rows.Count != 0)
				{
					// A wrong PIN comes back as an empty Pwd and passes this test. If 9999 is
					// stored and typed, that value comes back and is skipped, leaving the fields
					// unchanged.
					if ((dt.Rows[0]["BlkPwd"].ToString() != "Y" && dt.Rows[0]["Pwd"].ToString() != "9999"))
					{
						if (dt.Rows[0]["Pwd"].ToString() == txtOld.Text)
						{
							// The current box is disabled without clearing it, because btnOk_Click
							// reads txtOld.Text again to re-verify.
							LockCurrentNIP(false);
							UnLockNIP();
							txtNew.Focus();
						}
						else
						{
							UnLockCurrentNIP();
							LockNIP();
							UserMsgBox.ShowMsgStop("The current PIN is incorrect.");
							txtOld.Text = "";
							txtOld.Focus();
							intTries++;
						}
					}
				}
			}
			
			if(intTries > 0)
			{
				// For example, after two misses the label reads "Attempts: 2 of 3".
				lblAttemps.Text = "Attempts: " + intTries.ToString().Trim() + " of 3";			
			}

			// Uses >=, so any count of 3 or more reached here blocks the PIN. The label is cleared
			// along with the counter.
			if (intTries >= 3)
			{
				intTries = 0;
				lblAttemps.Text = "";
				string Cmd;
				Cmd = "UPDATE E SET BlkPwd = 'Y' FROM dbo.EmpLocks E WHERE E.CveCia = '" + Quote(lblCveCia.Text) + "' " +
					"AND Emp = '" + Quote(lbEmp.Text) + "' " ;
				DataManager.ExecuteNonQuery(DataManager.DataBaseName.TMS, CommandType.Text, Cmd);

				UserMsgBox.ShowMsgStop("The PIN has been blocked. Please contact Human Resources department.");
				Close();
			}
		}

		private void LockCurrentNIP()
		{
			LockUnlockCurrentNIP(true, true);
		}

		private void LockCurrentNIP(bool pClearFields)
		{
			LockUnlockCurrentNIP(true, pClearFields);
		}

		private void UnLockCurrentNIP()
		{
			LockUnlockCurrentNIP(false, true);
		}

		private void UnLockCurrentNIP(bool pClearFields)
		{
			LockUnlockCurrentNIP(false, pClearFields);
		}

		private void LockUnlockCurrentNIP(bool pLock, bool pClearFields)
		{
			// Locking masks the box and gives it the label background. Unlocking restores the
			// hidden txtHide's background as the normal editable colour. pClearFields matters only
			// when locking.
			if (pLock)
			{
				if (pClearFields) txtOld.Text = "";
				txtOld.PasswordChar = '*';
				txtOld.BackColor    = lbEmpName.BackColor;
			}
			else
				txtOld.BackColor = this.txtHide.BackColor;
			
			txtOld.Enabled     = !pLock;
		}

		private void LockNIP()
		{
			LockUnlockNIP(true);
		}

		private void UnLockNIP()
		{
			LockUnlockNIP(false);
		}

		private void LockUnlockNIP(bool pLock)
		{
			// Locking always clears both new-PIN boxes, so a half-typed PIN does not remain after
			// the current PIN fails or the form starts.
			if (pLock)
			{
				txtNew.Text         = "";
				txtConfirm.Text     = "";
				txtNew.BackColor    = lbEmpName.BackColor;
				txtConfirm.BackColor= lbEmpName.BackColor;
			}
			else
			{
				txtNew.BackColor    = this.txtHide.BackColor;
				txtConfirm.BackColor    = this.txtHide.BackColor;
			}
			txtNew.Enabled      = !pLock;
			txtConfirm.Enabled  = !pLock;
		}

		private void txtOld_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void txtNew_Leave(object sender, System.EventArgs e)
		{
            // MaxLength caps the box at 4, so this catches only short entries: "12" is cleared
            // along with the confirm box. An empty box is left for btnOk_Click to report.
            if (txtNew.Text.Trim() != "" && txtNew.Text.Trim().Length < 4)
			{
				UserMsgBox.ShowMsgStop("PIN must be 4-digits");
				txtNew.Text = "";
				txtConfirm.Text = "";
				txtNew.Focus();
			}
		}
	}
}
