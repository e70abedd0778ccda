/*
 * Shows a DataTable in a grid as a lookup dialog where the user ticks rows in a SEL column and
 * confirms them. ShowGridDataEx is the entry point. It adds the SEL and IdKey columns when they
 * are missing, builds column formats through FormatDgvGrid and binds the table. It then sizes the
 * form, restores ticks from Minono.gstrSeletedRows and finally runs Filter. Filter rebuilds the
 * view's RowFilter from the search text, the date pickers and strAuxRowFilter, and runs again
 * whenever one of those inputs changes. On OK, the IdKey values of ticked rows are written back to
 * Minono.gstrSeletedRows as a comma-separated list and DialogResult becomes OK, so the format,
 * filter and paint fields must be set before ShowGridDataEx runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MINONO.Shared
{
    /// <summary>
    /// Callers construct it, assign the public option fields, call ShowGridDataEx with their table,
    /// show it, and read Minono.gstrSeletedRows once DialogResult is OK.
    /// </summary>
    public class frmSelectGridView : Form
    {
        #region Properties

        /// <summary>
        /// The grid's bound table, reached through DGVTools.GetTable, is the one that Filter,
        /// SelClear, CellClick and btnOK_Click all read and change.
        /// </summary>
        public System.Windows.Forms.DataGridView grdvLookUp;
        private System.Windows.Forms.GroupBox grbSearch;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label lblSearchDisplay;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Button btnOK;
        private Label label5;
        private DateTimePicker dtFrom2;
        private CheckBox chkInclude;
        private Label lblText;
        private Label lblIncludeDates;
        private GroupBox grbIncludeDate;
        private Label label2;
        private GroupBox grbNotes;
        private Label lblNote;
        private Label lblSearchDates;
        private Label label1;
        private Label label3;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;
        private GroupBox grbDates;
        private Label lblHighLight;
        private Button btnSelAll;
        private GroupBox grbSelect;
        /// <summary>
        /// Holds the calling form passed to every constructor except the parameterless one; that
        /// form's MdiParent becomes this form's Owner.
        /// </summary>
        private Form frmActive;
       private System.ComponentModel.IContainer components = null;

        private int intColumnMaster;//si no hay 0 se encuentra el titulo de la columna de la tabla
        private string strGroupBoxName = "";
        private string strNextCtrlName = "";
        /// <summary>
        /// Copied into the caption on Load, so a change after the form is shown has no effect on
        /// the title.
        /// </summary>
        public string formTitle = "Look Up";
        private int intFormHeight = 0;
        /// <summary>
        /// Read only by the KeyUp handler: when false, pressing Enter closes the form without
        /// confirming any rows.
        /// </summary>
        public bool blnSelectionEnabled = true;
        /// <summary>
        /// When true, OK with no ticked rows empties Minono.gstrSeletedRows and still closes with
        /// DialogResult.OK.
        /// </summary>
        public bool blnAllowNothingSelected = false;

        public bool blnViewNote = false;
        public string strNote = "";

        public bool blnViewFilter = false;//activo campo para realizar filtro
        /// <summary>
        /// Inserted unquoted into the LIKE clause, so it must be a column name that exists in the
        /// bound table or setting RowFilter fails.
        /// </summary>
        public string FieldToFind = "Description"; //campo que quiero buscar [lo que escribo en la caja del filtro
        public bool blnViewDateFilter = false;//para activo filtro por fecha
        public string DatesToFind = "Dates"; //nombre de columna que quero buscar //se utiliza para groupos de ordenes de compra
        public DateTime dtfromDate = DateTime.Now.AddDays(-365);
        public DateTime dttoDate = DateTime.Now;

        public bool blnViewIncludeDateFilter = false; //para filtro adicional por fecha //se utiliza en productos
        public string IncludeDatesToFind = "Dates"; //nombre de coumna para el filtro//se utiliza para productos
        public DateTime dtIncludefromDate = DateTime.Now.AddDays(-365);

        private string[] strArrCtrlName;
        private GroupBox grbActive;

        public string strHeaderText;
        //===== Formato de columnas en tabla
        public string[] arrstrColFormatNum0 = null; //For integer
        public string[] arrstrColFormatNum1 = null;
        public string[] arrstrColFormatNum2 = null;
        public string[] arrstrColFormatNum4 = null; //For decimals with 4 charachters
        public string[] arrstrColFormatNum7 = null;
        public string[] arrstrColFormatDate = null;
        public string[] arrstrColFormatHidden = null;
        public string[] arrstrColFormatCheckBox = null;
        public string[] arrstrColFormatCenterAlign = null;
        public string ColFormatReadOnly = null;//Coloco como editable todas las columnas que se definan aqui

        /// <summary>
        /// Extra RowFilter expression, used only when blnViewIncludeDateFilter is set and
        /// IncludeDatesToFind is not empty; Filter wraps it in parentheses together with the
        /// include-date condition.
        /// </summary>
        public string strAuxRowFilter = "";

        /// <summary>
        /// The value ALL colours whole rows by comparing strColumnStatus with strColumnStatusValue;
        /// any other non-empty value must name a grid column whose cells all get colPaintCellColor.
        /// </summary>
        public string strColumnToPaint = ""; // nombre de la columna donde se realizara el cambio de color
        public string strColumnStatus = ""; //nombre de la columna que tiene el estatus corresponiente
        public string strColorDB = "ERP"; //Base de datos donde se consultaran los colores de la columna
        public string strColorType = ""; //puede ser: condition = condicion, block = bloqueado para control ordenes compra
        public string strColorCol = ""; //Columna que tiene el color que se utilizara si  strColorType  = dat
        public string strColumnToPaint2 = ""; // nombre de la columna donde se realizara el cambio de color
        public string strColumnStatus2 = ""; //nombre de la columna que tiene el estatus corresponiente
        public string strColorDB2 = "ERP"; //Base de datos donde se consultaran los colores de la columna
        public string strColorType2 = ""; //puede ser: condition = condicion, block = bloqueado para control ordenes compra
        public string strColorCol2 = ""; //Columna que tiene el color que se utilizara si  strColorType  = dat

        public string strColumnToPaint3 = ""; // nombre de la columna donde se realizara el cambio de color
        public string strColumnStatus3 = ""; //nombre de la columna que tiene el estatus corresponiente
        public string strColorDB3 = "ERP"; //Base de datos donde se consultaran los colores de la columna
        public string strColorType3 = ""; //puede ser: condition = condicion, block = bloqueado para control ordenes compra
        public string strColorCol3 = ""; //Columna que tiene el color que se utilizara si  strColorType  = dat

        public string strColumnStatusValue = ""; //Valor que tiene la columnStatus que se pintar cuando se seleccione ALL

        /// <summary>
        /// The one colour CellFormatting paints with, both for ALL rows and for the three named
        /// paint columns.
        /// </summary>
        public Color colPaintCellColor = Color.White;

        private string strReturnValue = "";

        /// <summary>
        /// Built by FormatDgvGrid and handed to DGVTools.BindToTable; rebuilt on every
        /// ShowGridDataEx call, so formats never carry over between tables.
        /// </summary>
        private DGVTools.ColumnFormat[] gcfCols;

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
        /// All four option group boxes and lblHighLight start hidden. The grid is read-only with
        /// single selection, and KeyPreview lets the form's KeyUp see keys pressed while the grid
        /// has focus.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectGridView));
            this.grdvLookUp = new System.Windows.Forms.DataGridView();
            this.grbSearch = new System.Windows.Forms.GroupBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblSearchDisplay = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.dtFrom2 = new System.Windows.Forms.DateTimePicker();
            this.chkInclude = new System.Windows.Forms.CheckBox();
            this.lblText = new System.Windows.Forms.Label();
            this.lblIncludeDates = new System.Windows.Forms.Label();
            this.grbIncludeDate = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grbNotes = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.lblSearchDates = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.grbDates = new System.Windows.Forms.GroupBox();
            this.lblHighLight = new System.Windows.Forms.Label();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.grbSelect = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdvLookUp)).BeginInit();
            this.grbSearch.SuspendLayout();
            this.grbIncludeDate.SuspendLayout();
            this.grbNotes.SuspendLayout();
            this.grbDates.SuspendLayout();
            this.grbSelect.SuspendLayout();
            this.SuspendLayout();
            //
            // grdvLookUp
            //
            this.grdvLookUp.AllowUserToAddRows = false;
            this.grdvLookUp.AllowUserToDeleteRows = false;
            this.grdvLookUp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdvLookUp.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.grdvLookUp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grdvLookUp.Location = new System.Drawing.Point(9, 44);
            this.grdvLookUp.MultiSelect = false;
            this.grdvLookUp.Name = "grdvLookUp";
            this.grdvLookUp.ReadOnly = true;
            this.grdvLookUp.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grdvLookUp.Size = new System.Drawing.Size(373, 397);
            this.grdvLookUp.TabIndex = 0;
            this.grdvLookUp.DoubleClick += new System.EventHandler(this.grdvLookUp_DoubleClick);
            this.grdvLookUp.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdvLookUp_CellFormatting);
            this.grdvLookUp.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvLookUp_CellClick);
            this.grdvLookUp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvLookUp_KeyDown);
            this.grdvLookUp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdvLookUp_KeyPress);
            this.grdvLookUp.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvLookUp_CellContentClick);
            //
            // grbSearch
            //
            this.grbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSearch.Controls.Add(this.txtDesc);
            this.grbSearch.Controls.Add(this.lblSearchDisplay);
            this.grbSearch.Location = new System.Drawing.Point(6, 202);
            this.grbSearch.Name = "grbSearch";
            this.grbSearch.Size = new System.Drawing.Size(396, 44);
            this.grbSearch.TabIndex = 3;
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
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(334, 465);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 22);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(261, 465);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 22);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            // lblIncludeDates
            //
            this.lblIncludeDates.Location = new System.Drawing.Point(176, 21);
            this.lblIncludeDates.Name = "lblIncludeDates";
            this.lblIncludeDates.Size = new System.Drawing.Size(86, 19);
            this.lblIncludeDates.TabIndex = 1;
            this.lblIncludeDates.Text = "Date:";
            this.lblIncludeDates.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.grbIncludeDate.TabIndex = 1;
            this.grbIncludeDate.TabStop = false;
            this.grbIncludeDate.Text = "Include";
            this.grbIncludeDate.Visible = false;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Note:";
            //
            // grbNotes
            //
            this.grbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbNotes.Controls.Add(this.lblNote);
            this.grbNotes.Controls.Add(this.label2);
            this.grbNotes.Location = new System.Drawing.Point(6, 262);
            this.grbNotes.Name = "grbNotes";
            this.grbNotes.Size = new System.Drawing.Size(396, 65);
            this.grbNotes.TabIndex = 4;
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
            // lblSearchDates
            //
            this.lblSearchDates.Location = new System.Drawing.Point(17, 18);
            this.lblSearchDates.Name = "lblSearchDates";
            this.lblSearchDates.Size = new System.Drawing.Size(68, 19);
            this.lblSearchDates.TabIndex = 1;
            this.lblSearchDates.Text = "Date:";
            this.lblSearchDates.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // label3
            //
            this.label3.Location = new System.Drawing.Point(213, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "To";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // dtTo
            //
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTo.Location = new System.Drawing.Point(246, 18);
            this.dtTo.Name = "dtTo";
            this.dtTo.Size = new System.Drawing.Size(95, 20);
            this.dtTo.TabIndex = 5;
            this.dtTo.ValueChanged += new System.EventHandler(this.dtTo_ValueChanged);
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
            this.grbDates.Location = new System.Drawing.Point(6, 138);
            this.grbDates.Name = "grbDates";
            this.grbDates.Size = new System.Drawing.Size(396, 48);
            this.grbDates.TabIndex = 2;
            this.grbDates.TabStop = false;
            this.grbDates.Text = "Date Range";
            this.grbDates.Visible = false;
            this.grbDates.Enter += new System.EventHandler(this.grbDates_Enter);
            //
            // lblHighLight
            //
            this.lblHighLight.AutoSize = true;
            this.lblHighLight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHighLight.Location = new System.Drawing.Point(141, 468);
            this.lblHighLight.Name = "lblHighLight";
            this.lblHighLight.Size = new System.Drawing.Size(59, 14);
            this.lblHighLight.TabIndex = 5;
            this.lblHighLight.Text = "HighLight";
            this.lblHighLight.Visible = false;
            //
            // btnSelAll
            //
            this.btnSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelAll.Location = new System.Drawing.Point(317, 14);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(68, 24);
            this.btnSelAll.TabIndex = 2;
            this.btnSelAll.Text = "Select All";
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            //
            // grbSelect
            //
            this.grbSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSelect.Controls.Add(this.btnSelAll);
            this.grbSelect.Controls.Add(this.grdvLookUp);
            this.grbSelect.Location = new System.Drawing.Point(6, 2);
            this.grbSelect.Name = "grbSelect";
            this.grbSelect.Size = new System.Drawing.Size(396, 448);
            this.grbSelect.TabIndex = 0;
            this.grbSelect.TabStop = false;
            //
            // frmSelectGridView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 490);
            this.Controls.Add(this.lblHighLight);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbIncludeDate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grbDates);
            this.Controls.Add(this.grbSearch);
            this.Controls.Add(this.grbNotes);
            this.Controls.Add(this.grbSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectGridView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmLookUpGridView";
            this.Load += new System.EventHandler(this.frmSelectGridView_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSelectGridView_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectGridView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grdvLookUp)).EndInit();
            this.grbSearch.ResumeLayout(false);
            this.grbSearch.PerformLayout();
            this.grbIncludeDate.ResumeLayout(false);
            this.grbIncludeDate.PerformLayout();
            this.grbNotes.ResumeLayout(false);
            this.grbDates.ResumeLayout(false);
            this.grbSelect.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code

        public string ReturnValue
        { get { return strReturnValue; } }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Leaves frmActive and Owner unset, strArrCtrlName null and intColumnMaster at its default
        /// of 0.
        /// </summary>
        public frmSelectGridView() {
            InitializeComponent();
             }

        /// <summary>
        /// frmNew must not be null, because its MdiParent becomes this form's Owner.
        /// </summary>
        public frmSelectGridView(Form frmNew, string strGroupboxName, string[] strNextControlName)
        {
            InitializeComponent();
            frmActive = new Form();
            frmActive = frmNew;
            strGroupBoxName = strGroupboxName;
            strNextCtrlName = "";
            intColumnMaster = -1;
            strArrCtrlName = strNextControlName;
            grbActive = null;
            // Owner ends up null when frmNew is not an MDI child, since MdiParent is then null.
            this.Owner = frmNew.MdiParent;
        }

        /// <summary>
        /// Same as the string overload, but keeps a GroupBox reference in grbActive and leaves
        /// strGroupBoxName empty.
        /// </summary>
        public frmSelectGridView(Form frmNew, GroupBox grbBox, string[] strNextControlName)
        {
            InitializeComponent();
            frmActive = new Form();
            frmActive = frmNew;
            strGroupBoxName = "";
            strNextCtrlName = "";
            intColumnMaster = -1;
            strArrCtrlName = strNextControlName;
            grbActive = grbBox;
            this.Owner = frmNew.MdiParent;
        }

        /// <summary>
        /// Takes a single next-control name into strNextCtrlName and leaves strArrCtrlName null.
        /// </summary>
        public frmSelectGridView(Form frmNew, string strGroupboxName, string strNextControlName)
        {
            InitializeComponent();
            frmActive = new Form();
            frmActive = frmNew;
            strGroupBoxName = strGroupboxName;
            strNextCtrlName = strNextControlName;
            intColumnMaster = -1;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }

        /// <summary>
        /// Leaves the group box and next-control fields at their declared defaults.
        /// </summary>
        public frmSelectGridView(Form frmNew)
        {
            InitializeComponent();
            frmActive = new Form();
            frmActive = frmNew;
            intColumnMaster = -1;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }

        /// <summary>
        /// This is the only constructor that sets intColumnMaster from its argument instead of -1.
        /// </summary>
        public frmSelectGridView(Form frmNew, int iColMaster) {
            InitializeComponent();
            frmActive = new Form();
            frmActive = frmNew;
            intColumnMaster = iColMaster;
            grbActive = null;
            this.Owner = frmNew.MdiParent;
        }

        /// <summary>
        /// Delegates to ShowGridDataEx. That method catches and shows its own exceptions, so errors
        /// surface there first.
        /// </summary>
        public void ShowGridData(DataTable dt, string pstrType)
        {
            try
            {
                ShowGridDataEx(dt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void ShowGridData(DataTable dt)
        {
            try
            {
                ShowGridDataEx(dt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// intColumn is stored only after the table has been bound and filtered.
        /// </summary>
        public void ShowGridData(DataTable dt, int intColumn)
        {
            try
            {
                ShowGridDataEx( dt);
                intColumnMaster = intColumn;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Changes the caller's DataTable in place. It may add a Boolean SEL column and a string
        /// IdKey column, and it sets SEL on rows whose IdKey appears in Minono.gstrSeletedRows.
        /// </summary>
        public void ShowGridDataEx(DataTable dt) {
            try
            {
                int iWidth = 0;

                bool blnColumnSel = false;
                bool blnColumnIdKey = false;

                // Names are compared upper-cased, so an existing Sel or idkey column is reused
                // instead of a second one being added.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.ColumnName.ToUpper() == "SEL") blnColumnSel = true; 
                    else if (dc.ColumnName.ToUpper() == "IDKEY") blnColumnIdKey = true;
                }

                if (!blnColumnSel) dt.Columns.Add("SEL", System.Type.GetType("System.Boolean"));
                if (!blnColumnIdKey) dt.Columns.Add("IdKey");

                FormatDgvGrid(dt);
                // Example: if BindToTable returns 500, iWidth is 585. That is under 800, and with
                // the filter or note on it is compared to grbSearch.Width + 2 (398 at design
                // size), so the form width becomes 605. A return of 900 gives 985, which is capped
                // to 800 for a width of 820.
                iWidth = DGVTools.BindToTable(grdvLookUp, dt, gcfCols ) + 85;

                if (iWidth >= 800) iWidth = 800;
                else if (blnViewFilter || blnViewNote) iWidth = Math.Max(iWidth, grbSearch.Width + 2);
                this.Width = iWidth + 20;

                // Holds the IdKey list left by the previous OK. When that list, with its quotes
                // removed, equals either all-selection text, existing ticks are cleared instead of
                // matched.
                string strSel = Minono.gstrSeletedRows;

                if (strSel.Replace("'", "") == AppConstants.strAllSelLongText || strSel.Replace("'", "") == AppConstants.strAllSelShortText)
                    SelClear(false);
                else if (Minono.gstrSeletedRows != "")
                {
                    // The list goes verbatim into the IN clause: a stored list of 3, 7 yields
                    // IdKey IN (3, 7).
                    DataRow[] SelRow = dt.Select("IdKey IN (" + Minono.gstrSeletedRows + ")");
                    foreach (DataRow drow in SelRow)
                        drow["SEL"] = true; //seleccionado
                }

                // Runs last so the restored ticks and the current picker and text values apply to
                // the fresh binding.
                Filter();
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// True gives OK the bold font of lblHighLight and AppConstants.ColorSaveKey as its back
        /// colour; false restores Cancel's font and the system control colour. Each tick toggle
        /// calls it with true.
        /// </summary>
        private void HighLightSave(bool High) {
            if (High) {
                btnOK.Font = lblHighLight.Font;
                btnOK.BackColor = AppConstants.ColorSaveKey;
            } else {
                btnOK.Font = btnCancel.Font;
                btnOK.BackColor = SystemColors.Control;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds gcfCols from the table's column names, then applies the caller's format lists in
        /// a fixed order: numeric F0, F1, F2, F4, F7, then dates, hidden, tick boxes, centre
        /// alignment and read-only last. It must run before DGVTools.BindToTable reads gcfCols.
        /// </summary>
        public void FormatDgvGrid(DataTable dtData)
        {
            bool newFormat = false;

            newFormat = true;
            if (newFormat)
            {
                string[] strArrColumns = new string[] { "" };
                bool blnHasSel = false;

                int i = 0;
                // The array gets one slot more than there are columns, and the loop fills only the
                // first Count entries.
                strArrColumns = Tools.RedimArrayString(strArrColumns, dtData.Columns.Count + 1);
                for (i = 0; i < dtData.Columns.Count; i++)
                {
                    strArrColumns[i] = dtData.Columns[i].ColumnName;
                    // This is an exact, case-sensitive match, unlike the upper-cased check in
                    // ShowGridDataEx, so only a column named exactly SEL gets the tick-box format.
                    if (dtData.Columns[i].ColumnName == "SEL") blnHasSel = true;
                }

                gcfCols = DGVTools.ColumnFormatFromString(strArrColumns);
                if (blnHasSel)
                {
                    DGVTools.ColumnCheckBox(gcfCols, "SEL");
                    // Shown as editable, but the tick is toggled by grdvLookUp_CellClick alone: a
                    // tick box that also edited the cell would write its old value back under Mono.
                    DGVTools.ColumnHeaderBackColor(gcfCols, "SEL", DGVTools.ColumnHeaderColor.EditatbleColor);
                }

                // IdKey is hidden only when a SEL column was found above.
                if (blnHasSel)
                {
                    DGVTools.ColumnHide(gcfCols, "IdKey");
                }

                if (arrstrColFormatNum0 != null) DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum0, "F0");
                if (arrstrColFormatNum1 != null) DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum1, "F1");
                if (arrstrColFormatNum2 != null) DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum2, "F2");
                if (arrstrColFormatNum4 != null) DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum4, "F4");
                if (arrstrColFormatNum7 != null) DGVTools.ColumnNumeric(gcfCols, arrstrColFormatNum7, "F7");
                if (arrstrColFormatDate != null) DGVTools.ColumnDate(gcfCols, arrstrColFormatDate);
                if (arrstrColFormatHidden != null) DGVTools.ColumnHide(gcfCols, arrstrColFormatHidden);
                if (arrstrColFormatCheckBox != null) DGVTools.ColumnCheckBox(gcfCols, arrstrColFormatCheckBox);
                if (arrstrColFormatCenterAlign != null) DGVTools.ColumnCenterAlign(gcfCols, arrstrColFormatCenterAlign);
                if (ColFormatReadOnly != null) DGVTools.ColumnReadOnly(gcfCols, ColFormatReadOnly, false);
            }
        }
        /// <summary>
        /// Rebuilds RowFilter from scratch on each call, joining up to three clauses with AND, and
        /// an empty result clears the filter. Nothing changes while the bound table has no rows.
        /// </summary>
        private void Filter() {
            string strFilter = "";

            if (DGVTools.GetTable(grdvLookUp).Rows.Count > 0)
            {
                // The text is trimmed and single quotes are doubled: typing O'NEIL gives
                // Description like '%O''NEIL%' with the default FieldToFind.
                if (blnViewFilter && txtDesc.Text.Trim() != "")
                    strFilter = FieldToFind + " like '%" + txtDesc.Text.Trim().Replace("'", "''") + "%'";

                if (blnViewDateFilter && DatesToFind != "")
                {
                    // Each date bound is inserted between # marks in the invariant form that the
                    // DataTable expression parser reads. The time part of both pickers is kept, so
                    // rows later that day than dtTo's time fall outside the range.
                    strFilter = strFilter + (strFilter != "" ? "AND " : "") +
                        " " + DatesToFind + "  >=   #" + dtFrom.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                        "#   AND  " + DatesToFind + " <=  #" + dtTo.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "#  ";
                }

                // Applies the include-date and auxiliary clauses only when
                // blnViewIncludeDateFilter is set and IncludeDatesToFind is not empty.
                if (blnViewIncludeDateFilter && IncludeDatesToFind != "")
                {
                    string strIncludeFilter = "";

                    if (chkInclude.Checked)
                        strIncludeFilter = (strAuxRowFilter != "" ? " OR " : "") + IncludeDatesToFind + "  >=   #" + dtFrom2.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture) +
                            "#  ";

                    // This clause wraps strAuxRowFilter, ORed with the include-date condition when
                    // the box is ticked. It is left out when both are empty.
                    if (strAuxRowFilter + strIncludeFilter != "")
                        strFilter = strFilter + (strFilter != "" ? "AND " : " ") + " ( " + strAuxRowFilter + " " + strIncludeFilter + ")";
                }

                // RowFilter hides rows in the grid's view but leaves them in the table. For that
                // reason btnOK_Click and clearing in SelClear still reach ticked rows that the
                // filter hides.
                DGVTools.GetTable(grdvLookUp).DefaultView.RowFilter = strFilter;
            }
        }
        #endregion


        #region Events

        /// <summary>
        /// Minono.g_blnF2 is true for as long as this form is open; FormClosing sets it back to
        /// false.
        /// </summary>
        private void frmSelectGridView_Load(object sender, EventArgs e)
        {
            this.Text = formTitle;

            Minono.g_blnF2 = true;
            Minono.blnLookUpSelected = false;
        }

        private void grdvLookUp_DoubleClick(object sender, EventArgs e)
        {
        }


        private void frmSelectGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter confirms nothing here; it only closes the form when selection is
            // disabled. Esc always closes. KeyPreview is on, so these keys are caught even
            // while the grid has focus.
            if (e.KeyValue == (int)Keys.Return && blnSelectionEnabled) grdvLookUp_DoubleClick(grdvLookUp, new EventArgs());
            else if (e.KeyValue == (int)Keys.Return && !blnSelectionEnabled) Close();
            else if (e.KeyValue == (int)Keys.Escape) //Cierre del form usando Esc
            {
                Close();
            }
        }

        private void grdvLookUp_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void frmSelectGridView_FormClosing(object sender, FormClosingEventArgs e)
        {
            Minono.g_blnF2 = false;
        }


        private void grbSearch_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refilters on every keystroke. CharacterCasing.Upper means the text is already upper case
        /// when it reaches the LIKE clause.
        /// </summary>
        private void txtDesc_TextChanged(object sender, EventArgs e)
        {
            Filter();
        }

        /// <summary>
        /// Runs for each painted cell. With ALL, every cell of a row whose strColumnStatus text
        /// equals strColumnStatusValue gets colPaintCellColor, and other cells get white. Each
        /// non-empty strColumnToPaint, strColumnToPaint2 or strColumnToPaint3 paints its whole
        /// column with colPaintCellColor, whatever the row holds.
        /// </summary>
        private void grdvLookUp_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            Color newColor = System.Drawing.Color.White;
            DataGridViewRow row = grdvLookUp.Rows[e.RowIndex];

            if (strColumnToPaint == "ALL")
                if (row.Cells[strColumnStatus].Value.ToString() == strColumnStatusValue) newColor = colPaintCellColor;
                else newColor = Color.White;

            if (strColumnToPaint == "ALL")
                e.CellStyle.BackColor = newColor;
            else if (strColumnToPaint != "" && strColumnToPaint != "ALL")
            {
                if (colPaintCellColor != System.Drawing.Color.White) newColor = colPaintCellColor;
                // The Columns name indexer returns null for an unknown name, so each named paint
                // column must exist in the grid.
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint].Index)
                    e.CellStyle.BackColor = newColor;    //Visualizacion de cada celda
            }

            if (strColumnToPaint2 != "")
            {
                newColor = System.Drawing.Color.White;
                if (colPaintCellColor != System.Drawing.Color.White) newColor = colPaintCellColor;
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint2].Index)
                    e.CellStyle.BackColor = newColor;    //Visualizacion de cada celda
            }
            if (strColumnToPaint3 != "")
            {
                if (colPaintCellColor != System.Drawing.Color.White) newColor = colPaintCellColor;
                if (e.ColumnIndex == grdvLookUp.Columns[strColumnToPaint3].Index)
                    e.CellStyle.BackColor = newColor;    //Visualizacion de cada celda
            }
        }

        private void grdvLookUp_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void grdvLookUp_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void dtFrom_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void dtTo_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void grbDates_Enter(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dtFrom2_ValueChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void chkInclude_CheckedChanged(object sender, EventArgs e)
        {
            // dtFrom2 can be edited only while Include is ticked. Filter then adds or drops the
            // include-date condition to match the tick.
            dtFrom2.Enabled = chkInclude.Checked;
            Filter();
        }

        /// <summary>
        /// Does nothing when the table has no rows. Ticked rows are taken from the whole table, so
        /// rows that the current filter hides still count.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string[] dataRowSelect;

            DataTable dt = DGVTools.GetTable(grdvLookUp);

            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow[] dataRows = dt.Select("SEL=1");

                if (dataRows.Length == 0 && !blnAllowNothingSelected)
                {
                    UserMsgBox.ShowMsgError("Select any line");
                    grdvLookUp.Focus();
                }
                else
                {
                    Minono.gstrSeletedRows = "";
                    foreach (DataRow dr in dataRows)
                    {
                        // Splits the list built so far to skip duplicates: ticked IdKeys 3, 7, 3
                        // give 3, 7. An empty IdKey is skipped while the list is still empty,
                        // because splitting an empty string yields one empty entry.
                        dataRowSelect = Minono.gstrSeletedRows.Replace(" ", "").Split(',');
                        if (Array.IndexOf(dataRowSelect, dr["IdKey"].ToString()) < 0)
                        {
                            if (Minono.gstrSeletedRows != "") Minono.gstrSeletedRows += ", ";
                            Minono.gstrSeletedRows += dr["IdKey"].ToString();
                        }
                    }

                    DialogResult = System.Windows.Forms.DialogResult.OK;

                    Close();
                }
            }
        }

        /// <summary>
        /// The grid is read-only, so this handler is the only way SEL changes by click. It
        /// hit-tests the pointer's current position, so a tick toggles only while the pointer is
        /// over a cell.
        /// </summary>
        private void grdvLookUp_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataTable dtAux = DGVTools.GetTable(grdvLookUp);
                System.Drawing.Point p;
                string strColName;

                if (dtAux.Rows.Count > 0)
                {
                    p = grdvLookUp.PointToClient(Control.MousePosition);
                    DataGridView.HitTestInfo hit = grdvLookUp.HitTest(p.X, p.Y);
                    if (hit.Type == DataGridViewHitTestType.Cell)
                    {
                        strColName = DGVTools.GetCurrentColumnName(grdvLookUp);
                        if (strColName == "SEL")
                        {
                            DataRow dr = DGVTools.GetCurrentRow(grdvLookUp);
                            // An empty value, as DBNull gives, or false becomes true, and true
                            // becomes false.
                            if (dr[strColName].ToString() == "" || !bool.Parse(dr[strColName].ToString()))
                            {
                                dr[strColName] = true;
                            }
                            else
                            {
                                dr[strColName] = false;
                            }
                            dr = null;
                            HighLightSave(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A SEL text that bool.Parse cannot read throws and ends up here.
                UserMsgBox.ShowMsgError("There was an error during saving process. Contact IT department.", ex);
            }
        }

        /// <summary>
        /// The caption doubles as the state. Select All ticks the visible rows and relabels the
        /// button Clear All, and the next click unticks every ticked row.
        /// </summary>
        private void btnSelAll_Click(object sender, EventArgs e)
        {
            bool blnSell = (btnSelAll.Text == "Select All");
            SelClear(blnSell);
            btnSelAll.Text = blnSell ? "Clear All" : "Select All";
        }

        /// <summary>
        /// Clearing unticks every ticked row in the table, hidden ones included. dt.Select with an
        /// empty RowFilter returns all rows, so Select All with no active filter ticks every row.
        /// </summary>
        private void SelClear(bool blnSelected)
        {
            DataTable dt = DGVTools.GetTable(grdvLookUp);
            DataRow[] SelRow;
            // Select All ticks the rows that the row filter shows, not those it hides.
            if (blnSelected) SelRow = dt.Select(dt.DefaultView.RowFilter);
            else SelRow = dt.Select("SEL = 1");
            foreach (DataRow drow in SelRow)
                drow["SEL"] = blnSelected; //seleccionado
        }
        #endregion
    }
}
