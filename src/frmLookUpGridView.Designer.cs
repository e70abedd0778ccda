using System;
using System.Data;
using System.Windows.Forms;

namespace MINONO.Shared
{
    public class frmLookUpGridView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLookUpGridView));
            this.grdvLookUp = new System.Windows.Forms.DataGridView();
            this.lblLegend = new System.Windows.Forms.Label();
            this.grbSearch = new System.Windows.Forms.GroupBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblSearchDisplay = new System.Windows.Forms.Label();
            this.grbNotes = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grbDates = new System.Windows.Forms.GroupBox();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSearchDates = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.grbIncludeDate = new System.Windows.Forms.GroupBox();
            this.lblIncludeDates = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.chkInclude = new System.Windows.Forms.CheckBox();
            this.dtFrom2 = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbOptionList = new System.Windows.Forms.GroupBox();
            this.cboList = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.grbOtherFilters = new System.Windows.Forms.GroupBox();
            this.rdoOther = new System.Windows.Forms.RadioButton();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdvLookUp)).BeginInit();
            this.grbSearch.SuspendLayout();
            this.grbNotes.SuspendLayout();
            this.grbDates.SuspendLayout();
            this.grbIncludeDate.SuspendLayout();
            this.grbOptionList.SuspendLayout();
            this.grbOtherFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdvLookUp
            // 
            this.grdvLookUp.AllowUserToAddRows = false;
            this.grdvLookUp.AllowUserToDeleteRows = false;
            this.grdvLookUp.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.grdvLookUp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdvLookUp.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdvLookUp.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdvLookUp.Location = new System.Drawing.Point(6, 12);
            this.grdvLookUp.MultiSelect = false;
            this.grdvLookUp.Name = "grdvLookUp";
            this.grdvLookUp.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdvLookUp.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdvLookUp.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grdvLookUp.Size = new System.Drawing.Size(295, 449);
            this.grdvLookUp.TabIndex = 0;
            this.grdvLookUp.VirtualMode = true;
            this.grdvLookUp.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvLookUp_CellDoubleClick);
            this.grdvLookUp.DoubleClick += new System.EventHandler(this.grdvLookUp_DoubleClick);
            this.grdvLookUp.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.grdvLookUp_CellValueNeeded);
            this.grdvLookUp.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdvLookUp_CellFormatting);
            this.grdvLookUp.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvLookUp_CellClick);
            this.grdvLookUp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvLookUp_KeyDown);
            this.grdvLookUp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdvLookUp_KeyPress);
            this.grdvLookUp.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvLookUp_CellContentClick);
            // 
            // lblLegend
            // 
            this.lblLegend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLegend.AutoSize = true;
            this.lblLegend.ForeColor = System.Drawing.Color.Brown;
            this.lblLegend.Location = new System.Drawing.Point(3, 468);
            this.lblLegend.Name = "lblLegend";
            this.lblLegend.Size = new System.Drawing.Size(254, 13);
            this.lblLegend.TabIndex = 2;
            this.lblLegend.Text = "Press Enter or Double click to Select the current row";
            // 
            // grbSearch
            // 
            this.grbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSearch.Controls.Add(this.txtDesc);
            this.grbSearch.Controls.Add(this.lblSearchDisplay);
            this.grbSearch.Location = new System.Drawing.Point(5, 180);
            this.grbSearch.Name = "grbSearch";
            this.grbSearch.Size = new System.Drawing.Size(396, 44);
            this.grbSearch.TabIndex = 5;
            this.grbSearch.TabStop = false;
            this.grbSearch.Text = "Search";
            this.grbSearch.Visible = false;
            this.grbSearch.Enter += new System.EventHandler(this.grbSearch_Enter);
            // 
            // txtDesc
            // 
            this.txtDesc.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDesc.Location = new System.Drawing.Point(82, 16);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(300, 20);
            this.txtDesc.TabIndex = 1;
            this.txtDesc.TextChanged += new System.EventHandler(this.txtDesc_TextChanged);
            this.txtDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDesc_KeyDown);
            this.txtDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDesc_KeyPress);
            // 
            // lblSearchDisplay
            // 
            this.lblSearchDisplay.Location = new System.Drawing.Point(13, 16);
            this.lblSearchDisplay.Name = "lblSearchDisplay";
            this.lblSearchDisplay.Size = new System.Drawing.Size(68, 16);
            this.lblSearchDisplay.TabIndex = 0;
            this.lblSearchDisplay.Text = "Description:";
            this.lblSearchDisplay.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // grbNotes
            // 
            this.grbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbNotes.Controls.Add(this.lblNote);
            this.grbNotes.Controls.Add(this.label2);
            this.grbNotes.Location = new System.Drawing.Point(6, 2);
            this.grbNotes.Name = "grbNotes";
            this.grbNotes.Size = new System.Drawing.Size(396, 65);
            this.grbNotes.TabIndex = 6;
            this.grbNotes.TabStop = false;
            this.grbNotes.Visible = false;
            // 
            // lblNote
            // 
            this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNote.Location = new System.Drawing.Point(38, 16);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(347, 40);
            this.lblNote.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Note:";
            // 
            // grbDates
            // 
            this.grbDates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbDates.Controls.Add(this.dtTo);
            this.grbDates.Controls.Add(this.dtFrom);
            this.grbDates.Controls.Add(this.label3);
            this.grbDates.Controls.Add(this.label1);
            this.grbDates.Controls.Add(this.lblSearchDates);
            this.grbDates.Location = new System.Drawing.Point(6, 2);
            this.grbDates.Name = "grbDates";
            this.grbDates.Size = new System.Drawing.Size(396, 48);
            this.grbDates.TabIndex = 7;
            this.grbDates.TabStop = false;
            this.grbDates.Text = "Date Range";
            this.grbDates.Visible = false;
            this.grbDates.Enter += new System.EventHandler(this.grbDates_Enter);
            // 
            // dtTo
            // 
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTo.Location = new System.Drawing.Point(246, 18);
            this.dtTo.Name = "dtTo";
            this.dtTo.Size = new System.Drawing.Size(95, 20);
            this.dtTo.TabIndex = 5;
            this.dtTo.ValueChanged += new System.EventHandler(this.dtTo_ValueChanged);
            // 
            // dtFrom
            // 
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFrom.Location = new System.Drawing.Point(123, 18);
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Size = new System.Drawing.Size(91, 20);
            this.dtFrom.TabIndex = 4;
            this.dtFrom.ValueChanged += new System.EventHandler(this.dtFrom_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(213, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "To";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(85, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "From";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSearchDates
            // 
            this.lblSearchDates.Location = new System.Drawing.Point(17, 18);
            this.lblSearchDates.Name = "lblSearchDates";
            this.lblSearchDates.Size = new System.Drawing.Size(68, 19);
            this.lblSearchDates.TabIndex = 1;
            this.lblSearchDates.Text = "Date:";
            this.lblSearchDates.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(334, 465);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(68, 22);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grbIncludeDate
            // 
            this.grbIncludeDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbIncludeDate.Controls.Add(this.lblIncludeDates);
            this.grbIncludeDate.Controls.Add(this.lblText);
            this.grbIncludeDate.Controls.Add(this.chkInclude);
            this.grbIncludeDate.Controls.Add(this.dtFrom2);
            this.grbIncludeDate.Controls.Add(this.label5);
            this.grbIncludeDate.Location = new System.Drawing.Point(6, 73);
            this.grbIncludeDate.Name = "grbIncludeDate";
            this.grbIncludeDate.Size = new System.Drawing.Size(396, 48);
            this.grbIncludeDate.TabIndex = 9;
            this.grbIncludeDate.TabStop = false;
            this.grbIncludeDate.Text = "Include";
            this.grbIncludeDate.Visible = false;
            // 
            // lblIncludeDates
            // 
            this.lblIncludeDates.Location = new System.Drawing.Point(176, 21);
            this.lblIncludeDates.Name = "lblIncludeDates";
            this.lblIncludeDates.Size = new System.Drawing.Size(86, 19);
            this.lblIncludeDates.TabIndex = 1;
            this.lblIncludeDates.Text = "Date:";
            this.lblIncludeDates.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(6, 20);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(0, 13);
            this.lblText.TabIndex = 6;
            this.lblText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkInclude
            // 
            this.chkInclude.AutoSize = true;
            this.chkInclude.Location = new System.Drawing.Point(120, 20);
            this.chkInclude.Name = "chkInclude";
            this.chkInclude.Size = new System.Drawing.Size(61, 17);
            this.chkInclude.TabIndex = 5;
            this.chkInclude.Text = "Include";
            this.chkInclude.UseVisualStyleBackColor = true;
            this.chkInclude.CheckedChanged += new System.EventHandler(this.chkInclude_CheckedChanged);
            // 
            // dtFrom2
            // 
            this.dtFrom2.Enabled = false;
            this.dtFrom2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFrom2.Location = new System.Drawing.Point(294, 20);
            this.dtFrom2.Name = "dtFrom2";
            this.dtFrom2.Size = new System.Drawing.Size(91, 20);
            this.dtFrom2.TabIndex = 4;
            this.dtFrom2.ValueChanged += new System.EventHandler(this.dtFrom2_ValueChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(256, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 19);
            this.label5.TabIndex = 2;
            this.label5.Text = "From";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(261, 465);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 22);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grbOptionList
            // 
            this.grbOptionList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbOptionList.Controls.Add(this.cboList);
            this.grbOptionList.Controls.Add(this.label4);
            this.grbOptionList.Location = new System.Drawing.Point(6, 113);
            this.grbOptionList.Name = "grbOptionList";
            this.grbOptionList.Size = new System.Drawing.Size(395, 48);
            this.grbOptionList.TabIndex = 11;
            this.grbOptionList.TabStop = false;
            this.grbOptionList.Text = "Search";
            this.grbOptionList.Visible = false;
            // 
            // cboList
            // 
            this.cboList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboList.FormattingEnabled = true;
            this.cboList.Items.AddRange(new object[] {
            "<NULL>",
            "YES"});
            this.cboList.Location = new System.Drawing.Point(70, 17);
            this.cboList.Name = "cboList";
            this.cboList.Size = new System.Drawing.Size(174, 21);
            this.cboList.TabIndex = 258;
            this.cboList.Tag = "";
            this.cboList.SelectedIndexChanged += new System.EventHandler(this.cboList_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(29, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 21);
            this.label4.TabIndex = 259;
            this.label4.Text = "View:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // grbOtherFilters
            // 
            this.grbOtherFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbOtherFilters.Controls.Add(this.rdoOther);
            this.grbOtherFilters.Controls.Add(this.rdoAll);
            this.grbOtherFilters.Controls.Add(this.label6);
            this.grbOtherFilters.Controls.Add(this.label7);
            this.grbOtherFilters.Location = new System.Drawing.Point(5, 221);
            this.grbOtherFilters.Name = "grbOtherFilters";
            this.grbOtherFilters.Size = new System.Drawing.Size(396, 48);
            this.grbOtherFilters.TabIndex = 12;
            this.grbOtherFilters.TabStop = false;
            this.grbOtherFilters.Text = "Search";
            this.grbOtherFilters.Visible = false;
            // 
            // rdoOther
            // 
            this.rdoOther.AutoSize = true;
            this.rdoOther.Location = new System.Drawing.Point(93, 18);
            this.rdoOther.Name = "rdoOther";
            this.rdoOther.CheckedChanged += new System.EventHandler(this.rdoOther_CheckedChanged);
            this.rdoOther.Size = new System.Drawing.Size(42, 17);
            this.rdoOther.TabIndex = 9;
            this.rdoOther.TabStop = true;
            this.rdoOther.Text = "Opt";
            this.rdoOther.UseVisualStyleBackColor = true;
            // 
            // rdoAll
            // 
            this.rdoAll.AutoSize = true;
            this.rdoAll.Location = new System.Drawing.Point(51, 18);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(36, 17);
            this.rdoAll.TabIndex = 8;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "All";
            this.rdoAll.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "View:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 13);
            this.label7.TabIndex = 6;
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "Add.ICO");
            this.imlIcons.Images.SetKeyName(1, "Modify.ICO");
            this.imlIcons.Images.SetKeyName(2, "Delete.ICO");
            this.imlIcons.Images.SetKeyName(3, "View.ICO");
            this.imlIcons.Images.SetKeyName(4, "closed.bmp");
            this.imlIcons.Images.SetKeyName(5, "ARW07DN.ICO");
            this.imlIcons.Images.SetKeyName(6, "xlssht.bmp");
            this.imlIcons.Images.SetKeyName(7, "updpdf.bmp");
            this.imlIcons.Images.SetKeyName(8, "APPROVE.BMP");
            this.imlIcons.Images.SetKeyName(9, "closed.bmp");
            this.imlIcons.Images.SetKeyName(10, "goto_16x16.gif");
            this.imlIcons.Images.SetKeyName(11, "addr.bmp");
            this.imlIcons.Images.SetKeyName(12, "pdficon_16.gif");
            this.imlIcons.Images.SetKeyName(13, "Ok.ico");
            this.imlIcons.Images.SetKeyName(14, "mglass.gif");
            this.imlIcons.Images.SetKeyName(15, "addr.bmp");
            this.imlIcons.Images.SetKeyName(16, "newwksht.bmp");
            this.imlIcons.Images.SetKeyName(17, "newwkshtActual.bmp");
            this.imlIcons.Images.SetKeyName(18, "Treeview.GIF");
            this.imlIcons.Images.SetKeyName(19, "copybom.bmp");
            this.imlIcons.Images.SetKeyName(20, "swichBOM.bmp");
            this.imlIcons.Images.SetKeyName(21, "empty.bmp");
            this.imlIcons.Images.SetKeyName(22, "gray.bmp");
            // 
            // frmLookUpGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 490);
            this.Controls.Add(this.grbOtherFilters);
            this.Controls.Add(this.grbOptionList);
            this.Controls.Add(this.grbSearch);
            this.Controls.Add(this.grbDates);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbIncludeDate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblLegend);
            this.Controls.Add(this.grbNotes);
            this.Controls.Add(this.grdvLookUp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLookUpGridView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmLookUpGridView";
            this.Load += new System.EventHandler(this.frmLookUpGridView_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmLookUpGridView_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLookUpGridView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grdvLookUp)).EndInit();
            this.grbSearch.ResumeLayout(false);
            this.grbSearch.PerformLayout();
            this.grbNotes.ResumeLayout(false);
            this.grbDates.ResumeLayout(false);
            this.grbIncludeDate.ResumeLayout(false);
            this.grbIncludeDate.PerformLayout();
            this.grbOptionList.ResumeLayout(false);
            this.grbOtherFilters.ResumeLayout(false);
            this.grbOtherFilters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public System.Windows.Forms.DataGridView grdvLookUp;
        private System.Windows.Forms.GroupBox grbSearch;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label lblSearchDisplay;
        private System.Windows.Forms.GroupBox grbNotes;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grbDates;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblSearchDates;
        private System.Windows.Forms.GroupBox grbIncludeDate;
        private System.Windows.Forms.DateTimePicker dtFrom2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblIncludeDates;
        private System.Windows.Forms.CheckBox chkInclude;
        private System.Windows.Forms.Label lblText;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Label lblLegend;
        private System.Windows.Forms.GroupBox grbOptionList;
        public System.Windows.Forms.ComboBox cboList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox grbOtherFilters;
        private System.Windows.Forms.RadioButton rdoOther;
        private System.Windows.Forms.RadioButton rdoAll;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ImageList imlIcons;
        string strGroupBoxName = "";
        string strNextCtrlName = "";
        public string formTitle = "Look Up";
        int intFormHeight = 0;
        public bool blnSelectionEnabled = true;
        public bool blnAllowNothingSelected = false;
        public bool blnViewNote = false;
        public string strNote = "";
        public bool blnMultiSelectorCol = false;
        public string strSelectedKeys = "";
        public bool blnViewFilter = false;
        public string FieldToFind = "Description";
        public bool blnViewDateFilter = false;
        public string DatesToFind = "Dates";
        public System.DateTime dtfromDate = System.DateTime.Now.AddDays(-365);
        public System.DateTime dttoDate = System.DateTime.Now;
        public bool blnViewIncludeDateFilter = false;
        public string IncludeDatesToFind = "Dates";
        public System.DateTime dtIncludefromDate = System.DateTime.Now.AddDays(-365);
        public string strAuxRowFilter = "";
        public bool blnViewOtherFilter = false;
        public string strCaptionOtherFilter = "";
        public string strFieldOtherFilter = "";
        public string strValueOtherFilter = "";
        public string strFieldOtherFilter2 = "";
        public string strValueOtherFilter2 = "";
        public bool blnViewComboFilter = false;
        public string ColumnToFind = "";
        private string[] strArrCtrlName;
        private Form frmActive;
        private int intColumnMaster;

        public System.Collections.Generic.Dictionary<string, string> dctList = new System.Collections.Generic.Dictionary<string, string>();
        private GroupBox grbActive;
        public string strColumnToPaint = "";
        public string strColumnStatus = "";
        public string strColumnStatusValue = "";
        public System.Drawing.Color colPaintCellColor = System.Drawing.Color.White;
        public string strColumnStatusColor = "";
        public string strColumnToPaint2 = "";
        public string strColumnStatus2 = "";
        public string strColumnStatusColor2 = "";
        public string strColumnToPaint3 = "";
        public string strColumnStatus3 = "";
        public string strColumnStatusColor3 = "";


        private string[] arrstrColumnColor;
        public string[] arrstrColFormatNum0;
        public string[] arrstrColFormatNum1;
        public string[] arrstrColFormatNum2;
        public string[] arrstrColFormatNum4;
        public string[] arrstrColFormatNum7;
        public string[] arrstrColFormatDate;
        public string[] arrstrColFormatHidden;
        public string[] arrstrColFormatCheckBox;
        public string[] arrstrColFormatCenterAlign;
        public string strColFormatButton;
        public string strColFormatImage;
        public string strColumnToPrintPDF;
        public string strColumnToLoadPDF;




        public string[] arrstrColFormatHotKey;
        public string ColFormatReadOnly;
        public string Col2FormatReadOnly;
        public int Col2MinSize;
        public string Col3FormatSize;
        public int Col3MinSize;


        int intMinWidth = 0;

        private bool blnAutoPopulate = true;
        private string strReturnValue = "";

        private DGVTools.ColumnFormat[] gcfCols;
        public string strHeaderText;


        public bool blnDblClick=false;
        public string strColumnToDblClick = "";
        public string strColumnToDblClick2 = "";
        public string strColumnToClick = "";


        private CustomValidation customValidation;
        public CustomValidation CustomValidator { get { return customValidation; } set { customValidation = value; } }

        private OpenForm openForm;
        public OpenForm LoadForm { get { return openForm; } set { openForm = value; } }

        private OpenDocument openDocument;
        public OpenDocument LoadDocument { get { return openDocument; } set { openDocument = value; } }

        private OpenForm2 openForm2;
        public OpenForm2 LoadForm2 { get { return openForm2; } set { openForm2 = value; } }
        

        public bool AutoPopulate
        {
            set { blnAutoPopulate = value; }
        }
        public string ReturnValue
        {
            get { return strReturnValue; }
        }

        public delegate bool CustomValidation(System.Data.DataTable dtblSource);
        public delegate void OpenForm(System.Data.DataRow drw, bool blnAddItem);
        public delegate void OpenDocument(System.Data.DataRow drw);
        public delegate void OpenForm2(System.Data.DataRow drw, bool blnAddItem);


        public bool ValidateData()
        {
            System.Data.DataTable dt = DGVTools.GetTable(grdvLookUp);
            if (CustomValidator != null)
                return CustomValidator(dt);
            else
                return true;
        }
        #region Constructors
        public frmLookUpGridView()
        {
            InitializeComponent();
        }
        public frmLookUpGridView(System.Windows.Forms.Form frmNew, string strGroupboxName,string[] strNextControlName)
        {
            InitializeComponent();
            frmActive = new System.Windows.Forms.Form();
            frmActive = frmNew;
            strGroupBoxName = strGroupboxName;
            strNextCtrlName = "";
            intColumnMaster = -1;
            strArrCtrlName = strNextControlName;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }
        public frmLookUpGridView(System.Windows.Forms.Form frmNew, System.Windows.Forms.GroupBox grbBox,string[] strNextControlName)
        {
            InitializeComponent();
            
            frmActive = new System.Windows.Forms.Form();
            frmActive = frmNew;
            strGroupBoxName = "";
            strNextCtrlName = "";
            intColumnMaster = -1;
            strArrCtrlName = strNextControlName;
            grbActive = grbBox;
            this.Owner = frmNew.MdiParent;
        }
        public frmLookUpGridView(System.Windows.Forms.Form frmNew, string strGroupboxName, string strNextControlName)
        {
            InitializeComponent();
            frmActive = new System.Windows.Forms.Form();
            frmActive = frmNew;
            strGroupBoxName = strGroupboxName;
            strNextCtrlName = strNextControlName;
            intColumnMaster = -1;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }
        public frmLookUpGridView(System.Windows.Forms.Form frmNew)
        {
            InitializeComponent();
            frmActive = new System.Windows.Forms.Form();
            frmActive = frmNew;
            intColumnMaster = -1;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }
        public frmLookUpGridView(System.Windows.Forms.Form frmNew, int iColMaster)
        {
            InitializeComponent();
            frmActive = new System.Windows.Forms.Form();
            frmActive = frmNew;
            intColumnMaster = iColMaster;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }
        #endregion

        #region Show Grid Events

        public void ShowGridData(System.Data.DataTable dt, string pstrType)
        {
            try
            {
                ShowGridDataEx(dt);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }
        public void ShowGridData(System.Data.DataTable dt)
        {
            try
            {
                ShowGridDataEx(dt);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            lblLegend.Visible = blnSelectionEnabled && !blnMultiSelectorCol;
        }

        public void ShowGridData(System.Data.DataTable dt, int intColumn)
        {
            try
            {
                ShowGridDataEx(dt);
                intColumnMaster = intColumn;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function adjusts the size of the form according to the size of the grid
        /// </summary>
        /// <param name="dt"></param>
        public void ShowGridDataEx(System.Data.DataTable dt)
        {
            try
            {
                grdvLookUp.Refresh();
                grdvLookUp.Width = dt.Columns.Count * 80 + 60;

                if (blnMultiSelectorCol)
                {
                    dt.Columns.Add("SEL", typeof (bool)); 
                }

                FormatDgvGrid(dt);

                int resultWidth=DGVTools.BindToTable(grdvLookUp,dt,this.gcfCols);

                resultWidth += 55; //Sumar al total de la grilla

                //Calcular el tamaño máximo a mostrar
                if (resultWidth >= 800)
                    grdvLookUp.Width = 800;
                else
                    if (blnViewFilter || blnViewNote || blnViewComboFilter || blnViewDateFilter)
                        grdvLookUp.Width = Math.Max(resultWidth, grbSearch.Width + 2);
                    else
                        grdvLookUp.Width = Math.Max(resultWidth, lblLegend.Width);
                


                //Ajustar ancho del form en función a la grilla
                if (grdvLookUp.Width + 20 > intMinWidth)
                    this.Width = grdvLookUp.Width + 20;

                else
                    this.Width = intMinWidth + 300;


                this.Filter();
                

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }


        }

        public void FormatDgvGrid(System.Data.DataTable dtData)
        {

            bool blnNextColumnAsDropDown = true;

            int intColorColumn = 0;
            arrstrColumnColor = new string[0] { };

            if (blnNextColumnAsDropDown)
            {
                string[] strcolumns = new string[] { "" };
                int j = 0;
                string[] strColHidden = new string[] { };

                strcolumns = Tools.RedimArrayString(strcolumns, dtData.Columns.Count);

                for (int i = 0; i < dtData.Columns.Count; i++)
                {
                    strcolumns[i] = dtData.Columns[i].ColumnName;

                    if (dtData.Columns[i].ColumnName.EndsWith("_hidden") || dtData.Columns[i].ColumnName.EndsWith("_hide") || dtData.Columns[i].ColumnName.EndsWith("_Color"))
                    {
                        Array.Resize(ref strColHidden, j + 1);
                        strColHidden[j] = strcolumns[i];
                        j++;
                    }
                    else if (dtData.Columns[i].ColumnName.EndsWith("_backcolor"))
                    {
                        intColorColumn = arrstrColumnColor.Length;
                        Array.Resize(ref arrstrColumnColor, intColorColumn + 1);
                        arrstrColumnColor[intColorColumn] = strcolumns[i];
                    }

                }

                this.gcfCols = DGVTools.ColumnFormatFromString(strcolumns);

                if (strColHidden.Length > 0 && strColHidden[0] != "")
                    DGVTools.ColumnHide(gcfCols, strColHidden);
                if (arrstrColumnColor.Length > 0)
                    DGVTools.ColumnHide(gcfCols, arrstrColumnColor);

                if (arrstrColFormatNum0 != null)
                    DGVTools.ColumnNumeric( gcfCols,arrstrColFormatNum0, "F0");
                if (arrstrColFormatNum1 != null)
                    DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum1,"F1");
                if (arrstrColFormatNum2 != null)
                    DGVTools.ColumnNumeric( gcfCols,arrstrColFormatNum2, "F2");
                if (arrstrColFormatNum4 != null)
                    DGVTools.ColumnNumeric( gcfCols,arrstrColFormatNum4, "F4");
                if (arrstrColFormatNum7 != null)
                    DGVTools.ColumnNumeric( gcfCols,arrstrColFormatNum7, "F7");

                if (arrstrColFormatDate != null)
                    DGVTools.ColumnDate( gcfCols,arrstrColFormatDate);

                if (arrstrColFormatHidden != null)
                    DGVTools.ColumnHide( gcfCols,arrstrColFormatHidden);
                if (arrstrColFormatHotKey != null)
                    DGVTools.ColumnHotKey( gcfCols,arrstrColFormatHotKey);
                if (arrstrColFormatCheckBox != null)
                    DGVTools.ColumnCheckBox( gcfCols, arrstrColFormatCheckBox);
                if (arrstrColFormatCenterAlign != null)
                    DGVTools.ColumnCenterAlign( gcfCols,arrstrColFormatCenterAlign);

                if ((ColFormatReadOnly != null))
                    DGVTools.ColumnReadOnly( gcfCols, ColFormatReadOnly, false);
                if ((Col2FormatReadOnly != null))
                    DGVTools.ColumnReadOnly( gcfCols, Col2FormatReadOnly, false);
                if ((Col2MinSize > 0) && (Col2FormatReadOnly != null))
                    DGVTools.ColumnMinWidth( gcfCols, Col2FormatReadOnly, Col2MinSize);

                if ((Col3MinSize > 0) && (Col3FormatSize != null))
                    DGVTools.ColumnMinWidth( gcfCols, Col3FormatSize, Col3MinSize);

                if (strColFormatButton != null)
                    DGVTools.ColumnButton( gcfCols, strColFormatButton);

                if (strColFormatImage != null)
                    DGVTools.ColumnImage( gcfCols, strColFormatImage, imlIcons.Images[12]);

            }


            if (blnMultiSelectorCol)
                btnOK.Visible = true;
            
        }

        private void Filter()
        {
            string strFilter = "";
            if (DGVTools.GetTable(grdvLookUp).Rows.Count > 0)
            {
                if (blnViewFilter && txtDesc.Text.Trim() != "")
                {
                    strFilter = strFilter + FieldToFind + " like '%" + txtDesc.Text.Trim() + "%'";

                }
                if (blnViewComboFilter && cboList.SelectedIndex >= 0 && ColumnToFind != "")
                {
                    if ((cboList.SelectedIndex > 0 || cboList.SelectedValue.ToString() != ""))
                    {
                        strFilter = strFilter + (strFilter != "" ? " AND " : "") + ColumnToFind + "  = '" + cboList.SelectedValue.ToString() + "'";
                    }
                }
                if (blnViewDateFilter && DatesToFind != "")
                {
                    strFilter = strFilter + (strFilter != "" ? "AND " : "")
                                + " " + DatesToFind + "  >=   #" + dtFrom.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                "#   AND  " + DatesToFind + " <=  #" + dtTo.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "#  ";
                }

                if (blnViewIncludeDateFilter && IncludeDatesToFind != "")
                {
                    string strExtraCond = "";
                    if (chkInclude.Checked)
                    {
                        strExtraCond = (strAuxRowFilter != "" ? " OR " : "") + IncludeDatesToFind + "  >=   #"
                                        + dtFrom2.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture) + "#  ";
                    }
                    // The clause is left out when there is neither an aux filter nor a ticked date.
                    if (strAuxRowFilter + strExtraCond != "")
                        strFilter = strFilter + (strFilter != "" ? "AND " : " ")
                                + " ( " + strAuxRowFilter + " " + strExtraCond + ")";
                }
                if (blnViewOtherFilter)
                {
                    if (rdoOther.Checked)
                    {
                        strFilter = strFilter + (strFilter != "" ? "AND " : " ")
                                    + strFieldOtherFilter + "='" + strValueOtherFilter + "'";
                        if (strValueOtherFilter2 != "")
                        {
                            strFilter = strFilter + " AND "
                                + strFieldOtherFilter2 + "='" + strValueOtherFilter2 + "'";

                        }
                    }
                }
                DGVTools.GetTable(grdvLookUp).DefaultView.RowFilter = strFilter;
            }
        }
        #endregion

        #region Form Events
        private void frmLookUpGridView_Load(object sender, System.EventArgs e)
        {
            this.Text = this.formTitle;
            MINONO.Shared.Minono.g_blnF2 = true;

            MINONO.Shared.Minono.blnLookUpSelected = false;
            
            intFormHeight = grdvLookUp.Top + grdvLookUp.Height + lblLegend.Height + 34;
            int y = 4;
            int grbY = 2;

            #region ViewNote
            if (this.blnViewNote)
            {
                y = y + grbNotes.Height + 2;
                intFormHeight = intFormHeight + grbNotes.Height + 2;
                grbNotes.Visible = true;
                lblNote.Text = strNote;
                grbY = grbY + grbNotes.Height + 2;

                if (intMinWidth<this.lblNote.Width)
                    intMinWidth = this.lblNote.Width;
            }
             grbSearch.Top = grbY;
            #endregion

            #region ViewFilters
            if (this.blnViewFilter)
            {
                y = y + grbSearch.Height + 2;
                intFormHeight = intFormHeight + grbSearch.Height + 2;
                grbSearch.Visible = true;
                lblSearchDisplay.Text = FieldToFind.Replace("[","").Replace("]","") + ": ";
                lblSearchDisplay.AutoSize = true;
                txtDesc.Left = lblSearchDisplay.Left + lblSearchDisplay.Width + 3;
                grbY = grbY + grbSearch.Height + 2;

                if (intMinWidth < txtDesc.Width)
                    intMinWidth = txtDesc.Width;
            }
            grbOptionList.Top = grbY;

            if (this.blnViewComboFilter)
            {
                y = y + grbOptionList.Height + 2;
                intFormHeight = intFormHeight + grbOptionList.Height + 2;
                grbOptionList.Visible = true;
                cboList.DataSource = new System.Windows.Forms.BindingSource(dctList, null);
                cboList.DisplayMember = "Value";
                cboList.ValueMember = "Key";
                cboList.SelectedIndex = 0;
                cboList_SelectedIndexChanged(sender,e);
                
                
                grbY = grbY + grbOptionList.Height + 2;

                if (intMinWidth < grbOptionList.Width)
                    intMinWidth = grbOptionList.Width;
            }
            grbDates.Top = grbY;

            if (this.blnViewDateFilter)
            {
                y = y + grbDates.Height + 2;
                intFormHeight = intFormHeight + grbDates.Height + 2;
                grbDates.Visible = true;
                dtFrom.Value = dtfromDate;
                dtTo.Value = dttoDate;
                lblSearchDates.Text = DatesToFind.Replace("[","").Replace("]","") + ": ";
                grbY = grbY + grbDates.Height + 2;

                if (intMinWidth < grbDates.Width)
                    intMinWidth = grbDates.Width;
            }
            grbIncludeDate.Top = grbY;
            if (this.blnViewIncludeDateFilter)
            {
                y = y + grbIncludeDate.Height + 2;
                intFormHeight = intFormHeight + grbIncludeDate.Height + 2;
                grbIncludeDate.Visible = true;
                dtFrom2.Value = dtIncludefromDate;
                lblIncludeDates.Text = IncludeDatesToFind.Replace("[","").Replace("]","") + ": ";
                grbY = grbY + grbIncludeDate.Height + 2;

                if (intMinWidth < grbIncludeDate.Width)
                    intMinWidth = grbIncludeDate.Width;
            }

            grbOtherFilters.Top = grbY;
            if (this.blnViewOtherFilter)
            {
                y = y + grbOtherFilters.Height + 2;
                intFormHeight = intFormHeight + grbOtherFilters.Height + 2;
                grbOtherFilters.Visible = true;
                if (strCaptionOtherFilter != "")
                    rdoOther.Text = strCaptionOtherFilter;
                if (strValueOtherFilter != "")
                {
                    rdoOther.Enabled = true;
                    rdoOther.Checked = true;
                }
                else
                {
                    rdoOther.Enabled = false;
                    rdoAll.Checked = true;
                }
                
            }
            grdvLookUp.Top = y;
            #endregion
            
            lblText.Text = strHeaderText;

            this.Height = intFormHeight;

            if (grdvLookUp.Width + 20 > intMinWidth)
                this.Width = grdvLookUp.Width + 20;

            else
            {
                this.Width = intMinWidth + 150;
                grdvLookUp.Width = intMinWidth;
            }
            grdvLookUp.VirtualMode=true;
            
            
        }
        private void grdvLookUp_DoubleClick(object sender, System.EventArgs e)
        {
            if (blnSelectionEnabled)
            {
                System.Data.DataTable dt = DGVTools.GetTable(grdvLookUp);
                int x = 0;
                if (dt != null && dt.Rows.Count > 0 && grdvLookUp.Rows.Count > 0)
                {
                    if (grbActive != null)
                    {
                        foreach (string strsender in strArrCtrlName)
                        {
                            //Cargamos el valor en cada uno de los campos solicitados
                            strNextCtrlName = strsender;
                            foreach (Control ctl in grbActive.Controls)
                            {
                                if (ctl.Name == strNextCtrlName)
                                {
                                    if (dt.Columns.Count > 1)
                                        ctl.Text = grdvLookUp.CurrentRow.Cells[x].Value.ToString();
                                    else
                                        ctl.Text = "";
                                    if (x == 0
                                       && (ctl is TextBox))
                                        ((TextBox)ctl).Modified = true;
                                    Minono.blnLookUpSelected = true;   
                                }
                            }
                            x++;
                        }
                    }
                    else
                    {
                        if (strNextCtrlName != "" || strArrCtrlName != null)
                        {
                            foreach (Control ctlfrm in frmActive.Controls)
                            {
                                if (ctlfrm.Name == strGroupBoxName)
                                {
                                    if (strNextCtrlName != "")
                                    {
                                        foreach (Control ctl in ctlfrm.Controls)
                                        {
                                            if (ctl.Name == strNextCtrlName)
                                            {
                                                if (dt.Columns.Count > 1)
                                                    ctl.Text = grdvLookUp.CurrentRow.Cells[1].Value.ToString();
                                                else
                                                    ctl.Text = "";
                                                if (ctl is TextBox)
                                                    ((TextBox)ctl).Modified = true;
                                                Minono.blnLookUpSelected = true;    
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Cargamos el valor en cada uno de los campos solicitados
                                        foreach (string strsender in strArrCtrlName)
                                        {
                                            strNextCtrlName = strsender;
                                            foreach (Control ctl in ctlfrm.Controls)
                                            {
                                                if (ctl.Name == strNextCtrlName)
                                                {
                                                    if (dt.Columns.Count > 1)
                                                        ctl.Text = grdvLookUp.CurrentRow.Cells[x].Value.ToString();
                                                    else
                                                        ctl.Text = "";
                                                    if (x == 0
                                                       && (ctl is TextBox))
                                                        ((TextBox)ctl).Modified = true;
                                                    Minono.blnLookUpSelected = true;   
                                                }
                                            }
                                            x++;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    this.Visible = false;
                    if (strArrCtrlName == null)
                    {
                        if (blnAutoPopulate)
                        {
                            if (frmActive != null)
                            {
                                if (intColumnMaster != -1)
                                {
                                    frmActive.ActiveControl.Text = grdvLookUp.CurrentRow.Cells[intColumnMaster].Value.ToString();
                                    ((TextBox)frmActive.ActiveControl).Modified = true;
                                    Minono.blnLookUpSelected = true;
                                }
                                else
                                {
                                    frmActive.ActiveControl.Text = grdvLookUp.CurrentRow.Cells[0].Value.ToString();
                                    ((TextBox)frmActive.ActiveControl).Modified = true;
                                    Minono.blnLookUpSelected = true;
                                    
                                }
                            }
                            else
                            {
                                System.Windows.Forms.Form.ActiveForm.ActiveMdiChild.ActiveControl.Text = grdvLookUp.CurrentRow.Cells[0].Value.ToString();
                                ((TextBox)System.Windows.Forms.Form.ActiveForm.ActiveMdiChild.ActiveControl).Modified = true;
                                Minono.blnLookUpSelected = true;
                            }
                        }
                        else
                        {
                            if (intColumnMaster != -1)
                                this.strReturnValue = grdvLookUp.CurrentRow.Cells[intColumnMaster].Value.ToString();
                            else
                                this.strReturnValue = grdvLookUp.CurrentRow.Cells[0].Value.ToString();
                        }
                    }
                    this.Close();

                }
                else
                {
                    this.Close();
                }
            }
        }

        private void grdvLookUp_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridView dgView = (sender as DataGridView);
                DataGridViewRow dgvRow = dgView.Rows[e.RowIndex];
                DataRow drw = DGVTools.GetCurrentRow(dgView);

                if (blnDblClick)
                {
                    if (strColumnToDblClick != string.Empty)
                    {
                        if (e.ColumnIndex == dgView.Columns[strColumnToDblClick].Index)
                        {
                            if (LoadForm != null)
                            {
                                LoadForm(drw, false);
                            }
                        }
                    }
                    //Mostrar el Documento
                    if (strColumnToDblClick2 != string.Empty)
                    {
                        
                        if (e.ColumnIndex == dgView.Columns[strColumnToDblClick2].Index)
                        {
                            if (LoadDocument != null)
                            {
                                LoadDocument(drw);
                                
                            }
                        }
                    }
                }

            }

        }


        private void grdvLookUp_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridView dgView = (sender as DataGridView);
                DataGridViewRow dgvRow = dgView.Rows[e.RowIndex];
                DataRow drw = DGVTools.GetCurrentRow(dgView);
                
                if (blnDblClick)
                {
                    if (strColumnToClick != string.Empty)
                    {
                        if (e.ColumnIndex == dgView.Columns[strColumnToClick].Index)
                        {
                            LoadForm2(drw, true);
                        }
                    }
                }

            }

        }
        private void frmLookUpGridView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == (int)System.Windows.Forms.Keys.Return && blnSelectionEnabled)
                this.grdvLookUp_DoubleClick(this.grdvLookUp, new System.EventArgs());
            else if (e.KeyValue == (int)System.Windows.Forms.Keys.Return && !blnSelectionEnabled)
                this.Close();
            else if (e.KeyValue == (int)System.Windows.Forms.Keys.Escape)
            {
                this.Close();
            }

        }
        private void grdvLookUp_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }
        private void frmLookUpGridView_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            MINONO.Shared.Minono.g_blnF2 = false;
        }

        #endregion
        private void grbSearch_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtDesc_TextChanged(object sender, System.EventArgs e)
        {
            this.Filter();
        }

        private void grdvLookUp_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            System.Drawing.Color cellColor = System.Drawing.Color.White;
            System.Windows.Forms.DataGridViewRow dr = grdvLookUp.Rows[e.RowIndex];
            
            if (strColumnToPaint == "ALL")
            {
                    if (dr.Cells[strColumnStatus].Value.ToString() == strColumnStatusValue)
                        cellColor = colPaintCellColor;
                    e.CellStyle.BackColor = cellColor;
            }
            else
                if (strColumnToPaint != "")
                {
                    cellColor = System.Drawing.Color.White;
                    if (strColumnStatusColor != "")
                    {
                        if (dr.Cells[strColumnStatusColor].Value.ToString() != "")
                        {
                            cellColor = System.Drawing.Color.FromName(dr.Cells[strColumnStatusColor].Value.ToString());
                        }
                    }
                    if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint].Index ||
                        (strColumnStatus != "" && e.ColumnIndex == grdvLookUp.Columns[strColumnStatus].Index))
                        e.CellStyle.BackColor = cellColor;
                }
            if (strColumnToPaint2 != "")
            {
                cellColor = System.Drawing.Color.White;
                if (strColumnStatusColor2 != "")
                {
                    if (dr.Cells[strColumnStatusColor2].Value.ToString() != "")
                    {
                        cellColor = System.Drawing.Color.FromName(dr.Cells[strColumnStatusColor2].Value.ToString());
                    }
                }
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint2].Index ||
                    (strColumnStatus2 != "" && e.ColumnIndex == grdvLookUp.Columns[strColumnStatus2].Index))
                    e.CellStyle.BackColor = cellColor;
            }
            if (strColumnToPaint3 != "")
            {
                cellColor = System.Drawing.Color.White;
                if (strColumnStatusColor3 != "")
                {
                    if (dr.Cells[strColumnStatusColor3].Value.ToString() != "")
                    {
                        cellColor = System.Drawing.Color.FromName(dr.Cells[strColumnStatusColor3].Value.ToString());
                    }
                }
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint3].Index ||
                    (strColumnStatus3 != "" && e.ColumnIndex == grdvLookUp.Columns[strColumnStatus3].Index))
                    e.CellStyle.BackColor = cellColor;
            }
            


        }
        private void grdvLookUp_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            DataGridViewRow dgr = grdvLookUp.Rows[e.RowIndex];
            if (this.strColumnToPrintPDF != "" && this.strColumnToLoadPDF != "")
            {
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPrintPDF].Index)
                {
                    if (dgr.Cells[strColumnToLoadPDF].Value.ToString() == "Y")
                    {
                        e.Value = MINONO.Shared.Properties.Resources.pdf;
                    }
                    else
                    {
                        e.Value = this.imlIcons.Images[21];
                    }
                }
            }

        }
        private void grdvLookUp_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            
        }



        private void grdvLookUp_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void dtFrom_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void dtTo_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void rdoOther_CheckedChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void grbDates_Enter(object sender, EventArgs e)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close(); 
        }

        private void dtFrom2_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void chkInclude_CheckedChanged(object sender, EventArgs e)
        {
            dtFrom2.Enabled = chkInclude.Checked;
            Filter();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.ValidateData())
            {
                this.Tag = "OK";
                this.Close();
            }
        }

        private void txtDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        private void txtDesc_KeyDown(object sender, KeyEventArgs e)
        {
            Tools.CheckAlphaNummericText(e);
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cboList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Filter();
        }

    }

    
}
