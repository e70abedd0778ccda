/*
 * Handles the user-maintenance form's user-list report, its "most recent saved path" lookup, and
 * its search and access grids. Search criteria come from cascading combo boxes: module, then menu,
 * then option, then access. Each box reloads the next one from the MenuOptions tables and keeps a
 * parallel list (aModule, aOption, aAccess), whose index 0 is a blank code matching the leading
 * "ALL" or "N/A" item. RefreshGrdSearch reads those lists by SelectedIndex to build the
 * GetSearchUser parameters. GetMenu fills the shared dstAccess data set, and its tables 0, 1 and 2
 * feed the access, role and company grids through RefreshMenu, RefreshRoles and RefreshCompany.
 * FillDataGridView chooses a column layout from the grid's name, and the filter methods then
 * narrow each bound table's default view to the company, plant and access-by shown in the form's
 * labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Data.SqlClient;
using MINONO.Shared.COMMON;
using MINONO.Shared.Forms.Reports.ReportFiles;

namespace MINONO.Shared
{
    public partial class frmUsers : System.Windows.Forms.Form
    {

        /// <summary>
        /// Prints every row of the username table through the rptUser Crystal report, shown in a
        /// modal frmReportMASTER viewer. Any exception during the query, binding or display is
        /// shown in a message box titled with the selected plant name.
        /// </summary>
        public void funPrintRec()
        {
            DataSet dstRpt = null;
            string strSql;

            frmReportMASTER frm = new frmReportMASTER();
            objUserRpt = new rptUser();

            try
            {
                // Status is derived per user: a RoleList such as 'ADM' gives 'RL', and a null or
                // '' RoleList gives 'CM'.
                strSql = "Select UserCode,UserName,Company,Location," +
                        "Status = case when  (RoleList is not null and RoleList <> '') then 'RL' else 'CM' end" +
                        " from username";

                dstRpt = Shared.DataManager.ExecuteDataset(CommandType.Text, strSql);

                // Renames the result table to the report's "username" table name so SetDataSource
                // matches the rows to that report table.
                dstRpt.Tables[0].TableName = objUserRpt.Database.Tables["username"].Name;

                objUserRpt.SetDataSource(dstRpt);

                frm.crvControl.ReportSource = objUserRpt;

                // Owning the viewer by the MDI parent keeps it above the main window; ShowDialog
                // blocks until the user closes it, and only then is it disposed.
                frm.Owner = this.MdiParent;
                frm.Refresh();
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message, Minono.g_strPlantNameSelected,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Shows the most recently used Open/Save path from the current user's Explorer OpenSaveMRU
        /// registry key. The MRUList value lists entry names in most-recent-first order, so its
        /// first character names the newest entry; for example, MRUList "cab" leads to reading
        /// value "c".
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {
            string strPath, strFMRU;
            RegistryKey keyPath;
            keyPath = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\OpenSaveMRU");
            // A missing key and a missing MRUList value both end in the same "not found" message.
            strFMRU = keyPath != null ? (string)keyPath.GetValue("MRUList") : null;
            if (strFMRU != null)
            {
                strFMRU = strFMRU.Substring(0, 1);
                strPath = (string)keyPath.GetValue(strFMRU);
                if (strPath != null)
                {
                    MessageBox.Show(strPath, "The Most Recent Saved for " + Minono.g_strUserName);
                }
                else MessageBox.Show("The most recent saved path is not found!", "Error", MessageBoxButtons.OK);
            }
            else MessageBox.Show("The most recent saved path is not found!", "Error", MessageBoxButtons.OK);
            // The key is closed only when it was opened.
            if (keyPath != null) keyPath.Close();
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {

        }

        private void grdUser_Navigate(object sender, NavigateEventArgs ne)
        {

        }

        /// <summary>
        /// When the second tab (index 1) is chosen and the search grid shows at least one row,
        /// loads the user in the search grid's current row into the edit tab.
        /// </summary>
        private void tbcGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tbcGroups.SelectedIndex == 1)
            {

                if (DGVTools.GetTable(grdSearch).DefaultView.Count > 0)
                {
                    // Simulates a click on the View button so the same toolbar handling runs
                    // before the user code is filled in.
                    ToolBarButtonClickEventArgs evnt = new ToolBarButtonClickEventArgs(btntlbView);
                    tlbUser_ButtonClick(sender, evnt);

                    // The current row is read after the simulated View click, so it is the search
                    // grid's row at that moment.
                    DataRow drR = DGVTools.GetCurrentRow(grdSearch);
                    this.txtCode.Text = drR["UserCode"].ToString();
                    drR = null;
                    // DoEvents lets queued window messages from the toolbar handling and the text
                    // change be processed before the code lookup runs.
                    Application.DoEvents();
                    // The Leave handler is called directly because focus never actually left
                    // txtCode; the lookup then runs as if the user had typed the code and tabbed
                    // out.
                    txtCode_Leave(sender, e);
                }
            }
        }

        /// <summary>
        /// Default overload: loads access data as for an existing user rather than in add mode.
        /// </summary>
        private void GetMenu()
        {
            GetMenu(false);
        }
        private void GetMenu(bool boolAddMode)
        {
            SqlParameter[] p = new SqlParameter[7];
            p[0] = new SqlParameter("@vchUserCode", SqlDbType.VarChar, 15);
            p[0].Value = (txtCode.Text);
            p[1] = new SqlParameter("@vchCompanyCode", SqlDbType.VarChar, 3);
            p[1].Value = "";
            p[2] = new SqlParameter("@bitAddMode", SqlDbType.Bit);
            p[2].Value = boolAddMode;
            p[3] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
            p[3].Value = "";
            p[4] = new SqlParameter("@vchIDX", SqlDbType.VarChar, 15);
            p[4].Value = Minono.g_strUserName;
            p[5] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
            p[5].Value = (Minono.g_SystemCode).ToString();
            p[6] = new SqlParameter("@AccessByPlant", SqlDbType.VarChar, 1);
            p[6].Value = Minono.g_blnAccessByPlant ? "Y" : "N";
            dstAccess = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure,
                "GetUserAccess", p);
        }
        /// <summary>
        /// Binds dt to grd with a column layout chosen by comparing the grid's Name against five
        /// known grids; a grid matching none of them is left untouched. strHeader lists the columns
        /// handed to DGVTools, and strHide names those hidden up front. The search, access, role
        /// and vendor layouts then depend on the form's check boxes or on m_strOperation.
        /// </summary>
        private void FillDataGridView(DataGridView grd, DataTable dt)
        {
            string[] strHeader, strHide;
            DGVTools.ColumnFormat[] frmt;
            bool blnSearch, blnExpire;

            if (grd.Name == "grdSearch")
            {
                strHeader = new string[] { "UserCode", "UserName",
                    "Sel", "IsFromRole", "Code", "Descr", "PlantCode", "UserType", "DeptName",
                    "Type", "Req", "Apprv", "AllowApprove", "OriginalReq", "Expire", "Approve", "RoleCode", "Expire_Old",
                    "Module", "Menu","WCO","Dept"};
                strHide = new string[] { "Code", "UserType", "IsFromRole", "Apprv", "AllowApprove", "OriginalReq", "Expire_Old" };
                frmt = DGVTools.ColumnFormatFromString(strHeader);

                DGVTools.ColumnHide(frmt, strHide);
                DGVTools.ColumnHeaderName(frmt, "PlantCode", "Plant");
                DGVTools.ColumnCalendar(frmt, "Expire");
                DGVTools.ColumnHeaderName(frmt, "RoleCode", "Role");
                DGVTools.ColumnHeaderName(frmt, "DeptName", "Department Name");
                DGVTools.ColumnMinWidth(frmt, "RoleCode", 55);
                DGVTools.ColumnMinWidth(frmt, "DeptName", 150);

                // Each unchecked display option hides its columns; for example, with "View User
                // Info" cleared, Type, WCO and Dept are hidden.
                if (!chkShowUserName.Checked)
                    DGVTools.ColumnHide(frmt, "UserName");

                if (!chkShowDeptName.Checked)
                    DGVTools.ColumnHide(frmt, "DeptName");

                if (!chkViewUserInfo.Checked)
                {
                    DGVTools.ColumnHide(frmt, "Type");
                    DGVTools.ColumnHide(frmt, "WCO");
                    DGVTools.ColumnHide(frmt, "Dept");
                }

                if (!chkViewModuleMenu.Checked)
                {
                    DGVTools.ColumnHide(frmt, "Module");
                    DGVTools.ColumnHide(frmt, "Menu");
                }

                DGVTools.ColumnMinWidth(frmt, "Module", 55);
                DGVTools.ColumnMinWidth(frmt, "Menu", 55);
                DGVTools.ColumnMinWidth(frmt, "Type", 55);

                // Sel and Approve get checkbox style, "Del"/"Apprv" headers and the editable
                // header colour, yet are hidden in this layout as well.
                DGVTools.ColumnCheckBox(frmt, "Sel");
                DGVTools.ColumnCheckBox(frmt, "Approve");

                DGVTools.ColumnHeaderName(frmt, "Sel", "Del");
                DGVTools.ColumnHeaderName(frmt, "Approve", "Apprv");
                DGVTools.ColumnHeaderBackColor(frmt, "Sel", DGVTools.ColumnHeaderColor.EditatbleColor);
                DGVTools.ColumnHeaderBackColor(frmt, "Approve", DGVTools.ColumnHeaderColor.EditatbleColor);
                DGVTools.ColumnHide(frmt, "Sel");
                DGVTools.ColumnHide(frmt, "Approve");

                DGVTools.ColumnMinWidth(frmt, "UserCode", 100);
                DGVTools.ColumnMinWidth(frmt, "UserName", 200);
                DGVTools.ColumnMinWidth(frmt, "Descr", 200);

                DGVTools.ColumnHeaderName(frmt, "UserCode", "User");
                DGVTools.ColumnHeaderName(frmt, "UserName", "Name");
                DGVTools.ColumnHeaderName(frmt, "Descr", "Access");

                DGVTools.ColumnCenterAlign(frmt, "Req");

                // Records, in form fields, whether this search result has a Descr and an Expire
                // column; each field stays "" when its column is absent from dt.
                blnSearch = false; blnExpire = false;
                strSearchColumn = ""; strExpireColumn = "";
                foreach (DataColumn dcDetail in dt.Columns)
                {
                    if (dcDetail.ColumnName == "Descr")
                        blnSearch = true;
                    else if (dcDetail.ColumnName == "Expire")
                        blnExpire = true;
                }

                if (blnSearch)
                    strSearchColumn = "Descr";
                if (blnExpire)
                    strExpireColumn = "Expire";

                DGVTools.BindToTable(grd, dt, frmt);
            }
            else if (grd.Name == "grdAccess")
            {
                strHeader = new string[] { "Company", "PlantCode", "Parent3", "Parent2", "Parent", "Code", "Selected", "Hide", "Descr",
                    "AllowSel", "ID", "IsFromRole", "RoleSel", "IDE", "AllowApprove", "Apprv", "Req", "Expire",
                    "LastModifiedUser", "LastModifiedDate", "AccessBy", "ReqEmpID" };
                strHide = new string[] { "Apprv", "Company", "PlantCode", "Parent3", "Parent2", "Parent", "Code", "Hide", "AllowSel",
                    "ID", "RoleSel", "IDE", "AllowApprove", "LastModifiedUser", "LastModifiedDate", "AccessBy", "ReqEmpID" };
                frmt = DGVTools.ColumnFormatFromString(strHeader);

                DGVTools.ColumnHide(frmt, strHide);
                DGVTools.ColumnHeaderName(frmt, "Selected", "Sel");
                // IsFromRole is kept as a narrow, unlabelled column; FilterGrdAccess tests it for
                // '*'.
                DGVTools.ColumnHeaderName(frmt, "IsFromRole", "");
                DGVTools.ColumnMinWidth(frmt, "Descr", 250);
                DGVTools.ColumnMinWidth(frmt, "IsFromRole", 10);

                DGVTools.ColumnCheckBox(frmt, "Selected");

                DGVTools.ColumnCalendar(frmt, "Expire");
                DGVTools.ColumnCenterAlign(frmt, "Req");

                // The Expire date can be edited only while m_strOperation is "A" or "M"; any other
                // value, including empty, makes it read-only.
                if (m_strOperation == "A" || m_strOperation == "M")
                {
                    DGVTools.ColumnNotReadOnly(frmt, "Expire", false);
                }
                else
                {
                    DGVTools.ColumnReadOnly(frmt, "Expire", false);
                }

                DGVTools.BindToTable(grd, dt, frmt);
            }
            else if (grd.Name == "grdRoles")
            {
                strHeader = new string[] { "Company", "PlantCode", "Code","Selected", "Descr", "Sort", "RoleType", "Apprv", "Req", "AllowApprove",
                    "LastModifiedUser", "LastModifiedDate", "Expire", "AccessBy"};
                strHide = new string[] { "Apprv", "Company", "PlantCode", "Sort", "AllowApprove", "LastModifiedUser", "LastModifiedDate", "AccessBy" };
                frmt = DGVTools.ColumnFormatFromString(strHeader);

                DGVTools.ColumnHide(frmt, strHide);
                DGVTools.ColumnHeaderName(frmt, "Selected", "Sel");
                DGVTools.ColumnCalendar(frmt, "Expire");
                DGVTools.ColumnHeaderName(frmt, "RoleType", "Type");
                DGVTools.ColumnMinWidth(frmt, "Descr", 200);
                DGVTools.ColumnMinWidth(frmt, "RoleType", 50);
                DGVTools.ColumnCheckBox(frmt, "Selected");
                DGVTools.ColumnCenterAlign(frmt, "Req");

                // The same add-or-modify rule governs the role grid's Expire column.
                if (m_strOperation == "A" || m_strOperation == "M")
                {
                    DGVTools.ColumnNotReadOnly(frmt, "Expire", false);
                }
                else
                {
                    DGVTools.ColumnReadOnly(frmt, "Expire", false);
                }

                DGVTools.BindToTable(grd, dt, frmt);
            }
            else if (grd.Name == "grdCompany")
            {
                // The company grid's layout does not depend on the operation mode; only its
                // Selected checkbox is formatted for input.
                strHeader = new string[] { "Company", "PlantCode", "Name", "Selected", "CompanyCode", "Sequence", "AccessBy" };
                frmt = DGVTools.ColumnFormatFromString(strHeader);

                DGVTools.ColumnHide(frmt, "Company");
                DGVTools.ColumnHide(frmt, "Sequence");
                DGVTools.ColumnHide(frmt, "AccessBy");
                DGVTools.ColumnHeaderName(frmt, "Selected", "Sel");
                DGVTools.ColumnHeaderName(frmt, "CompanyCode", "Company");
                DGVTools.ColumnHeaderName(frmt, "PlantCode", "Plant");
                DGVTools.ColumnMinWidth(frmt, "Name", 200);
                DGVTools.ColumnCheckBox(frmt, "Selected");
                DGVTools.BindToTable(grd, dt, frmt);
            }
            else if (grd.Name == grdvVendors.Name)
            {
                strHeader = new string[] { "UserCode", "VendorCode", "VendorName" };
                strHide = new string[] { "UserCode" };
                frmt = DGVTools.ColumnFormatFromString(strHeader);

                DGVTools.ColumnHide(frmt, strHide);
                DGVTools.ColumnHeaderName(frmt, "VendorCode", "Code");
                DGVTools.ColumnHeaderName(frmt, "VendorName", "Name");
                DGVTools.ColumnMinWidth(frmt, "VendorName", 200);
                DGVTools.ColumnMinWidth(frmt, "UserCode", 50);

                // The vendor code can be typed only in add or modify mode.
                if (m_strOperation == "A" || m_strOperation == "M")
                    DGVTools.ColumnNotReadOnly(frmt, "VendorCode", false);
                else
                    DGVTools.ColumnReadOnly(frmt, "VendorCode", false);

                DGVTools.BindToTable(grd, dt, frmt);
            }
        }

        /// <summary>
        /// Binds access table 0, then filters it; the filter must come second because
        /// FilterGrdAccess works on the table now bound to grdAccess.
        /// </summary>
        private void RefreshMenu()
        {
            FillDataGridView(grdAccess, dstAccess.Tables[0]);
            FilterGrdAccess();
        }
        /// <summary>
        /// Binds table 2 of the data set loaded by GetMenu.
        /// </summary>
        private void RefreshCompany()
        {
            FillDataGridView(grdCompany, dstAccess.Tables[2]);
        }
        /// <summary>
        /// Rebuilds the roles grid from dstAccess table 1. When GetCompany returns exactly one
        /// company and the form is in add mode ("A"), the first role row is pre-selected. The view
        /// is then restricted to the label company, plant and access-by before binding, the role
        /// filter is applied, and the role combo is rebuilt.
        /// </summary>
        private void RefreshRoles()
        {

            if (COMMON.GetInfo.GetCompany(
                COMMON.GetInfo.Option.GetF2, "").Rows.Count == 1)
            {

                // Each guard covers one case: no data set yet, no role table, or an empty role
                // table.
                if (dstAccess != null)
                {
                    if (dstAccess.Tables.Count > 1)
                    {
                        if (dstAccess.Tables[1].Rows.Count > 0)
                        {
                            if (m_strOperation == "A")
                                dstAccess.Tables[1].Rows[0]["Selected"] = true;
                        }
                    }
                }
            }
            // Setting the filter on the DefaultView before binding means the grid opens already
            // restricted; with lblCompany "01" and lblPlant "P1", only rows with Company '01' and
            // PlantCode 'P1' stay visible.
            dstAccess.Tables[1].DefaultView.RowFilter =
                "Company='" + this.lblCompany.Text + "' AND PlantCode='" + this.lblPlant.Text + "' AND AccessBy = '" + this.lblAccessBy.Text + "' ";

            FillDataGridView(grdRoles, dstAccess.Tables[1]);
            FilterGrdRoles();
            RefreshComboRoles();
        }
        /// <summary>
        /// In "only from role" mode, refills cboRoles with "ALL" plus the Code of each selected
        /// role for the label company and plant. It then tries to restore the previous choice. In
        /// other modes, it only resets the box to a lone "ALL" when the box holds at most one item,
        /// so a longer role list is left as it was.
        /// </summary>
        private void RefreshComboRoles()
        {
            string strFind = "";

            if (rdbOnlyFromRole.Checked)
            {
                // The old text is saved only when real roles were listed; a box holding just "ALL"
                // restores nothing.
                if (cboRoles.Items.Count > 1)
                    strFind = cboRoles.Text;

                cboRoles.Items.Clear();

                cboRoles.Items.Add("ALL");

                foreach (DataRow dr in dstAccess.Tables[1].Select("Company='"
                    + this.lblCompany.Text + "' AND PlantCode='" + this.lblPlant.Text + "' AND Selected=1"))
                {
                    cboRoles.Items.Add(dr["Code"].ToString());
                }
                cboRoles.SelectedIndex = 0;
                if (strFind != "")
                {
                    // FindString matches the first item that begins with the text, ignoring case;
                    // when no item matches, the box stays on "ALL".
                    if (cboRoles.FindString(strFind) != -1)
                        cboRoles.SelectedIndex = cboRoles.FindString(strFind);
                }
            }
            else
            {
                if (cboRoles.Items.Count <= 1)
                {
                    cboRoles.Items.Clear();
                    cboRoles.Items.Add("ALL");
                    cboRoles.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Reloads cboMenu with "ALL" plus the visible menus of the chosen module, ordered by
        /// SeqMenu; choosing "ALL" (index 0) skips the query. After Clear, the box's selection is
        /// -1, so setting index 0 raises cboMenu's SelectedIndexChanged, which in turn reloads the
        /// options and then the access list.
        /// </summary>
        private void cboModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboMenu.Items.Clear();
            cboMenu.Items.Add("ALL");

            if (cboModule.SelectedIndex > 0)
            {
                string strSql = "SELECT Menu FROM MenuOptions WHERE SystemCode = @SystemCode AND  ISNULL(Hide, 'N') <> 'Y' AND Module = " +
                    "@Module GROUP BY Menu, SeqMenu ORDER BY SeqMenu";

                SqlParameter[] p = new SqlParameter[2];
                p[0] = new SqlParameter("@SystemCode", (Minono.g_SystemCode).ToString());
                // The module code comes from aModule at the same index, which works because
                // FillCombo adds each module's description and code in the same loop after a blank
                // entry at 0.
                p[1] = new SqlParameter("@Module", aModule[cboModule.SelectedIndex].ToString());

                DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql, p).Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    cboMenu.Items.Add(dr["Menu"].ToString());
                }
            }

            cboMenu.SelectedIndex = 0;
        }

        /// <summary>
        /// Reloads cboOption and the parallel aOption codes for the chosen module and menu,
        /// skipping hidden rows and '-' separators, in Seq order. The displayed text is indented
        /// three spaces per Tab level with '&amp;' removed; for example, Tab 2 and Descr
        /// "&amp;Print" give six spaces followed by "Print".
        /// </summary>
        private void cboMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboOption.Items.Clear();
            cboOption.Items.Add("ALL");

            // aOption must be rebuilt together with the combo, with "" at index 0, so that
            // aOption[cboOption.SelectedIndex] stays aligned with the items.
            aOption.Clear();
            aOption.Add("");

            if (cboMenu.SelectedIndex > 0)
            {
                string strSql = "SELECT Code, REPLICATE(SPACE(3), Tab) + REPLACE(Descr, '&', '') AS Descr FROM MenuOptions WHERE SystemCode = @SystemCode AND " +
                    "ISNULL(Hide, 'N') <> 'Y' AND Module = @Module AND Menu = @Menu AND Descr <> '-' ORDER BY Seq";

                SqlParameter[] p = new SqlParameter[3];
                p[0] = new SqlParameter("@SystemCode", (Minono.g_SystemCode).ToString());
                p[1] = new SqlParameter("@Module", aModule[cboModule.SelectedIndex].ToString());
                p[2] = new SqlParameter("@Menu", cboMenu.Text);
                
                DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql, p).Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    cboOption.Items.Add(dr["Descr"].ToString());
                    aOption.Add(dr["Code"].ToString());
                }
            }
            
            // Setting index 0 raises cboOption_SelectedIndexChanged, which resets the access list.
            cboOption.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the system's modules in Seq order into both cboModule and cboFilterModule, with
        /// one shared aModule code list. Because both boxes hold the same items, FilterGrdAccess
        /// can index aModule with cboFilterModule's selection.
        /// </summary>
        private void FillCombo()
        {
            cboModule.Items.Clear();
            cboModule.Items.Add("ALL");
            cboFilterModule.Items.Clear();
            cboFilterModule.Items.Add("ALL");
            aModule.Clear();
            aModule.Add("");

            SqlParameter[] p = new SqlParameter[1];
            p[0] = new SqlParameter("@SystemCode", (Minono.g_SystemCode).ToString());

            DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text,
                "SELECT Module, Descr " +
                "FROM Module " +
                "WHERE SystemCode = @SystemCode " +
                "ORDER BY Seq", p).Tables[0];

            foreach (DataRow dr in dt.Rows)
            {                
                cboModule.Items.Add(dr["Descr"].ToString());
                cboFilterModule.Items.Add(dr["Descr"].ToString());
                aModule.Add(dr["Module"].ToString());
            }

            // Selecting index 0 starts the module, menu, option and access chain, leaving every
            // search box on its first item.
            cboModule.SelectedIndex = 0;
            cboFilterModule.SelectedIndex = 0;
        }

        /// <summary>
        /// Validates the search choices, then runs the user search. Outside "only requests" mode,
        /// choosing a module also requires a menu and an option; for example, a module with the
        /// menu still on "ALL" stops with "Select Menu". At least one user-type box must be ticked.
        /// On success the access editor is hidden, the grid is reloaded and filtered, and the
        /// report and Excel buttons are enabled.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                bool boolOK = true;

                if (!rdbOnlyReqSearch.Checked && (cboModule.SelectedIndex != 0))
                {
                    if (cboMenu.SelectedIndex == 0)
                    {
                        boolOK = false;
                        MessageBox.Show("Select Menu");
                        cboMenu.Focus();
                    }
                    else if (cboOption.SelectedIndex == 0)
                    {
                        boolOK = false;
                        MessageBox.Show("Select Option");
                        cboOption.Focus();
                    }
                }
                
                if (boolOK)
                {
                    if (!chkShowNormal.Checked && !chkShowGeneric.Checked && !chkShowSysMgr.Checked)
                    {
                        MessageBox.Show("Select any User Type");
                        chkShowNormal.Focus();
                    }
                    else
                    {
                        // The explicit Refresh repaints "Running..." before the query blocks the
                        // UI thread.
                        btnGo.Text = "Running...";
                        btnGo.BackColor = System.Drawing.Color.Transparent;
                        this.Refresh();
                        this.Cursor = Cursors.WaitCursor;

                        HideEditAccess();
                        RefreshGrdSearch();
                        FilterGrdSearch();
                        // The module/menu column option is usable only for request searches.
                        chkViewModuleMenu.Enabled = rdbOnlyReqSearch.Checked;

                        btnViewReport.Enabled = true;
                        btnExp2Excel.Enabled = true;

                        btnGo.Text = "&Go";
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown with this prefix, and the button and cursor are reset.
                btnGo.Text = "&Go";
                this.Cursor = Cursors.Default;
                Tools.ShowErrorMessage("Search", "RefreshDataGrid :" + ex.Message, "btnGo_Click", this.Name);
            }
        }

        /// <summary>
        /// Runs GetSearchUser with 17 parameters taken from the search boxes and combos, then
        /// clears and rebinds grdSearch with the first result table. Module and option codes are
        /// read from aModule and aOption by the selected indexes, and each is "" when "ALL" is
        /// chosen.
        /// </summary>
        private void RefreshGrdSearch()
        {
            SqlParameter[] p = new SqlParameter[17];
            p[0] = new SqlParameter("@vchCompanyCode", SqlDbType.VarChar, 3);
            p[0].Value = (txtSCompany.Text);
            p[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
            p[1].Value = aModule[cboModule.SelectedIndex].ToString();
            p[2] = new SqlParameter("@vchOption", SqlDbType.VarChar, 6);
            p[2].Value = aOption[cboOption.SelectedIndex].ToString();
            p[3] = new SqlParameter("@vchAccess", SqlDbType.VarChar, 6);

            // The access code is the option code followed by the screen-option code; for example,
            // option "PUR01" with access "A" sends "PUR01A". Index 0 ("ALL" or "N/A") sends "".
            if (cboAccess.SelectedIndex != 0)
                p[3].Value = aOption[cboOption.SelectedIndex].ToString() + aAccess[cboAccess.SelectedIndex].ToString();
            else
                p[3].Value = "";

            p[4] = new SqlParameter("@vchUserCode", SqlDbType.VarChar, 15);
            p[4].Value = (txtSUser.Text);
            p[5] = new SqlParameter("@vchWhsCode", SqlDbType.VarChar, 3);
            p[5].Value = txtSWhs.Text;
            p[6] = new SqlParameter("@vchRoleCode", SqlDbType.VarChar, 8);
            p[6].Value = txtSRole.Text;
            p[7] = new SqlParameter("@vchIDX", SqlDbType.VarChar, 15);
            p[7].Value = Minono.g_strUserName;
            p[8] = new SqlParameter("@vchFormName", SqlDbType.VarChar, 50);
            p[8].Value = this.Name;
            p[9] = new SqlParameter("@numDeptCode", SqlDbType.Int, 2);
            p[9].Value = Tools.IsEmptyZero(txtSDept.Text);
            p[10] = new SqlParameter("@vchEmpCompany", SqlDbType.VarChar, 3);
            p[10].Value = txtSECompany.Text;
            p[11] = new SqlParameter("@vchIncNormal", SqlDbType.VarChar, 1);
            p[11].Value = chkShowNormal.Checked ? "Y" : "N";
            p[12] = new SqlParameter("@vchIncGeneric", SqlDbType.VarChar, 1);
            p[12].Value = chkShowGeneric.Checked ? "Y" : "N";
            p[13] = new SqlParameter("@vchIncSysMgr", SqlDbType.VarChar, 1);
            p[13].Value = chkShowSysMgr.Checked ? "Y" : "N";
            p[14] = new SqlParameter("@vchOnlyReq", SqlDbType.VarChar, 1);
            p[14].Value = rdbOnlyReqSearch.Checked ? "Y" : "N";
            p[15] = new SqlParameter("@vchMenu", SqlDbType.VarChar, 20);
            // The menu is sent by its display text, and only when a specific menu is chosen.
            p[15].Value = cboMenu.SelectedIndex > 0 ? cboMenu.Text : "";
            p[16] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
            p[16].Value = (Minono.g_SystemCode).ToString();

            DataSet dst = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure,
                "GetSearchUser", p);

            DGVTools.Clear(grdSearch);
            FillDataGridView(grdSearch, dst.Tables[0]);
        }

        /// <summary>
        /// Resets cboAccess to a disabled "N/A" with a blank code, then, when a menu is chosen,
        /// loads the screen options of the selected option from MenuOptionsScreen. Only if that
        /// returns rows does the box switch to "ALL" plus each Descr, with aAccess holding the
        /// matching Opt codes, and become enabled.
        /// </summary>
        private void cboOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboAccess.Items.Clear();
            cboAccess.Items.Add("N/A");

            aAccess.Clear();
            aAccess.Add("");

            cboAccess.Enabled = false;

            if (cboMenu.SelectedIndex > 0)
            {
                string strSql = "SELECT S.Opt AS Code,S.Descr,O.AccessBy FROM MenuOptionsScreen S INNER JOIN MenuOptions O " +
                    "ON O.SystemCode = S.SystemCode AND O.Code=S.Code WHERE ISNULL(O.Hide,'N')<>'Y' AND ISNULL(S.Hide,'N')<>'Y' AND S.SystemCode=@SystemCode" +
                    " AND O.Module=@Module AND O.Menu=@Menu AND O.Code=@Code ORDER BY S.Seq";

                SqlParameter[] p = new SqlParameter[4];
                p[0] = new SqlParameter("@SystemCode", (Minono.g_SystemCode).ToString());
                p[1] = new SqlParameter("@Module", aModule[cboModule.SelectedIndex].ToString());
                p[2] = new SqlParameter("@Menu", cboMenu.Text);
                // With the option still on "ALL", @Code is "", so rows come back only for a
                // MenuOptions code equal to "".
                p[3] = new SqlParameter("@Code", aOption[cboOption.SelectedIndex].ToString());

                DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql, p).Tables[0];

                if (dt.Rows.Count > 0)
                {
                    cboAccess.Items.Clear();
                    cboAccess.Items.Add("ALL");

                    aAccess.Clear();
                    aAccess.Add("");

                    cboAccess.Enabled = true;

                    foreach (DataRow dr in dt.Rows)
                    {
                        cboAccess.Items.Add(dr["Descr"].ToString());
                        aAccess.Add(dr["Code"].ToString());
                    }
                }
            }


            // Index 0 is "N/A" or "ALL", and RefreshGrdSearch treats either as no access filter.
            cboAccess.SelectedIndex = 0;
        }

        private void chkOnlySelected_Click(object sender, EventArgs e)
        {
            // Reapplies the access-grid filter when the check box is clicked.
            FilterGrdAccess();
        }
        /// <summary>
        /// Filters the bound access table's default view; an empty table is left alone. The base
        /// condition limits rows to the label company, plant and access-by. The optional module
        /// filter compares Parent3 to the module code. Each radio button then adds its own test.
        /// </summary>
        private void FilterGrdAccess()
        {
            if (DGVTools.GetTable(grdAccess).Rows.Count > 0)
            {
                string strFilter = "(Company='" + this.lblCompany.Text + "' AND PlantCode='" + this.lblPlant.Text + "' AND AccessBy = '" + this.lblAccessBy.Text + "' )";

                if (cboFilterModule.SelectedIndex > 0)
                    strFilter = strFilter + " AND Parent3 = '" + aModule[cboFilterModule.SelectedIndex] + "'";

                // Example: with "only requests" chosen and filter module "PUR", the filter reads
                // "Req <> '' AND (Company=... AND AccessBy = '...' ) AND Parent3 = 'PUR'".
                if (rdbOnlySel.Checked)
                    DGVTools.GetTable(grdAccess).DefaultView.RowFilter = "(Apprv = 'Y' OR Req <> '') AND " + strFilter;
                else if (rdbOnlyReq.Checked)
                    DGVTools.GetTable(grdAccess).DefaultView.RowFilter = "Req <> '' AND " + strFilter;
                else if (rdbOnlyCustom.Checked)
                    DGVTools.GetTable(grdAccess).DefaultView.RowFilter = "(Apprv = 'Y' OR Req <> '') AND IsFromRole <> '*' AND " + strFilter;
                else if (rdbOnlyFromRole.Checked)
                {
                    // With a specific role chosen, rows are picked by RoleSel = 'R' rather than by
                    // the role code itself; with "ALL", every row marked '*' in IsFromRole is
                    // kept.
                    if (cboRoles.SelectedIndex > 0)
                        DGVTools.GetTable(grdAccess).DefaultView.RowFilter = "RoleSel = 'R' AND " + strFilter;
                    else
                        DGVTools.GetTable(grdAccess).DefaultView.RowFilter = "IsFromRole = '*' AND " + strFilter;
                }
                else
                    DGVTools.GetTable(grdAccess).DefaultView.RowFilter = strFilter;
            }
        }

        private void cboAccess_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// F2 opens the company lookup for the typed text. When the lookup reports a selection
        /// through Minono.blnLookUpSelected, the sent Tab key moves focus on, so txtSCompany_Leave
        /// validates the choice.
        /// </summary>
        private void txtSCompany_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // If the F2 key is pressed, 
                if (e.KeyCode == Keys.F2)
                {
                    MINONO.Shared.COMMON.ShowLookUp.ShowLookUpCompany(this, txtSCompany.Text);

                    if (Minono.blnLookUpSelected)
                    {
                        SendKeys.Send("{Tab}");
                    }
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message, Minono.g_strPlantNameSelected,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Validates the search company on leaving the box; empty text is accepted without a check.
        /// The trimmed text must equal the Company of the first row found, so a code with no
        /// matching rows also fails. The user must then pass CheckUserAccess for this form's Name.
        /// Each failure clears the box and returns focus to it.
        /// </summary>
        private void txtSCompany_Leave(object sender, System.EventArgs e)
        {
            string strCompany = string.Empty;

            try
            {
                if (txtSCompany.Text != "")
                {
                    DataTable dt = MINONO.Shared.COMMON.GetInfo.GetCompany(txtSCompany.Text);

                    if (dt.Rows.Count > 0)
                    {
                        strCompany = dt.Rows[0]["Company"].ToString();
                    }

                    if (txtSCompany.Text.Trim() != strCompany)
                    {
                        MessageBox.Show("Company Code does not exist", (Minono.g_SystemCode).ToString(),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSCompany.Text = "";
                        txtSCompany.Focus();
                    }
                    else if (!Shared.User.CheckUserAccess(txtSCompany.Text.Trim(), Name))
                    {
                        MessageBox.Show("You do not have access to the information of this company", (Minono.g_SystemCode).ToString(),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSCompany.Text = "";
                        txtSCompany.Focus();
                    }

                    dt = null;
                }
            }

            catch (Exception ep)
            {
                // An exception during the lookup is handled like an unknown company: a warning is
                // shown and the box is cleared and refocused.
                MessageBox.Show("Company not found" + ep.Message, (Minono.g_SystemCode).ToString(),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSCompany.Text = "";
                txtSCompany.Focus();
            }
        }
    }
}
