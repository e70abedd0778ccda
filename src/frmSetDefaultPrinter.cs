/*
 * Dialog that lets the user pick a default printer, a label printer and a label source, and saves
 * all three per computer and session type through Tools.UpdateUserCookies. On load it lists the
 * installed printers with local ones first, preselects the Windows default printer, then replaces
 * that with any saved choice that still matches an entry. Ok stores the three combo texts and sets
 * PrinterChanged; Cancel only closes. The label printer and label source controls are hidden
 * unless the current system is FALCOERP.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;


namespace MINONO.Shared
{
	public class frmSetDefaultPrinter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpPrint;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboPrintersLbl;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cboPrinters;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox cboLabelsSource;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnDefault;
		private System.Drawing.Printing.PrintDocument prtdoc;
		private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// True only after Ok was clicked; read it once the dialog has closed.
        /// </summary>
        public bool PrinterChanged
        {
            get{ return blnPrinterChanged; } 
        }
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private bool blnPrinterChanged = false;

        #region constructor/destructor
        public frmSetDefaultPrinter()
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
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetDefaultPrinter));
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.prtdoc = new System.Drawing.Printing.PrintDocument();
            this.grpPrint = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cboLabelsSource = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboPrintersLbl = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cboPrinters = new System.Windows.Forms.ComboBox();
            this.grpPrint.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(93, 196);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 16);
            this.label6.TabIndex = 13;
            this.label6.Text = "MX2:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(93, 180);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "MX1:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(93, 164);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 16);
            this.label4.TabIndex = 11;
            this.label4.Text = "IT1:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(93, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "IN1:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(93, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "CN1:";
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(400, 259);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(90, 22);
            this.btnDefault.TabIndex = 16;
            this.btnDefault.Text = "Ok";
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(492, 259);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 22);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpPrint
            // 
            this.grpPrint.Controls.Add(this.label15);
            this.grpPrint.Controls.Add(this.label14);
            this.grpPrint.Controls.Add(this.cboLabelsSource);
            this.grpPrint.Controls.Add(this.label13);
            this.grpPrint.Controls.Add(this.label8);
            this.grpPrint.Controls.Add(this.label9);
            this.grpPrint.Controls.Add(this.label10);
            this.grpPrint.Controls.Add(this.label11);
            this.grpPrint.Controls.Add(this.label12);
            this.grpPrint.Controls.Add(this.label1);
            this.grpPrint.Controls.Add(this.cboPrintersLbl);
            this.grpPrint.Controls.Add(this.label7);
            this.grpPrint.Controls.Add(this.label6);
            this.grpPrint.Controls.Add(this.cboPrinters);
            this.grpPrint.Controls.Add(this.label5);
            this.grpPrint.Controls.Add(this.label2);
            this.grpPrint.Controls.Add(this.label4);
            this.grpPrint.Controls.Add(this.label3);
            this.grpPrint.Location = new System.Drawing.Point(12, 12);
            this.grpPrint.Name = "grpPrint";
            this.grpPrint.Size = new System.Drawing.Size(570, 223);
            this.grpPrint.TabIndex = 18;
            this.grpPrint.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(346, 93);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(143, 13);
            this.label15.TabIndex = 22;
            this.label15.Text = "Labels source is Avery 5164.";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(308, 80);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(197, 13);
            this.label14.TabIndex = 21;
            this.label14.Text = "NOTE: Default Printer will be used when";
            // 
            // cboLabelsSource
            // 
            this.cboLabelsSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLabelsSource.Location = new System.Drawing.Point(96, 80);
            this.cboLabelsSource.Name = "cboLabelsSource";
            this.cboLabelsSource.Size = new System.Drawing.Size(160, 21);
            this.cboLabelsSource.TabIndex = 20;
            this.cboLabelsSource.SelectedIndexChanged += new System.EventHandler(this.cboLabelsSource_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 80);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(76, 13);
            this.label13.TabIndex = 19;
            this.label13.Text = "Labels source:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(129, 196);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(160, 16);
            this.label8.TabIndex = 18;
            this.label8.Text = "Sample Plant E";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(129, 180);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(160, 16);
            this.label9.TabIndex = 17;
            this.label9.Text = "Sample Plant D";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(129, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(160, 16);
            this.label10.TabIndex = 14;
            this.label10.Text = "Sample Plant A";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(129, 164);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(160, 16);
            this.label11.TabIndex = 16;
            this.label11.Text = "Sample Plant C";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(129, 148);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(160, 16);
            this.label12.TabIndex = 15;
            this.label12.Text = "Sample Plant B";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Labels Printer:";
            // 
            // cboPrintersLbl
            // 
            this.cboPrintersLbl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrintersLbl.DropDownWidth = 200;
            this.cboPrintersLbl.Location = new System.Drawing.Point(96, 49);
            this.cboPrintersLbl.Name = "cboPrintersLbl";
            this.cboPrintersLbl.Size = new System.Drawing.Size(450, 21);
            this.cboPrintersLbl.TabIndex = 3;
            this.cboPrintersLbl.SelectedIndexChanged += new System.EventHandler(this.cboPrintersLbl_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Default Printer:";
            // 
            // cboPrinters
            // 
            this.cboPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinters.DropDownWidth = 200;
            this.cboPrinters.Location = new System.Drawing.Point(96, 19);
            this.cboPrinters.Name = "cboPrinters";
            this.cboPrinters.Size = new System.Drawing.Size(450, 21);
            this.cboPrinters.TabIndex = 1;
            this.cboPrinters.SelectedIndexChanged += new System.EventHandler(this.cboPrinters_SelectedIndexChanged);
            // 
            // frmSetDefaultPrinter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(591, 290);
            this.Controls.Add(this.grpPrint);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDefault);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetDefaultPrinter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Default Printers";
            this.Load += new System.EventHandler(this.frmSetDefaultPrinter_Load);
            this.grpPrint.ResumeLayout(false);
            this.grpPrint.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            blnPrinterChanged = false;
            this.Close();
        }

        private void btnDefault_Click(object sender, System.EventArgs e)
        {
            blnPrinterChanged = true;
            // The keys carry the session type as a suffix, so each session type on a computer
            // keeps its own choices; an empty text is stored when nothing is selected.
            Tools.UpdateUserCookies(Minono.g_strComputerName, ("DefPrinter" + Tools.GetSessionType()), cboPrinters.Text);
            Tools.UpdateUserCookies(Minono.g_strComputerName, ("DefPrintLbl" + Tools.GetSessionType()), cboPrintersLbl.Text);
            Tools.UpdateUserCookies(Minono.g_strComputerName, ("DefLblSrc" + Tools.GetSessionType()), cboLabelsSource.Text);
            // Only Ok sets OK; closing through Cancel leaves the DialogResult of a modal dialog as
            // Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void frmSetDefaultPrinter_Load(object sender, System.EventArgs e)
        {
            DataTable dtbl = new DataTable();
            PrintDocument prtDoc = new PrintDocument();
            // A new PrintDocument starts on the Windows default printer, so this is that printer's
            // name.
            string strDefaultPrinter = prtDoc.PrinterSettings.PrinterName;
            string strSetPrinter = "";
            string strPrinter = "";

            // add network printers to the bottom
            dtbl.Columns.Add("Name");
            dtbl.Columns.Add("Net");
            foreach (string strInstalledPrinter in PrinterSettings.InstalledPrinters)
            {
                // Names starting with a backslash (network printers, such as \\server\queue) are
                // marked Y. Sorting on "Net, Name" puts N before Y, so local printers come first,
                // each group in name order.
                dtbl.Rows.Add(new object[] { strInstalledPrinter, (strInstalledPrinter.Substring(0, 1) == "\\" ? "Y" : "N") });
            }
            foreach (DataRow dr in dtbl.Select("", "Net, Name"))
            {
                strPrinter = dr["Name"].ToString();
                cboPrinters.Items.Add(strPrinter);
                cboPrintersLbl.Items.Add(strPrinter);

                // Preselects the Windows default in both lists; a saved choice below can replace
                // it.
                if (dr["Name"].ToString() == strDefaultPrinter) {
                    cboPrinters.SelectedIndex = cboPrinters.Items.IndexOf(strPrinter);
                    cboPrintersLbl.SelectedIndex = cboPrintersLbl.Items.IndexOf(strPrinter);
                }
            }
            cboLabelsSource.Items.Clear();
            cboLabelsSource.Items.Add("Continuos Roll");
            cboLabelsSource.Items.Add("Avery 5164");
            // Continuos Roll is chosen unless a saved source is found further down.
            cboLabelsSource.SelectedIndex = 0;

            // With no printers there is nothing to choose, so Ok is disabled and nothing can be
            // saved.
            if (cboPrinters.Items.Count == 0) {
				cboPrinters.Enabled = false;
				cboPrintersLbl.Enabled = false;
				btnDefault.Enabled = false;				
            } else {
                //DEFAULT SAVED TO CRT SESSION
                strSetPrinter = Tools.GetExactPrinterName(Tools.GetUserCookies(Minono.g_strComputerName, ("DefPrinter" + Tools.GetSessionType())));
                if ((strSetPrinter != "") && (cboPrinters.FindStringExact(strSetPrinter) >= 0))
                    cboPrinters.SelectedIndex = cboPrinters.FindStringExact(strSetPrinter);

                strSetPrinter = Tools.GetExactPrinterName(Tools.GetUserCookies(Minono.g_strComputerName, ("DefPrintLbl" + Tools.GetSessionType())));
                if ((strSetPrinter != "") && (cboPrintersLbl.FindStringExact(strSetPrinter) >= 0))
                    cboPrintersLbl.SelectedIndex = cboPrintersLbl.FindStringExact(strSetPrinter);
            }

            // The label source is restored even when no printers exist.
            strSetPrinter = Tools.GetUserCookies(Minono.g_strComputerName, ("DefLblSrc" + Tools.GetSessionType()));
            if ((strSetPrinter != "") && (cboLabelsSource.FindStringExact(strSetPrinter) >= 0))
                cboLabelsSource.SelectedIndex = cboLabelsSource.FindStringExact(strSetPrinter);

            // Outside FALCOERP the label controls are only hidden; Ok still saves their current
            // texts.
            if (Minono.g_SystemCode != Minono.SystemCode.FALCOERP)
            {
                label1.Visible = false;
                cboPrintersLbl.Visible = false;
                label13.Visible = false;
                cboLabelsSource.Visible = false;
                label14.Visible = false;
                label15.Visible = false;
            }
        }

        /// <summary>
        /// These handlers do nothing; selections take effect only when Ok saves them.
        /// </summary>
        private void cboPrintersLbl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                              
        }

        private void cboLabelsSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                     
        }

        private void cboPrinters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }
	}
}
