/*
 * Lets a session pick the user to act as, a company, plant, warehouse and employee, and log that
 * employee in with a 4-digit PIN. Each box's Leave handler checks the entry against database
 * queries and clears anything that fails. txtSupervisor_Leave rebuilds the PIN area; Load, the
 * plant check, btnChange_Click and LogOn call it again with strShowMsg set to 'N' so it stays
 * silent. All choices, the login status and the wrong-PIN counts are shared through Minono globals
 * and saved with Tools.UpdateUserDefaults. The GO button checks user, company, plant and employee
 * in that order, then simulation rights, then calls LogOn, which blocks the PIN after three wrong
 * tries.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using MINONO.Shared.COMMON;
using MINONO.Shared.FALCOERP;

namespace MINONO.Shared
{
	/// <summary>
	/// Every chosen value leaves this form through Minono globals and Tools.UpdateUserDefaults; the
	/// form has no public result member of its own besides its constructor.
	/// </summary>
	public class frmInitialScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox txtPlantComp;
		private System.Windows.Forms.Label lblPlantComp;
		private System.Windows.Forms.TextBox txtUser;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.Label lblComp;
		private System.Windows.Forms.TextBox txtWh;
		private System.Windows.Forms.TextBox txtSupervisor;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblwh;
		private System.Windows.Forms.Label lblSup;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.ImageList imlChangeCP;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblNotes;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Holds the PIN state set by txtSupervisor_Leave: empty, BLOCKED, 9999 or OK.
		/// btnClose_Click, btnChange_Click and lblLogged_TextChanged branch on these exact strings,
		/// so they must stay in step.
		/// </summary>
		private System.Windows.Forms.Label lblPINStatus;
		/// <summary>
		/// Mirrors Minono.g_strUserLoggedInStatus; each assignment that changes its text runs
		/// lblLogged_TextChanged, which locks or unlocks the employee and PIN boxes.
		/// </summary>
		private System.Windows.Forms.Label lblLogged;
		/// <summary>
		/// Hidden label holding the company under which txtSupervisor_Leave last found the
		/// employee. LogOn, btnChange_Click and the intTries key read it, so it can differ from
		/// txtCompany until the employee is looked up again.
		/// </summary>
		private System.Windows.Forms.Label lblSupervisorCom;
		private System.Windows.Forms.Button btnCurrentLogIns;
        /// <summary>
        /// LogOn fills this with 'Attempts: n of 3' and clears it when the third wrong PIN blocks
        /// the account.
        /// </summary>
        private System.Windows.Forms.Label lblAttemps;

		// Wrong PINs are counted per employee for the session (see frmSupChangePwd).
		private int intTries
		{
			// The count lives in the shared Minono.g_dicPinTries dictionary, so it survives
			// closing and reopening the form. A key never written reads as 0 through TryGetValue.
			// Example: company ABC and employee 123 give the key ABC|123. The key is built from
			// the current text, so editing either box between a read and a write moves to another
			// counter.
			get { int i; Minono.g_dicPinTries.TryGetValue(lblSupervisorCom.Text.Trim() + "|" + txtSupervisor.Text.Trim(), out i); return i; }
			set { Minono.g_dicPinTries[lblSupervisorCom.Text.Trim() + "|" + txtSupervisor.Text.Trim()] = value; }
		}
		/// <summary>
		/// 'N' makes txtSupervisor_Leave skip its not-found warning and keep the typed employee.
		/// Each caller sets 'N', calls, then restores 'Y' so that Leave events from the user still
		/// warn.
		/// </summary>
		private string strShowMsg = "Y";
        /// <summary>
        /// Display only: Load fills it, and btnClose_Click copies it into
        /// Minono.g_strDefaultLogUser when it is not empty.
        /// </summary>
        private System.Windows.Forms.Label lblLogUser;
        private System.Windows.Forms.Label label3;

        #region "Initialization"
        /// <summary>
        /// InitializeComponent wires every handler below, Load and Closing included, so it has to
        /// run before the form is shown.
        /// </summary>
        public frmInitialScreen()
        {
            //
            //Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region "Dispose"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only the managed path disposes components, which owns the ImageList created with it
			// in InitializeComponent.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInitialScreen));
            this.txtUser = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtPlantComp = new System.Windows.Forms.TextBox();
            this.lblPlantComp = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblComp = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtWh = new System.Windows.Forms.TextBox();
            this.lblwh = new System.Windows.Forms.Label();
            this.txtSupervisor = new System.Windows.Forms.TextBox();
            this.lblSup = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.imlChangeCP = new System.Windows.Forms.ImageList(this.components);
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNotes = new System.Windows.Forms.Label();
            this.btnChange = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPINStatus = new System.Windows.Forms.Label();
            this.lblLogged = new System.Windows.Forms.Label();
            this.lblSupervisorCom = new System.Windows.Forms.Label();
            this.btnCurrentLogIns = new System.Windows.Forms.Button();
            this.lblAttemps = new System.Windows.Forms.Label();
            this.lblLogUser = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUser
            // 
            this.txtUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUser.Enabled = false;
            this.txtUser.Location = new System.Drawing.Point(135, 72);
            this.txtUser.MaxLength = 15;
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(120, 20);
            this.txtUser.TabIndex = 25;
            this.txtUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUser_KeyDown);
            this.txtUser.Leave += new System.EventHandler(this.txtUser_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(96, 72);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(37, 13);
            this.label19.TabIndex = 24;
            this.label19.Text = "User:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPlantComp
            // 
            this.txtPlantComp.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPlantComp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPlantComp.Location = new System.Drawing.Point(135, 124);
            this.txtPlantComp.MaxLength = 3;
            this.txtPlantComp.Name = "txtPlantComp";
            this.txtPlantComp.Size = new System.Drawing.Size(48, 20);
            this.txtPlantComp.TabIndex = 3;
            this.txtPlantComp.TextChanged += new System.EventHandler(this.txtPlantComp_TextChanged);
            this.txtPlantComp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlantComp_KeyDown);
            this.txtPlantComp.Leave += new System.EventHandler(this.txtPlantComp_Leave);
            this.txtPlantComp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPlantComp_KeyPress);
            // 
            // lblPlantComp
            // 
            this.lblPlantComp.AutoSize = true;
            this.lblPlantComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPlantComp.Location = new System.Drawing.Point(93, 124);
            this.lblPlantComp.Name = "lblPlantComp";
            this.lblPlantComp.Size = new System.Drawing.Size(40, 13);
            this.lblPlantComp.TabIndex = 2;
            this.lblPlantComp.Text = "Plant:";
            this.lblPlantComp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDesc
            // 
            this.lblDesc.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblDesc.Location = new System.Drawing.Point(5, 381);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(356, 32);
            this.lblDesc.TabIndex = 23;
            this.lblDesc.Text = "Select";
            // 
            // lblComp
            // 
            this.lblComp.AutoSize = true;
            this.lblComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComp.Location = new System.Drawing.Point(71, 98);
            this.lblComp.Name = "lblComp";
            this.lblComp.Size = new System.Drawing.Size(62, 13);
            this.lblComp.TabIndex = 0;
            this.lblComp.Text = "Company:";
            // 
            // txtCompany
            // 
            this.txtCompany.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCompany.Location = new System.Drawing.Point(135, 98);
            this.txtCompany.MaxLength = 3;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(48, 20);
            this.txtCompany.TabIndex = 1;
            this.txtCompany.TextChanged += new System.EventHandler(this.txtCompany_TextChanged);
            this.txtCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCompany_KeyDown);
            this.txtCompany.Leave += new System.EventHandler(this.txtCompany_Leave);
            this.txtCompany.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCompany_KeyPress);
            // 
            // txtWh
            // 
            this.txtWh.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtWh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWh.Location = new System.Drawing.Point(135, 150);
            this.txtWh.MaxLength = 3;
            this.txtWh.Name = "txtWh";
            this.txtWh.Size = new System.Drawing.Size(48, 20);
            this.txtWh.TabIndex = 5;
            this.txtWh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWh_KeyDown);
            this.txtWh.Leave += new System.EventHandler(this.txtWh_Leave);
            this.txtWh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWh_KeyPress);
            // 
            // lblwh
            // 
            this.lblwh.AutoSize = true;
            this.lblwh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblwh.Location = new System.Drawing.Point(58, 150);
            this.lblwh.Name = "lblwh";
            this.lblwh.Size = new System.Drawing.Size(75, 13);
            this.lblwh.TabIndex = 4;
            this.lblwh.Text = "Warehouse:";
            this.lblwh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSupervisor
            // 
            this.txtSupervisor.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSupervisor.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSupervisor.Location = new System.Drawing.Point(135, 203);
            this.txtSupervisor.MaxLength = 5;
            this.txtSupervisor.Name = "txtSupervisor";
            this.txtSupervisor.Size = new System.Drawing.Size(48, 20);
            this.txtSupervisor.TabIndex = 11;
            this.txtSupervisor.TextChanged += new System.EventHandler(this.txtSupervisor_TextChanged);
            this.txtSupervisor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSupervisor_KeyDown);
            this.txtSupervisor.Leave += new System.EventHandler(this.txtSupervisor_Leave);
            this.txtSupervisor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSupervisor_KeyPress);
            // 
            // lblSup
            // 
            this.lblSup.AutoSize = true;
            this.lblSup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSup.Location = new System.Drawing.Point(68, 203);
            this.lblSup.Name = "lblSup";
            this.lblSup.Size = new System.Drawing.Size(65, 13);
            this.lblSup.TabIndex = 10;
            this.lblSup.Text = "Employee:";
            this.lblSup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(135, 355);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 22;
            this.btnClose.Text = "GO";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(160, 50);
            this.pictureBox1.TabIndex = 85;
            this.pictureBox1.TabStop = false;
            // 
            // btnReset
            // 
            this.btnReset.ImageKey = "back.BMP";
            this.btnReset.ImageList = this.imlChangeCP;
            this.btnReset.Location = new System.Drawing.Point(261, 70);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(25, 23);
            this.btnReset.TabIndex = 26;
            this.btnReset.TabStop = false;
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // imlChangeCP
            // 
            this.imlChangeCP.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlChangeCP.ImageStream")));
            this.imlChangeCP.TransparentColor = System.Drawing.Color.Transparent;
            this.imlChangeCP.Images.SetKeyName(0, "back.BMP");
            this.imlChangeCP.Images.SetKeyName(1, "Modify.ICO");
            // 
            // txtPwd
            // 
            this.txtPwd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPwd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPwd.Location = new System.Drawing.Point(135, 256);
            this.txtPwd.MaxLength = 4;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(48, 20);
            this.txtPwd.TabIndex = 16;
            this.txtPwd.TextChanged += new System.EventHandler(this.txtPwd_TextChanged);
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPwd_KeyDown);
            this.txtPwd.Leave += new System.EventHandler(this.txtPwd_Leave);
            this.txtPwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPwd_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(101, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "PIN:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNotes
            // 
            this.lblNotes.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblNotes.Location = new System.Drawing.Point(132, 307);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(166, 45);
            this.lblNotes.TabIndex = 21;
            this.lblNotes.Text = "Enter PIN if you want to approve where it is required.";
            // 
            // btnChange
            // 
            this.btnChange.Enabled = false;
            this.btnChange.ImageList = this.imlChangeCP;
            this.btnChange.Location = new System.Drawing.Point(207, 229);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(129, 23);
            this.btnChange.TabIndex = 17;
            this.btnChange.TabStop = false;
            this.btnChange.Text = "PIN Change...";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(61, 230);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "PIN Status:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // lblPINStatus
            // 
            this.lblPINStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPINStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPINStatus.Location = new System.Drawing.Point(135, 230);
            this.lblPINStatus.Name = "lblPINStatus";
            this.lblPINStatus.Size = new System.Drawing.Size(66, 20);
            this.lblPINStatus.TabIndex = 14;
            this.lblPINStatus.Click += new System.EventHandler(this.lblPINStatus_Click);
            // 
            // lblLogged
            // 
            this.lblLogged.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLogged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogged.Location = new System.Drawing.Point(207, 203);
            this.lblLogged.Name = "lblLogged";
            this.lblLogged.Size = new System.Drawing.Size(129, 20);
            this.lblLogged.TabIndex = 12;
            this.lblLogged.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblLogged.TextChanged += new System.EventHandler(this.lblLogged_TextChanged);
            // 
            // lblSupervisorCom
            // 
            this.lblSupervisorCom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSupervisorCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSupervisorCom.Location = new System.Drawing.Point(305, 18);
            this.lblSupervisorCom.Name = "lblSupervisorCom";
            this.lblSupervisorCom.Size = new System.Drawing.Size(17, 20);
            this.lblSupervisorCom.TabIndex = 27;
            this.lblSupervisorCom.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSupervisorCom.Visible = false;
            // 
            // btnCurrentLogIns
            // 
            this.btnCurrentLogIns.ImageList = this.imlChangeCP;
            this.btnCurrentLogIns.Location = new System.Drawing.Point(207, 256);
            this.btnCurrentLogIns.Name = "btnCurrentLogIns";
            this.btnCurrentLogIns.Size = new System.Drawing.Size(129, 23);
            this.btnCurrentLogIns.TabIndex = 19;
            this.btnCurrentLogIns.TabStop = false;
            this.btnCurrentLogIns.Text = "Logged In Employees...";
            this.btnCurrentLogIns.Click += new System.EventHandler(this.btnCurrentLogIns_Click);
            // 
            // lblAttemps
            // 
            this.lblAttemps.ForeColor = System.Drawing.Color.Red;
            this.lblAttemps.Location = new System.Drawing.Point(81, 281);
            this.lblAttemps.Name = "lblAttemps";
            this.lblAttemps.Size = new System.Drawing.Size(120, 20);
            this.lblAttemps.TabIndex = 20;
            this.lblAttemps.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblLogUser
            // 
            this.lblLogUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLogUser.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogUser.Location = new System.Drawing.Point(135, 176);
            this.lblLogUser.Name = "lblLogUser";
            this.lblLogUser.Size = new System.Drawing.Size(120, 20);
            this.lblLogUser.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(71, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Log User:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmInitialScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(419, 418);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblLogUser);
            this.Controls.Add(this.lblAttemps);
            this.Controls.Add(this.btnCurrentLogIns);
            this.Controls.Add(this.lblSupervisorCom);
            this.Controls.Add(this.lblLogged);
            this.Controls.Add(this.lblPINStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtSupervisor);
            this.Controls.Add(this.lblSup);
            this.Controls.Add(this.lblwh);
            this.Controls.Add(this.lblComp);
            this.Controls.Add(this.lblPlantComp);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtWh);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.txtPlantComp);
            this.Controls.Add(this.txtUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInitialScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change C&P";
            this.Load += new System.EventHandler(this.frmInitialScreen_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmInitialScreen_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInitialScreen_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	#endregion

		#region Form Events
		/// <summary>
		/// Builds the starting state from the globals: it decides whether the User box is editable,
		/// then either fills in only the default company or restores every earlier selection and
		/// recomputes the PIN status.
		/// </summary>
		private void frmInitialScreen_Load(object sender, System.EventArgs e)
		{
			try
			{
                txtUser.Text = Minono.g_strUserName;
                // Option 6 or option 7 of frmUsers, checked for the original login rather than the
                // simulated user, unlocks the User box. btnReset appears only while some other
                // user is being simulated.
                if (User.CheckUserAccessOpt(Minono.g_strCompanyCodeSelected, "frmUsers", "6", Minono.g_strOriginalUserName) || 
                    User.CheckUserAccessOpt(Minono.g_strCompanyCodeSelected, "frmUsers", "7", Minono.g_strOriginalUserName))
                {
                    Tools.UnLockCtrl(txtUser);
                    if (Minono.g_strOriginalUserName != Minono.g_strUserName)
                        btnReset.Visible = true;
                    else
                        btnReset.Visible = false;
                }
                else
                {
                    Tools.LockCtrl(txtUser);
                    btnReset.Visible = false;
                }

				// The hint is built from the label captions, so renaming a label changes it too.
				lblDesc.Text = "(Click 'F2' to select " + lblComp.Text.Trim() + ", " + lblPlantComp.Text.Trim() + ", " + lblwh.Text.Trim() + " and/or " + lblSup.Text.Trim() + " code.)";

                this.Text = "Change C&P";

				txtCompany.Focus();

                // With no company chosen yet, or with plant access on and no plant chosen, only
                // the default company is filled in and every other box stays empty.
                if (Minono.g_strCompanyCodeSelected == "" || (Minono.g_strPlantNameSelected == "" && Minono.g_blnAccessByPlant))
                {
                    txtCompany.Text = Minono.g_strDefaultCompany;                 
                }
                else
                {
                    txtCompany.Text = Minono.g_strCompanyCodeSelected;                    
                    txtPlantComp.Text = Minono.g_strPlantNameSelected;
                    txtWh.Text = Minono.g_strWarehouseSelected;
                    txtSupervisor.Text = Minono.g_strSupervisor;
                    lblSupervisorCom.Text = Minono.g_strSupervisorCom;
                    // Runs the employee check without its warning, so a stored employee that no
                    // longer passes stays in the box instead of being cleared during load. The PIN
                    // status and the change button are still rebuilt from the database.
                    strShowMsg = "N";
                    txtSupervisor_Leave(txtSupervisor, e);
                    strShowMsg = "Y";
                    if (Minono.g_strDefaultLogUser == "")
                        lblLogUser.Text = Minono.g_strUserName;
                    else
                        lblLogUser.Text = Minono.g_strDefaultLogUser;
                    // Only user type G picks employees here; for other types the employee, PIN and
                    // logged-in list stay fixed to the stored values.
                    if (Minono.g_strUserType != "G")
                    {
                        txtSupervisor.Enabled = false;
                        txtPwd.Enabled = false;
                        btnCurrentLogIns.Enabled = false;
                    }
                    // Set after the employee check so that lblLogged_TextChanged sees the PIN
                    // status just computed.
                    lblLogged.Text = Minono.g_strUserLoggedInStatus;
                }
                // Without plant access the plant global is cleared and the plant and warehouse
                // boxes are hidden, so the rest of the form sees empty text in them.
                if (!Minono.g_blnAccessByPlant)
                {
                    Minono.g_strPlantNameSelected = "";
                    lblPlantComp.Visible= false;
                    txtPlantComp.Visible = false;
                    lblwh.Visible = false;
                    txtWh.Visible = false;    
                }

                this.Refresh();
            }
			catch(Exception excp) 
			{
				// Any failure is reported and the form stays open with whatever had been filled
				// before the error.
				Tools.ShowErrorMessage( "Form Load" , excp.Message , "frmInitialScreen_Load" , this.Name );
			}
		}

		/// <summary>
		/// F2 opens the plant lookup, filtered by the typed text and the company. When the lookup
		/// reports a pick through Minono.blnLookUpSelected, a Tab moves focus on and fires
		/// txtPlantComp_Leave to check it. Other keys go through Tools.CheckAlphaNummeric.
		/// </summary>
		private void txtPlantComp_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// LookUp
			try
			{
				if (e.KeyCode == Keys.F2)
				{
                    MINONO.Shared.FALCOERP.ShowLookUp.ShowLookUpPlant(this, txtPlantComp.Text, txtCompany.Text.Trim());
					if ( Minono.blnLookUpSelected ) 
					{
						System.Windows.Forms.SendKeys.Send("{Tab}");
					}
				} 
				else 
				{
					Tools.CheckAlphaNummeric(e);
				}
			}
			catch(Exception excp) 
			{
				Tools.ShowErrorMessage( "LookUP", excp.Message, "txtPlantComp_KeyDown", this.Name );
			}

		}

		/// <summary>
		/// Runs on every close, including Close() from btnClose_Click and from Escape. Nothing is
		/// saved unless a company is entered. An invalid or empty plant falls back to the previous
		/// g_strPlantName, the company is stored only if CheckCompanyCode accepts it, and the
		/// warehouse is stored as typed.
		/// </summary>
		private void frmInitialScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
                if (txtCompany.Text.Trim() != "")
                {
					if ( CheckPlantCode( txtPlantComp.Text.Trim() ) )
						Minono.g_strPlantNameSelected = txtPlantComp.Text.Trim();
					else
						Minono.g_strPlantNameSelected = Minono.g_strPlantName;

					// Whichever branch ran, both plant globals end up equal.
					Minono.g_strPlantName = Minono.g_strPlantNameSelected;

                    if (CheckCompanyCode(txtCompany.Text.Trim()))
				        Minono.g_strCompanyCodeSelected = txtCompany.Text.Trim();
					
					Minono.g_strWarehouseSelected = txtWh.Text.Trim();

                    Tools.UpdateUserDefaults();

				}
			}
			catch(Exception excp) 
			{
				// Errors are shown, but the close goes ahead because e.Cancel is never set.
				Tools.ShowErrorMessage( "Intial Form closing" , excp.Message , "frmInitialScreen_Closing" , this.Name );
			}

		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted T-SQL literal: O'NEIL
		/// becomes O''NEIL. Null stays null, and concatenating null into the query adds nothing.
		/// </summary>
		private static string SqlText(string strValue)
		{
			return strValue == null ? null : strValue.Replace("'", "''");
		}

		/// <summary>
		/// Prefix search: the trailing % makes P0 match every active plant code starting with P0.
		/// Results are limited to the plants GETUSERPLANTS returns for the user in the User box and
		/// to the typed company.
		/// </summary>
		private DataTable ShowPlantCodes()
		{
			DataSet  dsx = null;
			string strQuery = string.Empty;

			strQuery = "select distinct WarehouseCode as 'Plant Code', [Name] from Warehouse where IsPlant='Y' and isactive='Y' and WarehouseCode like '" + SqlText(txtPlantComp.Text.Trim()) +
                "%' \tAND WAREHOUSECODE IN ( SELECT PLANT FROM GETUSERPLANTS('" + SqlText(txtUser.Text) + "')) AND COMPANYCODE = '" +
                SqlText(txtCompany.Text.Trim()) +"' ";

			try 
			{
				dsx = DataManager.ExecuteDataset( CommandType.Text, strQuery );
				return dsx.Tables[0];
			}
			catch(Exception excp)
			{
                // Only the message of the original error is carried over, prefixed with the method
                // name.
                throw new Exception("ShowPlantCodes :" + excp.Message);
			}
			finally 
			{
				dsx = null;
			}
		}

		/// <summary>
		/// Exact match on an active plant, with no company or user filter. The returned code must
		/// also equal strPlant under a case-sensitive .NET comparison. So if the database matches
		/// p01 to P01, this method still returns false.
		/// </summary>
		private bool CheckPlantCode( string strPlant ) 
		{
			DataTable dtbl = null;
            string strQuery = "select distinct WarehouseCode as 'Plant Code',Name from Warehouse where IsPlant='Y' and isactive='Y' and WarehouseCode='" + 
				SqlText(strPlant) + "'";

			try 
			{
				dtbl = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strQuery ).Tables[0];
				if ( dtbl.Rows.Count > 0 ) 
					if ( strPlant == dtbl.Rows[0][0].ToString() ) {
						return true;
					}
				return false;
			}
			catch(Exception excp)
			{
                throw new Exception("CheckPlantCode :" + excp.Message);
			}
			finally 
			{
				dtbl = null;
			}
		}

		/// <summary>
		/// Prefix search over the companies GETUSERCOMPANYS lists for the user in the User box; a
		/// null IsActive counts as active.
		/// </summary>
		private DataTable ShowCompanyCodes()
		{
			DataSet  dsx = null;
			string strQuery = string.Empty;

            strQuery = "select distinct CompanyCode as 'Company Code', [Name] from Company where CompanyCode like '" + SqlText(txtCompany.Text.Trim()) +
                "%' AND ISNULL(IsActive, 'Y') = 'Y'" + 
                " AND COMPANYCODE IN ( SELECT COMPANY FROM GETUSERCOMPANYS('" + SqlText(txtUser.Text) + "')) ";

			try 
			{
				dsx = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strQuery );
				return dsx.Tables[0];
			}
			catch(Exception excp) 
			{
                throw new Exception("ShowCompanyCodes :" + excp.Message);
			}
			finally 
			{
				dsx = null;
			}
		}

		/// <summary>
		/// True when GetInfo.GetCompany returns any row for the code. txtCompany_Leave,
		/// txtUser_Leave, btnReset_Click, btnClose_Click's caller chain and the Closing handler all
		/// depend on this one test.
		/// </summary>
		private bool CheckCompanyCode( string strCompCode ) 
		{
			DataTable dtbl = null;
            
			try 
			{
				dtbl = MINONO.Shared.COMMON.GetInfo.GetCompany(MINONO.Shared.COMMON.GetInfo.Option.GetInfo, strCompCode, true);
				return dtbl.Rows.Count > 0;
			}
			catch(Exception excp)
			{
                throw new Exception("CheckCompanyCode :" + excp.Message);
			}
			finally 
			{
				dtbl = null;
			}
		}

		/// <summary>
		/// Escape closes the form only when the plant box is empty; with a plant entered the key
		/// does nothing here.
		/// </summary>
		private void frmInitialScreen_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Escape ) 
			{
				if ( txtPlantComp.Text.Trim() != "" ) 
				{
				} 
				else 
					Close();
			}
		}

		/// <summary>
		/// F2 opens a company grid filtered by the typed text. Return or Escape checks a non-empty
		/// code, and other keys go through Tools.CheckAlphaNummeric.
		/// </summary>
		private void txtCompany_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			if (e.KeyCode == Keys.F2)  
			{
                MINONO.Shared.frmLookUpGridView flook = new MINONO.Shared.frmLookUpGridView(this);
                flook.ShowGridData(MINONO.Shared.COMMON.GetInfo.GetCompany(MINONO.Shared.COMMON.GetInfo.Option.GetF2, txtCompany.Text));
                flook.ShowDialog();
                // Moves on to the plant box only when the company box holds text after the dialog
                // closes.
                if (txtCompany.Text != string.Empty)
                    txtPlantComp.Focus();
                else
				txtCompany.Focus();
                flook = null;
			}
			else if ((e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) && txtCompany.Text.Trim() != "") 
			{
                // A code CheckCompanyCode refuses keeps focus here; txtCompany_Leave then explains
                // why when focus finally leaves.
                if (!CheckCompanyCode(txtCompany.Text.Trim()))
                    txtCompany.Focus();
                else
                    txtPlantComp.Focus();
			}
			else
			{
				Tools.CheckAlphaNummeric(e);
			}
		}

		private void txtCompany_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress( e );
		}

		/// <summary>
		/// Keeps an invalid company from sticking: it explains the failure, clears the box and
		/// takes focus back. It also checks simulation rights in the new company.
		/// </summary>
		private void txtCompany_Leave(object sender, System.EventArgs e)
		{			
			if ( txtCompany.Text != string.Empty)
			{
				if (! CheckCompanyCode(txtCompany.Text.Trim()))
				{
					// A second, unfiltered lookup tells the three failure causes apart. No row
					// means the code is unknown, and IsActive other than Y means inactive.
					// Otherwise the code exists but CheckCompanyCode refused it, which is reported
					// as missing access.
					DataTable dtbl = MINONO.Shared.COMMON.GetInfo.GetCompany(txtCompany.Text);
					if (dtbl.Rows.Count == 0)
                        MessageBox.Show("Company code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						if (dtbl.Rows[0]["IsActive"].ToString() != "Y")
                            MessageBox.Show("Company is not active", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						else
                            MessageBox.Show("You do not have access to the selected company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					dtbl = null;
					txtCompany.Text = string.Empty;
					txtCompany.Focus();
				}
				else
				{
                    // Only while simulating another user: the original login must hold option 6 or
                    // 7 of frmUsers in the newly typed company, or the company is cleared.
                    if (Minono.g_strUserName != txtUser.Text.ToUpper().Trim())
                    {
                        if (!User.CheckUserAccessOpt(txtCompany.Text, "frmUsers", "6", Minono.g_strOriginalUserName) && 
                            !User.CheckUserAccessOpt(txtCompany.Text, "frmUsers", "7", Minono.g_strOriginalUserName))
                        {
                            MessageBox.Show("You do not have access to simulate user in this company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtCompany.Text = string.Empty;
                            txtCompany.Focus();
                        }
                    }

				}
			}
		}

		/// <summary>
		/// Same pattern as the plant box: F2 opens the warehouse lookup, a reported pick is
		/// followed by a Tab that fires txtWh_Leave, and other keys are filtered by
		/// Tools.CheckAlphaNummeric.
		/// </summary>
		private void txtWh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// LookUp
			try
			{
				if (e.KeyCode == Keys.F2)
				{
                    MINONO.Shared.FALCOERP.ShowLookUp.ShowLookUpWarehouse(this, txtWh.Text);
					if ( Minono.blnLookUpSelected ) 
					{
						System.Windows.Forms.SendKeys.Send("{Tab}");
					}
				} 
				else 
				{
					Tools.CheckAlphaNummeric(e);
				}
			}
			catch(Exception excp) 
			{
				Tools.ShowErrorMessage( "LookUP", excp.Message, "txtPlantComp_KeyDown", this.Name );
			}
		}

		private void txtWh_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress( e );
		}

		/// <summary>
		/// For a G user without a plant, every key, not only F2, raises the Enter Plant warning,
		/// and this handler then does nothing else with the key.
		/// </summary>
		private void txtSupervisor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (Minono.g_strUserType == "G" && txtPlantComp.Text.Trim() == "")
                MessageBox.Show("Enter Plant", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (e.KeyCode == Keys.F2)
            {
                string strSQL;
                frmLookUpGridView flook = new frmLookUpGridView(this);
				// G users see only the supervisors tied to the chosen plant and to the user in the
				// User box. Other users see every employee of the stored supervisor company. Both
				// lists match the typed text as a prefix.
				if (Minono.g_strUserType == "G")
                    strSQL = "select distinct S.SupervisorCode AS Code, E.Nombre AS Name from FALCOERP..supervisor S " +
                        "INNER JOIN vw_TMS_Emp E ON S.SupervisorCode=E.Emp AND S.CveCia = E.CveCia " +
                        "INNER JOIN UserName U ON U.UserCode = S.UserCode " + 
                        " where U.UserType = 'G' AND S.PlantCode='" + SqlText(txtPlantComp.Text.Trim()) + "' AND S.UserCode = '" + SqlText(txtUser.Text.Trim()) + "' " + 
                        "and S.SupervisorCode like '" + SqlText(txtSupervisor.Text.Trim()) + "'+'%' " + 
                        "order by S.SupervisorCode ";
                else
                    strSQL = "SELECT E.Emp AS SupervisorCode, E.Nombre AS Name FROM vw_TMS_Emp E" +
                        " WHERE E.CveCia = '" + SqlText(Minono.g_strSupervisorCom) + "' AND E.Emp like '" + SqlText(txtSupervisor.Text.Trim()) + "'+'%' " +
                        "order by E.Emp ";
                flook.ShowGridData(DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0]);
				flook.FieldToFind = "Name";
                flook.ShowDialog();
                if (txtSupervisor.Text != string.Empty)
                    txtSupervisor.Focus();
                else
                    txtSupervisor.Focus();
                flook = null;
            }
            else if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{Tab}");
			else
				Tools.CheckNumbers(e);

        }

		private void txtSupervisor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		private void txtPlantComp_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		/// <summary>
		/// Validates in a fixed order and stops at the first gap: user, company, plant, then
		/// employee for G users. It then checks the right to act as the chosen user, logs the
		/// employee in or off, and closes only when nothing is left to enter.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (txtUser.Text == string.Empty)
            {
                MessageBox.Show("Enter User", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (txtUser.Enabled)
                    txtUser.Focus();
            }
            else
                if (txtCompany.Text == string.Empty)
                {
                    MessageBox.Show("Enter a Company Code", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtCompany.Focus();
                }
                else if (txtPlantComp.Text == string.Empty && Minono.g_blnAccessByPlant && !Minono.g_blnHasSystemLevelAccess && 
                        MINONO.Shared.FALCOERP.GetInfo.GetWarehouse(MINONO.Shared.FALCOERP.GetInfo.Option.GetF2, "", txtCompany.Text, MINONO.Shared.FALCOERP.GetInfo.WhsType.Plant, false).Rows.Count > 0)
                {
                    // Reached only when plant access is on, the login lacks system-level access,
                    // and the company has plant warehouses. A company with none passes with an
                    // empty plant.
                    MessageBox.Show("Enter a Plant Code", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPlantComp.Focus();
                }
           else if (Minono.g_strUserType == "G" && txtSupervisor.Text == "")
           {
               MessageBox.Show("Enter Employee", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtSupervisor.Focus();
           }
            else if (Minono.g_strUserType == "G" && txtSupervisor.Text == "")
            {
                MessageBox.Show("Enter Employee", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSupervisor.Focus();
            }
            else 
            {
                // blnAcept becomes true only in three cases: the chosen user is the original
                // login; the original login holds option 7 and the chosen user's employee passes
                // frmEnterPwd with Tag OK; or the login holds option 6 without option 7. Option 7
                // is tested first, so a login holding both never falls back to option 6 when the
                // employee check fails.
                bool blnAcept = false;
                if (txtUser.Text == Minono.g_strOriginalUserName)
                {
                    blnAcept = true;
                }
                else
                {
                    // VALIDA QUE EL USUARIO REALMENTE TENGA ACCESO DE SIMULACION 
                    if (User.CheckUserAccessOpt(txtCompany.Text.Trim(), "frmUsers", "7", Minono.g_strOriginalUserName))
                    {
                        DataTable dtbl = MINONO.Shared.COMMON.GetInfo.GetUsers(txtUser.Text.Trim());
                        if (dtbl.Rows.Count > 0 )
                        {
                            // Under option 7, a user with no employee linked cannot be simulated,
                            // and blnAcept stays false.
                            if (dtbl.Rows[0]["Emp"].ToString() == "")
                            {
                                MessageBox.Show("User is not allowed for Simulation", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                frmEnterPwd p = new frmEnterPwd(txtCompany.Text.Trim(), dtbl.Rows[0]["Emp"].ToString());
                                p.ShowDialog();
                                if (p.Tag.ToString() == "OK")
                                {
                                    blnAcept = true;
                                }
                            }
                        }
                    }
                    else if (User.CheckUserAccessOpt(txtCompany.Text.Trim(), "frmUsers", "6", Minono.g_strOriginalUserName))
                    {
                        blnAcept = true;
                    }
                }
                if (blnAcept)
                {
                    bool blnContinue = true;
                    if (lblLogUser.Text != "")
                        Minono.g_strDefaultLogUser = lblLogUser.Text.Trim();
                    // A G user whose stored employee is logged in, with the employee box still
                    // editable, is logged off and the form stays open; pressing GO again then runs
                    // LogOn for a fresh login. When logged in with the employee box locked,
                    // neither branch runs and the form carries on with the current login.
                    if (Minono.g_strUserType == "G" && Minono.g_strSupervisor != "" && Minono.g_strSupervisorCom != "" && 
                        txtSupervisor.Enabled && Minono.g_strUserLoggedInStatus == "LOGGED IN")
                    {
                        // LO DESLOGIAN SIEMPRE SI ESTA LOGEADO
                        Tools.LogOffEmp(Minono.g_strSupervisor, Minono.g_strSupervisorCom);
                        blnContinue = false;
                    }
                    else if ( Minono.g_strUserLoggedInStatus != "LOGGED IN" ) 
                    {
                        // LogOn returns false on a wrong PIN or when the employee is already
                        // logged in elsewhere, and that keeps the form open.
                        blnContinue = LogOn();
                    }
                    if (blnContinue)
                    {
                        // The simulated user becomes the session user only after the checks above
                        // and the login step have passed.
                        if (txtUser.Text != Minono.g_strUserName)
                            Minono.g_strUserName = txtUser.Text.Trim().ToUpper();
                        // UPDATE USER DEFAULTS
                        Tools.UpdateUserDefaults();
					
                        // A G user still not logged in at this point, for example because the PIN
                        // box was empty, is not let through. A BLOCKED or 9999 status repeats the
                        // note from lblNotes; otherwise the user is asked for the PIN.
                        if (Minono.g_strUserType == "G" && Minono.g_strUserLoggedInStatus != "LOGGED IN")
                        {
                            if (lblPINStatus.Text == "9999" || lblPINStatus.Text == "BLOCKED")
                            {
                                MessageBox.Show(lblNotes.Text, Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);                       
                                txtSupervisor.Focus();
                            }
                            else
                            {
                                MessageBox.Show("Enter PIN", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                txtPwd.Focus();
                            }
                        }
                        else
                            Close();
                    }
                }
            }
		}

		/// <summary>
		/// Only checks that GetWarehouse finds the code. An unknown code or a failed lookup clears
		/// the box and puts focus back in it.
		/// </summary>
		private void txtWh_Leave(object sender, System.EventArgs e)
		{
			string strComp = string.Empty;
			
			try
			{
				if (txtWh.Text != "")
				{
					DataTable dtbl = MINONO.Shared.FALCOERP.GetInfo.GetWarehouse(txtWh.Text);
					if (dtbl.Rows.Count > 0)
					{
						strComp =   dtbl.Rows[0]["Warehouse"].ToString();
					}
					else
					{
                        MessageBox.Show("Warehouse Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						txtWh.Text = "";
						txtWh.Focus();		
					}
					dtbl = null;
				}
			}
			catch(Exception exc)
			{
                MessageBox.Show("Plant not found" + exc.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtWh.Text = "";
				txtWh.Focus();					
			}
		}

		/// <summary>
		/// Keeps only a plant the user may reach in the typed company. A changed plant also
		/// refreshes the employee part, because employees are tied to plants for G users.
		/// </summary>
		private void txtPlantComp_Leave(object sender, System.EventArgs e)
		{
			if ( txtPlantComp.Text != string.Empty ) 
			{
			    // Unlike ShowPlantCodes there is no trailing %, so the typed code must match on
			    // its own. It must also be an active plant of the typed company among those
			    // GETUSERPLANTS returns for this system code and user.
			    DataSet dsx = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,CommandType.Text, "select distinct WarehouseCode as 'Plant Code' from FALCOERP..Warehouse where IsPlant='Y' and isactive='Y'" + 
					" and WarehouseCode like '" + SqlText(txtPlantComp.Text.Trim()) + 
					"' \tAND WAREHOUSECODE IN ( SELECT PLANT FROM dbo.GETUSERPLANTS('" + Minono.g_SystemCode + "', '" + SqlText(txtUser.Text) + "')) AND COMPANYCODE = '" +
					SqlText(txtCompany.Text.Trim()) +"' ");
				if (! (dsx.Tables[0].Rows.Count > 0))
				{
					// This query drops the active and access filters so the message can name the
					// check that failed.
					DataTable dtbl = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, " SELECT ISNULL(IsActive, 'Y') AS IsActive FROM Warehouse where IsPlant='Y' and COMPANYCODE = '" + 
						SqlText(txtCompany.Text.Trim()) + "' AND WarehouseCode = '" +
						SqlText(txtPlantComp.Text.Trim()) + "' ").Tables[0];
					if ( dtbl.Rows.Count == 0)
                        MessageBox.Show("Plant Code does not exist or it does not belong to the selected company", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						if ( dtbl.Rows[0]["IsActive"].ToString() != "Y" )
                            MessageBox.Show("Plant is not active", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						else
                            MessageBox.Show("You do not have access to the selected plant",Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					dtbl = null;
					txtPlantComp.Text = string.Empty;
					txtPlantComp.Focus();
				}
				else
				{
                    // A new plant invalidates a G user's employee, so the box is re-enabled,
                    // cleared and checked again silently. With the box now empty, that resets the
                    // PIN area and may log off the stored employee.
                    if (Minono.g_strUserType == "G" && txtSupervisor.Text != "")
                    {
                        txtSupervisor.Enabled = true;
                        txtSupervisor.Text = "";
                        strShowMsg = "N";
                        txtSupervisor_Leave(txtSupervisor, e);
                        strShowMsg = "Y";
                    }
                    else if (Minono.g_strUserType != "G" && txtSupervisor.Text != "")
                    {
                        // Other users keep their own employee: the check reruns silently and the
                        // box is refilled from Minono.g_strSupervisor.
                        strShowMsg = "N";
                        txtSupervisor_Leave(txtSupervisor, e);
                        strShowMsg = "Y";
                        txtSupervisor.Text = Minono.g_strSupervisor;
                    }
				}
			}
		}

		/// <summary>
		/// Central refresh of the PIN area, run on Leave and, with strShowMsg set to 'N', from
		/// Load, the plant check, btnChange_Click and LogOn. It first resets the PIN box, status
		/// and change button, then looks the employee up and ends in one of three states. Last, it
		/// may log off a previous employee and refreshes lblLogged.
		/// </summary>
		private void txtSupervisor_Leave(object sender, System.EventArgs e)
        {
            lblNotes.Text = "Enter PIN if you want to approve where it is required.";
            txtPwd.Text = "";
            txtPwd.PasswordChar = '*';
            // Only G users may type a PIN; for other users the box is filled from the database
            // further down.
            txtPwd.Enabled = Minono.g_strUserType == "G";
            lblPINStatus.Text = "";
            lblPINStatus.BackColor = btnClose.BackColor;
            btnChange.Enabled = false;

            if (txtSupervisor.Text != string.Empty)
            {
                if (Minono.g_strUserType == "G" && txtPlantComp.Text.Trim() == "")
                {
                    MessageBox.Show("Enter Plant", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtSupervisor.Text = "";
                    txtPlantComp.Focus();
                }
                else
                {
                    string strSQL = "";
                    // G users: the typed code must be a supervisor of the chosen plant for the
                    // user in the User box. Other users with a stored employee always check that
                    // stored one, whatever is typed. Otherwise the typed code is looked up in the
                    // typed company.
                    if (Minono.g_strUserType == "G")
                        strSQL = "SELECT S.SupervisorCode, E.Nombre AS Name, E.BlkPwd, E.Pwd FROM FALCOERP..supervisor S " +
                            "INNER JOIN vw_TMS_Emp E ON S.SupervisorCode=E.Emp AND S.CveCia = E.CveCia " +
                            "INNER JOIN UserName U ON U.UserCode = S.UserCode " + 
                            " WHERE U.UserType = 'G' AND S.PlantCode = '" + SqlText(txtPlantComp.Text.Trim()) + "' " +
                            "AND S.UserCode = '" + SqlText(txtUser.Text.Trim()) + "' " +
                            "AND SupervisorCode = '" + SqlText(txtSupervisor.Text.Trim()) + "' ";
                    else if ( Minono.g_strSupervisor != "" && Minono.g_strSupervisorCom != "" )
                        strSQL = "SELECT E.Emp AS SupervisorCode, E.Nombre AS Name, E.BlkPwd, E.Pwd FROM vw_TMS_Emp E " +
                            "WHERE E.CveCia = '" + SqlText(Minono.g_strSupervisorCom) + "' AND Emp = '" + SqlText(Minono.g_strSupervisor) + "' ";
                    else
                        strSQL = "SELECT E.Emp AS SupervisorCode, E.Nombre AS Name, E.BlkPwd, E.Pwd FROM vw_TMS_Emp E " +
                            "WHERE E.CveCia = '" + SqlText(txtCompany.Text.Trim()) + "' AND E.Emp = '" + SqlText(txtSupervisor.Text.Trim()) + "' ";
                    DataTable dtbl = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0];
                    if (dtbl.Rows.Count > 0)
                    {
                        // Records the company under which the employee was found; later PIN checks
                        // and the intTries key use this label, not txtCompany.
                        lblSupervisorCom.Text = txtCompany.Text.Trim();
                        if (dtbl.Rows.Count > 0)
                        {
                            if (dtbl.Rows[0]["BlkPwd"].ToString() == "Y")
                            {
                                lblPINStatus.Text = "BLOCKED";
                                lblPINStatus.BackColor = Color.Red;
                                txtPwd.Enabled = false;
                                lblNotes.Text = "NIP is blocked. Please contact HR Dept.";
                            }
                            else if (dtbl.Rows[0]["Pwd"].ToString() == "9999")
                            {
                                // A stored PIN of 9999 is shown using txtCompany's PasswordChar
                                // instead of asterisks. The box stays locked, as the note tells
                                // the user.
                                lblPINStatus.Text = "9999";
                                lblPINStatus.BackColor = Color.Orange;
                                txtPwd.Text = dtbl.Rows[0]["Pwd"].ToString();
                                txtPwd.PasswordChar = txtCompany.PasswordChar;
                                txtPwd.Enabled = false;
                                lblNotes.Text = "NIP is not initialized or it has been reseted. Please contact HR Dept.";
                            }
                            else
                            {
                                // Non-G users get their stored PIN filled in, so LogOn compares it
                                // with itself; G users must type it.
                                if (Minono.g_strUserType != "G")
                                    txtPwd.Text = dtbl.Rows[0]["Pwd"].ToString();
                                lblPINStatus.Text = "OK";
                                lblPINStatus.BackColor = Color.Green;
                                btnChange.Enabled = true;
                                txtPwd.Focus();
                            }
                        }
                    }
                    else
                    {
                        // Skipped during silent reruns, so a stored employee is neither cleared
                        // nor announced as missing.
                        if (strShowMsg != "N")
                        {
                            if (Minono.g_strUserType == "G")
                                MessageBox.Show("Employee Number is not authorized to use selected User", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            else
                                MessageBox.Show("Employee Number does not exist or does not belong to selected plant ", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtSupervisor.Text = string.Empty;
                            txtSupervisor.Focus();
                        }
                    }
                }
            }
            // For a G user, a stored employee that differs from the typed employee or company is
            // logged off before lblLogged is refreshed from the status global.
            if (Minono.g_strUserType == "G")
            {
                if (Minono.g_strSupervisor != "" && Minono.g_strSupervisorCom != "" &&
                    (Minono.g_strSupervisor != txtSupervisor.Text.Trim() || Minono.g_strSupervisorCom != txtCompany.Text))
                {
                    Tools.LogOffEmp(Minono.g_strSupervisor, Minono.g_strSupervisorCom);
                }
            }
            // Refreshed last so lblLogged_TextChanged acts on the PIN status set above.
            lblLogged.Text = Minono.g_strUserLoggedInStatus;
		}

		#endregion
      
		#region Methods

		#endregion

        private void txtPlantComp_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void txtCompany_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Accepts only an existing user. When that user differs from the session user, it drops a
        /// company the original login cannot simulate in.
        /// </summary>
        private void txtUser_Leave(object sender, System.EventArgs e)
        {
            string strSQL = string.Empty;

            try
            {
                if (txtUser.Text != "")
                {
                    DataTable dtbl = MINONO.Shared.COMMON.GetInfo.GetUsers(txtUser.Text.Trim());
                    if (dtbl.Rows.Count > 0)
                    {
                        // PARA VALIDAR SIMULACION
                        // SI EL USUARIO ES EL MISMO DEL CHANGE SYSTEM NO LO VALIDA
                        if (Minono.g_strUserName != txtUser.Text.ToUpper().Trim())
                        {
                            // VALIDA QUE TENGA ACCESO
                            strSQL = "SELECT COUNT(*) FROM [dbo].[GetCompanyListOpt] ( '" + Minono.g_SystemCode + "', '" + SqlText(Minono.g_strOriginalUserName) + "', 'frmUsers', 6 ) WHERE Company = '" + SqlText(txtCompany.Text) + "'"; 
                            // A zero count means the original login has no option 6 of frmUsers in
                            // the typed company, so the company is cleared and must be entered
                            // again.
                            if (DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).ToString() == "0")
                            {
                                txtCompany.Text = "";
                            }
                            else if (!CheckCompanyCode(txtCompany.Text.Trim()))
                            {
                                txtCompany.Text = "";
                            }
                        }
                    }
                    else
                    {
                        // An unknown user is replaced by the session user name rather than left
                        // empty.
                        MessageBox.Show("User Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtUser.Text = Minono.g_strUserName;
                        txtUser.Focus();
                    }
                    dtbl = null;
                }
            }
            catch (Exception exc)
            {
                // Unlike the not-found case, a failed lookup leaves the User box empty.
                MessageBox.Show("User not found" + exc.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUser.Text = "";
                txtUser.Focus();
            }		
        }

        /// <summary>
        /// F2 opens a filterable user grid searched by Name. When the box holds text afterwards, a
        /// Tab moves on and fires txtUser_Leave to check it.
        /// </summary>
        private void txtUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // LookUp
            try
            {
                if (e.KeyCode == Keys.F2)
                {
                    frmLookUpGridView flook = new frmLookUpGridView(this);
                    flook.ShowGridData(MINONO.Shared.COMMON.GetInfo.GetUsers(MINONO.Shared.COMMON.GetInfo.Option.GetF2, txtUser.Text.Trim()));
                    flook.blnViewFilter = true;
                    flook.FieldToFind = "Name";
                    flook.ShowDialog();
                    if (txtUser.Text != string.Empty)
                    {
                        System.Windows.Forms.SendKeys.Send("{Tab}");
                    }
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Goes back to acting as the original login; the company is kept only if CheckCompanyCode
        /// still accepts it.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            txtUser.Text = Minono.g_strOriginalUserName;
            if (!CheckCompanyCode(txtCompany.Text.Trim()))
            {
                txtCompany.Text = "";
            }
        }

		/// <summary>
		/// Opens the PIN change dialog for the employee under the company in lblSupervisorCom, then
		/// rebuilds the login state around the new PIN.
		/// </summary>
		private void btnChange_Click(object sender, System.EventArgs e)
		{
            // SE AGREGO PARA QUE NO APAREZCA SI NO SE HA CAPTURADO SUPERVISOR
            if (txtSupervisor.Text.Trim() != "")
            {
                frmSupChangePwd f = new frmSupChangePwd(lblSupervisorCom.Text, txtSupervisor.Text);
                f.ShowDialog();
                // The status is captured before anything below runs. Afterwards the stored
                // employee is logged off. If the PIN is still OK and the employee had been logged
                // in, the new PIN is read back and LogOn logs them in again.
                string strLogged = lblLogged.Text;
                if (Minono.g_strSupervisor != "" && Minono.g_strSupervisorCom != "")
                {
                    Tools.LogOffEmp(Minono.g_strSupervisor, Minono.g_strSupervisorCom);
                }
                lblLogged.Text = Minono.g_strUserLoggedInStatus;
                strShowMsg = "N";
                txtSupervisor_Leave(txtSupervisor, e);
                strShowMsg = "Y";
                if (lblPINStatus.Text == "OK" && strLogged == "LOGGED IN")
                {
                    // SE ACTUALIZO EL TXTPWD CON EL NUEVO PWD Y EL LOG IN
                    string strSQL = "SELECT * FROM vw_TMS_Emp E " +
                        "WHERE E.CveCia = '" + SqlText(lblSupervisorCom.Text) + "' AND Emp = '" + SqlText(txtSupervisor.Text.Trim()) + "' ";
                    DataTable dtblEmp = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0];
                    txtPwd.Text = dtblEmp.Rows[0]["Pwd"].ToString();
                    LogOn();
                }
            }
		}

		private void lblPINStatus_Click(object sender, System.EventArgs e)
		{
		
		}

		private void txtSupervisor_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Return moves on with a Tab and then, like every other key, passes through
		/// Tools.CheckNumbers.
		/// </summary>
		private void txtPwd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				System.Windows.Forms.SendKeys.Send("{Tab}");
			}
			Tools.CheckNumbers(e);		
		}
		private void txtPwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress( e );
		}

		/// <summary>
		/// MaxLength is 4, so this only catches shorter PINs: 12 warns and keeps focus in the box,
		/// while an empty box is allowed.
		/// </summary>
		private void txtPwd_Leave(object sender, System.EventArgs e)
		{
			if (txtPwd.Text.Trim() != "" && txtPwd.Text.Trim().Length != 4)
			{
                MessageBox.Show("PIN must be 4 digits", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPwd.Focus();
			}
		}

        /// <summary>
        /// Returns false only when a correct PIN fails to reach LOGGED IN or the PIN is wrong. A
        /// missing PIN or employee, an unknown employee, or a BLOCKED or 9999 PIN all return true
        /// without logging in. In every case it stores the employee and its company in the globals,
        /// saves the defaults and updates the attempt counter.
        /// </summary>
        private bool LogOn()
        {
            bool blnContinue = true;

            if (txtPwd.Text != "" && txtSupervisor.Text != "")
            {
                // TE FUERZA A APAGAR
                Tools.LogOffEmp(txtSupervisor.Text.Trim(), lblSupervisorCom.Text);

                string strSQL = "";
                // As in txtSupervisor_Leave, only a user tied to its own employee checks that one; a
                // "G" user checks the employee typed, not the one logged in before.
                if (Minono.g_strUserType != "G" && Minono.g_strSupervisor != "" && Minono.g_strSupervisorCom != "")
                    strSQL = "SELECT " + frmSupChangePwd.PwdCheck + " FROM vw_TMS_Emp E " +
                        "WHERE E.CveCia = '" + SqlText(Minono.g_strSupervisorCom) + "' AND Emp = '" + SqlText(Minono.g_strSupervisor) + "' ";
                else
                    strSQL = "SELECT " + frmSupChangePwd.PwdCheck + " FROM vw_TMS_Emp E " +
                        "WHERE E.CveCia = '" + SqlText(lblSupervisorCom.Text) + "' AND Emp = '" + SqlText(txtSupervisor.Text.Trim()) + "' ";
                // The select list comes from frmSupChangePwd.PwdCheck, with the typed PIN passed
                // as @Pwd. The row must still carry the BlkPwd and Pwd columns that are read
                // below.
                DataTable dtbl = DataManager.ExecuteDataset(CommandType.Text, strSQL, new SqlParameter[] { new SqlParameter("@Pwd", txtPwd.Text) }).Tables[0];
                if (dtbl.Rows.Count != 0)
                {
                    if (dtbl.Rows[0]["BlkPwd"].ToString() != "Y" && dtbl.Rows[0]["Pwd"].ToString() != "9999")
                    {
                        // VALIDA LA CONTRASEÑA
                        if (dtbl.Rows[0]["Pwd"].ToString() == txtPwd.Text)
                        {
                            // A correct PIN clears this employee's failure count before the login
                            // is attempted.
                            intTries = 0;
                            // LOGGEA
                            string strLogIn = Tools.LogInEmp(txtSupervisor.Text.Trim(), lblSupervisorCom.Text);
                            // Success is judged from the status global after LogInEmp; its return
                            // value is used only in the message.
                            if (Minono.g_strUserLoggedInStatus != "LOGGED IN")
                            {
                                MessageBox.Show("Employee is already logged in on " + strLogIn + ".", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                txtPwd.Text = "";
                                txtPwd.Focus();
                                blnContinue = false;
                            } 
                        }
                        else
                        {
                            MessageBox.Show("The current PIN is incorrect.", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtPwd.Text = "";
                            txtPwd.Focus();
                            blnContinue = false;
                            intTries = intTries + 1;
                        }
                    }
                }
                lblLogged.Text = Minono.g_strUserLoggedInStatus;
            }

            // Stored even when the login failed, so btnClose_Click and the next Load treat this
            // employee as the current one.
            Minono.g_strSupervisor = txtSupervisor.Text.Trim();
            Minono.g_strSupervisorCom = lblSupervisorCom.Text;
            // UPDATE USER DEFAULTS
            Tools.UpdateUserDefaults();
			
            // Example: a second wrong PIN makes intTries 2 and the label reads Attempts: 2 of 3. A
            // third reaches the block below, which resets the count and clears the label.
            if (intTries > 0)
            {
                lblAttemps.Text = "Attempts: " + intTries.ToString().Trim() +  " of 3";
            }

            if (intTries >= 3)
            {
                intTries = 0;
                lblAttemps.Text = "";
                // MANDA MENSAJE DE QUE SE DEBE DE BLOQUEAR SU CUENTA
                string strSQL = "UPDATE E SET BlkPwd = 'Y' FROM TMS.dbo.EmpLocks E " + 
                    "WHERE E.CveCia = '" + SqlText(lblSupervisorCom.Text) + "' AND Emp = '" + SqlText(txtSupervisor.Text.Trim()) + "' ";
                // The block is written to TMS.dbo.EmpLocks for the employee and company on the
                // form. txtSupervisor_Leave then reruns, with messages on, to reload the PIN
                // status.
                DataManager.ExecuteNonQuery(CommandType.Text, strSQL);
                MessageBox.Show("The PIN has been blocked. Please contact Human Resources department.", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                System.EventArgs e = new System.EventArgs();
                txtSupervisor_Leave(txtSupervisor, e);
            }
            return blnContinue;
        }

		private void txtPwd_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Acts only when the PIN status is OK and the text has actually changed, since TextChanged
		/// does not fire when the same value is set again.
		/// </summary>
		private void lblLogged_TextChanged(object sender, System.EventArgs e)
		{
			if (lblPINStatus.Text == "OK")
			{
                if (lblLogged.Text == "LOGGED IN")
                {   
                    txtSupervisor.Enabled = false;
                    txtPwd.Enabled = false;
                    // While the employee is logged in, 0000 fills the locked PIN box.
                    txtPwd.Text = "0000";
                }
                else
                {
                    // After a logoff only G users get the employee and PIN boxes back, with the
                    // PIN emptied.
                    txtSupervisor.Enabled = Minono.g_strUserType == "G";
                    txtPwd.Enabled = Minono.g_strUserType == "G";
                    txtPwd.Text = "";
                }
			}
		}

		/// <summary>
		/// Lists employees whose LogInPC is set and who are supervisors of the chosen plant, for
		/// users of this system code, matching the typed employee as a prefix. With the employee
		/// box empty, every logged-in supervisor of the plant appears.
		/// </summary>
		private void btnCurrentLogIns_Click(object sender, System.EventArgs e)
		{
            string strSQL = "select distinct S.SupervisorCode AS Code, E.Nombre AS [Name], E.LogInPC AS [Logged In on] " + 
                "FROM FALCOERP..Supervisor S " +
                "INNER JOIN vw_TMS_Emp E ON S.CveCia = E.CveCia AND S.SupervisorCode = E.Emp " +
                "INNER JOIN UserName U ON U.SystemCode = '" + Minono.g_SystemCode + "' AND U.UserCode = S.UserCode " + 
                " Where E.LogInPC IS NOT NULL AND S.PlantCode ='" + SqlText(txtPlantComp.Text.Trim()) + "' " +
                "AND S.SupervisorCode like '" + SqlText(txtSupervisor.Text.Trim()) + "'+'%' " + 
                "order by S.SupervisorCode ";
            frmLookUpGridView flook = new frmLookUpGridView(this);
            flook.ShowGridData(DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0]);
            flook.blnViewFilter = true;
            flook.FieldToFind = "Name";
            // The list only shows who is logged in: a picked row is not written into the button.
            flook.AutoPopulate = false;
            flook.ShowDialog();
		}
	}	

}
