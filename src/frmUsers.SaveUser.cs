/*
 * Validates and saves application users for this form, with checks and writes that vary by
 * operation and by Minono.g_SystemCode. FormValidation checks the operation code in m_strOperation
 * (A, M, D) and the entered fields, and for deletes it queries related tables that would block
 * removal. AddModUser writes a user inside one SQL transaction held in the form fields cnnSQL and
 * sqtTransRec. It calls the AddModDelUser stored procedure, replaces accesses and roles through
 * UpdateUserAccess and UpdateUserRoles, and for some systems also updates vendors, customer scope
 * and supervisor rows before it commits or rolls back. The event handlers keep the company box,
 * the access tab labels and the current operation in step with the selected company and the user's
 * access options.
 */
namespace MINONO.Shared 
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using MINONO;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using MINONO.Shared.FALCOERP;
    using System.Linq;

    /// <summary>
    /// Summary description for Users.
    /// </summary>
    public partial class frmUsers : System.Windows.Forms.Form
    {
        #region "Validation"

        /// <summary>
        /// Shows a message and returns false at the first check that fails, or returns true when
        /// all checks pass. The field checks form one else-if chain, so a call never shows more
        /// than one field prompt. The catch rethrows the exception unchanged.
        /// </summary>
        public bool FormValidation()
        {
            bool Validate = true;
            try
            {
                // View mode is rejected the same way as an unset operation, so nothing can be
                // saved until Add, Modify or Delete has been chosen.
                if (m_strOperation == "" || m_strOperation == "V") // Operation Check
                {
                    ShowMessage(1);
                    Validate = false;
                }
                else if (txtCode.Text.Trim() == string.Empty)
                {
                    ShowMessage(4);
                    txtCode.Focus();
                    Validate = false;
                }
                else if (txtName.Text.Trim() == string.Empty)
                {
                    ShowMessage(5);
                    txtName.Focus();
                    Validate = false;
                }
                else if ((m_strOperation == "A" || m_strOperation == "M") && txtDept.Text.Trim() == string.Empty)
                {
                    ShowMessage(10);
                    txtDept.Focus();
                    Validate = false;
                }
                else if (txtCompany.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Enter Company", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtCompany.Focus();
                    Validate = false;
                }
                else
                {
                    // On an add, any user type other than GENERIC needs an employee number,
                    // whatever accesses are selected.
                    if (txtEmp.Text.Trim() == string.Empty 
                        && cboUserType.Text != "GENERIC"
                        && m_strOperation == "A")
                    {
                        MessageBox.Show("Enter Employee Number");
                        txtEmp.Focus();
                        return false;
                    }

                    // An add with an empty employee number on a non-GENERIC user has already
                    // returned above, so this check only changes the outcome for a modify. There
                    // the number becomes required once any access grid row has ReqEmpID 'Y' and
                    // Selected 1. For example, a modify with an empty Emp box, a non-GENERIC type
                    // and one such row returns false.
                    if ((m_strOperation == "A" || m_strOperation == "M")
                        && (txtEmp.Text.Trim() == string.Empty
                        && cboUserType.Text != "GENERIC")
                        && DGVTools.GetTable(grdAccess).Select("ReqEmpID = 'Y' AND Selected = 1").Length > 0)
                    {
                        MessageBox.Show("Enter Employee Number. Some selected accesses require it. ");
                        txtEmp.Focus();
                        return false;
                    }

                    //Si quiere eliminar busca si no tiene
                    //un enlace con otra tabla y de ser asi
                    //no podra eliminarlo
                    if (m_strOperation == "D")
                    {
                        // strMsg gathers one line for each table that blocks the delete, so every
                        // reason appears in a single warning instead of stopping at the first one
                        // found.
                        string strMsg = "";
                        if (Minono.g_SystemCode.ToString() == Minono.SystemCode.FALCOERP.ToString())
                        { 
                            // A Supervisor link blocks deletion only for GENERIC users, while the
                            // four checks after it apply to every user type. Each COUNT(*) comes
                            // back from ExecuteScalar as an object and is converted with
                            // Convert.ToInt64 before the comparison.
                            if(cboUserType.Text == "GENERIC"
                                && Convert.ToInt64(
                                    DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Supervisor WHERE UserCode = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                                strMsg += "\r\n- User is assigned to Employees in Employees Maintenance.";

                            if(Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM AccountMgr WHERE UserCode = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                                strMsg += "\r\n- User is defined as Account Manager in Account Managers Maintenance.";

                            if(Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM GroupUser WHERE Users = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                                strMsg += "\r\n- User is assigned to a User Group in User Groups Maintenance.";

                            if(Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Customer WHERE ARContact" + "  = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                                strMsg += "\r\n- User is a AR Contact in Customers Maintenance.";

                            if (Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM AccountsUsers WHERE UserCode" + "  = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                                strMsg += "\r\n- User have assigned accounts in Chart of Accounts.";

                            // The delete is refused only after all five counts have run, and the
                            // warning lists each table where the user code was found.
                            if (strMsg != "")
                            {
                                MessageBox.Show("User code " + txtCode.Text + " cannot be deleted because:\r\n" 
                                    + strMsg + "\r\n\r\nPlease remove user from the related maintenances and try it again.", 
                                    Minono.g_SystemCode.ToString(), 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Warning);
                                Validate = false;
                            }
                        }
                        else if (Minono.g_SystemCode == Minono.SystemCode.TCM)
                        { 
                            // ISNULL treats a fixed asset with no Status as 'A', so only assets
                            // with Status 'O' are left out when looking for assets the user is
                            // responsible for.
                            if(Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM FixAss WHERE ISNULL(Status, 'A') <> 'O' AND Resp" + " = '" + SqlQuote(txtCode.Text) + "'")) > 0 )
                            {
                                MessageBox.Show("User code " + txtCode.Text + " cannot be deleted because "
                                    + "he/she is Responsible of some Fixed Assets."
                                    , Minono.g_SystemCode.ToString()
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Warning);
                                Validate = false;
                            }
                        }
                    }
                    else if (Minono.g_SystemCode == Minono.SystemCode.TMS)
                    { 
                        // This branch pairs with the delete check above, so it runs only for add
                        // and modify under TMS, and only when chkIsReportTo is checked. The user
                        // code must first appear on an Empleado row.
                        if(chkIsReportTo.Checked && Convert.ToInt64(
                                DataManager.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Empleado WHERE UserCode" + " = '" + SqlQuote(txtCode.Text) + "'")) == 0 )
                        {
                            MessageBox.Show("User Code " + txtCode.Text + " is not assigned to its employee number.\r\n" 
                                + "\r\nPlease go to Employee Maintenance and update User Code (and e-mail) in Personal Info tab for corresponding employee."
                                , Minono.g_SystemCode.ToString()
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Warning);
                            Validate = false;
                        }
                        else if (chkIsReportTo.Checked && DataManager.ExecuteScalar(CommandType.Text, "SELECT email FROM Empleado WHERE UserCode" + " = '" + SqlQuote(txtCode.Text) + "'").ToString() == "")
                        {
                                string
                                    strEmp = DataManager.ExecuteScalar(CommandType.Text, "SELECT Emp FROM Empleado WHERE UserCode" + " = '" + SqlQuote(txtCode.Text) + "'").ToString();
                                MessageBox.Show("e-mail is not asigned to employee number of user (Emp " + strEmp + ")." 
                                    + "\r\n\r\nPlease go to Employee Maintenance and update e-mail in Personal Info tab for corresponding employee."
                                    , Minono.g_SystemCode.ToString()
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Warning);
                                Validate = false;
                        }
                    }
                    else if (Minono.g_SystemCode == Minono.SystemCode.FSM)
                    {
                        //Exclude row without a VendorCode
                        List<string> lstKeyFields = new List<string>();
                        // VendorCode is the only key field passed in, so grid rows with a blank
                        // VendorCode are removed before saving. Under FSM validation then returns
                        // true with no further checks.
                        lstKeyFields.Add("VendorCode");
                        DGVTools.DeleteBlankRows(grdvVendors, lstKeyFields);

                        return true;
                    }
                }

                return Validate;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region "Messages"

        /// <summary>
        /// ShowMessage method shows the message in MessageBoxCaption based on intMsgNo
        /// </summary>
        /// <param name="intMsgNo"></param>
        public void ShowMessage(Int32 intMsgNo)
        {
            // Message numbers with no case, such as 6 or anything above 10, show nothing. Prompts
            // for missing input use the warning icon, and result confirmations use the asterisk
            // icon.
            switch (intMsgNo)
            {
                case 1:
                    MessageBox.Show(@"Select Any Operation (Add,Modify,Delete) ", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 2:
                    MessageBox.Show("User Details Modified", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 3:
                    MessageBox.Show("User Details Deleted", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 4:
                    MessageBox.Show("Enter User Code", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 5:
                    MessageBox.Show("Enter User Name", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 7:
                    MessageBox.Show("User Details Entered", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 8:
                    MessageBox.Show("User Details Already Exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 9:
                    MessageBox.Show("User Details Not Exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 10:
                    MessageBox.Show("Enter Department", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }
        #endregion
        #region "Public Methods "

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted T-SQL literal; for
        /// example a'b becomes a''b. A null input is returned as null, and concatenating a null
        /// string in C# adds nothing.
        /// </summary>
        private static string SqlQuote(string strValue)
        {
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        /// <summary>
        /// Reads the operation code from sqpUsers[0] and the user code from sqpUsers[1]. The
        /// FALCOERP steps also use sqpUsers[3] as the company, test sqpUsers[9] against "G" and use
        /// sqpUsers[10] as a supervisor code. It returns false when the existence check fails
        /// (before any connection is opened) or when a concurrency error occurs, and true after a
        /// commit.
        /// </summary>
        private bool AddModUser(SqlParameter[] sqpUsers
                                , DataTable dtUserAccess
                                , DataTable dtUserRoles
                                , DataTable dtblVendorList
                                , bool boolUpdateSupervisor)
        {
            try
            {
                // CheckCode reports whether the user code already exists. A true result stops an
                // add, and a false result stops a modify or a delete. Any other operation code
                // skips the check.
                if (sqpUsers[0].Value.ToString() == "A")
                {
                    if (CheckCode(sqpUsers[1].Value.ToString()))
                    {
                        ShowMessage(8);
                        return false;
                    }
                }
                else if (sqpUsers[0].Value.ToString() == "M")
                {
                    if (!CheckCode(sqpUsers[1].Value.ToString()))
                    {
                        ShowMessage(9);
                        return false;
                    }
                }
                else if (sqpUsers[0].Value.ToString() == "D")
                {
                    if (!CheckCode(sqpUsers[1].Value.ToString()))
                    {
                        ShowMessage(9);
                        return false;
                    }
                }
                // Opens the connection and transaction into the shared form fields. Every later
                // write in this method and in the helpers receives the same pair, so all of them
                // commit or roll back together.
                DataManager.OpenConnection(DataManager.DataBaseName.MINONO, ref cnnSQL, ref sqtTransRec);
                DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.StoredProcedure, "AddModDelUser", sqpUsers);
                SqlParameter[] sqpParam = new SqlParameter[5];

                // Accesses and roles are rewritten for every operation that gets this far, deletes
                // included, and both use the same user code as the stored procedure call.
                UpdateUserAccess(ref cnnSQL, ref sqtTransRec, sqpUsers[1].Value.ToString(), dtUserAccess);
                UpdateUserRoles(ref cnnSQL, ref sqtTransRec, sqpUsers[1].Value.ToString(), dtUserRoles);
                
                if (Minono.g_SystemCode == Minono.SystemCode.FSM)
                    UpdateUserVendors(ref cnnSQL, ref sqtTransRec, sqpUsers[1].Value.ToString(), dtblVendorList);

                // For FALCOERP, customer-scope rows in UserCustomers are brought into line with
                // the companies the user now reaches. Supervisor rows may also be rebuilt.
                if (Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
                {
                    string strSQLQuery;

                    //Borra los que no tiene para esta company
                    strSQLQuery = "DELETE FROM FALCOERP..UserCustomers"
                        + " WHERE UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'"
                        + " AND Company NOT IN (SELECT DISTINCT Company"
                        + " FROM UserAccess"
                        + " WHERE SystemCode = '" + Minono.g_SystemCode.ToString() + "'"
                        + " AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "')"
                        + " AND Company NOT IN (SELECT DISTINCT Company FROM UserRoles"
                        + " WHERE SystemCode = '" + Minono.g_SystemCode.ToString() + "'"
                        + " AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "')";
                    // Removes customer-scope rows for companies the user no longer reaches through
                    // either direct access or roles in this system. It runs after the access and
                    // role rows were rewritten above, so it sees the new set.
                    DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);

                    //Inserta los nuevos
                    strSQLQuery = "INSERT FALCOERP..UserCustomers"
                        + "\tSELECT DISTINCT UserCode, Company, '' AS CustList, 'N' AS AllCust"
                        + " FROM UserAccess"
                        + " WHERE SystemCode = '" + Minono.g_SystemCode.ToString() + "'"
                        + " AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'"
                        + " AND Company NOT IN (SELECT Company FROM FALCOERP..UserCustomers WHERE UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "')";
                    // Adds a row with an empty CustList and AllCust 'N' for each company in the
                    // user's UserAccess rows that has no UserCustomers row yet.
                    DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);

                    strSQLQuery = "INSERT FALCOERP..UserCustomers"
                        + "\tSELECT DISTINCT UserCode, Company, '' AS CustList, 'N' AS AllCust"
                        + " FROM UserRoles"
                        + " WHERE SystemCode = '" + Minono.g_SystemCode.ToString() + "'"
                        + " AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'"
                        + " AND Company NOT IN (SELECT Company FROM FALCOERP..UserCustomers WHERE UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "')";
                    // Runs after the access insert in the same transaction, so its NOT IN sees the
                    // rows just added and a company found in both tables gets only one row. For
                    // example, access on C1 with roles on C1 and C2 gives C1 from the first insert
                    // and only C2 from this one.
                    DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);

                    //Aqui se actualiza la tabla supervisor
                    if (sqpUsers[9].Value.ToString() != "G")
                    {
                        // For any sqpUsers[9] value other than "G", the user's supervisor rows for
                        // this company are cleared first.
                        strSQLQuery = "DELETE FROM FALCOERP..Supervisor"
                            + " WHERE CveCia = '" + SqlQuote(sqpUsers[3].Value.ToString()) + "' AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'";
                        DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);


                        // An empty sqpUsers[10] means no supervisor code, and then the user is
                        // left with no supervisor rows for the company.
                        if (sqpUsers[10].Value.ToString() != "")
                        {
                            // long.Parse turns a non-numeric supervisor code into a
                            // FormatException, which the general catch rolls back. This delete
                            // also removes the code's rows held by other users in the same
                            // company.
                            strSQLQuery = "DELETE FROM FALCOERP..Supervisor"
                                + " WHERE CveCia = '" + SqlQuote(sqpUsers[3].Value.ToString()) + "' AND SupervisorCode = " + long.Parse(sqpUsers[10].Value.ToString()).ToString() + "";
                            DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);

                            // When boolUpdateSupervisor is true, the query builds one row for each
                            // distinct plant, other than the company code itself, that the user
                            // reaches in this company either directly or through a role. UNION
                            // drops a plant that both paths return. When it is false, strSQLQuery
                            // still holds the delete above, and the next execute repeats that
                            // delete.
                            if (boolUpdateSupervisor)
                                strSQLQuery = "INSERT FALCOERP..Supervisor (PlantCode, SupervisorCode, CveCia, UserCode)"
                                    + " SELECT DISTINCT PlantCode, " + long.Parse(sqpUsers[10].Value.ToString()).ToString()
                                    + " AS SupervisorCode, Company AS CveCia, UserCode"
                                    + " FROM UserAccess A"
                                    + " WHERE Company <> PlantCode"
                                    + " AND UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'"
                                    + " AND Company = '" + SqlQuote(sqpUsers[3].Value.ToString()) + "'"
                                    + " UNION"
                                    + " SELECT DISTINCT R.PlantCode, " + long.Parse(sqpUsers[10].Value.ToString()).ToString()
                                    + " AS SupervisorCode, R.Company AS CveCia, R.UserCode"
                                    + " FROM UserRoles R"
                                        + " INNER JOIN RoleAccess A"
                                            + " ON R.Rolecode = A.Rolecode"
                                            + " WHERE R.Company <> R.PlantCode"
                                            + " AND R.UserCode = '" + SqlQuote(sqpUsers[1].Value.ToString()) + "'"
                                            + " AND R.Company = '" + SqlQuote(sqpUsers[3].Value.ToString()) + "'";

                            DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQLQuery, sqpUsers);
                        }
                    }
                }
                

                // The commit is reached only after every step above has succeeded. Any exception
                // before it goes to a catch that rolls back the shared transaction.
                DataManager.Commit(ref cnnSQL, ref sqtTransRec);
                return true;
            }
            catch (SqlException SqlX)
            {
                // The SQL Server error number is put in front of the message, so callers receive
                // text of the form "number : message".
                DataManager.Rollback(ref cnnSQL, ref sqtTransRec);
                throw new Exception(SqlX.Number + " : " + SqlX.Message);
            }
            catch (DBConcurrencyException DBX)
            {
                // A concurrency error is logged and reported as false, not thrown, after the
                // rollback.
                DataManager.Rollback(ref cnnSQL, ref sqtTransRec);
                Tools.WriteToErrorLog(DBX.Message, "AddModUser", "frmUser.cs");
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, including a FormatException from long.Parse, is rolled back
                // and rethrown with the AddModDelUser prefix.
                DataManager.Rollback(ref cnnSQL, ref sqtTransRec);
                throw new Exception("AddModDelUser :" + ex.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// To update User Access in Database
        /// </summary>
        /// <param name="dtbUserAccess"></param>
        private bool UpdateUserAccess(ref SqlConnection cnnSQL, ref SqlTransaction sqtTransRec, string strUser, DataTable dtbUserAccess)
        {
            // Deletes every UserAccess row for this user and system, then writes back the pending
            // changes of dtbUserAccess through an adapter that has only an insert command. System
            // code and user code are fixed in the command text, and the other values come from
            // DataTable columns by name.
            SqlDataAdapter da = new SqlDataAdapter();
            SqlCommand cmdInsert = new SqlCommand();
            string strDelSQL;

            da.InsertCommand = cmdInsert;

            try
            {
                //Borra registros de el usuario en el systema
                strDelSQL = "DELETE FROM dbo.UserAccess WHERE SystemCode = '"
                    + Minono.g_SystemCode.ToString() + "'"
                    + " AND UserCode = '" + SqlQuote(strUser) + "'";
                DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTransRec,
                    CommandType.Text,
                    strDelSQL);
                

                //Actualizar tabla
                cmdInsert.CommandText = "INSERT INTO dbo.UserAccess "
                    + "(SystemCode, UserCode, Company, PlantCode"
                    + ", Code, Apprv, Req, Expire)"
                    + " VALUES ('" + Minono.g_SystemCode.ToString()
                    + "', '" + SqlQuote(strUser) + "', @Company, @PlantCode"
                    + ", @Code, @Apprv, @Req, @Expire)";
                cmdInsert.Connection = cnnSQL;
                cmdInsert.Transaction = sqtTransRec;

                // Each parameter maps to the DataTable column named last. The sizes are 3 for
                // Company and PlantCode, 6 for Code, 1 for Apprv and Req, and 8 for Expire.
                cmdInsert.Parameters.Add(new SqlParameter("@Company", SqlDbType.VarChar, 3, "Company"));
                cmdInsert.Parameters.Add(new SqlParameter("@PlantCode", SqlDbType.VarChar, 3, "PlantCode"));
                cmdInsert.Parameters.Add(new SqlParameter("@Code", SqlDbType.VarChar, 6, "Code"));
                cmdInsert.Parameters.Add(new SqlParameter("@Apprv", SqlDbType.VarChar, 1, "Apprv"));
                cmdInsert.Parameters.Add(new SqlParameter("@Req", SqlDbType.VarChar, 1, "Req"));
                cmdInsert.Parameters.Add(new SqlParameter("@Expire", SqlDbType.DateTime, 8, "Expire"));

                // GetChanges returns null when the table has no pending changes. In that case only
                // the delete above takes effect.
                DataTable changes = dtbUserAccess.GetChanges();

                if (changes != null)
                {
                    da.Update(changes);
                    // AcceptChanges marks the rows as unchanged, so a later call does not send
                    // them again.
                    dtbUserAccess.AcceptChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("UpdateUserAccess :" + ex.Message);
            }
        }

        private bool UpdateUserVendors(ref SqlConnection cnnSQL, ref SqlTransaction sqtTransRec, string strUser, DataTable dtblVendorList)
        {
            // Unlike accesses and roles, existing vendor rows are not cleared first. The adapter
            // sends each changed row to the command that matches its RowState: added rows to
            // insert, modified rows to update and deleted rows to delete.
            SqlDataAdapter da = new SqlDataAdapter();
            SqlCommand cmdInsert = new SqlCommand();
            SqlCommand cmdUpdate = new SqlCommand();
            SqlCommand cmdDelete = new SqlCommand();
            
            da.InsertCommand = cmdInsert;
            da.UpdateCommand = cmdUpdate;
            da.DeleteCommand = cmdDelete;

            try
            {
                //
                //Actualizar tabla
                //
                cmdInsert.CommandText = "INSERT INTO FSM.dbo.UserVendor(UserCode,VendorCode)"
                    + " VALUES ('" + SqlQuote(strUser) + "'"
                    + ",@VendorCode)";
                cmdInsert.Connection = cnnSQL;
                cmdInsert.Transaction = sqtTransRec;

                cmdInsert.Parameters.Add(new SqlParameter("@VendorCode", SqlDbType.VarChar, 6, "VendorCode"));
                

                //
                //Actualizar tabla
                //
                cmdUpdate.CommandText = "UPDATE FSM.dbo.UserVendor"
                    + " SET VendorCode=@VendorCode"
                    + " WHERE UserCode='" + SqlQuote(strUser) + "'"
                    + " AND VendorCode=@OldVendorCode";
                cmdUpdate.Connection = cnnSQL;
                cmdUpdate.Transaction = sqtTransRec;

                cmdUpdate.Parameters.Add(new SqlParameter("@VendorCode", SqlDbType.VarChar, 6, "VendorCode"));

                // The old value comes from DataRowVersion.Original, so an update finds the stored
                // row by the value it had when loaded. For example, a row changed from A1 to B2
                // runs SET VendorCode='B2' WHERE VendorCode='A1'.
                cmdUpdate.Parameters.Add(
                    new SqlParameter("@OldVendorCode", SqlDbType.VarChar, 6, ParameterDirection.Input,
                    false, 6, 0,
                    "VendorCode", DataRowVersion.Original, null));


                //
                //Borrar campos
                //
                cmdDelete.CommandText = "DELETE FROM FSM.dbo.UserVendor"
                    + " WHERE UserCode='" + SqlQuote(strUser) + "'"
                    + " AND VendorCode=@OldVendorCode";
                cmdDelete.Connection = cnnSQL;
                cmdDelete.Transaction = sqtTransRec;

                // A deleted DataRow exposes only its Original version, so the delete parameter
                // reads that version to find the row to remove.
                cmdDelete.Parameters.Add(
                    new SqlParameter("@OldVendorCode", SqlDbType.VarChar, 6, ParameterDirection.Input,
                    false, 6, 0,
                    "VendorCode", DataRowVersion.Original, null));
                
                //
                //Procesar cambios
                //
                DataTable changes = dtblVendorList.GetChanges();

                if (changes != null)
                {
                    da.Update(changes);
                    // The vendor rows are marked unchanged after the adapter update, so the same
                    // edits are not sent twice.
                    dtblVendorList.AcceptChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("UpdateUserVendors :" + ex.Message);
            }
        }

        /// <summary>
        /// To update User Roles in Database
        /// </summary>
        /// <param name="dtbUserRoles"></param>
        private bool UpdateUserRoles(ref SqlConnection cnnSQL, ref SqlTransaction sqtTransRec, string strUser, DataTable dtbUserRoles)
        {
            // Uses the same delete-then-insert pattern as UpdateUserAccess, but for UserRoles.
            // Here @Code fills the RoleCode column from the DataTable column Code, with a size of
            // 8.
            SqlDataAdapter da = new SqlDataAdapter();
            SqlCommand cmdInsert = new SqlCommand();
            string strDelSQL;

            da.InsertCommand = cmdInsert;
            try
            {
                //Borra registros de el usuario en el systema
                strDelSQL = "DELETE FROM dbo.UserRoles WHERE SystemCode = '"
                    + Minono.g_SystemCode.ToString() + "'"
                    + " AND UserCode = '" + SqlQuote(strUser) + "'";
                DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTransRec,
                    CommandType.Text,
                    strDelSQL);
                
                //
                //Actualizar tabla
                //
                cmdInsert.CommandText = "INSERT INTO dbo.UserRoles "
                    + "(SystemCode, UserCode, Company, PlantCode"
                    + ", RoleCode, Apprv, Req, Expire)"
                    + " VALUES ('" + Minono.g_SystemCode.ToString()
                    + "', '" + SqlQuote(strUser) + "', @Company, @PlantCode"
                    + ", @Code, @Apprv, @Req, @Expire)";
                cmdInsert.Connection = cnnSQL;
                cmdInsert.Transaction = sqtTransRec;

                cmdInsert.Parameters.Add(new SqlParameter("@Company", SqlDbType.VarChar, 3, "Company"));
                cmdInsert.Parameters.Add(new SqlParameter("@PlantCode", SqlDbType.VarChar, 3, "PlantCode"));
                cmdInsert.Parameters.Add(new SqlParameter("@Code", SqlDbType.VarChar, 8, "Code"));
                cmdInsert.Parameters.Add(new SqlParameter("@Apprv", SqlDbType.VarChar, 1, "Apprv"));
                cmdInsert.Parameters.Add(new SqlParameter("@Req", SqlDbType.VarChar, 1, "Req"));
                cmdInsert.Parameters.Add(new SqlParameter("@Expire", SqlDbType.DateTime, 8, "Expire"));

                DataTable changes = dtbUserRoles.GetChanges();
                
                if (changes != null)
                {
                    da.Update(changes);
                    dtbUserRoles.AcceptChanges();
                }
                
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("UpdateUserRoles :" + ex.Message);
            }
        }

        #endregion 

        #region "Events"

        private void cboSearchBy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void txtCompany_Leave(object sender, System.EventArgs e)
        {

            try
            {
                // Runs only while an operation is active. Leaving the box always clears the
                // department, so it must be entered again for the new company.
                if (m_strOperation != string.Empty)
                {
                    txtDept.Text = "";
                    if (txtCompany.Text == "")
                    {
                        MessageBox.Show("Company Code is not entered", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtCompany.Text = string.Empty;
                    }
                    else
                    {
                        // GetInfo.GetCompany looks up the typed code, and the first returned row
                        // supplies the company and its CountryCode.
                        DataTable tbl = GetInfo.GetCompany(txtCompany.Text);
                        if (tbl.Rows.Count > 0)
                        {
                            // strCompanyFound is set only when the lookup finds a row, and it must
                            // match the typed text exactly. Otherwise the code is rejected and the
                            // box cleared.
                            strCompanyFound = tbl.Rows[0]["Company"].ToString();
                        }
                        // The string comparison is exact and case-sensitive, so a code that
                        // differs only in case from the stored one is rejected.
                        if (txtCompany.Text != strCompanyFound)
                        {
                            MessageBox.Show("Company Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtCompany.Text = string.Empty;
                        }
                        else
                        {
                            lblLocation.Text = tbl.Rows[0]["CountryCode"].ToString();
                        }
                        tbl = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through Tools.ShowErrorMessage instead of being rethrown, so
                // focus can leave the box even when the lookup fails.
                Tools.ShowErrorMessage("KeyDownEnter", ex.Message, "txtCompany_KeyDown", this.Name);
            }

        }

        private void txtCompany_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 opens the company lookup, starting from the text typed so far.
                if (e.KeyCode == Keys.F2)
                {
                    ShowLookUp.ShowLookUpCompany(this, txtCompany.Text);
                    // When a value was picked, sending Tab moves focus out of the box, which
                    // raises txtCompany_Leave and validates the chosen code.
                    if (Minono.blnLookUpSelected)
                        System.Windows.Forms.SendKeys.Send("{Tab}");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void grdUser_DoubleClick(object sender, System.EventArgs e)
        {
        }

        private void tabAccess_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape clears m_strOperation, so FormValidation rejects saving until a new operation
            // is chosen. It also resets the window and group captions.
            if (e.KeyCode == Keys.Escape)
            {
                m_strOperation = "";
                this.Text = "Users";
                grbUserDetails.Text = "Application Users";
            }
        }

        private void lstOEGroups_SelectedValueChanged(object sender, System.EventArgs e)
        {

        }

        private void tabAccess_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The checks below run only when the access tab becomes the selected tab, and only
            // when the company grid has rows.
            if (tabAccess.SelectedTab.Name == tpgAccess.Name)
            {
                DataRow drwSelected = DGVTools.GetCurrentRow(grdCompany);
                if (DGVTools.GetTable(grdCompany).Rows.Count > 0)
                {
                    // View needs access option 5, 2 or 4 for the selected company, and modify
                    // needs option 2 or 4. Failing these sends the user back to the first tab.
                    // Options are checked through User.CheckUserAccessOpt with this form's name.
                    if (((m_strOperation == "V")
                        && (!User.CheckUserAccessOpt(drwSelected["Company"].ToString(), this.Name, "5"))
                        && (!User.CheckUserAccessOpt(drwSelected["Company"].ToString(), this.Name, "2"))
                        && (!User.CheckUserAccessOpt(drwSelected["Company"].ToString(), this.Name, "4")))
                        || ((m_strOperation == "M")
                        && (!User.CheckUserAccessOpt(drwSelected["Company"].ToString(), this.Name, "2"))
                        && (!User.CheckUserAccessOpt(drwSelected["Company"].ToString(), this.Name, "4")))
                        )
                    {
                        tabAccess.SelectedIndex = 0;
                        MessageBox.Show("You do not have access to the information of this company", Minono.g_SystemCode.ToString(),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        lblCompany.Text = drwSelected["Company"].ToString();
                        lblPlant.Text = drwSelected["PlantCode"].ToString();
                        lblAccessBy.Text = drwSelected["AccessBy"].ToString();

                        // The company equal to Minono.g_SYSCode stands for system-level access, so
                        // its company and plant labels are hidden and the caption changes to say
                        // so.
                        if (drwSelected["Company"].ToString() != Minono.g_SYSCode)
                        {
                            lblCompany.Visible = true;
                            lblPlant.Visible = true;
                            lblPlantCaption.Visible = true;
                            lblCompanyCaption.Visible = true;
                            lblCompanyCaption.Text = "Company:";
                        }
                        else
                        {
                            lblCompany.Visible = false;
                            lblPlant.Visible = false;
                            lblPlantCaption.Visible = false;
                            lblCompanyCaption.Visible = true;
                            lblCompanyCaption.Text = "System Level Access";
                        }

                        // The not-approved label shows whenever option 2 is missing for the
                        // displayed company, in both view and modify.
                        lblNotApproved.Visible = !(User.CheckUserAccessOpt(lblCompany.Text, this.Name, "2"));

                        // Roles and menu are refreshed only after the labels are set, for the
                        // company that passed the access check.
                        RefreshRoles();
                        RefreshMenu();
                    }
                }
                drwSelected = null;
            }
        }

        private void lstRoles_SelectedValueChanged(object sender, System.EventArgs e)
        {
        }

        private void lstRoles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {

        }

        private void lstPlants_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {

        }

        private void trvCompany_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
        }

        private void trvCompanyRoles_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
        }

        private void trvCompanyRoles_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Expands each ancestor of the node by recursing up to the root, so the node becomes
        /// visible without being expanded itself. For a node three levels deep, its parent and
        /// grandparent are expanded, and the recursion stops at the root, whose Parent is null.
        /// </summary>
        private void ExpandNode(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Expand();
                ExpandNode(node.Parent);
            }
        }

        #endregion 

        #region "SearchBy"

        private void txtSearchBy_Leave(object sender, System.EventArgs e)
        {
        }

        private void txtSearchCompany_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

        private void txtSearchCompany_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        private void txtSearchCompany_Leave(object sender, System.EventArgs e)
        {
        }

        #endregion 

        #region "Status"

        private void txtStatus_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        private void cboStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        #endregion 

        private void txtRole_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

        private void txtRole_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Tools.CheckKeyPress(e);
        }

        private void txtRole_Leave(object sender, System.EventArgs e)
        {
        }

        #region "Print and Report"

        /// <summary>
        /// To generate report of the required
        /// </summary>
        private void btnReport_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// To print report of the required
        /// </summary>
        private void btnPrint_Click(object sender, System.EventArgs e)
        {

        }

        
        #endregion
    }
}
