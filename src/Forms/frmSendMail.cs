/*
 * A modal compose dialog that sends an HTML email, optionally with attachments, through
 * MailManager. The caller fills the public fields before showing the form, and Load copies them
 * into the controls once. Load also builds the attachments DataTable, binds it to the grid, and
 * hands DGTools the icon, colour and double-click callbacks. Send validates the addresses,
 * attaches every row's path, sends, then deletes the files the caller handed in. Check Names and
 * Add Contacts turn typed names or picked contacts into addresses through database lookups.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

namespace MINONO.Shared.Forms
{
	/// <summary>
	/// The public fields are read only in Load, so they must be set before the form is shown;
	/// changing them afterwards has no effect on the controls.
	/// </summary>
	public class frmSendMail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// This backing table is created and shaped by DefineAttachmentsDataTable during Load. It
		/// is keyed on FullPath, so adding the same path twice throws.
		/// </summary>
		private System.Data.DataTable dtblAttachements = null;
        public string ToEmail;
        public string Body;
        public string Subject;
        public string FromEmail;
        /// <summary>
        /// Each entry with a non-empty FullName becomes a grid row. Its AllowToRemove maps to
        /// "Y"/"N" and its Type is stored as text. After SendMail returns, the file of every row
        /// whose Type text is not "C" is deleted from disk.
        /// </summary>
        public Tools.AttachedFileInfo[] AttachedFiles;
        /// <summary>
        /// None hides the Add Contacts button and both customer/vendor labels. Customer and Vendor
        /// each select their own contact table in btnAddContacts_Click.
        /// </summary>
        public Tools.CustOrVendor CustOrVendor;
        /// <summary>
        /// Shown next to the label and used as the key of the contact lookup query; null is treated
        /// as an empty code there.
        /// </summary>
        public string CustOrVendorCode;


        private System.Windows.Forms.GroupBox gbxEmail;
		private System.Windows.Forms.RichTextBox txtEmailBody;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtEmailCC;
		private System.Windows.Forms.TextBox txtEmailTo;
		private System.Windows.Forms.TextBox txtEmailSubject;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btnAddAttach;
		private System.Windows.Forms.DataGrid grdAttachments;
		private System.Windows.Forms.OpenFileDialog dlgOpenFile;
		private System.Windows.Forms.ContextMenu mnuItemDetails;
		private System.Windows.Forms.MenuItem mnuItemsDelete;
		private System.Windows.Forms.Button btnCheckNames;
		private System.Windows.Forms.ImageList imlPDF;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label lblEmailFrom;
		private System.Windows.Forms.Label label1;
		private Button btnAddContacts;
		private System.Windows.Forms.Label lblCustOrVendorCode;
		private System.Windows.Forms.Label lblCustOrVendorLbl;
		private Button button1;

		public frmSendMail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer container, which owns the image list
			// created with it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSendMail));
			this.btnConfirm = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxEmail = new System.Windows.Forms.GroupBox();
			this.lblCustOrVendorCode = new System.Windows.Forms.Label();
			this.lblCustOrVendorLbl = new System.Windows.Forms.Label();
			this.btnAddContacts = new System.Windows.Forms.Button();
			this.lblEmailFrom = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.btnCheckNames = new System.Windows.Forms.Button();
			this.grdAttachments = new System.Windows.Forms.DataGrid();
			this.mnuItemDetails = new System.Windows.Forms.ContextMenu();
			this.mnuItemsDelete = new System.Windows.Forms.MenuItem();
			this.btnAddAttach = new System.Windows.Forms.Button();
			this.txtEmailSubject = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtEmailCC = new System.Windows.Forms.TextBox();
			this.txtEmailTo = new System.Windows.Forms.TextBox();
			this.txtEmailBody = new System.Windows.Forms.RichTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.imlPDF = new System.Windows.Forms.ImageList(this.components);
			this.gbxEmail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdAttachments)).BeginInit();
			this.SuspendLayout();
			// 
			// btnConfirm
			// 
			this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnConfirm.Location = new System.Drawing.Point(569, 478);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(70, 24);
			this.btnConfirm.TabIndex = 2;
			this.btnConfirm.Tag = "IGNORE";
			this.btnConfirm.Text = "&Send";
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.Location = new System.Drawing.Point(641, 478);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Tag = "IGNORE";
			this.btnCancel.Text = "Ca&ncel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbxEmail
			// 
			this.gbxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbxEmail.Controls.Add(this.lblCustOrVendorCode);
			this.gbxEmail.Controls.Add(this.lblCustOrVendorLbl);
			this.gbxEmail.Controls.Add(this.btnAddContacts);
			this.gbxEmail.Controls.Add(this.lblEmailFrom);
			this.gbxEmail.Controls.Add(this.label1);
			this.gbxEmail.Controls.Add(this.button2);
			this.gbxEmail.Controls.Add(this.button1);
			this.gbxEmail.Controls.Add(this.btnCheckNames);
			this.gbxEmail.Controls.Add(this.grdAttachments);
			this.gbxEmail.Controls.Add(this.btnAddAttach);
			this.gbxEmail.Controls.Add(this.txtEmailSubject);
			this.gbxEmail.Controls.Add(this.label7);
			this.gbxEmail.Controls.Add(this.txtEmailCC);
			this.gbxEmail.Controls.Add(this.txtEmailTo);
			this.gbxEmail.Controls.Add(this.txtEmailBody);
			this.gbxEmail.Controls.Add(this.label8);
			this.gbxEmail.Controls.Add(this.label9);
			this.gbxEmail.Location = new System.Drawing.Point(3, 2);
			this.gbxEmail.Name = "gbxEmail";
			this.gbxEmail.Size = new System.Drawing.Size(708, 470);
			this.gbxEmail.TabIndex = 0;
			this.gbxEmail.TabStop = false;
			// 
			// lblCustOrVendorCode
			// 
			this.lblCustOrVendorCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCustOrVendorCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCustOrVendorCode.Location = new System.Drawing.Point(85, 14);
			this.lblCustOrVendorCode.Name = "lblCustOrVendorCode";
			this.lblCustOrVendorCode.Size = new System.Drawing.Size(69, 20);
			this.lblCustOrVendorCode.TabIndex = 15;
			// 
			// lblCustOrVendorLbl
			// 
			this.lblCustOrVendorLbl.AutoSize = true;
			this.lblCustOrVendorLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCustOrVendorLbl.Location = new System.Drawing.Point(11, 14);
			this.lblCustOrVendorLbl.Name = "lblCustOrVendorLbl";
			this.lblCustOrVendorLbl.Size = new System.Drawing.Size(70, 14);
			this.lblCustOrVendorLbl.TabIndex = 14;
			this.lblCustOrVendorLbl.Text = "CUSTOMER:";
			// 
			// btnAddContacts
			// 
			this.btnAddContacts.Location = new System.Drawing.Point(158, 13);
			this.btnAddContacts.Name = "btnAddContacts";
			this.btnAddContacts.Size = new System.Drawing.Size(126, 21);
			this.btnAddContacts.TabIndex = 16;
			this.btnAddContacts.Tag = "";
			this.btnAddContacts.Text = "Add Contacts";
			this.btnAddContacts.Visible = false;
			this.btnAddContacts.Click += new System.EventHandler(this.btnAddContacts_Click);
			// 
			// lblEmailFrom
			// 
			this.lblEmailFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblEmailFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblEmailFrom.Location = new System.Drawing.Point(57, 37);
			this.lblEmailFrom.Name = "lblEmailFrom";
			this.lblEmailFrom.Size = new System.Drawing.Size(593, 20);
			this.lblEmailFrom.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(22, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "From:";
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button2.Location = new System.Drawing.Point(14, 352);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(25, 24);
			this.button2.TabIndex = 11;
			this.button2.Tag = "IGNORE";
			this.button2.Text = "&Save";
			this.button2.Visible = false;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button1.Location = new System.Drawing.Point(14, 322);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(25, 24);
			this.button1.TabIndex = 10;
			this.button1.Tag = "IGNORE";
			this.button1.Text = "&Save";
			this.button1.Visible = false;
			// 
			// btnCheckNames
			// 
			this.btnCheckNames.Image = ((System.Drawing.Image)(MINONO.Shared.Properties.Resources.check));
			this.btnCheckNames.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnCheckNames.Location = new System.Drawing.Point(652, 37);
			this.btnCheckNames.Name = "btnCheckNames";
			this.btnCheckNames.Size = new System.Drawing.Size(48, 69);
			this.btnCheckNames.TabIndex = 6;
			this.btnCheckNames.Tag = "";
			this.btnCheckNames.Text = "Check Names";
			this.btnCheckNames.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnCheckNames.Click += new System.EventHandler(this.btnCheckNames_Click);
			// 
			// grdAttachments
			// 
			this.grdAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.grdAttachments.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
			this.grdAttachments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdAttachments.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grdAttachments.CaptionVisible = false;
			this.grdAttachments.ContextMenu = this.mnuItemDetails;
			this.grdAttachments.DataMember = "";
			this.grdAttachments.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grdAttachments.HeaderBackColor = System.Drawing.SystemColors.InactiveBorder;
			this.grdAttachments.HeaderFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grdAttachments.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdAttachments.Location = new System.Drawing.Point(57, 338);
			this.grdAttachments.Name = "grdAttachments";
			this.grdAttachments.PreferredColumnWidth = 25;
			this.grdAttachments.ReadOnly = true;
			this.grdAttachments.Size = new System.Drawing.Size(643, 125);
			this.grdAttachments.TabIndex = 13;
			this.grdAttachments.TabStop = false;
			this.grdAttachments.DoubleClick += new System.EventHandler(this.grdAttachments_DoubleClick);
			// 
			// mnuItemDetails
			// 
			this.mnuItemDetails.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItemsDelete});
			// 
			// mnuItemsDelete
			// 
			this.mnuItemsDelete.Index = 0;
			this.mnuItemsDelete.Text = "Delete";
			this.mnuItemsDelete.Click += new System.EventHandler(this.mnuItemsDelete_Click);
			// 
			// btnAddAttach
			// 
			this.btnAddAttach.Location = new System.Drawing.Point(57, 314);
			this.btnAddAttach.Name = "btnAddAttach";
			this.btnAddAttach.Size = new System.Drawing.Size(101, 21);
			this.btnAddAttach.TabIndex = 12;
			this.btnAddAttach.Tag = "";
			this.btnAddAttach.Text = "Add Attachments";
			this.btnAddAttach.Click += new System.EventHandler(this.btnAddAttach_Click);
			// 
			// txtEmailSubject
			// 
			this.txtEmailSubject.Location = new System.Drawing.Point(57, 107);
			this.txtEmailSubject.MaxLength = 0;
			this.txtEmailSubject.Name = "txtEmailSubject";
			this.txtEmailSubject.Size = new System.Drawing.Size(643, 20);
			this.txtEmailSubject.TabIndex = 8;
			this.txtEmailSubject.Tag = "";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new System.Drawing.Point(11, 107);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(46, 14);
			this.label7.TabIndex = 7;
			this.label7.Text = "Subject:";
			// 
			// txtEmailCC
			// 
			this.txtEmailCC.Location = new System.Drawing.Point(57, 82);
			this.txtEmailCC.MaxLength = 0;
			this.txtEmailCC.Name = "txtEmailCC";
			this.txtEmailCC.Size = new System.Drawing.Size(593, 20);
			this.txtEmailCC.TabIndex = 5;
			this.txtEmailCC.Tag = "";
			// 
			// txtEmailTo
			// 
			this.txtEmailTo.Location = new System.Drawing.Point(57, 59);
			this.txtEmailTo.MaxLength = 0;
			this.txtEmailTo.Name = "txtEmailTo";
			this.txtEmailTo.Size = new System.Drawing.Size(593, 20);
			this.txtEmailTo.TabIndex = 3;
			this.txtEmailTo.Tag = "";
			// 
			// txtEmailBody
			// 
			this.txtEmailBody.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtEmailBody.Location = new System.Drawing.Point(57, 136);
			this.txtEmailBody.MaxLength = 0;
			this.txtEmailBody.Name = "txtEmailBody";
			this.txtEmailBody.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.txtEmailBody.Size = new System.Drawing.Size(643, 172);
			this.txtEmailBody.TabIndex = 9;
			this.txtEmailBody.Text = "";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label8.Location = new System.Drawing.Point(33, 82);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(24, 14);
			this.label8.TabIndex = 4;
			this.label8.Text = "CC:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(35, 59);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(21, 14);
			this.label9.TabIndex = 2;
			this.label9.Text = "To:";
			// 
			// label10
			// 
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.Location = new System.Drawing.Point(5, 482);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(155, 14);
			this.label10.TabIndex = 1;
			this.label10.Text = "PDF will be sent as attachment";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label10.Visible = false;
			// 
			// imlPDF
			// 
			this.imlPDF.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPDF.ImageStream")));
			this.imlPDF.TransparentColor = System.Drawing.Color.Transparent;
			this.imlPDF.Images.SetKeyName(0, "");
			this.imlPDF.Images.SetKeyName(1, "");
			this.imlPDF.Images.SetKeyName(2, "");
			this.imlPDF.Images.SetKeyName(3, "ZipFile.jpeg");
			// 
			// frmSendMail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(717, 506);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.gbxEmail);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSendMail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Message";
			this.Load += new System.EventHandler(this.frmSendMail_Load);
			this.gbxEmail.ResumeLayout(false);
			this.gbxEmail.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdAttachments)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Defaults are worked out first and then overridden by whatever the caller supplied, so
		/// explicit fields always win over the computed From address.
		/// </summary>
		private void frmSendMail_Load(object sender, System.EventArgs e)
		{
			string strUserEmail;
			string strDefaultCopyToEmail;

            // Users without an internal email get their own address as both From and CC. Internal
            // users get a company account as From and their own user name resolved through
            // CheckNames as CC, which can open a picker if several user codes share that prefix.
            if (!User.HaveInternalEmail(Minono.g_strUserName))
            {
                strUserEmail = User.GetEmailUser(Minono.g_strUserName.ToLower());
                strDefaultCopyToEmail = strUserEmail;
            }
            else
            {
                //If "FromEmail" wasn't initialized, then sets the default one
                DataSet dsEmails = Tools.GetEmailAccount("COM", "", Minono.g_strDefaultCompany);
                // The first row of the first table gives the account; a null result or an empty
                // table falls back to the user's own address.
                if (dsEmails != null && dsEmails.Tables[0].Rows.Count > 0)
                    strUserEmail = dsEmails.Tables[0].Rows[0]["Email"].ToString();
                else
                    strUserEmail = User.GetEmailUser(Minono.g_strUserName.ToLower());
                dsEmails = null;

                //Check names in CC (it's parsed and split into multiple CC)
                strDefaultCopyToEmail = CheckNames(Minono.g_strUserName.ToLower());
            }

            // A null or empty FromEmail counts as not supplied.
            if (FromEmail != null && FromEmail != "")
                lblEmailFrom.Text = FromEmail;
            else
                lblEmailFrom.Text = strUserEmail;

            txtEmailCC.Text = strDefaultCopyToEmail;

            // This must run exactly once before any rows are added, because it adds the columns
            // and a second call would try to add columns that already exist.
            DefineAttachmentsDataTable();

            txtEmailSubject.Text = Subject;
            txtEmailBody.Text = Body;
            txtEmailTo.Text = ToEmail;

            // One flag drives the button and both labels, so they appear and disappear together.
            btnAddContacts.Visible = (CustOrVendor != Tools.CustOrVendor.None);
            lblCustOrVendorLbl.Visible = btnAddContacts.Visible;
            lblCustOrVendorCode.Visible = btnAddContacts.Visible;
            if (btnAddContacts.Visible)
            {
                // Any value other than Customer shows "VENDOR:" here, since None never reaches
                // this branch.
                lblCustOrVendorLbl.Text = (CustOrVendor == Tools.CustOrVendor.Customer ? "CUSTOMER:" : "VENDOR:");
                lblCustOrVendorCode.Text = CustOrVendorCode;
                btnAddContacts.Enabled = btnAddContacts.Visible;
            }

            if (AttachedFiles != null && AttachedFiles.Length > 0)
            {
                for (int i = 0; i < AttachedFiles.GetLength(0); i++)
                {
                    // Rows fill the columns in table order: Sel, AllowDelete, FileName, FullPath,
                    // Type, then empty Plant, POType and PONo; Icon is left unset. A repeated
                    // FullPath breaks the table key and the exception leaves Load.
                    if (AttachedFiles[i].FullName != "")
                        dtblAttachements.Rows.Add(new object[] { false, (AttachedFiles[i].AllowToRemove ? "Y" : "N"), AttachedFiles[i].NameToDisplay, AttachedFiles[i].FullName,
                                                       (AttachedFiles[i].Type).ToString(),"","",""});
                }
            }
            // Bound after its rows are added: Mono's grid takes in the rows of a table when it is
            // bound, not the rows added to it afterwards (nor a first row, without breaking).
            grdAttachments.DataSource = dtblAttachements;
            // Formatting is applied after binding because DGTools works on the grid's bound
            // columns.
            FormatGrd(grdAttachments);
		}
		private bool ValidateEmailInfo()
		{
			string strMsg = "";
            string strTo = "";
            string strCC = "";
            bool IsvalidEmail = true;

            strTo = txtEmailTo.Text.Trim().Replace(" ","");
            strCC = txtEmailCC.Text.Trim().Replace(" ","");
	
			if (strTo != "") 
			{
                foreach (string substring in strTo.Split(new char[] {',', ';'}) )
				{
					if (!Tools.IsValidEmail(substring)) 
					{
						strMsg = "The 'To' email address is not valid."; 
						IsvalidEmail=false;
						txtEmailTo.Focus();
						break;
					}
				}
				// CC is checked even when To has already failed, so if both are bad the CC message
				// replaces the To message and focus ends in the CC box.
				if (strCC != "")  
				{
                    foreach (string substring in strCC.Split(new char[] { ',', ';' }))
					{
						if (!Tools.IsValidEmail(substring)) 
						{
							strMsg = "The 'CC' email address is not valid."; 
							IsvalidEmail=false;				
							txtEmailCC.Focus();
							break;
						}
					}
				}
			}
			else 
			{
				strMsg = "Enter 'To' email."; 
				IsvalidEmail=false;				
			}
			
			// At most one warning is shown, even when both boxes fail.
			if (strMsg != "")
				MessageBox.Show(strMsg,"FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return IsvalidEmail;
		}

		/// <summary>
		/// Validation runs before any send. The dialog closes only when MailSent is true, so a
		/// failed send leaves it open.
		/// </summary>
		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			if (!ValidateEmailInfo())
				return;

			if (sendEmail())
				this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Nothing is done for any grid other than grdAttachments. Only FileName and Icon stay
		/// visible, and the three callbacks registered below are how DGTools asks this form for
		/// colours, icons and clicks.
		/// </summary>
		private void FormatGrd(DataGrid grd)
		{
			if (grd.Name == "grdAttachments")
			{
				string[] formatAttach = { "Sel", "AllowDelete", "FileName", "FullPath", "Type", "PONo", "POType", "Plant", "Icon" };
				DGTools.GrdColumnFormat[] gAttach = DGTools.GrdColumnFormatFromString(formatAttach);
				string[] hideColumnAttach = { "Sel", "AllowDelete", "FullPath", "Type", "PONo", "POType", "Plant" };
				DGTools.GrdColumnHide(gAttach, hideColumnAttach);
				DGTools.GrdColumnHeaderName(gAttach, "FileName", "File");
				DGTools.GrdColumnHeaderName(gAttach, "Sel", "Del");
				DGTools.GrdColumnCheckBox(gAttach, "Sel");
				DGTools.GrdColumnMinWidth(gAttach, "FileName", 500);
				DGTools.GrdColumnHeaderName(gAttach, "Icon", "View");
				DGTools.GrdColumnIconOnly(gAttach, "Icon");
				DGTools.GrdColumnImageList(gAttach, "Icon", imlPDF);

				DGTools.GrdColumnEventHandler myColumnEvHndlr = new DGTools.GrdColumnEventHandler();
				myColumnEvHndlr.ColorRowColHandler = new DGTools.GrdDelegateGetColorRowCol(MyBackColor);
				myColumnEvHndlr.DoubleClickHandler = new System.EventHandler(MyDoubleClick);
				myColumnEvHndlr.IconIndexForRowHandler = new DGTools.GrdDelegateGetIconIndexForRow(GetIcon);

				DGTools.GrdFormat(grd, gAttach, myColumnEvHndlr);
			}
		}

		/// <summary>
		/// Returns an index into imlPDF: 0 for every column except Icon, then 1 for PDF, 3 for ZIP
		/// and 2 for anything else. Rows added through btnAddAttach carry Type "C", which matches
		/// neither enum name and so gets 2.
		/// </summary>
		public int GetIcon(int row, int col)
		{
			int idxImage = 0;

			// Column indexes are looked up by name on every call rather than cached, so they
			// follow the grid's current column layout.
			int iColTipo = DGTools.GetIdx(grdAttachments,"Type");
			int iColImg = DGTools.GetIdx(grdAttachments,"Icon");

			if (col == iColImg)
			{
                if (grdAttachments[row, iColTipo].ToString().Trim() == (Tools.FileTypesToAttach.PDF).ToString())
					idxImage = 1;
                else if (grdAttachments[row, iColTipo].ToString().Trim() == (Tools.FileTypesToAttach.ZIP).ToString())
                    idxImage = 3;
				else
					idxImage = 2;
			}
			
			return idxImage;
		}

		/// <summary>
		/// Only a double-click on the Icon cell of a row with a file name and PDF type does
		/// anything: it opens that row's FullPath in a non-modal frmViewPDF. Other types are
		/// ignored.
		/// </summary>
		private void MyDoubleClick(object sender, System.EventArgs e)
		{
			// -1 means the grid has no current row, for example when the table is empty.
			if (grdAttachments.CurrentRowIndex == -1)
				return;

			int iColFileName = DGTools.GetIdx(grdAttachments,"FileName");	
			int iColTipo = DGTools.GetIdx(grdAttachments,"Type");
			int iColImg = DGTools.GetIdx(grdAttachments,"Icon");
			string strFicheroPDF = "";

			if (grdAttachments.CurrentCell.ColumnNumber == iColImg)
			{			
				if (grdAttachments[grdAttachments.CurrentRowIndex, iColFileName].ToString() != "")
				{
					if (grdAttachments[grdAttachments.CurrentRowIndex,iColTipo].ToString() == (Tools.FileTypesToAttach.PDF).ToString())
					{
						strFicheroPDF = grdAttachments[grdAttachments.CurrentRowIndex,DGTools.GetIdx(grdAttachments,"FullPath")].ToString();
						frmViewPDF myViewPDF = new frmViewPDF(strFicheroPDF,"","");
						myViewPDF.Show();
					}
				
				}
			}
			
		}

		/// <summary>
		/// AllowDelete cells reading "N" are SandyBrown. FileName cells of PDF or ZIP rows are
		/// white and those of other types are BurlyWood. Every other cell is white.
		/// </summary>
		private Color MyBackColor(int irow, int icol)
		{
			Color c = Color.White;

			int iColDelete = DGTools.GetIdx(grdAttachments,"AllowDelete");
			int iColFileName = DGTools.GetIdx(grdAttachments,"FileName");
			int iColTipo = DGTools.GetIdx(grdAttachments,"Type");

			if (icol == iColDelete)
			{
				if (grdAttachments[irow, icol].ToString() == "N")
					c = Color.SandyBrown;
			}
			else if (icol == iColFileName)
			{	if (grdAttachments[irow, icol].ToString() != "")
				{
					if (grdAttachments[irow, iColTipo].ToString() == (Tools.FileTypesToAttach.PDF).ToString() ||
                        grdAttachments[irow, iColTipo].ToString() == (Tools.FileTypesToAttach.ZIP).ToString())
						c = Color.White;
					else
						c = Color.BurlyWood;
				}
			}
			return c;
		}

		/// <summary>
		/// Clear empties the rows but keeps the columns, so this method only works on a table with
		/// no columns yet; Load calls it once.
		/// </summary>
		private void DefineAttachmentsDataTable()
		{
            if (dtblAttachements == null)
                dtblAttachements = new DataTable();
            dtblAttachements.Clear();
            dtblAttachements.Columns.Add(new DataColumn("Sel", System.Type.GetType("System.Boolean")));
            dtblAttachements.Columns.Add(new DataColumn("AllowDelete", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("FileName", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("FullPath", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("Type", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("Plant", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("POType", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("PONo", System.Type.GetType("System.String")));
            dtblAttachements.Columns.Add(new DataColumn("Icon", System.Type.GetType("System.String")));
            // The FullPath key is what Rows.Find uses in mnuItemsDelete_Click, and it also rejects
            // a second row with the same path.
            dtblAttachements.PrimaryKey = new DataColumn[] { dtblAttachements.Columns["FullPath"] };
		}
		
		/// <summary>
		/// The last folder the user used is looked up and the dialog opens there. A chosen PDF is
		/// added as a removable row of type "C", and its folder is saved for next time.
		/// </summary>
		private void btnAddAttach_Click(object sender, System.EventArgs e)
		{
			string strNombreAtach = "";
			string strDir="";
			string strSql = "";

			//Get last folder used
            try
            {
                // The session type picks which drive column is combined with DefaultFolder and
                // which root is the fallback if no row exists.
                if (Tools.IsCitrixSession())
                {
                    // Doubling single quotes keeps the user name inside the quoted SQL literal.
                    strSql = "SELECT (CitrixDrive +  DefaultFolder) Folder FROM MINONO..UserFolder WHERE UserName='" + (Minono.g_strUserName ?? "").Replace("'", "''") + "'";
                    strDir = @"V:\";
                }
                else
                {
                    strSql = "SELECT (LocalDrive +  DefaultFolder) Folder FROM MINONO..UserFolder WHERE UserName='" + (Minono.g_strUserName ?? "").Replace("'", "''") + "'";
                    strDir = @"C:\";
                }

                DataSet dsFolder = DataManager.ExecuteDataset(System.Data.CommandType.Text, strSql);

                if (dsFolder.Tables[0].Rows.Count > 0)
                    strDir = dsFolder.Tables[0].Rows[0]["Folder"].ToString();
                dsFolder = null;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, "Add Attachment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                strDir = @"C:\";
            }

			dlgOpenFile.Filter = "pdf files (*.pdf)|*.pdf";
			dlgOpenFile.FilterIndex = 1;
            dlgOpenFile.InitialDirectory = strDir;

			
			if (dlgOpenFile.ShowDialog() == DialogResult.OK)
			{
				strNombreAtach = Path.GetFileName(dlgOpenFile.FileName);

				try
				{
					// The grid is unbound while the row is added and rebound afterwards, whether
					// or not the add succeeded.
					grdAttachments.DataSource = null;
					// Type "C" marks a file the user picked from disk; sendEmail never deletes
					// these.
					dtblAttachements.Rows.Add(new object[] {false,"Y",strNombreAtach,@dlgOpenFile.FileName,"C","","",""});

				}
				catch (Exception)
				{
					// The usual cause is the FullPath key rejecting a file that is already in the
					// list.
					MessageBox.Show("Cannot add the attachment. Verify if the file is not already added and try again.","FALCOERP",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				grdAttachments.DataSource = dtblAttachements;
				FormatGrd(grdAttachments);

				// The folder is saved even when the row was rejected as a duplicate.
				strDir = Path.GetDirectoryName(dlgOpenFile.FileName);
				Tools.UpdUserFolder(strDir);
			}
		}

		/// <summary>
		/// Only rows whose second grid column (AllowDelete) reads "Y" can be removed, and the
		/// confirmation defaults to No. No AcceptChanges is ever called, so every row is still in
		/// the Added state and Delete takes it out of Rows entirely. This means sendEmail never
		/// meets a deleted row when it reads fields.
		/// </summary>
		private void mnuItemsDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (grdAttachments.CurrentRowIndex == -1)
					return;

				if (grdAttachments[grdAttachments.CurrentCell.RowNumber,1].ToString()=="Y")
				{
					if (MessageBox.Show("Are you sure you want to delete the attachment?", "Minono ERP",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						DataRow rNota;
						rNota = ((DataTable)grdAttachments.DataSource).Rows.Find(grdAttachments[grdAttachments.CurrentCell.RowNumber,DGTools.GetIdx(grdAttachments,"FullPath")]);
						if (rNota != null) rNota.Delete();
						// Rebound, so that Mono's grid leaves the deleted row as its current cell.
						grdAttachments.DataSource = null;
						grdAttachments.DataSource = dtblAttachements;
					}
				}
				else
					MessageBox.Show("This attachment cannot be deleted.", Minono.g_strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception err)
			{
				// Any failure, such as a missing current cell, is reported through
				// Tools.ShowErrorMessage rather than thrown.
				Tools.ShowErrorMessage("ContextMenuDelete", err.Message,"mnuItemsDelete_Click", "frmSendMail.cs");
			}
		}

		/// <summary>
		/// Both boxes are rewritten with the resolved, semicolon-joined lists.
		/// </summary>
		private void btnCheckNames_Click(object sender, System.EventArgs e)
		{
			txtEmailTo.Text=CheckNames(txtEmailTo.Text.Trim() );
			txtEmailCC.Text=CheckNames(txtEmailCC.Text.Trim() );
		}

        private string CheckNames(string strEmailAddr)
        {
            frmLookUpGridView	frm=null;
            DataSet ds;
            string strSql;
            string strEmail = "";
            string strUserCode = "";
            string strValidatedEmail = "";

            //Format email string
            //Delete white spaces
            strEmailAddr = strEmailAddr.Replace(" ", "");
            //Remove "'"
            strEmailAddr = strEmailAddr.Replace("'", "");

            foreach (string substring in strEmailAddr.Split(new char[] { ',', ';' }))
            {
                //Valid email found
                if (Tools.IsValidEmail(substring))		
                {
                    if (strEmail == "")
                        strEmail = substring;
                    else
                        strEmail += ";" + substring;
                }
                else
                {
                    //User code is empty, then continue
                    if (substring == "")
                        continue;

                    strUserCode = "";
                    strSql = "SELECT UserCode,UserName,Company FROM MINONO..UserName WHERE UserCode LIKE '" + substring + "%'";
                    ds = DataManager.ExecuteDataset(System.Data.CommandType.Text, strSql);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count == 1) //Only one record
                            strUserCode = ds.Tables[0].Rows[0]["UserCode"].ToString();
                        else
                        {
                            frm = new frmLookUpGridView(this);
                            frm.ShowGridData(ds.Tables[0]);
                            frm.AutoPopulate = false;
                            frm.FieldToFind = "UserName";
                            frm.ShowDialog();
                            // If the picker returns nothing, strUserCode stays empty. An empty
                            // address from GetEmailUser then falls back to the typed piece.
                            if (frm.ReturnValue != "")
                                strUserCode = frm.ReturnValue;
                            frm.Dispose();
                        }

                        strValidatedEmail = User.GetEmailUser(strUserCode).ToLower();
                        strValidatedEmail = (strValidatedEmail == "" ? substring : strValidatedEmail);
                        strEmail += (strEmail == "" ? strValidatedEmail : ";" + strValidatedEmail);
                    }
                    else
                    {
                        strEmail += (strEmail == "" ? substring : ";" + substring);
                    }
                }
            }

            // When nothing was collected, the stripped input comes back unchanged; ";;" returns
            // ";;".
            return (strEmail == "" ? strEmailAddr : strEmail);
        }

		/// <summary>
		/// Runs the same logic that FormatGrd registers with DGTools as the grid's double-click
		/// handler.
		/// </summary>
		private void grdAttachments_DoubleClick(object sender, System.EventArgs e)
		{
			MyDoubleClick(sender,e);
		}
		
        /// <summary>
        /// The footer is added only for users with internal email. Each row's FullPath becomes an
        /// attachment; the "fullPath" lookup finds the "FullPath" column because DataRow name
        /// lookup ignores case when the name is unique.
        /// </summary>
        private bool sendEmail()
        {
            MailManager myMail;
            List<string> ArrAttachments = new List<string>();
            bool isMailSended;
            string strUserEmail = User.GetEmailUser(Minono.g_strUserName).ToLower();
            string strEmailAddressFooter = "</BR> </BR> <p><i><span style='color:gray'>This mail was automatically generated by our system. Please do not reply to this mail. &nbsp;</span></i> </br>" +
                                                      "   <i><span style='color:gray'> Please send your reply to &nbsp; " + Minono.g_strUserName +
                                                      " ,&nbsp; <a href='mailto:" + strUserEmail + "'>" + strUserEmail + "</a>  </span></i></p> ";

            myMail = new MailManager(Tools.GetSystemCode());
            // The files handed in are removed once sent (below); those the user added from disk stay.
            myMail.DeleteAttachmentFiles = false;
            myMail.To = txtEmailTo.Text;
            myMail.CC = txtEmailCC.Text;
            myMail.Subject = txtEmailSubject.Text;
            myMail.UserName = Minono.g_strUserName;
            myMail.DefaultCompany = Minono.g_strDefaultCompany;
            //If it's about a internal user, sets a email footer message
            if (!User.HaveInternalEmail(Minono.g_strUserName))
                myMail.Message = txtEmailBody.Text;
            else
                myMail.Message = txtEmailBody.Text + strEmailAddressFooter;
            // The body is sent as HTML, which is why the footer uses tags.
            myMail.IsHtml = true;

			if (grdAttachments.DataSource != null)
			{
                foreach (DataRow drAttach in dtblAttachements.Rows)
                {
                    ArrAttachments.Add(drAttach["fullPath"].ToString());
                }
            }        
            myMail.Attachments = ArrAttachments;
            myMail.SendMail();
			// These deletions run after SendMail whether or not MailSent is true, and they skip
			// only rows of type "C".
			if (grdAttachments.DataSource != null)
                foreach (DataRow drAttach in dtblAttachements.Rows)
                    if (drAttach["Type"].ToString() != "C")
                        Tools.DeleteFile(drAttach["fullPath"].ToString());

            // MailSent alone decides the message shown and the return value, and through it
            // whether btnConfirm_Click closes the form.
            isMailSended = myMail.MailSent;
            if (!isMailSended)
                MessageBox.Show("Message could NOT be sent to some recipients. You will receive an email with the error details and the recipients which could not be notified.",
                                 "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Message was sent succesfully.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return isMailSended;
        }

		/// <summary>
		/// The Customer and Vendor branches differ only in the contact table and department column
		/// they query. Both list only contacts with a non-empty Email and show them in a picker
		/// searched by Name.
		/// </summary>
		private void btnAddContacts_Click(object sender, EventArgs e)
		{
			frmLookUpGridView myConsulta;
			string strSQL = "";
			string strValue = "";

			if (CustOrVendor == Tools.CustOrVendor.Customer)
			{
				myConsulta = null;
				strSQL = "";
				strValue = "";
				myConsulta = new frmLookUpGridView(this);
				strSQL = "SELECT Email, [Name], Department FROM CustomerContacts WHERE CustomerCode ='" + (CustOrVendorCode ?? "").Replace("'", "''") + "' AND IsNull(Email,'')<>''";
				// Tables[0] is used directly, so a lookup that returns no dataset throws here.
				myConsulta.ShowGridDataEx(DataManager.ExecuteDataset(CommandType.Text, strSQL).Tables[0]);
				myConsulta.AutoPopulate = false;
				myConsulta.FieldToFind = "Name";
				myConsulta.ShowDialog();

				if (myConsulta.ReturnValue != "")
				{
					strValue = myConsulta.ReturnValue;
					if (Array.IndexOf(txtEmailTo.Text.Split(';'), strValue) < 0)
						txtEmailTo.Text = txtEmailTo.Text + (txtEmailTo.Text != "" ? ";" + strValue : strValue);
				}
				myConsulta.Dispose();
			}
			else if (CustOrVendor == Tools.CustOrVendor.Vendor)
			{
				myConsulta = null;
				strSQL = "";
				strValue = "";
				myConsulta = new frmLookUpGridView(this);
				strSQL = "SELECT Email, [Name], DeptCode AS Department FROM POVendorContacts WHERE VendorCode ='" + (CustOrVendorCode ?? "").Replace("'", "''") + "' AND IsNull(Email,'')<>''";
				myConsulta.ShowGridDataEx(DataManager.ExecuteDataset(CommandType.Text, strSQL).Tables[0]);
				myConsulta.AutoPopulate = false;
				myConsulta.FieldToFind = "Name";
				myConsulta.ShowDialog();

				if (myConsulta.ReturnValue != "")
				{
					strValue = myConsulta.ReturnValue;
					if (Array.IndexOf(txtEmailTo.Text.Split(';'), strValue) < 0)
						txtEmailTo.Text = txtEmailTo.Text + (txtEmailTo.Text != "" ? ";" + strValue : strValue);
				}
				myConsulta.Dispose();
			}
		}
    }
}
