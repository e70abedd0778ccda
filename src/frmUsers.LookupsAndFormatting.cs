/*
 * Handles key, focus and formatting events on a user-maintenance form: F2 lookups and leave-time
 * checks for the department, company, plant and employee boxes, Space toggling of Approve and Sel
 * in grdSearch, export of grdAccess to Excel, and cell colouring for four grids. An F2 handler
 * opens a modal lookup, then sends Tab when a value came back, so focus leaves the box and its
 * Leave handler checks the code against the database, clearing the box when the code is unknown.
 * The department, plant and employee checks need a company box filled first and send focus back to
 * it otherwise. The grid handlers edit the DataTable behind grdSearch and give btnSaveAccess the
 * save colour to show pending edits; a row marked '*' in IsFromRole is changed together with every
 * row sharing its Company, PlantCode, UserCode and RoleCode. The formatting handlers colour cells
 * from the Req marks ("+" gold, "-" orange), IsFromRole and Expire.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace MINONO.Shared
{
    #region frmUsers
    public partial class frmUsers : Form
    {
        #region Search

        /// <summary>
        /// F2 opens a filtered department lookup for the company in txtCompany, seeded with the
        /// text typed so far; the lookup form gets this form as its owner, and a non-empty txtDept
        /// afterwards sends Tab so txtDept_Leave re-checks the code.
        /// </summary>
        private void txtDept_KeyDown(object sender, KeyEventArgs e) {

            // Called before the try block, so an exception thrown here is not caught by the
            // handler below; it runs for every key, not only F2.
            Tools.CheckNumbers(e);
            try
            {
                if (e.KeyCode == Keys.F2)
                {
                    //Searching for LookUp/////////////////////////////////////////
                    if (txtCompany.Text == "")
                    {
                        // The department list is filtered by company, so without one there is
                        // nothing to show; returning here leaves focus in the company box.
                        MessageBox.Show("Enter Working Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtCompany.Focus();
                        return;
                    }

                    frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
                    // Uses the GetF2 option with the partial text; the Leave check calls a
                    // different overload with the trimmed code and no option.
                    DataTable dtbDept = FALCOERP.GetInfo.GetDept(FALCOERP.GetInfo.Option.GetF2, txtDept.Text,txtCompany.Text );
                    lookUpGridView.blnViewFilter = true;
                    lookUpGridView.FieldToFind = "Description";
                    lookUpGridView.ShowGridData(dtbDept);
                    // ShowDialog blocks until the lookup closes, so the text test below sees any
                    // value the lookup wrote back into txtDept.
                    lookUpGridView.ShowDialog();

                    if (txtDept.Text != String.Empty)
                    {
                        // Moving focus with Tab raises txtDept_Leave, which validates the chosen
                        // code.
                        SendKeys.Send("{Tab}");
                        
                    }
                }
            }
            catch (Exception ex1)
            {
                // Errors are shown and swallowed, so the key event still completes; the caption is
                // the selected plant name, not the system code used by the warnings.
                MessageBox.Show(ex1.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void txtDept_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        /// <summary>
        /// Validates a non-empty department code against the chosen company when focus leaves the
        /// box; an empty box passes with no database call. An unknown code is cleared and focus is
        /// put back, so the box cannot be left holding an unchecked code.
        /// </summary>
        private void txtDept_Leave(object sender, EventArgs e)
        {

            try
            {
                if (txtDept.Text != "")
                {
                    // Without a company the code cannot be checked, so it is cleared instead of
                    // being kept unchecked.
                    if (txtCompany.Text == "")
                    {
                        MessageBox.Show("Enter Working Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtDept.Text = "";
                        txtCompany.Focus();
                        return;
                    }
                    // Only the department code is trimmed; the company text is passed as typed.
                    DataTable dtbDept = FALCOERP.GetInfo.GetDept( txtDept.Text.Trim(),txtCompany.Text );

                    // Any returned row counts as a match; the row contents are not read.
                    if (dtbDept.Rows.Count > 0)
                    {
                        //Empty
                    }
                    else
                    {
                        MessageBox.Show("Department Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtDept.Text = "";
                        txtDept.Focus();
                    }
                    dtbDept = null;
                }
            }
            catch (Exception ex1)
            {
                // A failed lookup is treated like an unknown code: the message is prefixed, the
                // box cleared and focus returned.
                MessageBox.Show("Dept not found" + ex1.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDept.Text = "";
                txtDept.Focus();
            }
        }

        /// <summary>
        /// Same flow as txtDept_KeyDown, but for the search-area department box, filtered by
        /// txtSECompany.
        /// </summary>
        private void txtSDept_KeyDown(object sender, KeyEventArgs e)
        {

            Tools.CheckNumbers(e);
            try
            {
                if (e.KeyCode == Keys.F2)
                {
                    //Searching for LookUp/////////////////////////////////////////
                    if (txtSECompany.Text == "")
                    {
                        MessageBox.Show("Enter Working Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSECompany.Focus();
                        return;
                    }
                    frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
                    // Same GetF2 call as the edit box, with the search-area department text and
                    // company.
                    DataTable dtbDept = FALCOERP.GetInfo.GetDept(FALCOERP.GetInfo.Option.GetF2, txtSDept.Text, txtSECompany.Text);
                    lookUpGridView.blnViewFilter = true;
                    lookUpGridView.FieldToFind = "Description";
                    lookUpGridView.ShowGridData(dtbDept);
                    lookUpGridView.ShowDialog();

                    if (txtSDept.Text != String.Empty)
                    {
                        SendKeys.Send("{Tab}");

                    }
                    dtbDept = null;
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void txtSDept_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        /// <summary>
        /// Search-area counterpart of txtDept_Leave, checking txtSDept against txtSECompany with
        /// the same clear-and-refocus rule.
        /// </summary>
        private void txtSDept_Leave(object sender, EventArgs e)
        {

            try
            {
                if (txtSDept.Text != "")
                {
                    if (txtSECompany.Text == "")
                    {
                        MessageBox.Show("Enter Working Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSDept.Text = "";
                        txtSECompany.Focus();
                        return;
                    }
                    // The department code is trimmed, the company text is passed as typed, and any
                    // returned row counts as a match.
                    DataTable dtbDept = FALCOERP.GetInfo.GetDept( txtSDept.Text.Trim(),txtSECompany.Text  );

                    if (dtbDept.Rows.Count > 0)
                    {
                        //Empty
                    }
                    else
                    {
                        MessageBox.Show("Department Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSDept.Text = "";
                        txtSDept.Focus();
                    }
                    dtbDept = null;
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Dept not found" + ex1.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSDept.Text = "";
                txtSDept.Focus();
            }
        }

        #endregion
        
        #region Search

        private void grbSearchDetails_Enter(object sender, EventArgs e)
        {

        }

        #endregion
        #region Access

        /// <summary>
        /// The company test runs on every key, not only F2, so while txtCompanyAccess is blank each
        /// keystroke here shows a stop message and the key is marked handled.
        /// </summary>
        private void txtPlantAccess_KeyDown(object sender, KeyEventArgs e)
        {
            //Searching for LookUp/////////////////////////////////////////
            if (txtCompanyAccess.Text.Trim() == "")
            {
                UserMsgBox.ShowMsgStop("Enter Company First.", Minono.g_SystemCode.ToString());
                e.Handled = true;
                return;
            }
            try
            {
                if (e.KeyCode == Keys.F2)
                {
                    // The lookup receives the form, the typed text and the trimmed company;
                    // Minono.blnLookUpSelected is read after it returns to learn whether a plant
                    // was picked.
                    FALCOERP.ShowLookUp.ShowLookUpPlant(this, txtPlantAccess.Text, txtCompanyAccess.Text.Trim());                    
                    if (Minono.blnLookUpSelected) SendKeys.Send("{Tab}");
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The company is checked before the plant is, so leaving even an empty plant box while
        /// txtCompanyAccess is blank shows the message and moves focus to the company box.
        /// </summary>
        private void txtPlantAccess_Leave(object sender, EventArgs e)
        {
            try
            {
                if (txtCompanyAccess.Text == "")
                {
                    MessageBox.Show("Enter Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPlantAccess.Text = "";
                    txtCompanyAccess.Focus();
                    return;
                }
                if (txtPlantAccess.Text != "")
                {
                    // The existence check is given only the plant code; the company is not passed.
                    DataTable dtbPlant = FALCOERP.GetInfo.GetWarehouse(txtPlantAccess.Text);

                    if (dtbPlant.Rows.Count > 0)
                    {
                        //Empty
                    }
                    else
                    {
                        // An unknown plant code is cleared and focus is put back in the plant box.
                        MessageBox.Show("Plant Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtPlantAccess.Text = "";
                        txtPlantAccess.Focus();
                    }
                    dtbPlant = null;
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Plant not found" + ex1.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPlantAccess.Text = "";
                txtPlantAccess.Focus();
            }
        }

        /// <summary>
        /// Space toggles the Approve or Sel cell of the current grdSearch row by writing to the
        /// bound DataTable, then recolours btnSaveAccess; other keys, other columns and an empty
        /// table do nothing.
        /// </summary>
        private void grdSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                DataRow currentRow, myRow;
                string strFilter;
                DataRow[] drwRows;
                if (DGVTools.GetTable(grdSearch).Rows.Count > 0)
                {
                    if (DGVTools.GetCurrentColumnName(grdSearch) == "Approve")
                    {
                        currentRow = DGVTools.GetCurrentRow(grdSearch);
                        // Only rows with AllowApprove "Y" can be toggled in Approve; the save
                        // button below is still recoloured after this message.
                        if (currentRow["AllowApprove"].ToString() != "Y")
                        {
                            MessageBox.Show("You do not have access to approve access", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (currentRow["Approve"].ToString() == true.ToString())
                        {
                            // The cell text equalled true.ToString() ("True"), so this unchecks
                            // it; a DBNull or false cell counts as unchecked. Approve holds the
                            // check box value and Apprv the matching Y/N letter, and the two are
                            // always set together.
                            currentRow["Approve"] = false;                            
                            currentRow["Apprv"] = "N";

                            // Unapproving a role row needs no confirmation, unlike approving;
                            // every row with the same Company, PlantCode, UserCode and RoleCode is
                            // unapproved, the current row included.
                            if (currentRow["IsFromRole"].ToString() == "*")
                            {
                                DataTable dt = DGVTools.GetTable(grdSearch);
                                // For Company C1, PlantCode P1, UserCode U1 and RoleCode R1 this
                                // builds "Company = 'C1' AND PlantCode = 'P1' AND UserCode = 'U1'
                                // AND RoleCode = 'R1'".
                                strFilter = "Company = '" + currentRow["Company"].ToString() + "' AND PlantCode = '" + currentRow["PlantCode"].ToString()
                                    + "' AND UserCode = '" + currentRow["UserCode"].ToString() + "' AND RoleCode = '" + currentRow["RoleCode"].ToString() + "'";
                                // Select returns rows of the grid's own table, so the values
                                // written in the loop show directly in grdSearch.
                                drwRows = dt.Select(strFilter);
                                for (int i = 0; i < drwRows.Length; i++)
                                {
                                    myRow = drwRows[i];

                                    myRow["Approve"] = false;                                    
                                    myRow["Apprv"] = "N";
                                }
                            }
                        }
                        else
                        {
                            if (currentRow["IsFromRole"].ToString() == "*")
                            {
                                // Approving a role row asks first; No leaves every row as it was,
                                // though the save button is still recoloured.
                                if (MessageBox.Show("Access belongs to a Role. Action requested will be applied to full role.\r\n\r\nDo you want to continue?", Minono.g_SystemCode.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    currentRow["Approve"] = true;
                                    currentRow["Apprv"] = "Y";

                                    DataTable dt = DGVTools.GetTable(grdSearch);
                                    strFilter = "Company = '" + currentRow["Company"].ToString() + "' AND PlantCode = '" + currentRow["PlantCode"].ToString()
                                        + "' AND UserCode = '" + currentRow["UserCode"].ToString() + "' AND RoleCode = '" + currentRow["RoleCode"].ToString() + "'";
                                    drwRows = dt.Select(strFilter);
                                    for (int i = 0; i < drwRows.Length; i++)
                                    {
                                        myRow = drwRows[i];

                                        myRow["Approve"] = true;
                                        myRow["Apprv"] = "Y";
                                    }
                                }
                            }
                            else
                            {
                                // A row not from a role toggles alone, without a prompt.
                                currentRow["Approve"] = true;                                
                                currentRow["Apprv"] = "Y";
                            }
                        }
                        // Marks that grdSearch holds edits not yet saved.
                        btnSaveAccess.BackColor = AppConstants.ColorSaveKey;
                    }
                    else if (DGVTools.GetCurrentColumnName(grdSearch) == "Sel")
                    {
                        // The Sel column has no AllowApprove gate; AllowApprove only decides how
                        // Req and Apprv change.
                        currentRow = DGVTools.GetCurrentRow(grdSearch);
                        if (currentRow["Sel"].ToString() == true.ToString())
                        {
                            // For a role row every row of the role is unselected, but the Req and
                            // Apprv updates below touch the current row only.
                            currentRow["Sel"] = false;
                            if (currentRow["IsFromRole"].ToString() == "*")
                            {
                                DataTable dt = DGVTools.GetTable(grdSearch);
                                strFilter = "Company = '" + currentRow["Company"].ToString() + "' AND PlantCode = '" + currentRow["PlantCode"].ToString()
                                    + "' AND UserCode = '" + currentRow["UserCode"].ToString() + "' AND RoleCode = '" + currentRow["RoleCode"].ToString() + "'";
                                drwRows = dt.Select(strFilter);
                                for (int i = 0; i < drwRows.Length; i++)
                                {

                                    myRow = drwRows[i];

                                    myRow["Sel"] = false;                                    
                                }
                            }

                            // With approve rights, unselecting sets Apprv to "Y" and clears Req;
                            // without them, Req goes back to the value kept in OriginalReq.
                            if (currentRow["AllowApprove"].ToString() == "Y")
                            {
                                currentRow["Apprv"] = "Y";
                                currentRow["Req"] = "";
                            }
                            else
                            {
                                currentRow["Req"] = currentRow["OriginalReq"].ToString();
                            }
                        }
                        else
                        {
                            if (currentRow["IsFromRole"].ToString() == "*")
                            {
                                // The prompt text depends on AllowApprove: without rights it
                                // speaks of a request for the full role, with rights of removing
                                // the full role. No leaves all rows untouched.
                                if (MessageBox.Show("Access belongs to a Role. " + (currentRow["AllowApprove"].ToString() != "Y" ? "Action vill be requested for full role" : "Full Role will be removed") + ".\r\n\r\nDo you want to continue?", Minono.g_SystemCode.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    DataTable dt = DGVTools.GetTable(grdSearch);
                                    strFilter = "Company = '" + currentRow["Company"].ToString() + "' AND PlantCode = '" + currentRow["PlantCode"].ToString()
                                        + "' AND UserCode = '" + currentRow["UserCode"].ToString() + "' AND RoleCode = '" + currentRow["RoleCode"].ToString() + "'";
                                    drwRows = dt.Select(strFilter);
                                    for (int i = 0; i < drwRows.Length; i++)
                                    {
                                        myRow = drwRows[i];
                                        // Each row of the role is selected and gets its Req mark
                                        // by its own AllowApprove and Apprv, not by the current
                                        // row's.
                                        myRow["Sel"] = true;
                                        if (myRow["AllowApprove"].ToString() == "Y")
                                        {
                                            myRow["Req"] = "";
                                        }
                                        else
                                        {
                                            // Non-approvers: Apprv "Y" with Req "" becomes "-",
                                            // which the formatting handler paints orange; Apprv
                                            // "Y" with Req "+" becomes ""; Apprv "N" gives "".
                                            if (myRow["Apprv"].ToString() == "Y" && myRow["Req"].ToString() == "")
                                                myRow["Req"] = "-";
                                            else myRow["Req"] = "";
                                        }
                                        
                                    }
                                }
                            }
                            else
                            {
                                // A row not from a role is selected alone, with the same Req rules
                                // as the role loop.
                                currentRow["Sel"] = true;                                

                                if (currentRow["AllowApprove"].ToString() == "Y")
                                {
                                    currentRow["Req"] = "";
                                }
                                else
                                {
                                    if (currentRow["Apprv"].ToString() == "Y" && currentRow["Req"].ToString() == "")
                                        currentRow["Req"] = "-";
                                    else currentRow["Req"] = "";
                                }
                                
                            }
                        }
                        // Recoloured whichever Sel branch ran, including a declined prompt.
                        btnSaveAccess.BackColor = AppConstants.ColorSaveKey;
                    }
                }
            }
        }

        /// <summary>
        /// CheckBox updates Checked before raising Click, so the DeptName column follows the box's
        /// new state.
        /// </summary>
        private void chkShowDeptName_Click(object sender, EventArgs e)
        {
            DGVTools.ShowHideColumn(grdSearch, "DeptName", chkShowDeptName.Checked);
        }

        #endregion

        private void chkShowNormal_Click(object sender, EventArgs e)
        {

        }

        private void chkShowGeneric_Click(object sender, EventArgs e)
        {

        }

        private void chkShowSysMgr_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// F2 opens the company lookup seeded with the typed text, and tabs onward only when
        /// Minono.blnLookUpSelected says a company was picked.
        /// </summary>
        private void txtSECompany_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                if (e.KeyCode == Keys.F2)
                {

                    FALCOERP.ShowLookUp.ShowLookUpCompany(this, txtSECompany.Text);
                    
                    if (Minono.blnLookUpSelected)
                    {
                        SendKeys.Send("{Tab}");

                    }
                }

            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Accepts the typed company only when GetCompany returns a first row whose Company equals
        /// the trimmed text and the user passes CheckUserAccess for this form; otherwise the box is
        /// cleared and refocused.
        /// </summary>
        private void txtSECompany_Leave(object sender, EventArgs e)
        {
            string strcode = string.Empty;

            try
            {
                if (txtSECompany.Text != "")
                {
                    DataTable dtbCompany = FALCOERP.GetInfo.GetCompany(txtSECompany.Text);

                    if (dtbCompany.Rows.Count > 0)
                    {
                        // Only the first returned row is read; with no rows strcode stays empty.
                        strcode = dtbCompany.Rows[0]["Company"].ToString();
                    }
                    // The comparison is case-sensitive: typed "c1" against a stored "C1" is
                    // rejected as not existing.
                    if (txtSECompany.Text.Trim() != strcode)
                    {
                        MessageBox.Show("Company Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSECompany.Text = "";
                        txtSECompany.Focus();
                    }
                    else if (!User.CheckUserAccess(txtSECompany.Text.Trim(), this.Name))
                    {
                        // The access check runs only for a company that exists, with this form's
                        // Name as the second argument.
                        MessageBox.Show("You do not have access to the information of this company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtSECompany.Text = "";
                        txtSECompany.Focus();
                    }
                    dtbCompany = null;
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Company not found" + ex1.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSECompany.Text = "";
                txtSECompany.Focus();
            }
        }

        /// <summary>
        /// The company test runs for every key and clears txtEmp without marking the key handled.
        /// F2 shows the first table of the employee lookup; no Tab follows, so txtEmp_Leave runs
        /// only when the user leaves the box.
        /// </summary>
        private void txtEmp_KeyDown(object sender, KeyEventArgs e)
        {
            DataSet dsEmp = null;
            if (txtCompany.Text == "")
            {
                MessageBox.Show("Enter Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtEmp.Text = string.Empty;
                txtCompany.Focus();
                return;
            }
            else if (e.KeyCode == Keys.F2)
            {
                frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
                // Called with the company, an empty second argument and the trimmed employee text.
                dsEmp = TMS.GetInfo.GetEmployeeHRMByCo(txtCompany.Text,"", txtEmp.Text.Trim());
                // A null DataSet or one with no tables shows nothing and gives no message.
                if (dsEmp != null)
                {
                    if (dsEmp.Tables.Count > 0)
                    {
                        lookUpGridView.blnViewFilter = true;
                        lookUpGridView.FieldToFind = "Name";
                        lookUpGridView.ShowGridData(dsEmp.Tables[0]);
                        lookUpGridView.ShowDialog();
                    }
                }
            }
        }

        private void txtEmp_KeyPress(object sender, KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        /// <summary>
        /// Looks up a non-empty employee code in vw_TMS_Emp for the company, then checks that the
        /// employee's linked user code agrees with txtCode. blnIsOk carries the result of those
        /// checks, and lblEmpName and txtEmail are filled only while it stays true.
        /// </summary>
        private void txtEmp_Leave(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = null;
                bool blnIsOk = true;
                // Cleared first, so a failed or empty entry never shows the previous employee's
                // name.
                lblEmpName.Text = "";
                if (txtEmp.Text != "")
                {
                    if (txtCompany.Text == "")
                    {
                        MessageBox.Show("Enter Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtEmp.Text = string.Empty;
                        txtCompany.Focus();
                        return;
                    }
                    // Single quotes are doubled inside the literals, so O'B is sent as O''B; the
                    // Name, UserCodeTMS, EmailTMS and CveCia columns are read below.
                    string strSql = "SELECT E.CveCia,E.Emp AS Code,E.NOMBRE AS Name,E.DEPTO AS Depto,E.DEPTODESC AS Description, E.UserCodeTMS, E.EmailTMS " +
                                    "FROM vw_TMS_Emp E WHERE E.CveCia = '" + txtCompany.Text.Replace("'", "''") + "' AND E.Emp='" + txtEmp.Text.Replace("'", "''") + "'";
                    DataSet ds = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql);
                    
                    // A null DataSet, no table or no rows all fall to the does-not-exist branch.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // An employee already linked to a user code must match txtCode exactly
                        // after trimming; the comparison is case-sensitive.
                        if (ds.Tables[0].Rows[0]["UserCodeTMS"].ToString().Trim() != "")
                        {
                            if (txtCode.Text.Trim() != ds.Tables[0].Rows[0]["UserCodeTMS"].ToString().Trim())
                            {
                                UserMsgBox.ShowMsgStop("The user code: " + txtCode.Text.Trim() + " is different from the user code: " + ds.Tables[0].Rows[0]["UserCodeTMS"].ToString().Trim() + " in HRM");
                                // In add ("A") or modify ("M") mode the employee and email are
                                // cleared; in any other mode they stay, but the name is not shown.
                                if (m_strOperation == "A" || m_strOperation == "M")
                                {
                                    txtEmp.Text = "";
                                    txtEmail.Text = "";
                                }
                                blnIsOk = false;
                            }
                        }
                        else
                        {
                            // An unlinked employee with a user code typed is checked for that code
                            // being used by any employee row.
                            if (txtCode.Text.Trim() != string.Empty)
                            {
                                //Verify that UserCode has not been assigned to another user
                                strSql = "SELECT * FROM vw_TMS_Emp WHERE UserCodeTMS = '" + txtCode.Text.Trim().Replace("'", "''") + "'";
                                if (DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql).Tables[0].Rows.Count > 0)
                                {
                                    UserMsgBox.ShowMsgStop("The User Code " + txtCode.Text.Trim() + " has already been assigned to another user.");
                                    // In add mode the user code is dropped; otherwise the employee
                                    // link is dropped and the name cleared.
                                    if (m_strOperation == "A")
                                    {
                                        txtCode.Text = "";
                                    }
                                    else
                                    {
                                        txtEmp.Text = "";
                                        lblEmpName.Text = "";
                                    }
                                    blnIsOk = false;
                                }
                            }
                        }
                        if(blnIsOk) lblEmpName.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                        // A stored EmailTMS is used as is; without one, the email is built from
                        // the user code plus the company's Domain from EmailConfig.
                        if (ds.Tables[0].Rows[0]["EmailTMS"].ToString().Trim() == "")
                        {
                            if (blnIsOk)
                            {
                                strSql = "SELECT * FROM EmailConfig WHERE IdType = 'COM' AND Company = '" + ds.Tables[0].Rows[0]["CveCia"].ToString().Trim().Replace("'", "''") + "'";
                                dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql).Tables[0];
                                // With no config row or no user code, txtEmail keeps its current
                                // value.
                                if (dt.Rows.Count > 0 && txtCode.Text.Trim() != "")
                                {
                                    // ToLower runs before Trim, so " ABC " becomes "abc", followed
                                    // by the Domain text as stored with no separator added.
                                    txtEmail.Text = txtCode.Text.ToLower().Trim() + dt.Rows[0]["Domain"].ToString().Trim();
                                }
                            }
                        }
                        else
                        {
                            if (blnIsOk) txtEmail.Text = ds.Tables[0].Rows[0]["EmailTMS"].ToString();
                        }
                    }
                    else
                    {
                        // The outer test is untrimmed, so a code of only spaces reaches the query,
                        // matches no row and is left here without a message.
                        if (txtEmp.Text.Trim() != "")
                        {
                            MessageBox.Show("Employee Code does not exist or it is not authorized", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtEmp.Text = string.Empty;
                            txtEmp.Focus();
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                // Errors are reported through Tools.ShowErrorMessage and the box keeps its text.
                Tools.ShowErrorMessage("KeyDownEnter", ex1.Message, "txtEmp_KeyDown", this.Name);
            }
        }

        private void cboUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The text test is exact, so "Generic" enables txtEmp; outside add or modify mode the
            // box is always disabled.
            txtEmp.Enabled = (cboUserType.Text != "GENERIC" && (m_strOperation == "A" || m_strOperation == "M") ? true : false);
        }

        /// <summary>
        /// Exports one Excel sheet per company/plant pair ticked in grdCompany that the user may
        /// access: each pair is loaded into the labels, the roles and menu are refreshed, and the
        /// rows grdAccess then shows are copied into a sheet, all passed to one export call at the
        /// end.
        /// </summary>
        private void btnExpAll_Click(object sender, EventArgs e)
        {
            ArrayList companyPlant = new ArrayList();
            ArrayList alTitles = new ArrayList();
            ArrayList alTables = new ArrayList();
            ArrayList alTitle = new ArrayList();
            ArrayList alColumns = new ArrayList();
            string prefiltro = "";
            string strType = "";
            string no_acceso = "";
            // Forces the only-selected option before any refresh, so every sheet is built with
            // that option checked.
            rdbOnlySel.Checked = true;
            if (DGVTools.GetTable(grdCompany).Rows.Count > 0)
            {
                DataTable tabla_guardar;
                // Only rows ticked in the Selected column are visited, in table order.
                foreach (DataRow dr_row in DGVTools.GetTable(grdCompany).Select("Selected = 1"))
                {
                    if (!User.CheckUserAccess(dr_row["Company"].ToString(), this.Name))
                    {
                        no_acceso += dr_row["Company"].ToString() + dr_row["PlantCode"].ToString() + "\r\n";
                        // A pair the user has no access to is skipped and gets no sheet.
                        continue;
                    }
                    // Set before the two refresh calls on every pass; after the loop the labels
                    // hold the last accessible pair exported.
                    lblCompany.Text = dr_row["Company"].ToString();
                    lblPlant.Text = dr_row["PlantCode"].ToString();
                    lblAccessBy.Text = dr_row["AccessBy"].ToString();
                    RefreshRoles();
                    RefreshMenu();
                    
                    if (rdbAll.Checked)
                        strType = rdbAll.Text;
                    else if (rdbOnlySel.Checked)
                        strType = rdbOnlySel.Text;
                    else if (rdbOnlyCustom.Checked)
                        strType = rdbOnlyCustom.Text;
                    else if (rdbOnlyFromRole.Checked)
                        strType = rdbOnlyFromRole.Text + ": " + cboRoles.Text;
                    // Clone copies the schema only; rows come from DefaultView.ToTable(), so the
                    // sheet holds just the rows the grid's current view shows, in view order, kept
                    // apart from the next refresh.
                    tabla_guardar = DGVTools.GetTable(grdAccess).Clone();
                    foreach (DataRow dr_row_table in DGVTools.GetTable(grdAccess).DefaultView.ToTable().Rows)
                    {
                        tabla_guardar.Rows.Add(dr_row_table.ItemArray);
                    }
                    // Company/plant pairs with no visible access rows produce no sheet, which
                    // keeps the alTables, alColumns, alTitles and companyPlant lists the same
                    // length and in step.
                    if (tabla_guardar.Rows.Count > 0)
                    {
                        // For user U1, company C1 and plant P1 the title is "USER: U1, Company:
                        // C1, Plant: P1" and the sheet key is "C1_P1".
                        prefiltro = "USER: " + txtCode.Text + ", Company: " + lblCompany.Text + ", Plant: " + lblPlant.Text;
                        companyPlant.Add(lblCompany.Text + "_" + lblPlant.Text);
                        // A fresh list is made for each sheet, so every entry in alTitles holds its
                        // own header pair and not a shared one.
                        alTitle = new ArrayList();
                        alTitle.Add(prefiltro);
                        alTitle.Add(strType);
                        alTitles.Add(alTitle);
                        // Every entry refers to the same live grdAccess column collection, not a
                        // copy per sheet.
                        alColumns.Add(grdAccess.Columns);
                        alTables.Add(tabla_guardar);
                    }
                }
                // Called even when no pair produced a sheet, with all four lists empty.
                DGVTools.ExportTableToExcel(alTables, alColumns, alTitles, companyPlant, true);
            }
        }

        private void rdbOnlyReq_Click(object sender, EventArgs e)
        {
            // Click can be raised while the button is already checked; the filter runs only if it
            // is checked.
            if (rdbOnlyReq.Checked) FilterGrdAccess();
        }

        private void rdbRoleOnlySel_Click(object sender, EventArgs e)
        {
            // Both role radio buttons refilter the roles grid on any click.
            FilterGrdRoles();
        }

        private void rdbRoleOnlyReq_Click(object sender, EventArgs e)
        {
            FilterGrdRoles();
        }

        private void rdbOnlySelSearch_Click(object sender, EventArgs e)
        {
            ClearOptionSel();
        }

        private void rdbOnlyReqSearch_Click(object sender, EventArgs e)
        {
            ClearOptionSel();
        }

        /// <summary>
        /// The only-requested search option disables the module, menu, option and access filters
        /// and resets cboModule to its first item, which must exist when that option is checked.
        /// </summary>
        private void ClearOptionSel()
        {
            cboModule.Enabled = !rdbOnlyReqSearch.Checked;
            cboMenu.Enabled = !rdbOnlyReqSearch.Checked;
            cboOption.Enabled = !rdbOnlyReqSearch.Checked;
            cboAccess.Enabled = !rdbOnlyReqSearch.Checked;
            if (rdbOnlyReqSearch.Checked)
            {
                cboModule.SelectedIndex = 0;
            }
        }

        private void FilterGrdSearch()
        {
        }

        /// <summary>
        /// Colours grdSearch cells in a fixed precedence: Req marks first, then role rows in
        /// strSearchColumn, then expiry greying when strExpireColumn is set. A non-empty Expire
        /// must be parseable by DateTime.Parse in the current culture.
        /// </summary>
        private void grdSearch_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow r = grdSearch.Rows[e.RowIndex];
            if (e.ColumnIndex == grdSearch.Columns["Req"].Index)
            {
                // Req cells with any value other than "+" or "-" keep their default style.
                if (r.Cells["Req"].Value.ToString() == "+") e.CellStyle.BackColor = Color.Gold;
                else if (r.Cells["Req"].Value.ToString() == "-") e.CellStyle.BackColor = Color.Orange;
            }
            else if (strSearchColumn != "" && r.Cells["IsFromRole"].Value.ToString() == "*" && e.ColumnIndex == grdSearch.Columns[strSearchColumn].Index)
            {
                e.CellStyle.BackColor = Color.BurlyWood;
            }
            else if(strExpireColumn != "")
            {
                // Expired means strictly before today; an Expire of today counts as current. An
                // expired row is greyed in every cell but Req and the role-highlight cell, with
                // red text only in strExpireColumn.
                if (r.Cells["Expire"].Value.ToString() != "" && (DateTime.Parse(r.Cells["Expire"].Value.ToString())).CompareTo(DateTime.Today) < 0)
                {
                    e.CellStyle.BackColor = Color.LightGray;
                    if (e.ColumnIndex == grdSearch.Columns[strExpireColumn].Index) e.CellStyle.ForeColor = Color.Red;
                    else e.CellStyle.ForeColor = Color.Black;
                }
                else e.CellStyle.BackColor = Color.White;
            }
            else
            {
                e.CellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Req cells get gold, orange or white; an Expire cell before today gets red text, and
        /// other cells are left to their defaults.
        /// </summary>
        private void grdRoles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow r = grdRoles.Rows[e.RowIndex];
            if (e.ColumnIndex == grdRoles.Columns["Req"].Index)
            {
                if (r.Cells["Req"].Value.ToString() == "+") e.CellStyle.BackColor = Color.Gold;
                else if (r.Cells["Req"].Value.ToString() == "-") e.CellStyle.BackColor = Color.Orange;
                else e.CellStyle.BackColor = Color.White;
            }
            else if (e.ColumnIndex == grdRoles.Columns["Expire"].Index && r.Cells["Expire"].Value.ToString() != "" && (DateTime.Parse(r.Cells["Expire"].Value.ToString()).CompareTo(DateTime.Today) < 0))
            {
                e.CellStyle.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Req cells get the request colours; Descr is grey when AllowSel reads "False", burlywood
        /// for role rows and white otherwise; an Expire before today turns red.
        /// </summary>
        private void grdAccess_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow r = grdAccess.Rows[e.RowIndex];            
            if (e.ColumnIndex == grdAccess.Columns["Req"].Index)
            {
                if (r.Cells["Req"].Value.ToString() == "+") e.CellStyle.BackColor = Color.Gold;
                else if (r.Cells["Req"].Value.ToString() == "-") e.CellStyle.BackColor = Color.Orange;
            }
            else if (e.ColumnIndex == grdAccess.Columns["Descr"].Index)
            {
                // AllowSel is compared with false.ToString(), so only a cell reading "False" greys
                // the description.
                if (r.Cells["AllowSel"].Value.ToString() == false.ToString())
                    e.CellStyle.BackColor = Color.LightGray;
                else
                {
                    if (r.Cells["IsFromRole"].Value.ToString() == "*")
                        e.CellStyle.BackColor = Color.BurlyWood;                    
                    else
                        e.CellStyle.BackColor = Color.White;
                }
            }
            else if (e.ColumnIndex == grdAccess.Columns["Expire"].Index && r.Cells["Expire"].Value.ToString() != "" && (DateTime.Parse(r.Cells["Expire"].Value.ToString()).CompareTo(DateTime.Today) < 0))
            {
                e.CellStyle.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Selected cells reading "True" are yellow; every cell other than Req is reset to white.
        /// </summary>
        private void grdCompany_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow r = grdCompany.Rows[e.RowIndex];
            if (e.ColumnIndex == grdCompany.Columns["Req"].Index)
            {
                if (r.Cells["Req"].Value.ToString() == "+") e.CellStyle.BackColor = Color.Gold;
                else if (r.Cells["Req"].Value.ToString() == "-") e.CellStyle.BackColor = Color.Orange;
            }
            else if (e.ColumnIndex == grdCompany.Columns["Selected"].Index)
            {
                if (r.Cells["Selected"].Value.ToString() == true.ToString()) e.CellStyle.BackColor = Color.Yellow;
                else e.CellStyle.BackColor = Color.White;
            }
            else e.CellStyle.BackColor = Color.White;
        }
    }
    #endregion
}
