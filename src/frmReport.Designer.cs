namespace MINONO.Shared
{
    partial class frmReport
    {
        private System.ComponentModel.IContainer components;

        public CrystalDecisions.Windows.Forms.CrystalReportViewer crvControl;
        private System.Windows.Forms.SaveFileDialog sfdFileName;
        public System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnExport2PDF;
        private System.Windows.Forms.Label lblExport;
        private System.Windows.Forms.SaveFileDialog dlgSaveExpFile;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.crvControl = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.sfdFileName = new System.Windows.Forms.SaveFileDialog();
            this.lblPosition = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnExport2PDF = new System.Windows.Forms.Button();
            this.lblExport = new System.Windows.Forms.Label();
            this.dlgSaveExpFile = new System.Windows.Forms.SaveFileDialog();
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
            this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExport.Location = new System.Drawing.Point(410, 7);
            this.lblExport.Name = "lblExport";
            this.lblExport.Size = new System.Drawing.Size(573, 24);
            this.lblExport.TabIndex = 3;
            this.lblExport.Text = resources.GetString("lblExport.Text");
            // 
            // frmReport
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
            this.Name = "frmReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Report";
            this.Load += new System.EventHandler(this.frmReport_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReport_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
