/*
 * Handles mouse clicks on three grids of the user form. A double-click on a company row opens the
 * second access tab. A click on the company's Selected column adds or removes that company/plant
 * pair. A click on the roles grid toggles a role and rebuilds the pair's access rows in dstAccess
 * from the GetRoleAccess procedure. The handlers share m_strOperation, which gates every action,
 * and lblCompany and lblPlant, which the company add sets and the role handler filters by. They
 * also share the row markers Selected, Req ("+", "-", "" or "."), Apprv and IsFromRole. After a
 * role toggle, the company row's Selected and Req are recomputed from the access and role rows.
 */
#region NameSpaces
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace MINONO.Shared
{
    public partial class frmUsers : System.Windows.Forms.Form
    {
        /// <summary>
        /// Double-clicking a PlantCode cell switches tabAccess to its second page when the
        /// operation is "V", "A" or "M" and the user holds the needed access options for the row's
        /// company. The event data e is never read; the hit test below decides whether a real cell
        /// was clicked.
        /// </summary>
        private void grdCompany_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (m_strOperation != "V" && m_strOperation != "A" && m_strOperation != "M") { return; }
            if (DGVTools.GetTable(grdCompany).Rows.Count == 0) { return; }
            // The mouse position is re-read and hit-tested, so a double-click that lands on a
            // header or on empty grid space does nothing.
            Point pointClick = grdCompany.PointToClient(Control.MousePosition);
            DataGridView.HitTestInfo hitTest = grdCompany.HitTest(pointClick.X, pointClick.Y);
            if (hitTest.Type != DataGridViewHitTestType.Cell) { return; }
            if (DGVTools.GetCurrentColumnName(grdCompany) != "PlantCode") { return; }
            DataRow row = DGVTools.GetCurrentRow(grdCompany);
            // Because && binds tighter than ||, this reads as two cases. In "V" the user needs one
            // of options "5", "2" or "4" for the company; in "M" the user needs "2" or "4". In "A"
            // neither side can be true, so the tab always opens. Example: operation "M" with only
            // option "5" granted shows the warning.
            if (m_strOperation == "V" && !User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "5") && !User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "2") && !User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "4")
                || m_strOperation == "M" && (!User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "2") && !User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "4")))
            {
                System.Windows.Forms.MessageBox.Show("You do not have access to the information of this company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                tabAccess.SelectedIndex = 1;
            }
            row = null;
        }
        /// <summary>
        /// A click on the Selected checkbox column adds or removes the company/plant pair for the
        /// user, only in operations "A" and "M". A removal clears the pair's selected rows in
        /// grdAccess and grdRoles. An add sets lblCompany and lblPlant, refreshes roles and menu,
        /// and preselects the role flagged IsNothing.
        /// </summary>
        private void grdCompany_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (m_strOperation != "A" && m_strOperation != "M") { return; }
            if (DGVTools.GetTable(grdCompany).Rows.Count == 0) { return; }
            Point pointClick = grdCompany.PointToClient(Control.MousePosition);
            DataGridView.HitTestInfo hitTest = grdCompany.HitTest(pointClick.X, pointClick.Y);
            if (hitTest.Type != DataGridViewHitTestType.Cell) { return; }
            if (DGVTools.GetCurrentColumnName(grdCompany) != "Selected") { return; }
            DataRow row = DGVTools.GetCurrentRow(grdCompany);
            // To change the pair, the user needs option "2" or "4" for its company; otherwise only
            // the warning is shown.
            if (!User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "2") && !User.CheckUserAccessOpt(row["Company"].ToString(), this.Name, "4"))
            {
                row["Selected"] = bool.Parse(row["Selected"].ToString());
                System.Windows.Forms.MessageBox.Show("You do not have access to add/remove access of this company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The row still holds the state from before this click, so "True"
                // (true.ToString()) means the pair is granted and the click is a removal.
                if (row["Selected"].ToString() == true.ToString())
                {
                    /// Remove a company
                    if (System.Windows.Forms.MessageBox.Show("Do you want to remove all access?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        row["Selected"] = false;
                        // Only access rows already selected for this exact Company and PlantCode
                        // are touched. A row with AllowApprove "Y" is cleared outright: Apprv and
                        // Req are emptied and IsFromRole is reset. Any other row gets Req "-" if
                        // Apprv was "Y", else "". Example: AllowApprove "N" and Apprv "Y" end as
                        // Selected false with Req "-".
                        DataRow[] rowsAccess = DGVTools.GetTable(grdAccess).Select("Company = '" + row["Company"].ToString() + "' AND PlantCode = '" + row["PlantCode"].ToString() + "' AND Selected = 1");
                        for (int i = 0; i < rowsAccess.Length; i++)
                        {
                            DataRow rowAccess = rowsAccess[i];
                            if (rowAccess["AllowApprove"].ToString() == "Y")
                            {
                                rowAccess["Selected"] = false;
                                rowAccess["Apprv"] = "";
                                rowAccess["Req"] = "";
                            }
                            else
                            {
                                rowAccess["Selected"] = false;
                                if (rowAccess["Apprv"].ToString() == "Y") { rowAccess["Req"] = "-"; } else { rowAccess["Req"] = ""; }
                            }
                            // Reset the IsFromRole flag
                            if (rowAccess["AllowApprove"].ToString() == "Y") { rowAccess["IsFromRole"] = ""; }
                        }
                        // The same clearing rule is applied to the pair's selected roles, so the
                        // roles agree with the company row being unselected.
                        DataRow[] rowsRole = DGVTools.GetTable(grdRoles).Select("Company = '" + row["Company"].ToString() + "' AND PlantCode = '" + row["PlantCode"].ToString() + "' AND Selected = 1");
                        for (int i = 0; i < rowsRole.Length; i++)
                        {
                            DataRow rowRole = rowsRole[i];
                            rowRole["Selected"] = false;
                            if (rowRole["AllowApprove"].ToString() == "Y")
                            {
                                rowRole["Apprv"] = "";
                                rowRole["Req"] = "";
                            }
                            else
                            {
                                if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = "-"; } else { rowRole["Req"] = ""; }
                            }
                        }
                    }
                    else
                    {
                        // Keep the access
                        row["Selected"] = true;
                    }
                }
                else
                {
                    /// Add a company
                    row["Selected"] = true;
                    // grdRoles_CellClick filters by the text of these labels, so role clicks after
                    // this act on the pair set here.
                    lblCompany.Text = row["Company"].ToString();
                    lblPlant.Text = row["PlantCode"].ToString();
                    RefreshRoles();
                    RefreshMenu();
                    /// Select nothing role selected by default
                    string strRoleNoAccess = "";
                    string strSQL = "";
                    // MAX(RoleCode) picks a single role among those flagged IsNothing = 'Y' for
                    // the current system code. AccessBy is 'C' when company equals plant,
                    // otherwise 'P'. Example: company "A1" with plant "A1" queries AccessBy 'C'.
                    strSQL = "SELECT MAX(RoleCode) FROM Roles WHERE SystemCode = @SystemCode AND ISNULL(IsNothing, '') = 'Y'";
                    if (lblCompany.Text == lblPlant.Text) { strSQL = strSQL + " AND AccessBy = 'C'"; } else { strSQL = strSQL + " AND AccessBy = 'P'"; }
                    strRoleNoAccess = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL, new SqlParameter[] { new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()) }).ToString();
                    // An empty result string skips the preselection entirely.
                    if (strRoleNoAccess != "")
                    {
                        // The matching role of this pair is marked selected. With AllowApprove "Y"
                        // it is approved at once (Apprv "Y", Req ""). Otherwise Req becomes "+"
                        // unless Apprv is already "Y". This is the reverse of the removal rule
                        // above.
                        DataRow[] rows = DGVTools.GetTable(grdRoles).Select("Company = '" + row["Company"].ToString() + "' AND PlantCode = '" + row["PlantCode"].ToString() + "' AND Code = '" + strRoleNoAccess + "'");
                        for (int i = 0; i < rows.Length; i++)
                        {
                            DataRow rowRole = rows[i];
                            rowRole["Selected"] = true;
                            if (rowRole["AllowApprove"].ToString() == "Y")
                            {
                                rowRole["Apprv"] = "Y";
                                rowRole["Req"] = "";
                            }
                            else
                            {
                                if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = ""; } else { rowRole["Req"] = "+"; }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// In operations "A" and "M", a click on the Selected column toggles the role. The access
        /// rows for lblCompany, lblPlant and lblAccessBy are then re-derived from every role of the
        /// pair, dependent access rows are pruned, and the company row is recomputed. Clicks on
        /// other columns only restore the scroll position.
        /// </summary>
        private void grdRoles_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (m_strOperation != "A" && m_strOperation != "M") { return; }
            if (DGVTools.GetTable(grdRoles).Rows.Count == 0) { return; }
            Point pointClick = grdRoles.PointToClient(Control.MousePosition);
            DataGridView.HitTestInfo hitTest = grdRoles.HitTest(pointClick.X, pointClick.Y);
            if (hitTest.Type != DataGridViewHitTestType.Cell) { return; }
            DataRow row = DGVTools.GetCurrentRow(grdRoles);
            // Saved so the grid can be scrolled back to the same place after the edits below.
            int iScrollPos = grdRoles.FirstDisplayedScrollingRowIndex;
            // strRoleID starts as the clicked role's code but is reused in the loop below for each
            // role's padded code.
            string strRoleID = row["Code"].ToString();
            string strRoleType = row["RoleType"].ToString();
            // These three lists collect role codes by their Req value and are each sent to
            // GetRoleAccess as @vchRoleList.
            string strDELRequest = "";
            string strADDRequest = "";
            string strREMOVERequest = "";
            if (DGVTools.GetCurrentColumnName(grdRoles) == "Selected")
            {
                // Roles of type "SYSTEM" cannot be toggled here, so the row is put back to its
                // state before the click and a warning is shown. No access rows are rebuilt for
                // them, but the company recomputation after this block still runs.
                if (strRoleType == "SYSTEM")
                {
                    /// Cannot remove system role
                    if (row["Selected"].ToString() == true.ToString())
                    {
                        System.Windows.Forms.MessageBox.Show("The role cannot be unselected because it is a System Role. It is automatically selected and unselected.", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        /// Select system role
                        row["Selected"] = true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("The role cannot be selected because it is a System Role. It is automatically selected and unselected.", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        row["Selected"] = false;
                    }
                }
                else
                {
                    bool bolReplaceOnly;
                    bool bolKeep;
                    // Unselecting also clears Expire. For a role with AllowApprove "Y",
                    // bolReplaceOnly is true unless Req was "-", and only then is the user asked
                    // whether to keep the access. Example: AllowApprove "Y" with Req "" shows the
                    // question; Req "-" skips it and bolKeep is false.
                    if (row["Selected"].ToString() == true.ToString())
                    {
                        /// Unselected
                        row["Selected"] = false;
                        row["Expire"] = System.DBNull.Value;
                        if (row["AllowApprove"].ToString() == "Y")
                        {
                            if (row["Req"].ToString() == "-")
                            {
                                bolReplaceOnly = false;
                            }
                            else
                            {
                                bolReplaceOnly = true;
                            }
                            row["Apprv"] = "";
                            row["Req"] = "";
                        }
                        else
                        {
                            // A role that cannot be approved here gets Req "-" if it was approved,
                            // so it lands in the remove list; otherwise it simply drops out of all
                            // lists.
                            bolReplaceOnly = false;
                            if (row["Apprv"].ToString() == "Y") { row["Req"] = "-"; } else { row["Req"] = ""; }
                        }
                        if (bolReplaceOnly)
                        {
                            // Answering Yes keeps Selected, Req and Apprv on the role-derived
                            // access rows below; only their IsFromRole mark is cleared.
                            bolKeep = System.Windows.Forms.MessageBox.Show("Do you want to keep the access?", "Remove Role", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                        }
                        else
                        {
                            bolKeep = false;
                        }
                    }
                    else
                    {
                        /// Selected
                        row["Selected"] = true;
                        // Selecting follows the same rule as adding a company: an approvable role
                        // is approved at once, any other gets Req "+" unless already approved. No
                        // access is kept from a removal, so bolKeep is false.
                        if (row["AllowApprove"].ToString() == "Y")
                        {
                            row["Apprv"] = "Y"; row["Req"] = "";
                        }
                        else
                        {
                            if (row["Apprv"].ToString() == "Y") { row["Req"] = ""; } else { row["Req"] = "+"; }
                        }
                        bolKeep = false;
                    }
                    // Every role of the current pair that is selected or has a pending Req goes
                    // into one list by its Req: "+" to the add list, "-" to the remove list, and
                    // "" to the third. Each code is padded to 8 characters, so "R1" adds "R1" plus
                    // six spaces. A longer code is kept whole, because PadRight never truncates.
                    DataRow[] rows = DGVTools.GetTable(grdRoles).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "'");
                    for (int i = 0; i < rows.Length; i++)
                    {
                        DataRow rowRole = rows[i];
                        if (bool.Parse(rowRole["Selected"].ToString()) || rowRole["Req"].ToString() != "")
                        {
                            strRoleID = rowRole["Code"].ToString();
                            strRoleID = strRoleID.PadRight(8, ' ');
                            if (rowRole["Req"].ToString() == "+")
                            {
                                strADDRequest = strADDRequest + strRoleID;
                            }
                            else if (rowRole["Req"].ToString() == "-")
                            {
                                strREMOVERequest = strREMOVERequest + strRoleID;
                            }
                            else if (rowRole["Req"].ToString() == "")
                            {
                                strDELRequest = strDELRequest + strRoleID;
                            }
                        }
                    }
                    // When the clicked role ends unselected, every access row of the pair and
                    // lblAccessBy that came from a role loses its IsFromRole mark. Unless the user
                    // chose to keep the access, it also loses Selected, Req and Apprv. The three
                    // passes below then re-mark whatever the remaining roles still grant.
                    if (!bool.Parse(row["Selected"].ToString()))
                    {
                        DataRow[] rowsAccess = dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "' AND IsFromRole <> ''");
                        for (int i = 0; i < rowsAccess.Length; i++)
                        {
                            DataRow rowAccess = rowsAccess[i];
                            if (!bolKeep)
                            {
                                rowAccess["Selected"] = false;
                                rowAccess["Req"] = "";
                                rowAccess["Apprv"] = "";
                            }
                            rowAccess["IsFromRole"] = "";
                        }
                    }
                    // The remove list is sent to GetRoleAccess and its first table is read by
                    // position. Result row i is paired with the j-th access row of the pair sorted
                    // by IDE, so the result must hold the same entries in the same IDE order.
                    // Granted entries become selected with Apprv "N" and IsFromRole "*". Req is
                    // "-" where AllowSel is true and "." where it is not.
                    if (strREMOVERequest.Length > 0)
                    {
                        SqlParameter[] pCommands = new SqlParameter[4];
                        pCommands[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar, 2500);
                        pCommands[0].Value = strREMOVERequest;
                        pCommands[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
                        pCommands[1].Value = "";
                        pCommands[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar, 1);
                        pCommands[2].Value = lblAccessBy.Text;
                        pCommands[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
                        pCommands[3].Value = Minono.g_SystemCode.ToString();
                        DataSet dstAccessList = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetRoleAccess", pCommands);
                        int i = 0;
                        DataRow[] rowsAccess = dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "' ", "IDE");
                        for (int j = 0; j < rowsAccess.Length; j++)
                        {
                            DataRow rowAccess = rowsAccess[j];
                            if (dstAccessList.Tables[0].Rows[i]["Selected"].ToString() == true.ToString())
                            {
                                rowAccess["Selected"] = true;
                                rowAccess["Apprv"] = "N";
                                if (bool.Parse(rowAccess["AllowSel"].ToString()))
                                {
                                    rowAccess["Req"] = "-";
                                }
                                else
                                {
                                    rowAccess["Req"] = ".";
                                }
                                rowAccess["IsFromRole"] = "*";
                            }
                            i++;
                        }
                    }
                    // The same pass runs for the add list, except that selectable entries get Req
                    // "+". The passes run remove, add, then approved, and each overwrites the one
                    // before. An entry granted through an approved role therefore ends as Apprv
                    // "Y" with Req "".
                    if (strADDRequest.Length > 0)
                    {
                        SqlParameter[] pCommands = new SqlParameter[4];
                        pCommands[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar, 2500);
                        pCommands[0].Value = strADDRequest;
                        pCommands[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
                        pCommands[1].Value = "";
                        pCommands[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar, 1);
                        pCommands[2].Value = lblAccessBy.Text;
                        pCommands[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
                        pCommands[3].Value = Minono.g_SystemCode.ToString();
                        DataSet dstAccessList = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetRoleAccess", pCommands);
                        int i = 0;
                        DataRow[] rowsAccess = dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "'", "IDE");
                        for (int j = 0; j < rowsAccess.Length; j++)
                        {
                            DataRow rowAccess = rowsAccess[j];
                            if (dstAccessList.Tables[0].Rows[i]["Selected"].ToString() == true.ToString())
                            {
                                rowAccess["Selected"] = true;
                                rowAccess["Apprv"] = "N";
                                if (bool.Parse(rowAccess["AllowSel"].ToString()))
                                {
                                    rowAccess["Req"] = "+";
                                }
                                else
                                {
                                    rowAccess["Req"] = ".";
                                }
                                rowAccess["IsFromRole"] = "*";
                            }
                            i++;
                        }
                    }
                    // Roles in the third list grant access outright: Apprv "Y", Req "" and
                    // IsFromRole "*". In all three passes, entries the result does not mark as
                    // selected are left unchanged.
                    if (strDELRequest.Length > 0)
                    {
                        SqlParameter[] pCommands = new SqlParameter[4];
                        pCommands[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar, 2500);
                        pCommands[0].Value = strDELRequest;
                        pCommands[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
                        pCommands[1].Value = "";
                        pCommands[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar, 1);
                        pCommands[2].Value = lblAccessBy.Text;
                        pCommands[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
                        pCommands[3].Value = Minono.g_SystemCode.ToString();
                        DataSet dstAccessList = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetRoleAccess", pCommands);
                        int i = 0;
                        DataRow[] rowsAccess = dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "'", "IDE");
                        for (int j = 0; j < rowsAccess.Length; j++)
                        {
                            DataRow rowAccess = rowsAccess[j];
                            if (dstAccessList.Tables[0].Rows[i]["Selected"].ToString() == true.ToString())
                            {
                                rowAccess["Selected"] = true;
                                rowAccess["Apprv"] = "Y";
                                rowAccess["Req"] = "";
                                rowAccess["IsFromRole"] = "*";
                            }
                            i++;
                        }
                    }
                    // Only rows that are non-selectable (AllowSel 0) or already selected are
                    // scanned, in descending IDE. Every selectable row in that set is selected, so
                    // the counter becomes 1 at the first one met and stays 1. Non-selectable rows
                    // are therefore cleared only when their IDE is above the highest selected
                    // selectable row. Example: IDE 5 (AllowSel 0), 4 (selectable, selected), 3
                    // (AllowSel 0): row 5 is cleared and row 3 is kept.
                    int iCannotFree = 0;
                    DataRow[] rowsAll = dstAccess.Tables[0].Select("(AllowSel = 0 OR Selected = 1) AND Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "'", "IDE DESC");
                    for (int i = 0; i < rowsAll.Length; i++)
                    {
                        DataRow rowItem = rowsAll[i];
                        if (rowItem["AllowSel"].ToString() == true.ToString())
                        {
                            iCannotFree = 0;
                            if (rowItem["Selected"].ToString() == true.ToString()) { iCannotFree = iCannotFree + 1; }
                        }
                        else
                        {
                            if (iCannotFree == 0)
                            {
                                /// All cannot-select-able sub access are removed
                                rowItem["Selected"] = false;
                            }
                        }
                    }
                    // Repaints grdAccess so the rebuilt rows are shown.
                    grdAccess.Refresh();
                }
                // AcceptChanges commits every edit so far on both tables as their original values,
                // so a later RejectChanges cannot undo this click.
                DGVTools.GetTable(grdAccess).AcceptChanges();
                DGVTools.GetTable(grdRoles).AcceptChanges();
                // Updating for access combining the role and direct access
                bool bolSelectCompany = false;
                string strCompanyReq = "";
                bool bolKeepCombining = false;
                // The company stays selected if any selectable access row of the pair is selected
                // or has a pending Req. Its Req is "-" if any such row or the remove list asks for
                // removal, else "+" if an addition is pending, else "". Removal wins, so a pair
                // with both "-" and "+" rows gets "-".
                bolSelectCompany = (DGVTools.GetTable(grdAccess).Select("Company='" + lblCompany.Text + "' AND PlantCode='" + lblPlant.Text + "' AND AllowSel=1 AND (Selected=1 OR Req<>'')").Length > 0);
                if (DGVTools.GetTable(grdAccess).Select("Company='" + lblCompany.Text + "' AND PlantCode='" + lblPlant.Text + "' AND AllowSel=1 AND Req='-'").Length > 0) { strCompanyReq = "-"; }
                else if (strREMOVERequest.Length > 0) { strCompanyReq = "-"; }
                else if (DGVTools.GetTable(grdAccess).Select("Company='" + lblCompany.Text + "' AND PlantCode='" + lblPlant.Text + "' AND AllowSel=1 AND Req='+'").Length > 0) { strCompanyReq = "+"; }
                else if (strADDRequest.Length > 0) { strCompanyReq = "+"; }
                string strRoleNoAccess = "";
                string strSQL = "";
                // This is the same IsNothing role lookup as in grdCompany_CellClick, for the pair
                // shown in lblCompany and lblPlant.
                strSQL = "SELECT MAX(RoleCode) FROM Roles WHERE SystemCode=@SystemCode AND ISNULL(IsNothing,'')='Y'";
                if (lblCompany.Text == lblPlant.Text) { strSQL = strSQL + " AND AccessBy = 'C'"; } else { strSQL = strSQL + " AND AccessBy = 'P'"; }
                strRoleNoAccess = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL, new SqlParameter[] { new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()) }).ToString();
                // When no access is left, bolSelectCompany is first recomputed from non-system
                // roles that are selected or pending, and then the user's answer decides. Yes
                // keeps the company and selects the IsNothing role. No leaves bolSelectCompany as
                // recomputed and clears that role with the usual rule.
                if (!bolSelectCompany)
                {
                    bolSelectCompany = DGVTools.GetTable(grdRoles).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND (Selected=1 OR Req<>'') AND RoleType<>'SYSTEM'").Length > 0;
                    if (System.Windows.Forms.MessageBox.Show("All accesses have beeen removed.\r\n\r\nDo you want to keep the access to " + lblCompany.Text + " - " + lblPlant.Text + "?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        bolSelectCompany = true;
                        bolKeepCombining = true;
                    }
                    else
                    {
                        bolKeepCombining = false;
                    }
                    if (strRoleNoAccess != "")
                    {
                        DataRow[] rowsRoleNoAccess = DGVTools.GetTable(grdRoles).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND Code = '" + strRoleNoAccess + "'");
                        for (int i = 0; i < rowsRoleNoAccess.Length; i++)
                        {
                            DataRow rowRole = rowsRoleNoAccess[i];
                            rowRole["Selected"] = bolKeepCombining;
                            if (!bolKeepCombining)
                            {
                                if (rowRole["AllowApprove"].ToString() == "Y")
                                {
                                    rowRole["Apprv"] = "";
                                    rowRole["Req"] = "";
                                }
                                else
                                {
                                    if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = "-"; } else { rowRole["Req"] = ""; }
                                }
                            }
                            else
                            {
                                if (rowRole["AllowApprove"].ToString() == "Y")
                                {
                                    rowRole["Apprv"] = "Y";
                                    rowRole["Req"] = "";
                                }
                                else
                                {
                                    if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = ""; } else { rowRole["Req"] = "+"; }
                                }
                            }
                        }
                    }
                }
                /// Updating the company access selection and its changes
                DataRow[] rowsComp = DGVTools.GetTable(grdCompany).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "'");
                for (int i = 0; i < rowsComp.Length; i++)
                {
                    DataRow rowItem = rowsComp[i];
                    // Every company row of the pair takes the computed selection and Req.
                    rowItem["Selected"] = bolSelectCompany;
                    rowItem["Req"] = strCompanyReq;
                }
                // This runs on every path through this block. bolKeepCombining is false unless the
                // user chose to keep an empty company, so the IsNothing role is unselected
                // whenever real access remains.
                if (strRoleNoAccess != "")
                {
                    DataRow[] rowsRoleNoAccess = DGVTools.GetTable(grdRoles).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND Code = '" + strRoleNoAccess + "'");
                    for (int i = 0; i < rowsRoleNoAccess.Length; i++)
                    {
                        DataRow rowRole = rowsRoleNoAccess[i];
                        rowRole["Selected"] = bolKeepCombining;
                        if (!bolKeepCombining)
                        {
                            if (rowRole["AllowApprove"].ToString() == "Y")
                            {
                                rowRole["Apprv"] = "";
                                rowRole["Req"] = "";
                            }
                            else
                            {
                                if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = "-"; } else { rowRole["Req"] = ""; }
                            }
                        }
                        else
                        {
                            if (rowRole["AllowApprove"].ToString() == "Y")
                            {
                                rowRole["Apprv"] = "Y";
                                rowRole["Req"] = "";
                            }
                            else
                            {
                                if (rowRole["Apprv"].ToString() == "Y") { rowRole["Req"] = ""; } else { rowRole["Req"] = "+"; }
                            }
                        }
                    }
                }
                // btnConfirm gets AppConstants.ColorSaveKey after every Selected-column click,
                // including a click on a SYSTEM role.
                btnConfirm.BackColor = AppConstants.ColorSaveKey;
            }
            // The saved position is restored only when the roles view has rows, since
            // FirstDisplayedScrollingRowIndex must refer to an existing row.
            if (DGVTools.GetTable(grdRoles).DefaultView.Count > 0) { grdRoles.FirstDisplayedScrollingRowIndex = iScrollPos; }
        }
    }
}
