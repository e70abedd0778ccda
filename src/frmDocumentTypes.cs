/*
 * Maintains document-type records: a Search tab lists modules that match a code and a description,
 * and a Details tab edits one record's header together with a grid of document lines that is saved
 * with it. Setting FormMode keeps the old mode and calls SetFormInterface, which clears the
 * details, reloads the record unless either mode is Add, and locks or unlocks controls. Change
 * handlers, attached last in Load, raise the unsaved flag. Save, Cancel, Close and tab changes
 * check that flag before ValidateData and SaveData pass the header and lines to DocumentTypes.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data.SqlClient;

using MINONO.Shared.COMMON;

#endregion

namespace MINONO.Shared
{
    public class frmDocumentTypes : System.Windows.Forms.Form
    {
        #region Attributes

        /// <summary>
        /// Code to open on Load, which switches to the Details tab and loads it. Only
        /// frmDocumentTypes_Load reads it, so setting it after the form has loaded has no effect.
        /// </summary>
        string strInitialCode = "";

        /// <summary>
        /// Column names passed to DGVTools.Clear for the search grid; they must match the columns
        /// that FillDataGrid formats for grdvSearch.
        /// </summary>
        string[] astrGrdSearchCols = new string[] { "IdModule", "Description" };
        /// <summary>
        /// Column order of the documents grid. DownData fills ItemArray positionally in this order,
        /// so adding or reordering a name here means changing DownData and FillDataGrid too.
        /// </summary>
        string[] astrGrdFCY = new string[] { "IdModule", "IdDocType", "Description", "IdSource", "IdType", "PrevIdDocType" };

        /// <summary>
        /// Set after a successful save. When the Search tab is shown again,
        /// tbcMain_SelectedIndexChanged reads it to paint Go in the refresh colour, hinting that
        /// the listed rows may be out of date.
        /// </summary>
        bool blnReloadSearch = false;
        /// <summary>
        /// Backing field of ChangesNotSaved, read directly by Confirm, Cancel, Close and the tab
        /// Selecting handler to decide whether to prompt or save.
        /// </summary>
        bool blnChangesNotSaved = false;

        /// <summary>
        /// Current and previous mode, both written only by the FormMode setter. SetFormInterface
        /// compares them, so setting the same mode twice leaves the screen untouched.
        /// </summary>
        AppConstants.FormMode m_formMode;
        AppConstants.FormMode m_prevFormMode;

        private System.Windows.Forms.ImageList imlIcons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolBar tlbActions;
        private System.Windows.Forms.ToolBarButton btnSeperator1;
        private System.Windows.Forms.ToolBarButton btnSeperator2;
        private System.Windows.Forms.TabControl tbcMain;
        private System.Windows.Forms.TabPage tbpSearch;
        private System.Windows.Forms.GroupBox grbSearchActions;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.GroupBox grbSearch;
        private System.Windows.Forms.TextBox txtSearchDesc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSearchCode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.GroupBox grbExchange;
        private System.Windows.Forms.DataGridView grdvSearch;
        private System.Windows.Forms.TabPage tbpDetails;
        private System.Windows.Forms.GroupBox grbHeader;
        private System.Windows.Forms.Label lblModifiedBy;
        private System.Windows.Forms.Label lblModifiedDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grbLine;
        private System.Windows.Forms.ToolBarButton btntlbAdd;
        private System.Windows.Forms.ToolBarButton btntlbModify;
        private System.Windows.Forms.ToolBarButton btntlbView;
        private System.Windows.Forms.TabControl tbcFolioDetails;
        private System.Windows.Forms.TabPage tbpDocuments;
        private System.Windows.Forms.DataGridView grdvDocuments;
        private System.Windows.Forms.GroupBox grbDocuments;
        private System.Windows.Forms.TextBox txtDocDesc;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtDocument;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnDownDoc;
        private System.Windows.Forms.Button btnAddDoc;
        private System.Windows.Forms.Label lblDocType;
        private System.Windows.Forms.Label lblDocSource;
        private System.Windows.Forms.ContextMenuStrip cmsGridActions;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        /// <summary>
        /// Container for the ImageList and the context menu, which InitializeComponent creates with
        /// it; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public frmDocumentTypes()
        {
           InitializeComponent();
        } //End of Default Constructor frmDocumentTypes

        /// <summary>
        /// The code is stored untrimmed; Load trims it before testing and loading.
        /// </summary>
        public frmDocumentTypes(string strCode)
            : this()
        {
            strInitialCode = strCode;
        } //End of Constructor frmDocumentTypes

        #endregion

        #region Properties

        /// <summary>
        /// Setting true paints Save in the save colour and stamps the current user and a fresh
        /// server date into the modified labels, so each call fetches the date again. Setting false
        /// only restores the colour, and the labels keep whatever they showed.
        /// </summary>
        private bool ChangesNotSaved
        {
            set
            {
                this.blnChangesNotSaved = value;

                if (this.blnChangesNotSaved)
                {
                    this.btnConfirm.BackColor = AppConstants.ColorSaveKey;

                    this.lblModifiedBy.Text = Minono.g_strUserName;
                    this.lblModifiedDate.Text = Tools.GetServerDate();
                }
                else
                    this.btnConfirm.BackColor = AppConstants.ColorDefault;
            }
        }

        /// <summary>
        /// The old mode is copied into m_prevFormMode before the new one is stored, and
        /// SetFormInterface depends on that pair. For example, Modify followed by View gives
        /// prev=Modify and current=View, which triggers a rebuild; View followed by View gives
        /// prev=View and current=View, which does nothing.
        /// </summary>
        private AppConstants.FormMode FormMode
        {
            set
            {
                //Show data depending in Form Mode
                this.m_prevFormMode = this.m_formMode;
                this.m_formMode = value;

                SetFormInterface();
            }
        }

        public string InitialCode
        {
            get
            {
                return this.strInitialCode;
            }
            set
            {
                this.strInitialCode = value;
            }
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Both grids are cleared, then bound to their own empty tables so the column headers and
        /// widths from FillDataGrid apply before any data arrives. Resetting ChangesNotSaved
        /// returns the Save button to its default colour.
        /// </summary>
        private void InitializeDefaultValues()
        {
            Tools.ClearControls(this);
            DGVTools.Clear(this.grdvSearch, this.astrGrdSearchCols);
            FillDataGrid(this.grdvSearch, DGVTools.GetTable(this.grdvSearch));
            DGVTools.Clear(this.grdvDocuments, this.astrGrdFCY);
            FillDataGrid(this.grdvDocuments, DGVTools.GetTable(this.grdvDocuments));

            ChangesNotSaved = false;
        } //End of InitializeDefaultValues

        //Set Form controls depending in Form Mode
        private void SetFormInterface()
        {
            // Runs only when the mode really changed. The code is read before the header is
            // cleared because ClearControls empties txtCode. The record is reloaded only when the
            // code is non-empty and neither the new nor the old mode is Add. So Add to View, after
            // a save, leaves the details blank instead of reloading them.
            string strCode;

            if (this.m_formMode != this.m_prevFormMode)
            {
                //Init Titles
                this.Text = "Document Types - " + m_formMode.ToString();
                this.grbHeader.Text = "Document Types Details - " + m_formMode.ToString();
                strCode = this.txtCode.Text.Trim();

                //Clear Data
                Tools.ClearControls(this.grbHeader);
                // The documents grid is emptied here and refilled only by LoadData, so a mode
                // change never keeps lines from the previous mode.
                Tools.ClearControls(this.grbDocuments);
                DGVTools.Clear(this.grdvDocuments, this.astrGrdFCY);

                //UnLock Controls
                this.btnDownDoc.BackColor = AppConstants.ColorDefault;
                // The flag is reset before the reload. LoadData assigns Text in code, which leaves
                // TextBox.Modified false, so the change handlers do not count the reload as an
                // edit.
                ChangesNotSaved = false;

                //Fill Fields
                if (strCode != "" && this.m_formMode != AppConstants.FormMode.Add && m_prevFormMode != AppConstants.FormMode.Add)
                    LoadData(strCode);

                // Example: View with code "ABC" switching to Modify reloads ABC, unlocks the
                // header and documents, then relocks txtCode because the code is not empty, so the
                // key can't be changed. Modify with an empty code leaves txtCode open for typing.
                switch (m_formMode)
                {
                    case AppConstants.FormMode.Add:
                        Tools.UnLockCtrl(this.grbHeader);
                        Tools.UnLockCtrl(this.grbDocuments);
                        break;

                    case AppConstants.FormMode.Modify:
                        Tools.UnLockCtrl(this.grbHeader);
                        Tools.UnLockCtrl(this.grbDocuments);

                        if (strCode != "")
                            Tools.LockCtrl(this.txtCode);
                        else
                            Tools.UnLockCtrl(this.txtCode);

                        break;

                    case AppConstants.FormMode.Delete:
                        Tools.LockCtrl(this.grbHeader);
                        Tools.LockCtrl(this.tbcFolioDetails);
                        break;

                    // View locks the header and the details tab but reopens txtCode, so the user
                    // can type a code there; txtCode_Leave then loads it. DataHeaderChanged
                    // ignores that typing because the mode is View.
                    case AppConstants.FormMode.View:
                        Tools.LockCtrl(this.grbHeader);
                        Tools.LockCtrl(this.tbcFolioDetails);
                        Tools.UnLockCtrl(this.txtCode);
                        break;
                } //Switch

                // SetStatus only acts when txtCode is not empty, and at present it has no effect
                // for any mode.
                SetStatus();
            } //End if           
        } //End of SetFormInterface

        private void SetStatus()
        {
            if (this.txtCode.Text.Trim() != "")
            {
                switch (m_formMode)
                {
                    case AppConstants.FormMode.Modify:
                        break;

                    case AppConstants.FormMode.View:
                        break;
                } //Switch
            } //End if
        } //End of SetStatus

        //Enable buttons accord to the permissions of the system for this form
        private void EnableButtons()
        {
            //Initially disabled all buttons
            for (int i = 0; i < this.tlbActions.Buttons.Count; i++)
                this.tlbActions.Buttons[i].Enabled = false;

            // Every toolbar button is disabled first, so only the ones the helper enables from
            // this form's Name stay active. The ERP variant is chosen when the global system code
            // is FALCOERP.
            if (Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
            {
                Tools.EnableFrmToolBarERP(this.Name, this.tlbActions);
            }
            else
            {
                Tools.EnableFrmToolBar(this.Name, this.tlbActions);
            }
        } //End of EnableButtons

        /// <summary>
        /// Chooses the layout by the grid's Name; any other grid is left as it is. The search grid
        /// shows IdModule under "Module" and sets it as the hot-key column.
        /// </summary>
        private void FillDataGrid(DataGridView grdvGrid, DataTable dtblData)
        {
            DGVTools.ColumnFormat[] cwfm;
            string[] astrCols;
            
            if (grdvGrid.Name == this.grdvSearch.Name)
            {
                astrCols = new String[] { "IdModule", "Description" };

                cwfm = DGVTools.ColumnFormatFromString(astrCols);

                DGVTools.ColumnHeaderName(cwfm, "IdModule", "Module");
                DGVTools.ColumnHeaderName(cwfm, "Description", "Description");

                //Setting Minimum Width
                DGVTools.ColumnMinWidth(cwfm, "Description", 400);
                DGVTools.ColumnHotKey(cwfm, "IdModule");

                DGVTools.BindToTable(grdvGrid, dtblData, cwfm);
            }
            else if (grdvGrid.Name == this.grdvDocuments.Name)
            {
                // Only IdDocType and Description are visible. The four hidden columns still travel
                // with the table that SaveData passes to DocumentTypes.
                astrCols = new String[] { "IdModule", "IdDocType", "Description", "IdSource", "IdType", "PrevIdDocType" };

                cwfm = DGVTools.ColumnFormatFromString(astrCols);

                //Setting Invisible Columns
                DGVTools.ColumnHide(cwfm, new string[] { "IdModule", "IdSource", "IdType", "PrevIdDocType" });

                DGVTools.ColumnHeaderName(cwfm, "IdDocType", "Document");
                DGVTools.ColumnHeaderName(cwfm, "Description", "Description");

                //Setting Minimum Width
                DGVTools.ColumnMinWidth(cwfm, "Description", 400);

                DGVTools.BindToTable(grdvGrid, dtblData, cwfm);
            }

        } //End of FillDataGrid

        /// <summary>
        /// Called at the end of Load so that the initial fill does not raise any of the three
        /// change callbacks.
        /// </summary>
        private void SetChangesControl()
        {
            ControlsChangesManager.AttachChangesManagementToControls(this.grbSearch, new ControlsChangesManager.ControlsDataChanged(SearchChanged));
            ControlsChangesManager.AttachChangesManagementToControls(this.grbHeader, new ControlsChangesManager.ControlsDataChanged(DataHeaderChanged));
            ControlsChangesManager.AttachChangesManagementToControls(this.grbDocuments, new ControlsChangesManager.ControlsDataChanged(DocHeaderChanged));
        }

        /// <summary>
        /// A TextBox counts as changed only when Modified is set, which user typing does and code
        /// assignment does not. A DateTimePicker always counts. Any other control counts only while
        /// it has focus, so changes made in code to unfocused controls are ignored.
        /// </summary>
        private void SearchChanged(object sender, EventArgs e)
        {
            bool blnChanged = false;

            if (sender is System.Windows.Forms.TextBox)
                blnChanged = ((TextBox)sender).Modified;
            else if (sender is System.Windows.Forms.DateTimePicker)
                blnChanged = true;
            else
                blnChanged = ((Control)sender).Focused;

            if (blnChanged)
            {
                // Only marks Go for a refresh; btnGo_Click restores the default colour.
                this.btnGo.BackColor = AppConstants.ColorRefreshKey;
            }
        }

        private void DataHeaderChanged(object sender, EventArgs e)
        {
            bool blnChanged = false;

            // In View mode nothing is flagged, so typing a code to look up a record never asks to
            // save.
            if (this.m_formMode != AppConstants.FormMode.View)
            {
                if (sender is System.Windows.Forms.TextBox)
                    blnChanged = ((TextBox)sender).Modified;
                else if (sender is System.Windows.Forms.DateTimePicker)
                    blnChanged = true;
                else
                    blnChanged = ((Control)sender).Focused;

                if (blnChanged)
                    ChangesNotSaved = true;
            }
        }

        /// <summary>
        /// Marks only the down-arrow button, meaning the line editor holds input not yet moved into
        /// the grid. The form itself is flagged unsaved only after btnDownDoc_Click moves the line.
        /// </summary>
        private void DocHeaderChanged(object sender, EventArgs e)
        {
            bool blnChanged = false;

            if (sender is System.Windows.Forms.TextBox)
                blnChanged = ((TextBox)sender).Modified;
            else if (sender is System.Windows.Forms.DateTimePicker)
                blnChanged = true;
            else
                blnChanged = ((Control)sender).Focused;

            if (blnChanged)
                this.btnDownDoc.BackColor = AppConstants.ColorSaveKey;
        }

        /// <summary>
        /// Both trimmed filters are sent even when empty. The grid is cleared only after the search
        /// returns; when no rows come back it stays cleared and a message is shown.
        /// </summary>
        private void SearchData()
        {
            DataTable dtblData;

            Dictionary<string, string> smpParameters = new Dictionary<string, string>();

            try
            {
                smpParameters.Add("@vchCode", this.txtSearchCode.Text.Trim());
                smpParameters.Add("@vchDescription", this.txtSearchDesc.Text.Trim());

                dtblData = DocumentTypes.Search(smpParameters);

                DGVTools.Clear(grdvSearch, astrGrdSearchCols);

                if (dtblData != null && dtblData.Rows.Count > 0)
                    FillDataGrid(this.grdvSearch, dtblData);
                else
                    UserMsgBox.ShowMsgStop("Details Not Found", Minono.g_SystemCode.ToString());
            }
            catch (Exception ex)
            {
                // An exception thrown before DGVTools.Clear leaves the previous results in the
                // grid.
                Tools.ShowErrorMessage("Search", ex.Message, "SearchData", this.Name);
            }

        } //End of SearchData

        /// <summary>
        /// Builds a new DocumentTypes for each call. Table 0 is expected to hold the header row and
        /// table 1 the document lines.
        /// </summary>
        private DataSet GetData(string strCode)
        {
            DocumentTypes documents = new DocumentTypes(strCode);

            return documents.GetDetails();
        } //End of GetData

        /// <summary>
        /// The header is cleared first, so a code that is not found leaves it empty after the
        /// message. An empty code clears the header and shows nothing. The documents grid is not
        /// cleared here.
        /// </summary>
        private void LoadData(string strCode)
        {
            DataRow row;
            DataSet dstDataSet;

            Tools.ClearControls(this.grbHeader);

            if (strCode != "")
            {
                dstDataSet = GetData(strCode);

                // Only the first header row is used. The lines are bound only when a second table
                // came back, otherwise the grid keeps its current rows.
                if (dstDataSet.Tables.Count > 0 && Tools.RowCount(dstDataSet.Tables[0]) > 0)
                {
                    row = dstDataSet.Tables[0].Rows[0];

                    this.txtCode.Text = strCode;
                    this.txtDescription.Text = row["Description"].ToString();                    
                    this.lblModifiedBy.Text = row["ModifiedBy"].ToString();
                    this.lblModifiedDate.Text = row["ModifiedDate"].ToString();

                    if (dstDataSet.Tables.Count > 1)
                        FillDataGrid(this.grdvDocuments, dstDataSet.Tables[1]);
                }
                else
                {
                    UserMsgBox.ShowMsgStop("Code not found.", Minono.g_SystemCode.ToString());
                }
            }
        } //End of LoadData

        /// <summary>
        /// Checks stop at the first missing field, so only one message is shown. The code is
        /// labelled "Module" on screen, which is why the message asks for a module.
        /// </summary>
        private bool ValidateData()
        {
            bool blnValid = true;

            if (this.txtCode.Text.Trim() == "")
            {
                blnValid = false;
                UserMsgBox.ShowMsgStop("Enter Module.");
            }
            else if (this.txtDescription.Text.Trim() == "")
            {
                blnValid = false;
                UserMsgBox.ShowMsgStop("Enter description.");
            }

            return blnValid;
        } //End of ValidateData

        /// <summary>
        /// The parameter sizes match the textbox limits: 6 for the code and 50 for the description.
        /// The operation is the mode's enum name, for example "Add" or "Modify", so renaming enum
        /// members changes what gets saved.
        /// </summary>
        private bool SaveData()
        {
            bool blnSave = true;
            DocumentTypes documentTypes = null;
            SqlParameter[] aspmDataForSpName = new SqlParameter[4];
            List<DataTable> ldtblDetails = new List<DataTable>();

            try
            {
                aspmDataForSpName[0] = new SqlParameter("@vchOperation", SqlDbType.VarChar, 100); aspmDataForSpName[0].Value = this.m_formMode.ToString();
                aspmDataForSpName[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 6); aspmDataForSpName[1].Value = this.txtCode.Text.Trim();
                aspmDataForSpName[2] = new SqlParameter("@vchDescription", SqlDbType.VarChar, 50); aspmDataForSpName[2].Value = this.txtDescription.Text.Trim();
                aspmDataForSpName[3] = new SqlParameter("@vchModifiedBy", SqlDbType.VarChar, 15); aspmDataForSpName[3].Value = Minono.g_strUserName;

                // The whole documents table is sent as the one detail table, hidden columns
                // included.
                ldtblDetails.Add(DGVTools.GetTable(this.grdvDocuments));

                documentTypes = new DocumentTypes(aspmDataForSpName, ldtblDetails);

                blnSave = documentTypes.Save();
            }
            catch (Exception)
            {
                // If the exception came from the DocumentTypes constructor, documentTypes is still
                // null and the ErrorMsg check below is skipped. If it came from Save, its ErrorMsg
                // may also be shown after this message.
                blnSave = false;

                UserMsgBox.ShowMsgError("There was an error during saving process. Contact IT department.");
            }

            if (!blnSave && documentTypes != null && documentTypes.ErrorMsg != "")
                UserMsgBox.ShowMsgError(documentTypes.ErrorMsg);

            return blnSave;
        } //End of SaveData

        /// <summary>
        /// Only grbDocuments has rules, so any other group box passes. The document code is checked
        /// before the description.
        /// </summary>
        private bool ValidateFolioDetailsData(GroupBox grb)
        {
            bool blnValidData = true;
            string strMessage = "";

            if (grb.Name == this.grbDocuments.Name)
            {
                if (this.txtDocument.Text.Trim() == "")
                {
                    blnValidData = false;
                    strMessage = "Enter Document.";
                }
                else if (this.txtDocDesc.Text.Trim() == "")
                {
                    blnValidData = false;
                    strMessage = "Enter Description";
                }
            }


            if (!blnValidData && strMessage != "")
                UserMsgBox.ShowMsgStop(strMessage);

            return blnValidData;
        } //End of ValidateFolioDetailsData

        /// <summary>
        /// Only btnDownDoc moves a line; any other button returns true without touching the grid.
        /// </summary>
        private bool DownData(Button btn)
        {
            DataTable dtblGrd;
            DataRow[] arrRows;
            DataRow row;

            string strFilter = "";
            bool blnValidData = true;

            if (btn.Name == this.btnDownDoc.Name)
            {
                blnValidData = ValidateFolioDetailsData(this.grbDocuments);

                if (blnValidData)
                {
                    dtblGrd = DGVTools.GetTable(this.grdvDocuments);

                    // A line matches the existing row with the same document code, which it updates
                    // instead of adding a duplicate; a line with a new code is added, whatever its
                    // description. Apostrophes are doubled for the Select expression syntax, for
                    // example O'NEIL becomes 'O''NEIL'.
                    strFilter = "IdDocType='" + this.txtDocument.Text.Trim().Replace("'", "''") + "'";

                    arrRows = dtblGrd.Select(strFilter);

                    if (arrRows.Length == 0)
                    {
                        // The new row is added before its values are set. The ItemArray assignment
                        // below then fills it just as it overwrites a matched row.
                        row = dtblGrd.NewRow();
                        dtblGrd.Rows.Add(row);
                    }
                    else
                        row = arrRows[0];

                    // Values go in astrGrdFCY order. For example, module "INV", document "FAC" and
                    // description "FACTURA" give {"INV","FAC","FACTURA","SRCFAC","FAC",
                    // lblDocType}. IdSource and IdType use the untrimmed document text.
                    // PrevIdDocType is the IdType that SelectRow copied from the clicked row.
                    row.ItemArray = new object[] { this.txtCode.Text.Trim(), this.txtDocument.Text.Trim(), this.txtDocDesc.Text.Trim(), 
                    "SRC"+this.txtDocument.Text, this.txtDocument.Text, this.lblDocType.Text };

                    FillDataGrid(this.grdvDocuments, dtblGrd);
                    Tools.ClearControlsInside(this.grbDocuments);
                }
            }

            return blnValidData;
        } //End of DownData

        /// <summary>
        /// Copies the current grid row into the line editor and the hidden labels. In Modify the
        /// document code is then locked, so moving the line down matches the same row by IdDocType
        /// and updates it instead of adding one.
        /// </summary>
        private void SelectRow(DataGridView grdv)
        {
            DataRow row;

            if (grdv.Name == this.grdvDocuments.Name)
            {
                row = DGVTools.GetCurrentRow(grdv);

                if (row != null)
                {
                    this.txtDocument.Text = row["IdDocType"].ToString();
                    this.txtDocDesc.Text = row["Description"].ToString();
                    this.lblDocSource.Text = row["IdSource"].ToString();
                    this.lblDocType.Text = row["IdType"].ToString();

                    if (this.m_formMode == AppConstants.FormMode.Modify)
                    {
                       Tools.LockCtrl(this.txtDocument);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for every grid, so whether a row can be deleted depends only on the mode
        /// check in mnuDelete_Click.
        /// </summary>
        private bool ValidateDeleteRow(DataGridView dgvData) 
        {
            bool blnValidData = true;

            return blnValidData;
        } //End of ValidateDeleteRow

        #endregion

        #region Events

        private void frmDocumentTypes_Load(object sender, System.EventArgs e)
        {
            try
            {
                //Get parameters and apply format
                this.Size = new Size(AppConstants.MIN_WIDTH_WINDOW, AppConstants.MIN_HEIGHT_WINDOW);

                // Order matters: the grids are bound and the buttons set before the first mode
                // change, and the change handlers are attached last so the initial load is not
                // flagged.
                InitializeDefaultValues();
                EnableButtons();

                FormMode = AppConstants.FormMode.View;

                //Initial Data
                if (this.InitialCode.Trim() != "")
                {
                    // Changing the tab raises Selecting and SelectedIndexChanged, which set View
                    // and load whatever row is current in the search grid. LoadData runs
                    // afterwards so that the initial code wins.
                    this.tbcMain.SelectedIndex = this.tbcMain.TabPages.IndexOf(this.tbpDetails);
                    LoadData(this.InitialCode.Trim());
                }

                SetChangesControl();
            }
            catch (Exception ex)
            {
                Tools.ShowErrorMessage("Form Load", ex.Message, "frmDocumentTypes_Load", this.Name);
            }
        } //End of frmDocumentTypes_Load

        /// <summary>
        /// Switching to Details first runs the tab handlers, which may prompt to save and reset the
        /// mode to View. The requested mode is applied after that, and the separators only switch
        /// the tab.
        /// </summary>
        private void tlbActions_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            //Initial Page
            this.tbcMain.SelectedIndex = this.tbcMain.TabPages.IndexOf(this.tbpDetails);

            //Add
            if (e.Button.Name == this.btntlbAdd.Name)
                FormMode = AppConstants.FormMode.Add;
            //Modify
            else if (e.Button.Name == this.btntlbModify.Name)
                FormMode = AppConstants.FormMode.Modify;
            //View
            else if (e.Button.Name == this.btntlbView.Name)
                FormMode = AppConstants.FormMode.View;
        } //End of tlbActions_ButtonClick

        private void btnConfirm_Click(object sender, System.EventArgs e)
        {
            bool blnValid = true;

            // Add always validates and saves, even with nothing flagged. In any other mode with no
            // flagged changes, Save just returns to View.
            if (this.blnChangesNotSaved || this.m_formMode == AppConstants.FormMode.Add)
            {
                //Validate the form
                blnValid = ValidateData();

                if (blnValid)
                {
                    //Save the form
                    if (SaveData())
                    {
                        // A failed validation or save returns before this point, so the mode and
                        // the edits stay for correction.
                        this.blnReloadSearch = true;
                        FormMode = AppConstants.FormMode.View;
                    }
                }
            }
            else
                FormMode = AppConstants.FormMode.View;
        } //End of btnConfirm_Click

        /// <summary>
        /// Answering No goes to View. From Modify that clears the edits and reloads the stored
        /// record through SetFormInterface. When Yes is chosen but validation or the save fails,
        /// the form stays as it is.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (this.blnChangesNotSaved)
            {
                if (UserMsgBox.ShowMsgYesNo("Data has change, Do you want save the Changes?") == DialogResult.Yes)
                {
                    if (ValidateData())
                    {
                        if (SaveData())
                        {
                            this.FormMode = AppConstants.FormMode.View;
                        }
                    }
                }
                else
                {
                    this.FormMode = AppConstants.FormMode.View;
                }
            }
            else
            {
                this.FormMode = AppConstants.FormMode.View;
            }
        } //End of btnCancel_Click

        /// <summary>
        /// Same prompt as Cancel. The form closes only when there are no changes, when the user
        /// answers No, or when the save succeeds.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (this.blnChangesNotSaved)
            {
                if (UserMsgBox.ShowMsgYesNo("Data has change, Do you want save the changes?") == DialogResult.Yes)
                {
                    if (ValidateData())
                    {
                        if (SaveData())
                        {
                            Close();
                        }
                    } //End if
                }
                else
                {
                    Close();
                } //End if
            }
            else
            {
                Close();
            } //End if
        } //End of btnClose_Click

        private void btnGo_Click(object sender, System.EventArgs e)
        {
            string btnGoText = this.btnGo.Text;

            this.btnGo.Text = AppConstants.ActionWaiting.Running.ToString() + "...";
            this.btnGo.BackColor = AppConstants.ColorDefault;

            // Refresh repaints the "Running..." caption before the search blocks the UI thread.
            // SearchData catches its own exceptions, so the caption and cursor below are always
            // restored.
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;

            this.SearchData();

            this.btnGo.Text = btnGoText;
            this.Cursor = Cursors.Default;
        }
   
        private void tbcMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // A change of tab does not drop unsaved edits: as with Cancel, the user is asked to save
            // them, and the tab stays when the save does not go through.
            if (this.blnChangesNotSaved && UserMsgBox.ShowMsgYesNo("Data has change, Do you want save the Changes?") == DialogResult.Yes)
            {
                // ValidateData runs first, and SaveData runs only if it passes. A failure in
                // either sets Cancel and keeps the current tab. Answering No leaves Cancel false,
                // so the tab changes and SelectedIndexChanged resets the mode.
                e.Cancel = !(ValidateData() && SaveData());
                // The |= keeps an earlier reload request set and adds one only after a successful
                // save.
                this.blnReloadSearch |= !e.Cancel;
            }
        }

        /// <summary>
        /// Every completed tab change resets the mode to View. The search row is read before the
        /// mode change, and opening Details loads that row's IdModule, replacing what Details
        /// showed before.
        /// </summary>
        private void tbcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow row = null;
            
            row = DGVTools.GetCurrentRow(this.grdvSearch);

            //Initial Mode
            FormMode = AppConstants.FormMode.View;

            //Details
            if (this.tbcMain.SelectedIndex == this.tbcMain.TabPages.IndexOf(this.tbpDetails))
            {
                //Search Row
                if (row != null)
                {
                    string strCode = row["IdModule"].ToString();
                    
                    LoadData(strCode);
                    SetStatus();
                }
            } //End if
            //Search
            else if (this.tbcMain.SelectedIndex == this.tbcMain.TabPages.IndexOf(this.tbpSearch))
            {
                // Go shows the refresh colour when a save has happened since this flag was set.
                if (this.blnReloadSearch)
                    this.btnGo.BackColor = AppConstants.ColorRefreshKey;
                else
                    this.btnGo.BackColor = AppConstants.ColorDefault;
            }
        } //End of tbcMain_SelectedIndexChanged
 
        //Code
        private void txtCode_Leave(object sender, System.EventArgs e)
        {
            string strCode;

            // Only user edits count, because code assignments leave Modified false. Outside Add,
            // the typed code is loaded, or the header is cleared with a message. In Add, an
            // existing code is rejected and the field emptied, and that code assignment resets
            // Modified.
            if (this.txtCode.Modified)
            {
                strCode = this.txtCode.Text.Trim();

                if (this.m_formMode != AppConstants.FormMode.Add)
                    this.LoadData(strCode);
                else if (this.GetData(this.txtCode.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    UserMsgBox.ShowMsgStop("Code already exists.");
                    this.txtCode.Text = "";
                }
            }
        } //End of txtCode_Leave

        /// <summary>
        /// F2 opens the lookup seeded with the current code. The alphanumeric check then runs for
        /// every key, F2 included.
        /// </summary>
        private void txtCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
                ShowLookUp.ShowLookUpDocumentTypes(this, this.txtCode.Text.Trim());

            Tools.CheckAlphaNummeric(e);
        } //End of txtCode_KeyDown

        private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        } //End of txtCode_KeyPress
     
        //Downloads
        private void btnDownDoc_Click(object sender, System.EventArgs e)
        {
            // Only a line that passes validation and reaches the grid marks the form unsaved and
            // clears the pending colour that DocHeaderChanged set.
            bool blnValidData;
            Button btn = (Button)sender;

            blnValidData = DownData(btn);

            if (blnValidData)
            {
                ChangesNotSaved = true;
                btn.BackColor = AppConstants.ColorDefault;
            }
        } //End of btnDownDoc_Click
        
        //Detail Additional Document
        private void txtDocDesc_Leave(object sender, EventArgs e)
        {

        }

        private void txtDocDesc_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void txtDocDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        private void txtDocument_Leave(object sender, EventArgs e)
        {

        }

        private void txtDocument_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void txtDocument_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        /// <summary>
        /// Clears the editor and unlocks the document code that SelectRow may have locked in
        /// Modify. The next move then adds a line unless the code typed matches an existing one.
        /// </summary>
        private void btnAddDoc_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            if (btn.Name == this.btnAddDoc.Name)
            {
                Tools.ClearControlsInside(this.grbDocuments);
                Tools.UnLockCtrl(this.txtDocument);
                this.btnDownDoc.BackColor = AppConstants.ColorDefault;
            }
        }

        /// <summary>
        /// Any click on the grid, including a header click, copies the current row into the editor.
        /// </summary>
        private void grdvDocuments_Click(object sender, EventArgs e)
        {
            SelectRow(this.grdvDocuments);
        }

        /// <summary>
        /// Rows can be removed only in Add or Modify. The grid is taken from the menu's
        /// SourceControl, the control that opened it; in the designer only grdvDocuments has
        /// cmsGridActions attached.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (this.m_formMode == AppConstants.FormMode.Add || this.m_formMode == AppConstants.FormMode.Modify)
            {
                ToolStripMenuItem mnu = sender as ToolStripMenuItem;
                ContextMenuStrip cmsStp = mnu.Owner as ContextMenuStrip;
                DataGridView dgv = cmsStp.SourceControl as DataGridView;

                if (ValidateDeleteRow(dgv))
                {
                    DGVTools.DeleteRowInGrid(dgv);
                    ChangesNotSaved = true;
                }
            }
        }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unlike txtCode, this box has no alphanumeric key check; only F2 is handled.
        /// </summary>
        private void txtSearchCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            { ShowLookUp.ShowLookUpDocumentTypes(this, this.txtSearchCode.Text.Trim()); }
        }

        /// <summary>
        /// Releases the components container, which owns the ImageList and the context menu, before
        /// the base form is disposed.
        /// </summary>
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
        /// Designer layout. The code and document fields are upper-cased, and their MaxLength
        /// values (6, 50 and 30) match the save parameter sizes and the labels. lblDocType and
        /// lblDocSource are hidden and only hold the values of the selected line. The tab, toolbar,
        /// button and textbox handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentTypes));
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlbActions = new System.Windows.Forms.ToolBar();
            this.btntlbAdd = new System.Windows.Forms.ToolBarButton();
            this.btnSeperator1 = new System.Windows.Forms.ToolBarButton();
            this.btntlbModify = new System.Windows.Forms.ToolBarButton();
            this.btnSeperator2 = new System.Windows.Forms.ToolBarButton();
            this.btntlbView = new System.Windows.Forms.ToolBarButton();
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tbpSearch = new System.Windows.Forms.TabPage();
            this.grbSearchActions = new System.Windows.Forms.GroupBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.grbSearch = new System.Windows.Forms.GroupBox();
            this.txtSearchDesc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSearchCode = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label109 = new System.Windows.Forms.Label();
            this.grbExchange = new System.Windows.Forms.GroupBox();
            this.grdvSearch = new System.Windows.Forms.DataGridView();
            this.tbpDetails = new System.Windows.Forms.TabPage();
            this.tbcFolioDetails = new System.Windows.Forms.TabControl();
            this.tbpDocuments = new System.Windows.Forms.TabPage();
            this.grbDocuments = new System.Windows.Forms.GroupBox();
            this.lblDocType = new System.Windows.Forms.Label();
            this.lblDocSource = new System.Windows.Forms.Label();
            this.btnAddDoc = new System.Windows.Forms.Button();
            this.btnDownDoc = new System.Windows.Forms.Button();
            this.txtDocDesc = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtDocument = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.grdvDocuments = new System.Windows.Forms.DataGridView();
            this.cmsGridActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.grbHeader = new System.Windows.Forms.GroupBox();
            this.lblModifiedBy = new System.Windows.Forms.Label();
            this.lblModifiedDate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grbLine = new System.Windows.Forms.GroupBox();
            this.tbcMain.SuspendLayout();
            this.tbpSearch.SuspendLayout();
            this.grbSearchActions.SuspendLayout();
            this.grbSearch.SuspendLayout();
            this.grbExchange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdvSearch)).BeginInit();
            this.tbpDetails.SuspendLayout();
            this.tbcFolioDetails.SuspendLayout();
            this.tbpDocuments.SuspendLayout();
            this.grbDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdvDocuments)).BeginInit();
            this.cmsGridActions.SuspendLayout();
            this.grbHeader.SuspendLayout();
            this.SuspendLayout();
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
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(629, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 20);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Clo&se";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.Location = new System.Drawing.Point(500, 8);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(60, 20);
            this.btnConfirm.TabIndex = 5;
            this.btnConfirm.Text = "&Save";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(565, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 20);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Ca&ncel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlbActions
            // 
            this.tlbActions.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btntlbAdd,
            this.btnSeperator1,
            this.btntlbModify,
            this.btnSeperator2,
            this.btntlbView});
            this.tlbActions.ButtonSize = new System.Drawing.Size(48, 36);
            this.tlbActions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tlbActions.DropDownArrows = true;
            this.tlbActions.ImageList = this.imlIcons;
            this.tlbActions.Location = new System.Drawing.Point(0, 0);
            this.tlbActions.Name = "tlbActions";
            this.tlbActions.ShowToolTips = true;
            this.tlbActions.Size = new System.Drawing.Size(699, 42);
            this.tlbActions.TabIndex = 8;
            this.tlbActions.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbActions_ButtonClick);
            // 
            // btntlbAdd
            // 
            this.btntlbAdd.ImageIndex = 0;
            this.btntlbAdd.Name = "btntlbAdd";
            this.btntlbAdd.Text = "Add";
            this.btntlbAdd.ToolTipText = "Add";
            // 
            // btnSeperator1
            // 
            this.btnSeperator1.Name = "btnSeperator1";
            this.btnSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btntlbModify
            // 
            this.btntlbModify.ImageIndex = 1;
            this.btntlbModify.Name = "btntlbModify";
            this.btntlbModify.Text = "Modify";
            this.btntlbModify.ToolTipText = "Modify";
            // 
            // btnSeperator2
            // 
            this.btnSeperator2.Name = "btnSeperator2";
            this.btnSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btntlbView
            // 
            this.btntlbView.ImageIndex = 3;
            this.btntlbView.Name = "btntlbView";
            this.btntlbView.Text = "View";
            this.btntlbView.ToolTipText = "View";
            // 
            // tbcMain
            // 
            this.tbcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcMain.Controls.Add(this.tbpSearch);
            this.tbcMain.Controls.Add(this.tbpDetails);
            this.tbcMain.Location = new System.Drawing.Point(5, 62);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(688, 479);
            this.tbcMain.TabIndex = 17;
            this.tbcMain.SelectedIndexChanged += new System.EventHandler(this.tbcMain_SelectedIndexChanged);
            this.tbcMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tbcMain_Selecting);
            // 
            // tbpSearch
            // 
            this.tbpSearch.Controls.Add(this.grbSearchActions);
            this.tbpSearch.Controls.Add(this.grbSearch);
            this.tbpSearch.Controls.Add(this.grbExchange);
            this.tbpSearch.Location = new System.Drawing.Point(4, 22);
            this.tbpSearch.Name = "tbpSearch";
            this.tbpSearch.Size = new System.Drawing.Size(680, 453);
            this.tbpSearch.TabIndex = 0;
            this.tbpSearch.Text = "Search";
            // 
            // grbSearchActions
            // 
            this.grbSearchActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSearchActions.Controls.Add(this.btnGo);
            this.grbSearchActions.Location = new System.Drawing.Point(585, 4);
            this.grbSearchActions.Name = "grbSearchActions";
            this.grbSearchActions.Size = new System.Drawing.Size(87, 55);
            this.grbSearchActions.TabIndex = 1;
            this.grbSearchActions.TabStop = false;
            // 
            // btnGo
            // 
            this.btnGo.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnGo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGo.Location = new System.Drawing.Point(8, 19);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(74, 24);
            this.btnGo.TabIndex = 0;
            this.btnGo.Text = "&Go";
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // grbSearch
            // 
            this.grbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSearch.Controls.Add(this.txtSearchDesc);
            this.grbSearch.Controls.Add(this.label4);
            this.grbSearch.Controls.Add(this.label3);
            this.grbSearch.Controls.Add(this.txtSearchCode);
            this.grbSearch.Controls.Add(this.label8);
            this.grbSearch.Controls.Add(this.label109);
            this.grbSearch.Location = new System.Drawing.Point(4, 4);
            this.grbSearch.Name = "grbSearch";
            this.grbSearch.Size = new System.Drawing.Size(582, 55);
            this.grbSearch.TabIndex = 0;
            this.grbSearch.TabStop = false;
            this.grbSearch.Text = "Search";
            // 
            // txtSearchDesc
            // 
            this.txtSearchDesc.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSearchDesc.Location = new System.Drawing.Point(215, 22);
            this.txtSearchDesc.MaxLength = 50;
            this.txtSearchDesc.Name = "txtSearchDesc";
            this.txtSearchDesc.Size = new System.Drawing.Size(360, 20);
            this.txtSearchDesc.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(146, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 143;
            this.label4.Tag = "IGNORE";
            this.label4.Text = "Description:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 2;
            this.label3.Tag = "IGNORE";
            this.label3.Text = "Module:";
            // 
            // txtSearchCode
            // 
            this.txtSearchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSearchCode.Location = new System.Drawing.Point(67, 22);
            this.txtSearchCode.MaxLength = 6;
            this.txtSearchCode.Name = "txtSearchCode";
            this.txtSearchCode.Size = new System.Drawing.Size(60, 20);
            this.txtSearchCode.TabIndex = 0;
            this.txtSearchCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchCode_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(136, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 16);
            this.label8.TabIndex = 145;
            this.label8.Tag = "IGNORE";
            this.label8.Text = "*";
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label109.ForeColor = System.Drawing.Color.Blue;
            this.label109.Location = new System.Drawing.Point(8, 20);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(13, 16);
            this.label109.TabIndex = 142;
            this.label109.Tag = "IGNORE";
            this.label109.Text = "*";
            // 
            // grbExchange
            // 
            this.grbExchange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbExchange.Controls.Add(this.grdvSearch);
            this.grbExchange.Location = new System.Drawing.Point(4, 57);
            this.grbExchange.Name = "grbExchange";
            this.grbExchange.Size = new System.Drawing.Size(668, 391);
            this.grbExchange.TabIndex = 2;
            this.grbExchange.TabStop = false;
            // 
            // grdvSearch
            // 
            this.grdvSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdvSearch.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.grdvSearch.Location = new System.Drawing.Point(3, 11);
            this.grdvSearch.Name = "grdvSearch";
            this.grdvSearch.Size = new System.Drawing.Size(660, 374);
            this.grdvSearch.TabIndex = 0;
            this.grdvSearch.TabStop = false;
            // 
            // tbpDetails
            // 
            this.tbpDetails.Controls.Add(this.tbcFolioDetails);
            this.tbpDetails.Controls.Add(this.grbHeader);
            this.tbpDetails.Location = new System.Drawing.Point(4, 22);
            this.tbpDetails.Name = "tbpDetails";
            this.tbpDetails.Size = new System.Drawing.Size(680, 453);
            this.tbpDetails.TabIndex = 1;
            this.tbpDetails.Text = "Details";
            // 
            // tbcFolioDetails
            // 
            this.tbcFolioDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcFolioDetails.Controls.Add(this.tbpDocuments);
            this.tbcFolioDetails.Location = new System.Drawing.Point(4, 93);
            this.tbcFolioDetails.Name = "tbcFolioDetails";
            this.tbcFolioDetails.SelectedIndex = 0;
            this.tbcFolioDetails.Size = new System.Drawing.Size(673, 356);
            this.tbcFolioDetails.TabIndex = 1;
            // 
            // tbpDocuments
            // 
            this.tbpDocuments.Controls.Add(this.grbDocuments);
            this.tbpDocuments.Controls.Add(this.grdvDocuments);
            this.tbpDocuments.Location = new System.Drawing.Point(4, 22);
            this.tbpDocuments.Name = "tbpDocuments";
            this.tbpDocuments.Padding = new System.Windows.Forms.Padding(3);
            this.tbpDocuments.Size = new System.Drawing.Size(665, 330);
            this.tbpDocuments.TabIndex = 0;
            this.tbpDocuments.Text = "Documents";
            this.tbpDocuments.UseVisualStyleBackColor = true;
            // 
            // grbDocuments
            // 
            this.grbDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbDocuments.Controls.Add(this.lblDocType);
            this.grbDocuments.Controls.Add(this.lblDocSource);
            this.grbDocuments.Controls.Add(this.btnAddDoc);
            this.grbDocuments.Controls.Add(this.btnDownDoc);
            this.grbDocuments.Controls.Add(this.txtDocDesc);
            this.grbDocuments.Controls.Add(this.label10);
            this.grbDocuments.Controls.Add(this.txtDocument);
            this.grbDocuments.Controls.Add(this.label11);
            this.grbDocuments.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbDocuments.Location = new System.Drawing.Point(2, -2);
            this.grbDocuments.Name = "grbDocuments";
            this.grbDocuments.Size = new System.Drawing.Size(660, 49);
            this.grbDocuments.TabIndex = 0;
            this.grbDocuments.TabStop = false;
            // 
            // lblDocType
            // 
            this.lblDocType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDocType.Location = new System.Drawing.Point(579, 2);
            this.lblDocType.Name = "lblDocType";
            this.lblDocType.Size = new System.Drawing.Size(15, 16);
            this.lblDocType.TabIndex = 151;
            this.lblDocType.Visible = false;
            // 
            // lblDocSource
            // 
            this.lblDocSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDocSource.Location = new System.Drawing.Point(600, 8);
            this.lblDocSource.Name = "lblDocSource";
            this.lblDocSource.Size = new System.Drawing.Size(8, 8);
            this.lblDocSource.TabIndex = 150;
            this.lblDocSource.Visible = false;
            // 
            // btnAddDoc
            // 
            this.btnAddDoc.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddDoc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddDoc.ImageIndex = 0;
            this.btnAddDoc.ImageList = this.imlIcons;
            this.btnAddDoc.Location = new System.Drawing.Point(2, 8);
            this.btnAddDoc.Name = "btnAddDoc";
            this.btnAddDoc.Size = new System.Drawing.Size(26, 24);
            this.btnAddDoc.TabIndex = 0;
            this.btnAddDoc.Click += new System.EventHandler(this.btnAddDoc_Click);
            // 
            // btnDownDoc
            // 
            this.btnDownDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownDoc.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDownDoc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownDoc.ImageIndex = 5;
            this.btnDownDoc.ImageList = this.imlIcons;
            this.btnDownDoc.Location = new System.Drawing.Point(628, 15);
            this.btnDownDoc.Name = "btnDownDoc";
            this.btnDownDoc.Size = new System.Drawing.Size(26, 24);
            this.btnDownDoc.TabIndex = 3;
            this.btnDownDoc.Click += new System.EventHandler(this.btnDownDoc_Click);
            // 
            // txtDocDesc
            // 
            this.txtDocDesc.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDocDesc.Location = new System.Drawing.Point(290, 19);
            this.txtDocDesc.MaxLength = 30;
            this.txtDocDesc.Name = "txtDocDesc";
            this.txtDocDesc.Size = new System.Drawing.Size(332, 20);
            this.txtDocDesc.TabIndex = 2;
            this.txtDocDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDocDesc_KeyDown);
            this.txtDocDesc.Leave += new System.EventHandler(this.txtDocDesc_Leave);
            this.txtDocDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocDesc_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(33, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 14);
            this.label10.TabIndex = 4;
            this.label10.Text = "Document:";
            // 
            // txtDocument
            // 
            this.txtDocument.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDocument.Location = new System.Drawing.Point(97, 19);
            this.txtDocument.MaxLength = 6;
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.Size = new System.Drawing.Size(68, 20);
            this.txtDocument.TabIndex = 1;
            this.txtDocument.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDocument_KeyDown);
            this.txtDocument.Leave += new System.EventHandler(this.txtDocument_Leave);
            this.txtDocument.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocument_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(173, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(111, 14);
            this.label11.TabIndex = 145;
            this.label11.Text = "Description (30 CHR):";
            // 
            // grdvDocuments
            // 
            this.grdvDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdvDocuments.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.grdvDocuments.ContextMenuStrip = this.cmsGridActions;
            this.grdvDocuments.Location = new System.Drawing.Point(2, 50);
            this.grdvDocuments.Name = "grdvDocuments";
            this.grdvDocuments.Size = new System.Drawing.Size(660, 276);
            this.grdvDocuments.TabIndex = 1;
            this.grdvDocuments.TabStop = false;
            this.grdvDocuments.Click += new System.EventHandler(this.grdvDocuments_Click);
            // 
            // cmsGridActions
            // 
            this.cmsGridActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDelete});
            this.cmsGridActions.Name = "cmsGridActions";
            this.cmsGridActions.Size = new System.Drawing.Size(108, 26);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(107, 22);
            this.mnuDelete.Text = "Delete";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // grbHeader
            // 
            this.grbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbHeader.Controls.Add(this.lblModifiedBy);
            this.grbHeader.Controls.Add(this.lblModifiedDate);
            this.grbHeader.Controls.Add(this.label5);
            this.grbHeader.Controls.Add(this.txtDescription);
            this.grbHeader.Controls.Add(this.txtCode);
            this.grbHeader.Controls.Add(this.label2);
            this.grbHeader.Controls.Add(this.label1);
            this.grbHeader.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbHeader.Location = new System.Drawing.Point(4, 4);
            this.grbHeader.Name = "grbHeader";
            this.grbHeader.Size = new System.Drawing.Size(674, 86);
            this.grbHeader.TabIndex = 0;
            this.grbHeader.TabStop = false;
            this.grbHeader.Text = "Details";
            // 
            // lblModifiedBy
            // 
            this.lblModifiedBy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModifiedBy.Location = new System.Drawing.Point(75, 49);
            this.lblModifiedBy.Name = "lblModifiedBy";
            this.lblModifiedBy.Size = new System.Drawing.Size(153, 20);
            this.lblModifiedBy.TabIndex = 148;
            // 
            // lblModifiedDate
            // 
            this.lblModifiedDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModifiedDate.Location = new System.Drawing.Point(230, 49);
            this.lblModifiedDate.Name = "lblModifiedDate";
            this.lblModifiedDate.Size = new System.Drawing.Size(71, 20);
            this.lblModifiedDate.TabIndex = 149;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 14);
            this.label5.TabIndex = 147;
            this.label5.Text = "Modified By:";
            // 
            // txtDescription
            // 
            this.txtDescription.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDescription.Location = new System.Drawing.Point(266, 25);
            this.txtDescription.MaxLength = 50;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(400, 20);
            this.txtDescription.TabIndex = 1;
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(75, 25);
            this.txtCode.MaxLength = 6;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(68, 20);
            this.txtCode.TabIndex = 0;
            this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
            this.txtCode.Leave += new System.EventHandler(this.txtCode_Leave);
            this.txtCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCode_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(149, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 14);
            this.label2.TabIndex = 145;
            this.label2.Text = "Description (50 CHR):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 14);
            this.label1.TabIndex = 4;
            this.label1.Text = "Module:";
            // 
            // grbLine
            // 
            this.grbLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbLine.Location = new System.Drawing.Point(1, 47);
            this.grbLine.Name = "grbLine";
            this.grbLine.Size = new System.Drawing.Size(688, 7);
            this.grbLine.TabIndex = 18;
            this.grbLine.TabStop = false;
            // 
            // frmDocumentTypes
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(699, 543);
            this.Controls.Add(this.grbLine);
            this.Controls.Add(this.tbcMain);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tlbActions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDocumentTypes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Document Types";
            this.Load += new System.EventHandler(this.frmDocumentTypes_Load);
            this.tbcMain.ResumeLayout(false);
            this.tbpSearch.ResumeLayout(false);
            this.grbSearchActions.ResumeLayout(false);
            this.grbSearch.ResumeLayout(false);
            this.grbSearch.PerformLayout();
            this.grbExchange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdvSearch)).EndInit();
            this.tbpDetails.ResumeLayout(false);
            this.tbcFolioDetails.ResumeLayout(false);
            this.tbpDocuments.ResumeLayout(false);
            this.grbDocuments.ResumeLayout(false);
            this.grbDocuments.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdvDocuments)).EndInit();
            this.cmsGridActions.ResumeLayout(false);
            this.grbHeader.ResumeLayout(false);
            this.grbHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
