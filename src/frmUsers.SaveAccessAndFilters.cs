/*
 * Saves a user's access, role and user-header rows inside a transaction the caller owns, and
 * handles the form's company and role lookups, access-grid filtering and Excel export. Each save
 * method takes only the changed rows of its DataTable, sends them through an SqlDataAdapter whose
 * commands are enlisted in that transaction, and then accepts the changes on the source table.
 * None of the save methods commits or rolls back. Any error is rethrown as a new Exception that
 * carries only a prefix and the message. The grid handlers work on the block of rows in
 * dstAccess.Tables[0] picked out by lblCompany, lblPlant and lblAccessBy, mark rows through the
 * RoleSel column ("R" from a role, "C" custom), and then call FilterGrdAccess to refresh what is
 * shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;



namespace MINONO.Shared
{
	public partial class frmUsers:System.Windows.Forms.Form
	{
		#region " FUNCTIONS (Save) "

		/// <summary>
		/// Writes the added, modified and deleted rows of dtbUserAccess to UserAccess on cnnSQL
		/// within sqtTransRec. It returns true on success and never returns false; every failure
		/// surfaces as a thrown exception.
		/// </summary>
		private bool SaveUserAccess(ref System.Data.SqlClient.SqlConnection cnnSQL, 
												ref System.Data.SqlClient.SqlTransaction sqtTransRec,
												String strCode,
												System.Data.DataTable dtbUserAccess)
		{

			// The adapter is built fresh on each call, and the three commands below are bound to
			// it before their text and parameters are filled in.
			System.Data.SqlClient.SqlDataAdapter sqdAdapter = new System.Data.SqlClient.SqlDataAdapter();
			System.Data.SqlClient.SqlCommand cmdInsert = new SqlCommand();
			System.Data.SqlClient.SqlCommand cmdUpdate = new SqlCommand();
			System.Data.SqlClient.SqlCommand cmdDelete = new SqlCommand();
			

			sqdAdapter.InsertCommand = cmdInsert;
			sqdAdapter.UpdateCommand = cmdUpdate;
			sqdAdapter.DeleteCommand = cmdDelete;

			try
			{
				// SystemCode comes from Minono.g_SystemCode, written into the text. Every other
				// value comes from the same-named column of each added row through the parameter's
				// source column.
				cmdInsert.CommandText = "INSERT INTO dbo.UserAccess " +
												"(SystemCode, UserCode, Company, PlantCode, Code, Apprv, Req, Expire) " + 
												"VALUES ('"+Minono.g_SystemCode+"', @UserCode, @Company, @PlantCode, @Code, @Apprv, @Req, @Expire)";

												
				cmdInsert.Connection = cnnSQL;
				// A command run on a connection that has an open transaction must be given that
				// transaction, or SqlClient throws InvalidOperationException. The same applies to
				// every command in this file.
				cmdInsert.Transaction = sqtTransRec;
	
				cmdInsert.Parameters.Add(new SqlParameter("@UserCode", SqlDbType.VarChar, 15, "UserCode"));
				cmdInsert.Parameters.Add(new SqlParameter("@Company", SqlDbType.VarChar, 3, "Company"));
				cmdInsert.Parameters.Add(new SqlParameter("@PlantCode", SqlDbType.VarChar, 3, "PlantCode"));
				cmdInsert.Parameters.Add(new SqlParameter("@Code", SqlDbType.VarChar, 6, "Code"));
				cmdInsert.Parameters.Add(new SqlParameter("@Apprv", SqlDbType.VarChar, 1, "Apprv"));
				cmdInsert.Parameters.Add(new SqlParameter("@Req", SqlDbType.VarChar, 1, "Req"));
				cmdInsert.Parameters.Add(new SqlParameter("@Expire", SqlDbType.DateTime, 8, "Expire"));


				// Only Apprv, Req and Expire are changed. The key columns are matched through
				// their Original row versions, so a row whose key columns were edited in memory
				// still finds its stored row. If no row matches, the adapter raises
				// DBConcurrencyException.
				cmdUpdate.CommandText = "UPDATE UserAccess SET Apprv = @Apprv, " + 
												"Req = @Req, " + 
												"Expire = @Expire " + 
												"WHERE SystemCode = '"+Minono.g_SystemCode+"' AND (UserCode = @Original_UserCode) " + 
												"AND (Company = @Original_Company) " + 
												"AND (PlantCode = @Original_PlantCode) " + 
												"AND (Code = @Original_Code)";
				cmdUpdate.Connection = cnnSQL;
				cmdUpdate.Transaction = sqtTransRec;
	
				// SqlClient binds these parameters by name, so the order in which they are added
				// does not have to follow the order of the SQL text.
				cmdUpdate.Parameters.Add(new SqlParameter("@Req", SqlDbType.VarChar, 1, "Req"));
				cmdUpdate.Parameters.Add(new SqlParameter("@Expire", SqlDbType.DateTime, 8, "Expire"));
				cmdUpdate.Parameters.Add(new SqlParameter("@Apprv", SqlDbType.VarChar, 1, "Apprv"));
				// This constructor sets the source column to UserCode and the version to
				// DataRowVersion.Original, so the value sent is the one loaded or last accepted,
				// not the edited one.
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_UserCode", SqlDbType.VarChar, 15, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserCode", DataRowVersion.Original, null));  
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_Company", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Company", DataRowVersion.Original, null));  
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_PlantCode", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PlantCode", DataRowVersion.Original, null));  
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_Code", SqlDbType.VarChar, 6, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Code", DataRowVersion.Original, null));  

				
				// Deleted rows expose only Original values, which is why every parameter of the
				// delete reads DataRowVersion.Original.
				cmdDelete.CommandText =	"DELETE FROM UserAccess WHERE SystemCode = '"+Minono.g_SystemCode+"' AND (UserCode = @Original_UserCode) " + 
												"AND (Company = @Original_Company) " +
												"AND (PlantCode = @Original_PlantCode) " +
												"AND (Code = @Original_Code)";
				cmdDelete.Connection = cnnSQL;
				cmdDelete.Transaction = sqtTransRec;
				cmdDelete.Parameters.Add(new SqlParameter("@Original_UserCode", SqlDbType.VarChar, 15, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserCode", DataRowVersion.Original, null));  
				cmdDelete.Parameters.Add(new SqlParameter("@Original_Company", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Company", DataRowVersion.Original, null));  
				cmdDelete.Parameters.Add(new SqlParameter("@Original_PlantCode", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PlantCode", DataRowVersion.Original, null));  
				cmdDelete.Parameters.Add(new SqlParameter("@Original_Code", SqlDbType.VarChar, 6, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Code", DataRowVersion.Original, null));  


				//Manage table

				System.Data.DataTable dtbUpdUserAccess = dtbUserAccess.GetChanges();

				// GetChanges returns null when nothing is pending, and then no SQL is sent. For
				// example, with two added rows and one deleted row the copy holds three rows, so
				// the adapter runs the insert twice and the delete once.
				if (dtbUpdUserAccess != null)
				{
					// Update works on the copy from GetChanges, so only the rows of the copy are
					// accepted by the adapter. The source table keeps its pending states until the
					// next line.
					sqdAdapter.Update(dtbUpdUserAccess);
					
					// This line is reached only if Update did not throw. Without it the source
					// rows would stay Added, Modified or Deleted, and the next save would send
					// them again.
					dtbUserAccess.AcceptChanges();
				}

				return true;
			}
			catch (System.Exception e)
			{
				// Only the message text is kept. The original exception is not attached as an
				// inner exception.
				throw new Exception("UpdateUserAccess :" + e.Message);
				
			}

		}

		/// <summary>
		/// Writes the modified and deleted rows of dtbUserRoles to UserRoles within sqtTransRec.
		/// Only update and delete commands are set, so an added row among the changes makes the
		/// adapter throw, because it has no InsertCommand.
		/// </summary>
		private bool SaveUserRoles(ref System.Data.SqlClient.SqlConnection cnnSQL, 
											ref System.Data.SqlClient.SqlTransaction sqtTransRec,
											String strCode,
											System.Data.DataTable dtbUserRoles)
		{

			System.Data.SqlClient.SqlDataAdapter sqdAdapter = new System.Data.SqlClient.SqlDataAdapter();
			System.Data.SqlClient.SqlCommand cmdUpdate = new SqlCommand();
			System.Data.SqlClient.SqlCommand cmdDelete = new SqlCommand();
			

			sqdAdapter.UpdateCommand = cmdUpdate;
			sqdAdapter.DeleteCommand = cmdDelete;

			try
			{
				// This uses the UPDATE ... FROM alias form. Only Apprv, Req and Expire change, and
				// the row is matched on the original UserCode, Company, PlantCode and RoleCode.
				cmdUpdate.CommandText = "UPDATE U SET Apprv = @Apprv, Req = @Req, Expire = @Expire " + 
					"FROM UserRoles U " +
					"WHERE SystemCode = '" + Minono.g_SystemCode + "' " +
					"AND (U.UserCode = @Original_UserCode) " +
					"AND (U.Company = @Original_Company) " +
					"AND (U.PlantCode = @Original_PlantCode) " +
					"AND (U.RoleCode = @Original_RoleCode)";
				cmdUpdate.Connection = cnnSQL;
				cmdUpdate.Transaction = sqtTransRec;

				cmdUpdate.Parameters.Add(new SqlParameter("@Req", SqlDbType.VarChar, 1, "Req"));
				cmdUpdate.Parameters.Add(new SqlParameter("@Apprv", SqlDbType.VarChar, 1, "Apprv"));
				cmdUpdate.Parameters.Add(new SqlParameter("@Expire", SqlDbType.DateTime, 8, "Expire"));
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_UserCode", SqlDbType.VarChar, 15, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserCode", DataRowVersion.Original, null));
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_Company", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Company", DataRowVersion.Original, null));
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_PlantCode", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PlantCode", DataRowVersion.Original, null));
				// RoleCode is bound as VarChar(8). The other key sizes match those used for
				// UserAccess.
				cmdUpdate.Parameters.Add(new SqlParameter("@Original_RoleCode", SqlDbType.VarChar, 8, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "RoleCode", DataRowVersion.Original, null));
				

				
				// Deleted rows carry only Original values, and all four keys are read from that
				// version.
				cmdDelete.CommandText = "DELETE U FROM UserRoles U WHERE SystemCode = '" + Minono.g_SystemCode + "' " +
												"AND (U.UserCode = @Original_UserCode) " +
												"AND (U.Company = @Original_Company) " +
												"AND (U.PlantCode = @Original_PlantCode) " +
												"AND (U.RoleCode = @Original_RoleCode)";
				cmdDelete.Connection = cnnSQL;
				cmdDelete.Transaction = sqtTransRec;
				cmdDelete.Parameters.Add(new SqlParameter("@Original_UserCode", SqlDbType.VarChar, 15, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserCode", DataRowVersion.Original, null));
				cmdDelete.Parameters.Add(new SqlParameter("@Original_Company", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Company", DataRowVersion.Original, null));
				cmdDelete.Parameters.Add(new SqlParameter("@Original_PlantCode", SqlDbType.VarChar, 3, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PlantCode", DataRowVersion.Original, null));
				cmdDelete.Parameters.Add(new SqlParameter("@Original_RoleCode", SqlDbType.VarChar, 8, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "RoleCode", DataRowVersion.Original, null));  

				//Manage table

				System.Data.DataTable dtbUpdUserRoles = dtbUserRoles.GetChanges();

				// A null from GetChanges means nothing is pending, so the database is not touched
				// and the method still returns true.
				if (dtbUpdUserRoles != null)
				{
					sqdAdapter.Update(dtbUpdUserRoles);
					
					// Clears the pending states on the source table once the adapter has run
					// without error, so the same edits are not sent twice.
					dtbUserRoles.AcceptChanges();
				}
				
				return true;
			}
			catch (System.Exception e)
			{
				// Failures here carry the same "UpdateUserAccess" prefix as SaveUserAccess, so the
				// prefix alone does not tell which of the two saves failed.
				throw new Exception("UpdateUserAccess :" + e.Message);
			}

		}

		/// <summary>
		/// For each added row of dtbUserName, runs one batch under the adapter's InsertCommand. The
		/// batch deletes some UserRoles rows and stamps LastModifiedUser and LastModifiedDate on
		/// that user's UserName row. For FALCOERP it then rebuilds the user's UserCustomers
		/// companies. Only an InsertCommand is set, so modified or deleted rows in the changes make
		/// the adapter throw.
		/// </summary>
		private bool SaveUserName(ref System.Data.SqlClient.SqlConnection cnnSQL, 
			ref System.Data.SqlClient.SqlTransaction sqtTransRec,
			System.Data.DataTable dtbUserName)
		{

			System.Data.SqlClient.SqlDataAdapter sqdAdapter = new System.Data.SqlClient.SqlDataAdapter();
			System.Data.SqlClient.SqlCommand cmdInsert = new SqlCommand();
			

			sqdAdapter.InsertCommand = cmdInsert;

			try
			{

				// L is a role row of the user whose role has IsNothing = 'Y'. ISNULL treats a null
				// flag as 'N'. T1 lists the system/company/plant groups where the user holds any
				// other kind of role, and T2 lists the groups where the user has any UserAccess
				// row. L is deleted when either group exists. For example, if a user at company
				// 01, plant 01 holds role A (flag Y) and role B (flag N), A is deleted and B
				// stays; if the user holds only A and has no access rows there, A is kept.
				cmdInsert.CommandText = "DELETE L FROM UserRoles L INNER JOIN Roles R ON R.SystemCode = L.SystemCode AND R.RoleCode = L.RoleCode " +
					"LEFT OUTER JOIN (SELECT A.SystemCode, A.Company, A.PlantCode, A.UserCode " +
					"FROM UserRoles A INNER JOIN Roles R ON R.SystemCode = A.SystemCode AND R.RoleCode = A.RoleCode " +
					"WHERE ISNULL(R.IsNothing, 'N') <> 'Y' GROUP BY A.SystemCode, A.Company, A.PlantCode, A.UserCode) AS T1 " +
					"ON T1.SystemCode = L.SystemCode AND T1.Company = L.Company AND T1.PlantCode = L.PlantCode " +
					"AND T1.UserCode = L.UserCode " +
					"LEFT OUTER JOIN (SELECT A.SystemCode, A.Company, A.PlantCode, A.UserCode FROM UserAccess A " +
					"GROUP BY A.SystemCode, A.Company, A.PlantCode, A.UserCode) AS T2 ON T2.SystemCode = L.SystemCode " +
					"AND T2.Company = L.Company " +
					"AND T2.PlantCode = L.PlantCode AND T2.UserCode = L.UserCode WHERE L.SystemCode = '" + Minono.g_SystemCode + "' " +
					"AND ISNULL(R.IsNothing, 'N') = 'Y' AND (T1.UserCode IS NOT NULL OR T2.UserCode IS NOT NULL) AND L.UserCode = @UserCode; UPDATE dbo.UserName " +
					"SET LastModifiedUser = '" + SqlQuote(Minono.g_strUserName) + "', LastModifiedDate = GETDATE() WHERE SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = @UserCode";

				cmdInsert.Connection = cnnSQL;
				cmdInsert.Transaction = sqtTransRec;
	
				// Only @UserCode is bound from the row. The same parameter is used by both
				// statements of the batch.
				cmdInsert.Parameters.Add(new SqlParameter("@UserCode", SqlDbType.VarChar, 15, "UserCode"));

				//Manage table

				System.Data.DataTable dtbUpdUserName = dtbUserName.GetChanges();
				// The copy is taken before Update, so the loop below works from its own snapshot
				// of the saved users, separate from the rows the adapter accepts in
				// dtbUpdUserName.
				System.Data.DataTable dtbSavedUsers = (dtbUpdUserName != null ? dtbUpdUserName.Copy() : null);


				if (dtbUpdUserName != null)
				{
					sqdAdapter.Update(dtbUpdUserName);
					
					dtbUserName.AcceptChanges();
				}

				// Runs only when the current system is FALCOERP and at least one user row was
				// saved. For each saved user, three statements run in a fixed order on the same
				// transaction.
				if (dtbSavedUsers != null && Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
				{
					string strSql = "";

					foreach (System.Data.DataRow dtrRow in dtbSavedUsers.Rows)
					{
						// The user code is passed through SqlQuote and then embedded directly in
						// all three statements below.
						string strUserCode = SqlQuote(dtrRow["UserCode"].ToString());

						// Step one removes UserCustomers companies that no longer appear for this
						// user in either UserAccess or UserRoles. It has to run before the
						// inserts, which only add companies that are missing.
						strSql = "DELETE FROM FALCOERP..UserCustomers " +
							"WHERE UserCode = '" + strUserCode + "' " +
							"AND Company NOT IN (SELECT DISTINCT Company FROM UserAccess " +
							"WHERE SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = '" + strUserCode + "') " +
							"AND Company NOT IN (SELECT DISTINCT Company FROM UserRoles " +
							"WHERE SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = '" + strUserCode + "')";

						// Runs on the same connection and transaction as the adapter, so these
						// changes commit or roll back together with the user save.
						DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTransRec, CommandType.Text, strSql);

						// Step two adds each company found in UserAccess but not yet in
						// UserCustomers. New rows get an empty CustList and AllCust 'N'.
						strSql = "INSERT FALCOERP..UserCustomers"
							+ "\tSELECT DISTINCT UserCode, Company, '' AS CustList, 'N' AS AllCust " +
							"FROM UserAccess WHERE SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = '" + strUserCode + "' " +
							"AND Company NOT IN (SELECT Company FROM FALCOERP..UserCustomers WHERE " +
							"SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = '" + strUserCode + "')";

						DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTransRec, CommandType.Text, strSql);

						// Step three does the same for UserRoles. It sees the rows inserted by
						// step two, so a company present in both tables is inserted once; this
						// subquery matches existing rows by UserCode alone. For example, with
						// access in 01, roles in 01 and 02, and UserCustomers holding 01 and 03:
						// step one deletes 03, step two adds nothing, and step three adds 02.
						strSql = "INSERT FALCOERP..UserCustomers"
							+ "\tSELECT DISTINCT UserCode, Company, '' AS CustList, 'N' AS AllCust " +
							"FROM UserRoles WHERE SystemCode = '" + Minono.g_SystemCode + "' AND UserCode = '" + strUserCode + "' " +
							"AND Company NOT IN (SELECT Company FROM FALCOERP..UserCustomers WHERE UserCode = '" + strUserCode + "')";

						DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTransRec, CommandType.Text, strSql);

					}
				}

				return true;
			}
			catch (System.Exception e)
			{
				throw new Exception("UpdateUserName :" + e.Message);
				
			}

		}
		#endregion

		private void btnViewReport_Click(object sender, System.EventArgs e)
		{
			// Printing is handled entirely by funPrintRec.
			funPrintRec();
		}

		private void grdSearch_Click(object sender, System.EventArgs e)
		{


		}

		private void txtCompanyAccess_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// F2 opens the company lookup for the text typed so far. When
				// Minono.blnLookUpSelected is set afterwards, a Tab keystroke moves focus on,
				// which fires txtCompanyAccess_Leave and so validates the chosen code.
				if (e.KeyCode == Keys.F2)
				{
					COMMON.ShowLookUp.ShowLookUpCompany(this, txtCompanyAccess.Text);
					if (Minono.blnLookUpSelected == true) 
					{
						SendKeys.Send("{Tab}");
					}
				}	
			}
			catch (Exception er)
			{
				System.Windows.Forms.MessageBox.Show(er.Message, Minono.g_strPlantNameSelected , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}


		}

		/// <summary>
		/// Validates the company code when focus leaves the box. The plant box is always cleared
		/// first, so a plant never stays paired with a company it was not chosen for.
		/// </summary>
		private void txtCompanyAccess_Leave(object sender, System.EventArgs e)
		{
			try
			{
				txtPlantAccess.Text = "";

				// An empty box skips every check and leaves the plant blank.
				if (txtCompanyAccess.Text != "")
				{
					System.Data.DataTable dtblLookup = COMMON.GetInfo.GetCompany(txtCompanyAccess.Text);

					// If the code is unknown, the user is told, the box is cleared and focus goes
					// back to it, so the invalid code cannot be kept.
					if (dtblLookup.Rows.Count == 0)
					{
						System.Windows.Forms.MessageBox.Show("Company Code does not exist", Minono.g_SystemCode.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						txtCompanyAccess.Text = "";
						txtCompanyAccess.Focus();  
					}
					else
					{
						// The user must hold access option "2" or "4" for this company on this
						// form. If neither is held, the code is refused in the same way as an
						// unknown one.
						if (User.CheckUserAccessOpt(txtCompanyAccess.Text.Trim(), this.Name, "2") == false 
							&& User.CheckUserAccessOpt(txtCompanyAccess.Text.Trim(), this.Name, "4") == false)
						{
							System.Windows.Forms.MessageBox.Show("You do not have access to add/remove access of this company", Minono.g_SystemCode.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							txtCompanyAccess.Text = "";
							txtCompanyAccess.Focus();  
						}
						else
						{
							// Option "2" sets the approval type to Y. Otherwise it is N, and
							// lblNotApprovedS is shown.
							if (User.CheckUserAccessOpt(txtCompanyAccess.Text.Trim(), this.Name, "2") == true) lblApprovalTypeSearch.Text = "Y";
							else lblApprovalTypeSearch.Text = "N";
							lblNotApprovedS.Visible = (lblApprovalTypeSearch.Text != "Y");

						// When lblAccessByS is "C" or "S", the plant box takes the company code,
						// so no separate plant is entered for those access types.
						if (lblAccessByS.Text == "C" || lblAccessByS.Text == "S") txtPlantAccess.Text = txtCompanyAccess.Text;


						}
					}
					dtblLookup = null;
				}
			}
			catch (Exception er)
			{
				// Any error during lookup clears the box and returns focus to it, the same as a
				// rejected code.
				System.Windows.Forms.MessageBox.Show("Company not found" + er.Message, Minono.g_SystemCode.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				txtCompanyAccess.Text = "";
				txtCompanyAccess.Focus();  
			}


		}

		private void txtSRole_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string sSQLCmd = string.Empty;

			try
			{
				// F2 lists the roles of the current system in a grid lookup. The LIKE filter is
				// added only when text is present, so for example "ADM" also matches "SYSADMIN";
				// blank text lists every role. The parameter is always supplied, even when the SQL
				// does not use it.
				if (e.KeyCode == Keys.F2)
				{
					frmLookUpGridView lkUpGrdView = new frmLookUpGridView(this);
					System.Data.DataTable dtbl;

					sSQLCmd = "SELECT RoleCode AS Code, RoleName AS Name FROM Roles";
					sSQLCmd = sSQLCmd + " WHERE SystemCode = '" + Minono.g_SystemCode + "'";
					if (txtSRole.Text.Trim() != string.Empty) sSQLCmd = sSQLCmd + " AND RoleCode LIKE '%' + @RoleCode + '%'";
					sSQLCmd = sSQLCmd + " order by RoleCode";
					SqlParameter[] spmRole = new SqlParameter[1];
					spmRole[0] = new SqlParameter("@RoleCode", SqlDbType.VarChar);
					spmRole[0].Value = txtSRole.Text.Trim();
					dtbl = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, System.Data.CommandType.Text, sSQLCmd, spmRole).Tables[0]; 
					lkUpGrdView.ShowGridDataEx(dtbl);
					lkUpGrdView.blnViewFilter = true;
					lkUpGrdView.FieldToFind = "Name";
					lkUpGrdView.ShowDialog();

					// Tab is sent only if the box holds text after the dialog closes, which moves
					// focus and triggers txtSRole_Leave validation.
					if (txtSRole.Text != string.Empty) {SendKeys.Send("{Tab}");}

				}	
			}
			catch (Exception er)
			{
				System.Windows.Forms.MessageBox.Show(er.Message, Minono.g_strPlantNameSelected , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}


		}

		/// <summary>
		/// Checks that the typed role exists for the current system when focus leaves the box. A
		/// blank box is accepted without a query.
		/// </summary>
		private void txtSRole_Leave(object sender, System.EventArgs e)
		{
			string strRoleCode = string.Empty;
			string sSQLCmd = "";

			try
			{
				if (txtSRole.Text != "")
				{
					sSQLCmd = "SELECT distinct RoleCode FROM Roles WHERE SystemCode = '" + Minono.g_SystemCode + "' AND RoleCode = @RoleCode ";

					SqlParameter[] spmRole = new SqlParameter[1];
					spmRole[0] = new SqlParameter("@RoleCode", SqlDbType.VarChar);
					spmRole[0].Value = txtSRole.Text.Trim();

					DataTable dtblLookup = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, 
						System.Data.CommandType.Text, sSQLCmd, spmRole).Tables[0];
					// When no row comes back, strRoleCode stays empty, so it differs from any
					// non-blank trimmed text and the entry is rejected below.
					if (dtblLookup.Rows.Count > 0)
					{
						strRoleCode = dtblLookup.Rows[0]["RoleCode"].ToString();
					}
					// Compares the trimmed text with the code returned from Roles. On a mismatch
					// the box is cleared and refocused.
					if (txtSRole.Text.Trim() != strRoleCode)
					{
						System.Windows.Forms.MessageBox.Show("Role Code does not exist", Minono.g_SystemCode.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						txtSRole.Text = "";
						txtSRole.Focus();
					}

					dtblLookup = null;

				}
			}
			catch (Exception er)
			{
				System.Windows.Forms.MessageBox.Show("User not found" + er.Message, Minono.g_SystemCode.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				txtSRole.Text = "";
				txtSRole.Focus();
			}

		}

		private void label21_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void grdRoles_Leave(object sender, System.EventArgs e)
		{
			// Reloads the role combo when the roles grid loses focus, so it reflects role edits
			// made in the grid.
			RefreshComboRoles();
		}

		private void rdbOnlyFromRole_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the radio reloads and enables the role combo. Unchecking it resets the
			// combo to index 0 and disables it; that change fires cboRoles_SelectedIndexChanged,
			// which clears the "R" marks.
			if (rdbOnlyFromRole.Checked == true)
			{
				RefreshComboRoles();
				cboRoles.Enabled = true;
			}
			else
			{
				cboRoles.SelectedIndex = 0;
				cboRoles.Enabled = false;
			}
		}

		/// <summary>
		/// Returns the first role, among the grid's roles for the shown company and plant with the
		/// given Selected and Req values, that grants the access code, or "" when none does.
		/// strSelected is compared with the text "True".
		/// </summary>
		private string GetRole(string strCode, string strSelected, string strReq)
		{
			// strList collects the quoted Code values of the matching grid rows, for example
			// 'R1','R2', for use in the IN clause below.
			string strList = "";
			string strRole = "";

			// The grid filter compares Selected with 1 or 0. For example, strSelected "True" with
			// strReq "Y" gives "... AND Selected = 1 AND Req = 'Y'".
			foreach (System.Data.DataRow dtrRow in DGVTools.GetTable(grdRoles).Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text +
				"' AND Selected = " + (strSelected == true.ToString()? "1":"0") + " AND Req = '" + strReq + "'"))
			{
				if (strList != "") strList += ",";
				strList += "'" + SqlQuote(dtrRow["Code"].ToString()) + "'";
			}
			// Without any matching role the database is not queried.
			if (strList == "")
				return "";

			strRole = "SELECT TOP 1 RoleCode FROM RoleAccess WHERE SystemCode = '" + Minono.g_SystemCode + "' " +
				"AND RoleCode IN (" + strList + ") AND Code = '" + SqlQuote(strCode) + "'";

			// TOP 1 has no ORDER BY, so which role is returned is not fixed when more than one
			// role grants the code. Convert.ToString turns a null result into "".
			return Convert.ToString(DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strRole));
		}

		private void cboRoles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears every RoleSel mark in the current company/plant/access-by block before any
			// new marks are applied.
			foreach (System.Data.DataRow dtrTemp in dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + 
				"' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "' AND RoleSel <> ''"))
			{
				dtrTemp["RoleSel"] = "";
			}

			// Index 0 means no role is chosen, so only the clearing above and the refilter below
			// take effect.
			if (cboRoles.SelectedIndex > 0)
			{
				SqlParameter[] spmTempMINONO = new SqlParameter[4];
				spmTempMINONO[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar, 2500);
				spmTempMINONO[0].Value = cboRoles.Text;
				spmTempMINONO[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
				spmTempMINONO[1].Value = "";
				spmTempMINONO[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar, 1);
				// Access-by is "C" when the shown company and plant are the same, and "P"
				// otherwise.
				spmTempMINONO[2].Value = (lblCompany.Text == lblPlant.Text? "C":"P");
				spmTempMINONO[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
				spmTempMINONO[3].Value = Minono.g_SystemCode.ToString();
				System.Data.DataSet dstTemp = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetRoleAccess", spmTempMINONO);

				int intIDE = 0;
				// Pairs each block row with the stored procedure's row at the same position. This
				// relies on GetRoleAccess returning at least as many rows, in the same order as
				// the block; otherwise Rows[intIDE] throws or marks the wrong rows.
				foreach (System.Data.DataRow dtrTemp in dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + 
					"' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "' "))
				{
					// Selected comes back as text that bool.Parse reads, "True" or "False". Each
					// true row is marked "R".
					if (bool.Parse(dstTemp.Tables[0].Rows[intIDE]["Selected"].ToString())) 
					{
						dtrTemp["RoleSel"] = "R";
					}

					intIDE++;
				}
			}

			// Refilters the grid whether or not a role was chosen, so cleared marks are also
			// reflected.
			FilterGrdAccess();
		}

		private void rdbAll_Click(object sender, System.EventArgs e)
		{
			if (rdbAll.Checked == true) FilterGrdAccess();
		}

		private void rdbOnlySel_Click(object sender, System.EventArgs e)
		{
			if (rdbOnlySel.Checked == true) FilterGrdAccess();
		}

		/// <summary>
		/// Marks the user's own selections as custom ("C"), first clearing every mark in the block.
		/// The grid is refiltered only if this radio is checked.
		/// </summary>
		private void rdbOnlyCustom_Click(object sender, System.EventArgs e)
		{
			foreach (System.Data.DataRow dtrTemp in dstAccess.Tables[0].Select("Company = '" + lblCompany.Text + 
				"' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + "' AND RoleSel <> ''"))
			{
				dtrTemp["RoleSel"] = "";
			}

			int intIDE = 0;

			string strParent = "";
			string strParent2 = "";
			string strParent3 = "";

			// Takes selected rows that either cannot be selected (AllowSel = 0) or were selected
			// directly rather than through a role. They are walked from the highest IDE down.
			foreach (System.Data.DataRow dtrTemp in dstAccess.Tables[0].Select("(AllowSel = 0 OR (AllowSel = 1 AND IsFromRole = '')) " +
				"AND Selected = 1 AND Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "' AND AccessBy = '" + lblAccessBy.Text + 
				"'", "IDE DESC"))
			{

				// A selectable row is marked and its three parent values are remembered. intIDE
				// works as a flag: 1 once a selectable row has been marked, and reset just before
				// that.
				if (dtrTemp["AllowSel"].ToString() == true.ToString())
				{
					intIDE = 0;

					if (dtrTemp["Selected"].ToString() == true.ToString())
					{
						dtrTemp["RoleSel"] = "C";

						strParent = dtrTemp["Parent"].ToString();
						strParent2 = dtrTemp["Parent2"].ToString();
						strParent3 = dtrTemp["Parent3"].ToString();

						intIDE++;
					}
				}
				else
				{
					// A non-selectable row is marked only after a marked row, when its Parent3
					// matches and its Parent2 and Parent either match or are blank. Blank levels
					// then clear the remembered value. For example, after a row with parents
					// A/B/C, a row with ""/B/C is marked and clears Parent, and then a row with
					// ""/""/C is marked and clears Parent2.
					if (intIDE > 0 && dtrTemp["Parent3"].ToString() == strParent3 && (dtrTemp["Parent2"].ToString() == strParent2 || dtrTemp["Parent2"].ToString() == "")
						&& (dtrTemp["Parent"].ToString() == strParent || dtrTemp["Parent"].ToString() == ""))
					{
						if (dtrTemp["Selected"].ToString() == true.ToString()) dtrTemp["RoleSel"] = "C";

						if (dtrTemp["Parent2"].ToString() == "")  strParent2 = "";
						if (dtrTemp["Parent"].ToString() == "") strParent = "";
					}
				}
			}

			if (rdbOnlyCustom.Checked == true) FilterGrdAccess();
		}

		private void grdAccess_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void grdRoles_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void grdCompany_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void btnExp_Click(object sender, System.EventArgs e)
		{
			ArrayList arrTitle = new ArrayList();
			string strType = "";
			string strUser = "";

			// The second title line names the active view. For the role view it also shows the
			// chosen role.
			if (rdbAll.Checked) strType = rdbAll.Text;
			else if (rdbOnlySel.Checked) strType = rdbOnlySel.Text;
			else if (rdbOnlyCustom.Checked) strType = rdbOnlyCustom.Text;
			else if (rdbOnlyFromRole.Checked) strType = rdbOnlyFromRole.Text + ": " + cboRoles.Text;

			strUser = "USER: " + txtCode.Text + ", " + "Company: " + lblCompany.Text + ", " + "Plant: " + lblPlant.Text;

			arrTitle.Add(strUser);
			arrTitle.Add(strType);

			// Exports grdAccess with two title lines: the user, company and plant, followed by the
			// view.
			DGVTools.ExportToExcel(grdAccess, arrTitle, true);
		}

		private void btnExp2Excel_Click(object sender, System.EventArgs e)
		{

			// If the search grid is empty, the search is run first by calling btnGo_Click.
			if (DGVTools.GetTable(grdSearch).Rows.Count == 0)
			{
				btnGo_Click(btnGo, e);
			}

			// Nothing is exported when the search still returns no rows.
			if (DGVTools.GetTable(grdSearch).Rows.Count > 0)
			{
				ArrayList arrTitle = new ArrayList();
				string strSelected = "";
				string strFilter = "";

				// Title lines record the chosen module, menu, option and access, and then the
				// search filters.
				strSelected = "Module: " + cboModule.Text + ", Menu: " + cboMenu.Text + ", Option: " + cboOption.Text +
					", Access: " + cboAccess.Text;

				strFilter = "Company: " + txtSCompany.Text + ", Plant: " + txtSWhs.Text + ", Role: " + txtSRole.Text + 
					", User: " + txtSUser.Text +
					", Working Co.: " + txtSECompany.Text + ", Dept: " + txtSDept.Text;

					
				arrTitle.Add(strSelected);
				arrTitle.Add(strFilter);

				DGVTools.ExportToExcel(grdSearch, arrTitle, true);
			}
		}

		private void cboFilterModule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the module filter re-applies FilterGrdAccess to the access grid.
			FilterGrdAccess();
		}

		
	}
}
