/*
 * Shows a Crystal Reports report in a fixed-size dialog and lets the user print it or export it to
 * Excel, PDF or Word-then-PDF. Callers assign the report through the public crvControl viewer, and
 * every export handler reads its ReportSource back as a ReportDocument. The bool passed to the
 * constructor is kept in blnShowLabelExport. On load it decides whether lblExport is visible. It
 * also picks the PDF route: export to a temporary Word file and convert that, or export straight
 * to PDF. File choice, export and the user's last folder are handled by Tools, and errors are
 * reported in message boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.IO;

namespace MINONO.Shared
{
	/// <summary>
	/// Holds the viewer plus the state that callers read after the dialog closes; the designer code
	/// below builds the controls and wires the load, viewer and PDF-button events.
	/// </summary>
	public class frmReportMASTER : System.Windows.Forms.Form
	{
        /// <summary>
        /// Public so callers can set ReportSource; the handlers cast that source to ReportDocument,
        /// so it must be one.
        /// </summary>
        public CrystalDecisions.Windows.Forms.CrystalReportViewer crvControl;
        private System.Windows.Forms.SaveFileDialog sfdFileName;
        public System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnExport2PDF;
        private System.Windows.Forms.Label lblExport;
		private System.Windows.Forms.SaveFileDialog dlgSaveExpFile;
		private System.ComponentModel.IContainer components;
		private MINONO.Shared.Forms.Reports.ReportFiles.rptUser rptUser1;
		public bool ValidatePrinted = false;
		/// <summary>
		/// Set to true by btnPrint_Click before PrintReport is called, so it records that printing
		/// was started, not that it finished.
		/// </summary>
		public bool Printed = false;
		/// <summary>
		/// Chosen only by the constructors; true means show lblExport and export through a
		/// temporary Word file.
		/// </summary>
		bool blnShowLabelExport = false;
		
		public frmReportMASTER()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// With this constructor the label stays hidden and PDF export goes directly to the
			// chosen file.
			blnShowLabelExport = false;
		}

		public frmReportMASTER(bool blnSLbl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			blnShowLabelExport = blnSLbl;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportMASTER));
			this.crvControl = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.sfdFileName = new System.Windows.Forms.SaveFileDialog();
			this.lblPosition = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnExport2PDF = new System.Windows.Forms.Button();
			this.lblExport = new System.Windows.Forms.Label();
			this.dlgSaveExpFile = new System.Windows.Forms.SaveFileDialog();
			this.rptUser1 = new MINONO.Shared.Forms.Reports.ReportFiles.rptUser();
			this.SuspendLayout();
			// 
			// crvControl
			// 
			this.crvControl.ActiveViewIndex = -1;
			this.crvControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.crvControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.crvControl.DisplayGroupTree = false;
			this.crvControl.Location = new System.Drawing.Point(4, 4);
			this.crvControl.Name = "crvControl";
			this.crvControl.SelectionFormula = "";
			this.crvControl.ShowCloseButton = false;
			this.crvControl.ShowGroupTreeButton = false;
			this.crvControl.ShowTextSearchButton = false;
			this.crvControl.Size = new System.Drawing.Size(996, 664);
			this.crvControl.TabIndex = 0;
			this.crvControl.ViewTimeSelectionFormula = "";
			this.crvControl.Load += new System.EventHandler(this.crvControl_Load);
			this.crvControl.Click += new System.EventHandler(this.crvControl_Click);
			// 
			// sfdFileName
			// 
			this.sfdFileName.FileName = "doc1";
			// 
			// lblPosition
			// 
			this.lblPosition.BackColor = System.Drawing.SystemColors.Control;
			this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPosition.Location = new System.Drawing.Point(307, 8);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new System.Drawing.Size(96, 20);
			this.lblPosition.TabIndex = 2;
			this.lblPosition.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "pdffile.bmp");
			// 
			// btnExport2PDF
			// 
			this.btnExport2PDF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExport2PDF.ImageIndex = 0;
			this.btnExport2PDF.ImageList = this.imageList1;
			this.btnExport2PDF.Location = new System.Drawing.Point(269, 10);
			this.btnExport2PDF.Name = "btnExport2PDF";
			this.btnExport2PDF.Size = new System.Drawing.Size(18, 19);
			this.btnExport2PDF.TabIndex = 1;
			this.btnExport2PDF.TabStop = false;
			this.btnExport2PDF.UseVisualStyleBackColor = true;
			this.btnExport2PDF.Click += new System.EventHandler(this.btnExport2PDF_Click);
			// 
			// lblExport
			// 
			this.lblExport.AutoEllipsis = true;
			this.lblExport.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.lblExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblExport.Location = new System.Drawing.Point(410, 7);
			this.lblExport.Name = "lblExport";
			this.lblExport.Size = new System.Drawing.Size(573, 24);
			this.lblExport.TabIndex = 3;
			this.lblExport.Text = resources.GetString("lblExport.Text");
			// 
			// frmReportMASTER
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1002, 678);
			this.Controls.Add(this.lblExport);
			this.Controls.Add(this.btnExport2PDF);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.crvControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1008, 703);
			this.Name = "frmReportMASTER";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Report";
			this.Load += new System.EventHandler(this.frmReportMASTER_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmReportMASTER_Load(object sender, System.EventArgs e)
		{
			// The flag is copied once at load, so changing the field afterwards does not change
			// the label.
			lblExport.Visible = blnShowLabelExport;
		}

		private void crvControl_Load(object sender, System.EventArgs e)
		{
		}

		private void crvControl_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Exports to an .xls file; an empty name from GetFileNameToExport means no file was
		/// chosen, so nothing is exported.
		/// </summary>
		private void btnExcel_Click(object sender, System.EventArgs e)
		{
			try
			{
                ExcelFormatOptions objFormatOptions = new ExcelFormatOptions();
                DiskFileDestinationOptions objDestination = new DiskFileDestinationOptions();
                ReportDocument objCrystalReport = (ReportDocument)crvControl.ReportSource;
                string strFileName = Tools.GetFileNameToExport("EXPXLS", "Excel Files|*.xls");

                if (strFileName.Length > 0)
                {
                    objFormatOptions.ExcelUseConstantColumnWidth = false;
                    objDestination.DiskFileName = strFileName;
                    // The options are stored on the report document itself, so they stay set on
                    // that document for any later export.
                    objCrystalReport.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    objCrystalReport.ExportOptions.ExportFormatType = ExportFormatType.Excel;
                    objCrystalReport.ExportOptions.FormatOptions = objFormatOptions;
                    objCrystalReport.ExportOptions.DestinationOptions = objDestination;

                    objCrystalReport.Export();
                    MessageBox.Show("Export Completed", "Excel Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a ReportSource that is not a ReportDocument, ends here
                // and is shown in a box titled with the system code.
                MessageBox.Show(ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}

		/// <summary>
		/// Same file-name step as the Excel export, but the work is handed to Tools.ExportToPDF.
		/// </summary>
		private void btnPDF_Click(object sender, System.EventArgs e)
		{
            try
            {
                DiskFileDestinationOptions objDestination = new DiskFileDestinationOptions();
                ReportDocument objCrystalReport = (ReportDocument)crvControl.ReportSource;
                string strFileName = Tools.GetFileNameToExport("EXPPDF", "Adobe Acrobat|*.pdf");

                if (strFileName.Length > 0)
                {
                    Tools.ExportToPDF(objCrystalReport, strFileName);
                    MessageBox.Show("Export Completed", "Excel Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}

		/// <summary>
		/// Sends the viewer's current report to the printer through the viewer's own print call.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			Printed = true;
			crvControl.PrintReport();
		}
		
		/// <summary>
		/// Asks for a .pdf target in the user's initial folder, then exports by one of two routes
		/// chosen by blnShowLabelExport.
		/// </summary>
		private void btnExport2PDF_Click(object sender, System.EventArgs e)
		{
			ReportDocument objCrystalReport;
			string strFolderPath = "";

			objCrystalReport = (ReportDocument)(crvControl.ReportSource);

			try
			{
				crvControl.Focus();

                if (blnShowLabelExport)
                {
                    // The temp name includes user and session, e.g. user "u1" and session "42"
                    // give "<temp>\Reportu142.DOC". Any old file of that name is deleted before
                    // the new export.
                    strFolderPath = Path.Combine(Path.GetTempPath(), "Report" + Minono.g_strUserName + Minono.g_strSessionID + ".DOC");
                    Tools.DeleteFile(strFolderPath);
                    Tools.ExportToWord(objCrystalReport, strFolderPath);
                    dlgSaveExpFile.Filter = "pdf files (*.pdf)|*.pdf";
                    dlgSaveExpFile.FilterIndex = 1;
                    dlgSaveExpFile.FileName = "Report.pdf";
                    dlgSaveExpFile.InitialDirectory = Tools.GetUserInitialDirectory(Minono.g_strUserName);
                    dlgSaveExpFile.DefaultExt = "pdf";
                    dlgSaveExpFile.AddExtension = true;

                    // Whether the dialog is confirmed or cancelled, the temporary Word file is
                    // deleted further down.
                    if (dlgSaveExpFile.ShowDialog() == DialogResult.OK)
                    {
                        string strDestPath = dlgSaveExpFile.FileName;
                        FileInfo objFileInfo = new FileInfo(strDestPath);
                        string strDirPathToSave = objFileInfo.DirectoryName;
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // Conversion reads the temporary Word file, so it must come after
                            // ExportToWord and before that file is deleted.
                            Tools.ConvertDocumentToPDF(strFolderPath, strDestPath);
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("Report exported successfully.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("The report could not be exported.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // The chosen folder is passed on whether the conversion succeeded or
                        // failed.
                        Tools.UpdUserFolder(strDirPathToSave);
                    }
                    else
                    {
                        MessageBox.Show("Export cancelled by the user.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // Runs after both OK and cancel, so the temporary file is removed in either
                    // case.
                    Tools.DeleteFile(strFolderPath);
                }
                else
                {
                    // Direct route: same dialog settings, but the report is written as PDF
                    // straight to the chosen path.
                    dlgSaveExpFile.Filter = "pdf files (*.pdf)|*.pdf";
                    dlgSaveExpFile.FilterIndex = 1;
                    dlgSaveExpFile.FileName = "Report.pdf";
                    dlgSaveExpFile.InitialDirectory = Tools.GetUserInitialDirectory(Minono.g_strUserName);
                    dlgSaveExpFile.DefaultExt = "pdf";
                    dlgSaveExpFile.AddExtension = true;

                    if (dlgSaveExpFile.ShowDialog() == DialogResult.OK)
                    {
                        string strDestPath = dlgSaveExpFile.FileName;
                        // The folder of the file, e.g. "D:\Out\Report.pdf" gives "D:\Out".
                        string strDirPathToSave = Path.GetDirectoryName(strDestPath);

                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            Tools.ExportToPDF(objCrystalReport, strDestPath);
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("Report exported successfully.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("The report could not be exported.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        string strSession = Tools.IsCitrixSession() ? "Y" : "N";
                        // As in the Word route, the folder is passed on even if the export failed.
                        Tools.UpdUserFolder(strDirPathToSave);
                    }
                    else
                    {
                        MessageBox.Show("Export cancelled by the user.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try blocks, such as the Word export or the
                // dialog itself; the full exception text is shown first.
                MessageBox.Show(ex.ToString());
                MessageBox.Show("The report can not be exported. Please contact IT Department.", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}
	}
}
