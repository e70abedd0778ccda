/*
 * Hosts a Crystal Reports viewer whose ReportSource the caller assigns before showing the form. On
 * load it sizes the report's paper for either label or default stock, picks a printer through
 * Tools.GetPrinter and appends the current default printer to the caption. On closing, the printer
 * captured at load is restored as default if the default has changed in between. The PDF button
 * exports either straight to PDF or, in the label mode set by the boolean constructor, through a
 * temporary Word document that is then converted.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

using MINONO;

namespace MINONO.Shared
{
    /// <summary>
    /// Minono Shared Forms - Report Form class
    /// </summary>
    public partial class frmReport : Form
    {
        /// <summary>
        /// When true, load applies LabelSize and the label printer choice. Otherwise the default
        /// paper size is used, with the same PageOrientation.
        /// </summary>
        public bool IsLabel = false;
        /// <summary>
        /// Set only by btnPrint_Click, just before the viewer's print call, and never reset to
        /// false here.
        /// </summary>
        public bool Printed = false;
        string strPrinterSel = "";
        /// <summary>
        /// Optional caller value. When it is non-empty, it is used as the printer to restore on
        /// closing, in place of the default printer read at load.
        /// </summary>
        public string OriginalPrinter = "";
        string strOriginalPrinter = "";
        /// <summary>
        /// Chooses the export path in btnExport2PDF_Click and whether lblExport is visible. Only
        /// the boolean constructor can set it to true.
        /// </summary>
        bool blnShowLabelExport = false;
        public AppConstants.PaperSizes LabelSize = AppConstants.PaperSizes.MinonoLabel;
        public AppConstants.PageOrientation PageOrientation = AppConstants.PageOrientation.Portrait;

        /// <summary>
        /// frmReport Contructor
        /// </summary>
        public frmReport()
        {
            InitializeComponent();
            blnShowLabelExport = false;
        }

        /// <summary>
        /// frmReport Contructor
        /// </summary>
        public frmReport(bool blnSLbl)
            : this()
        {
            // this() has already run InitializeComponent and set the flag to false, so this
            // assignment is the one that takes effect.
            blnShowLabelExport = blnSLbl;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Report Form Init Event

        /// <summary>
        /// Form Load event - sets up the printer and paper size
        /// and shows the default printer in the caption
        /// </summary>
        private void frmReport_Load(object sender, EventArgs e)
        {
            try
            {
                lblExport.Visible = blnShowLabelExport;

                if (OriginalPrinter != "")
                    strOriginalPrinter = OriginalPrinter;
                else
                    strOriginalPrinter = Tools.GetDefaultPrinterName();

                // An empty result means no printer was found, and it is replaced by a message
                // below.
                strPrinterSel = Tools.GetPrinter(IsLabel);

                // crvControl.ReportSource must already hold a ReportClass at this point. If it
                // holds another type, the cast throws, the catch below shows the message, and the
                // form still opens.
                if (IsLabel)
                    Tools.SetPrinterPaper((ReportClass) crvControl.ReportSource, LabelSize, PageOrientation);
                else
                    Tools.SetPrinterPaper((ReportClass) crvControl.ReportSource, AppConstants.PaperSizes.SizeDefault, PageOrientation);

                if (strPrinterSel == "")
                {
                    strPrinterSel = "There is no printer installed in this machine.";
                }

                string lPrinterStatus = "";
                // The caption shows the default printer in effect at this moment, which the
                // GetPrinter call above may have just set, not strPrinterSel.
                lPrinterStatus = "Default printer: " + Tools.GetDefaultPrinterName();

                // PadLeft(150) adds leading spaces until the string is 150 characters long. For
                // example, a 30-character status gets 120 spaces, which pushes the printer name
                // toward the right of the title bar. A status longer than 150 characters gets no
                // padding.
                this.Text += lPrinterStatus.PadLeft(150, ' ');
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region Report crViewer Events

        /// <summary>
        /// crViewer Control Load Event
        /// </summary>
        private void crvControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Crystal report viewer Click event
        /// </summary>
        private void crvControl_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Export Report Events
        /// <summary>
        /// Export To Excel Click event
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var xlsExport = new ExcelFormatOptions();
                var destOptions = new DiskFileDestinationOptions();
                var oRpt = (ReportDocument) crvControl.ReportSource;

                // An empty file name skips the export without showing any message.
                string strExpFile = Tools.GetFileNameToExport("EXPXLS", "Excel Files|*.xls");
                if (strExpFile.Length > 0)
                {
                    // Column widths follow the report layout rather than one constant width. The
                    // format and the disk destination are set on the document's ExportOptions
                    // before Export writes the file.
                    xlsExport.ExcelUseConstantColumnWidth = false;
                    destOptions.DiskFileName = strExpFile;
                    oRpt.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    oRpt.ExportOptions.ExportFormatType = ExportFormatType.Excel;
                    oRpt.ExportOptions.FormatOptions = xlsExport;
                    oRpt.ExportOptions.DestinationOptions = destOptions;
                    oRpt.Export();

                    MessageBox.Show("Export Completed", "Excel Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Export To Pdf Click event
        /// </summary>
        private void btnPDF_Click(object sender, EventArgs e)
        {
            try
            {
                var destOptions = new DiskFileDestinationOptions();
                var oRpt = (ReportDocument) crvControl.ReportSource;

                string strExpFile = Tools.GetFileNameToExport("EXPPDF", "Adobe Acrobat|*.pdf");

                if (strExpFile.Length > 0)
                {
                    // Tools.ExportToPDF writes the chosen file. An exception from it, or from the
                    // file-name prompt, goes to the catch below.
                    Tools.ExportToPDF(oRpt, strExpFile);
                    MessageBox.Show("Export Completed", "Excel Report", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Print the report
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The flag is set before PrintReport, so it is true even if that print call fails or
            // the user cancels it.
            Printed = true;
            crvControl.PrintReport();
        }

        #region Export to PDF
        /// <summary>
        /// Export report to pdf file
        /// </summary>
        private void btnExport2PDF_Click(object sender, EventArgs e)
        {
            ReportDocument oRpt;
            string strRpt = "";

            oRpt = (ReportDocument) crvControl.ReportSource;

            try
            {
                //Unselect report controls
                crvControl.Focus();

                // If blnShowLabelExport is true we must convert
                // the document using Label Format
                if (blnShowLabelExport)
                {
                    // The temporary Word file name combines the user name and the session id, so
                    // each user and session gets its own file in the temp folder. The delete just
                    // below removes any earlier file with the same name before the export.
                    strRpt = Path.Combine(Path.GetTempPath(), "Report" + Minono.g_strUserName + Minono.g_strSessionID + ".DOC");

                    Tools.DeleteFile(strRpt);
                    Tools.ExportToWord(oRpt, strRpt);

                    string strFilename, strDir;

                    dlgSaveExpFile.Filter = "pdf files (*.pdf)|*.pdf";
                    dlgSaveExpFile.FilterIndex = 1;
                    dlgSaveExpFile.FileName = "Report.pdf";
                    dlgSaveExpFile.InitialDirectory = Tools.GetUserInitialDirectory(Minono.g_strUserName);
                    dlgSaveExpFile.DefaultExt = "pdf";
                    dlgSaveExpFile.AddExtension = true;

                    // Cancelling the dialog skips the conversion but still reaches the delete of
                    // the temporary file below.
                    if (dlgSaveExpFile.ShowDialog() == DialogResult.OK)
                    {
                        strFilename = dlgSaveExpFile.FileName;
                        var fi = new FileInfo(strFilename);
                        strDir = fi.DirectoryName;
                        try
                        {
                            Cursor = Cursors.WaitCursor;

                            // Converts the Word document written above into the PDF the user
                            // chose. A failure is caught here, so the cursor is restored and the
                            // folder update and temp-file delete still run.
                            Tools.ConvertDocumentToPDF(strRpt, strFilename);
                            Cursor = Cursors.Default;

                            MessageBox.Show("Report exported successfully.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception)
                        {
                            Cursor = Cursors.Default;

                            MessageBox.Show("The report could not be exported.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        // Runs after every OK in the dialog, whether or not the conversion
                        // succeeded, and is given the directory of the chosen file.
                        Tools.UpdUserFolder(strDir);
                    }
                    else
                        MessageBox.Show("Export cancelled by the user.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    Tools.DeleteFile(strRpt);
                } // Label format
                else
                {
                    dlgSaveExpFile.Filter = "pdf files (*.pdf)|*.pdf";
                    dlgSaveExpFile.FilterIndex = 1;
                    dlgSaveExpFile.FileName = "Report.pdf";
                    dlgSaveExpFile.InitialDirectory = Tools.GetUserInitialDirectory(Minono.g_strUserName);
                    dlgSaveExpFile.DefaultExt = "pdf";
                    dlgSaveExpFile.AddExtension = true;

                    if (dlgSaveExpFile.ShowDialog() == DialogResult.OK)
                    {
                        string strFilename = dlgSaveExpFile.FileName;
                        // The directory of the file, for example "D:\Out\Report.pdf" gives "D:\Out".
                        string strDir = Path.GetDirectoryName(strFilename);

                        try
                        {
                            Cursor = Cursors.WaitCursor;

                            // In the direct path the report goes straight to PDF, with no
                            // intermediate file.
                            Tools.ExportToPDF(oRpt, strFilename);
                           
                            Cursor = Cursors.Default;

                            MessageBox.Show("Report exported successfully.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception)
                        {
                            Cursor = Cursors.Default;

                            MessageBox.Show("The report could not be exported.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        string isCitrix = Tools.IsCitrixSession() ? "Y" : "N";

                        Tools.UpdUserFolder(strDir);
                    }
                    else
                        MessageBox.Show("Export cancelled by the user.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                // Errors outside the inner try blocks, such as a failed Word export or a failure
                // while setting up the dialog, show the full exception text first and then a
                // generic message.
                MessageBox.Show(ex.ToString());
                MessageBox.Show("The report can not be exported. Please contact IT Department.", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region Report Form Close Event

        /// <summary>
        /// Minono Report Form Closing - Sets the Printer Back to the original one
        /// </summary>
        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Compares the printer to restore with the current default and calls SetDefaultPrinter
            // only when they differ, for example when the default became another printer while the
            // form was open.
            if (this.strOriginalPrinter != Tools.GetDefaultPrinterName())
            {
                Tools.myPrinters.SetDefaultPrinter(this.strOriginalPrinter);
            }
        }
        #endregion

        #endregion
    }
}
