/*
 * Edits user access in the grdSearch grid. The user and plant boxes get F2 lookups and are checked
 * when focus leaves them. btnEditAccess_Click checks the filters, then ShowEditAccess opens the
 * access panel, shaped by the AccessBy value read from MenuOptions. btnDownAccess_Click checks
 * each new entry against the database through ExecuteScalarMinono and loads it into the grid's
 * table. btnSaveAccess_Click sorts the changed rows into cloned tables and hands them to
 * SaveAccess, which writes them in one transaction. All database work goes through the shared
 * cnnSQL and sqtTransRec fields, and the access code is built from aOption and aAccess at the
 * selected combo indexes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime;
using CrystalDecisions.CrystalReports.Engine;
using MINONO.Shared.FALCOERP;
using MINONO.Shared.COMMON;
namespace MINONO.Shared
{
	public partial class frmUsers:System.Windows.Forms.Form
	{
		/// <summary>
		/// F2 opens the user lookup, prefiltered by the current text. If the box then holds text, a
		/// Tab is sent so focus leaves and txtSUser_Leave checks the code.
		/// </summary>
		private void txtSUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.F2)
				{
					frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
					lookUpGridView.ShowGridData(COMMON.GetInfo.GetUsers(COMMON.GetInfo.Option.GetF2, txtSUser.Text.Trim()));
					lookUpGridView.blnViewFilter = true;
					lookUpGridView.FieldToFind = "Name";
					lookUpGridView.ShowDialog();
					if (txtSUser.Text != string.Empty)
					{
						SendKeys.Send("{Tab}");
					}
				}
			}
			catch(Exception Ex)
			{
				// Any lookup error is shown with the selected plant name as the caption.
				MessageBox.Show(Ex.Message,Minono.g_strPlantNameSelected,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// An empty box is not checked. A code with no matching user, or any exception during the
		/// lookup, clears the box and keeps focus there.
		/// </summary>
		private void txtSUser_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if (txtSUser.Text != "")
				{
					System.Data.DataTable dtb;
					dtb = COMMON.GetInfo.GetUsers(txtSUser.Text.Trim());
					if (dtb.Rows.Count == 0)
					{
						MessageBox.Show("User Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						txtSUser.Text = "";
						txtSUser.Focus();
					}
					dtb=null;
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show("User not found" + Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtSUser.Text = "";
				txtSUser.Focus();
			}
		}

		/// <summary>
		/// F2 opens the plant lookup. Focus moves on only when the lookup sets
		/// Minono.blnLookUpSelected.
		/// </summary>
		private void txtSWhs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.F2)
				{
					FALCOERP.ShowLookUp.ShowLookUpPlant(this, txtSWhs.Text);
					if(Minono.blnLookUpSelected) 
					{
						SendKeys.Send("{Tab}");
					}
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Ex.Message,Minono.g_strPlantNameSelected,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The code must match a warehouse whose IsPlant column is exactly "Y". Otherwise the box
		/// is cleared and refocused. An empty box is not checked.
		/// </summary>
		private void txtSWhs_Leave(object sender, System.EventArgs e)
		{
			string sWarehouseRef = string.Empty;
			try
			{
				if (txtSWhs.Text != "")
				{
					System.Data.DataTable dtbWhs;
					dtbWhs = FALCOERP.GetInfo.GetWarehouse(txtSWhs.Text);
					if (dtbWhs.Rows.Count > 0)
					{
						sWarehouseRef = dtbWhs.Rows[0]["Warehouse"].ToString();
                        // Only the first matching row is tested. A plant flag such as "N", or an
                        // empty one, is rejected.
                        if (dtbWhs.Rows[0]["IsPlant"].ToString() != "Y")
						{
							MessageBox.Show("Warehuse is not set a Plant", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							txtSWhs.Text = "";
							txtSWhs.Focus();
						}
					}
					else 
					{
						MessageBox.Show("Plant Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						txtSWhs.Text = "";
						txtSWhs.Focus();
					}
					dtbWhs=null;
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show("Plant not found" + Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtSWhs.Text = "";
				txtSWhs.Focus();
			}
		}
		/// <summary>
		/// Reapplies the role filter each time this control is clicked.
		/// </summary>
		private void chkRoleOnlySel_Click(object sender, System.EventArgs e)
		{
			FilterGrdRoles();
		}
		/// <summary>
		/// Builds a DataView RowFilter for grdRoles. The "1=1" seed lets every clause begin with
		/// AND.
		/// </summary>
		private void FilterGrdRoles()
		{
			string sRowFilter = "1=1";
            // SYSTEM roles are always hidden, whichever option is chosen.
            sRowFilter += " AND RoleType<>'SYSTEM'";
			// With rdbRoleOnlySel, rows must be approved or carry a pending request. With
			// rdbRoleOnlyReq, only pending requests are kept. Otherwise no approval test is
			// applied. Every branch also limits rows to the company, plant and AccessBy shown in
			// the labels. For example, request-only with C1, P1, P gives "1=1 AND
			// RoleType<>'SYSTEM' AND Req <> '' AND Company = 'C1' AND PlantCode = 'P1' AND
			// AccessBy = 'P' ".
			if (rdbRoleOnlySel.Checked)
			{
                sRowFilter += " AND (Apprv = 'Y' OR Req <> '')" +
                    " AND Company = '" + lblCompany.Text + "'" +
                    " AND PlantCode = '" + lblPlant.Text + "'" +
                    " AND AccessBy = '" + lblAccessBy.Text + "' ";
			}
			else if (rdbRoleOnlyReq.Checked)
			{
                sRowFilter += " AND Req <> ''" +
                     " AND Company = '" + lblCompany.Text + "'" +
                     " AND PlantCode = '" + lblPlant.Text + "'" +
                     " AND AccessBy = '" + lblAccessBy.Text + "' ";
			}
			else 
			{
                sRowFilter += " AND Company = '" + lblCompany.Text + "'" +
                     " AND PlantCode = '" + lblPlant.Text + "'" +
                      " AND AccessBy = '" + lblAccessBy.Text + "' ";
			}
			DGVTools.GetTable(grdRoles).DefaultView.RowFilter = sRowFilter;
		}
		private void btnEditAccess_Click(object sender, System.EventArgs e)
		{
			// The Go button colored with ColorRefreshKey means the filters changed since the grid
			// was loaded, so editing is refused until it is reloaded.
			if (btnGo.BackColor == AppConstants.ColorRefreshKey)
			{
				MessageBox.Show("Data grid must be refreshed. Please click on Go button.");
			}
			else if (rdbOnlyReqSearch.Checked == false && cboModule.SelectedIndex == 0)
			{
				MessageBox.Show("Select Module");
				cboModule.Focus();
			} 
			else if (rdbOnlyReqSearch.Checked == false && cboMenu.SelectedIndex == 0)
			{
				MessageBox.Show("Select Menu");
				cboMenu.Focus();
			} 
			else if (rdbOnlyReqSearch.Checked == false && cboOption.SelectedIndex == 0)
			{
				MessageBox.Show("Select Option");
				cboOption.Focus();
			} 
			else if (rdbOnlyReqSearch.Checked == false && cboAccess.Enabled == true && cboAccess.SelectedIndex == 0)
			{
				MessageBox.Show("Select Access");
				cboAccess.Focus();
			} 
			else 
			{
				// An empty grid is loaded first, so rows can be added against the current filters.
				if (DGVTools.GetTable(grdSearch).Rows.Count == 0) btnGo_Click(btnGo, e);
				txtUserAccess.Text = "";
				lblUserNameAccess.Text = "";
				txtCompanyAccess.Text = "";
				txtPlantAccess.Text = "";
				lblNotApprovedS.Visible = false;
				// While lblExpire is visible, btnDownAccess_Click stores a null expiry whatever
				// date the picker holds.
				dtExpire.Value = DateTime.Today;
				lblExpire.Visible = true;
				ShowEditAccess();
			}
		}
		/// <summary>
		/// Splits the grid's pending changes into four tables with the grid's schema. dtbUsers
		/// holds one row per changed user. dtbUserAccess holds direct access rows. dtbUserRoles
		/// holds role-derived rows. dtbUserAccessRoles only records which company, plant, user and
		/// role keys were already taken, so each role is imported once.
		/// </summary>
		private void btnSaveAccess_Click(object sender, System.EventArgs e)
		{
			string sUser = "";
			DataTable dtbUsers = DGVTools.GetTable(grdSearch).Clone();
			DataTable dtbUserAccess = DGVTools.GetTable(grdSearch).Clone();
			DataTable dtbUserRoles = DGVTools.GetTable(grdSearch).Clone();
			DataTable dtbUserAccessRoles = DGVTools.GetTable(grdSearch).Clone();
			// Rows are read sorted by UserCode, so comparing with the previous sUser is enough to
			// keep users unique. Added rows for U1, U1 and U2 give dtbUsers two rows, U1 and U2.
			foreach (DataRow row in DGVTools.GetTable(grdSearch).Select("", "UserCode"))
			{
				if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
				{
					if (sUser != row["UserCode"].ToString())
					{
						dtbUsers.Rows.Add(row.ItemArray);
						sUser = row["UserCode"].ToString();
					}
				}
				// New rows go to dtbUserAccess only when Sel is not ticked. A ticked new row is
				// dropped from the save.
				if (row.RowState == DataRowState.Added)
				{
					if (row["Sel"].ToString() != true.ToString())
					{
						dtbUserAccess.Rows.Add(row.ItemArray);
					}
				}
				else if (row.RowState == DataRowState.Modified)
				{
					// A ticked modified row is treated as a row to remove.
					if (row["Sel"].ToString() == true.ToString())
					{
						// IsFromRole "*" marks access that comes from a role. Only the first row
						// for each role key is imported, because later rows share the same role.
						if (row["IsFromRole"].ToString() == "*")
						{
							if (dtbUserAccessRoles.Select(
								"Company = '" + row["Company"].ToString() + "'" +
								" AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
								" AND UserCode = '" + row["UserCode"].ToString() + "'" +
								" AND RoleCode = '" + row["RoleCode"].ToString() + "'").Length == 0)
							{
								// ImportRow keeps the row state, so Delete on the copy marks it
								// Deleted rather than dropping it. A role row that is approvable
								// and has no request is therefore passed on as a deletion.
								dtbUserRoles.ImportRow(row);
								dtbUserAccessRoles.ImportRow(row);
								foreach (DataRow row1 in dtbUserRoles.Select(
									"Company = '" + row["Company"].ToString() + "'" +
									" AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
									" AND UserCode = '" + row["UserCode"].ToString() + "'" +
									" AND RoleCode = '" + row["RoleCode"].ToString() + "'"))
								{
									if (row1["AllowApprove"].ToString() == "Y" & row1["Req"].ToString() == "")
									{
										row1.Delete();
									}
								}
							}
						}
						else 
						{
							// Direct access rows are imported once per row, and the same deletion
							// rule is applied, matched on Code instead of RoleCode.
							dtbUserAccess.ImportRow(row);
							foreach (DataRow row2 in dtbUserAccess.Select(
								"Company = '" + row["Company"].ToString() + "'" +
								" AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
								" AND UserCode = '" + row["UserCode"].ToString() + "'" +
								" AND Code = '" + row["Code"].ToString() + "'"))
							{
								if (row2["AllowApprove"].ToString() == "Y" & row2["Req"].ToString() == "")
								{
									row2.Delete();
								}
							}
						}

					}
					else if (rdbOnlyReqSearch.Checked)
					{
                        if (row["Apprv"].ToString() == "Y" || row["Expire"].ToString() != row["Expire_Old"].ToString())
						{
							if (row["IsFromRole"].ToString() == "*")
							{
								if (dtbUserAccessRoles.Select(
                                    "Company = '" + row["Company"].ToString() + "'" +
                                    " AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
                                    " AND UserCode = '" + row["UserCode"].ToString() + "'" +
                                    " AND RoleCode = '" + row["RoleCode"].ToString() + "'").Length == 0)
								{
                                    dtbUserRoles.ImportRow(row);
                                    dtbUserAccessRoles.ImportRow(row);
									// When an approval is saved, a request marked "-" on an
									// approvable row becomes a deletion. Any other row is marked
									// approved and its request is cleared.
									if (row["Apprv"].ToString() == "Y")
									{
										foreach (DataRow row1 in dtbUserRoles.Select(
											"Company = '" + row["Company"].ToString() + "'" +
											" AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
											" AND UserCode = '" + row["UserCode"].ToString() + "'" +
											" AND RoleCode = '" + row["RoleCode"].ToString() + "'"))
										{
											if (row1["AllowApprove"].ToString() == "Y" & row1["Req"].ToString() == "-")
											{
												row1.Delete();
											}
											else 
											{
												row1["Apprv"] = "Y";
												row1["Req"] = "";
											}
										}
									}
								}
							}
							else 
							{
								// Direct rows are imported whether they were approved or only
								// re-dated. Only approved ones have their Apprv and Req changed
								// here.
								dtbUserAccess.ImportRow(row);
								if (row["Apprv"].ToString() == "Y")
								{
									foreach (DataRow row2 in dtbUserAccess.Select(
										"Company = '" + row["Company"].ToString() + "'" +
                                        " AND PlantCode = '" + row["PlantCode"].ToString() + "'" +
										" AND UserCode = '" + row["UserCode"].ToString() + "'" +
										" AND Code = '" + row["Code"].ToString() + "'"))
									{
										if (row2["AllowApprove"].ToString() == "Y" & row2["Req"].ToString() == "-")
										{
											row2.Delete();
										}
										else 
										{
											row2["Apprv"] = "Y";
											row2["Req"] = "";
										}
									}
								}
							}
							
						}
					}
				}
			}
			// The access code joins the option code and the access code for the current combo
			// selections, the same way btnDownAccess_Click builds it.
			SaveAccess(aOption[cboOption.SelectedIndex].ToString() + aAccess[cboAccess.SelectedIndex].ToString(), dtbUsers, dtbUserAccess, dtbUserRoles);
			HideEditAccess();
			RefreshGrdSearch();
		}
		/// <summary>
		/// Opens the connection and transaction into the shared fields. It saves access rows, then
		/// role rows, then user rows, and commits once at the end, so all three writes share one
		/// transaction.
		/// </summary>
		private void SaveAccess(string strCode, 
			DataTable dtUsers, 
			DataTable dtUserAccess, 
			DataTable dtUserRoles)
		{
            DataManager.OpenConnection(DataManager.DataBaseName.MINONO, ref cnnSQL, ref sqtTransRec);
			SaveUserAccess(ref cnnSQL, ref sqtTransRec, strCode, dtUserAccess);
			SaveUserRoles(ref cnnSQL, ref sqtTransRec, strCode, dtUserRoles);
			SaveUserName(ref cnnSQL, ref sqtTransRec, dtUsers);
            DataManager.Commit(ref cnnSQL, ref sqtTransRec);
		}
		private void btnCancelAccess_Click(object sender, System.EventArgs e)
		{
			HideEditAccess();
			RefreshGrdSearch();
		}

		/// <summary>
		/// Runs one parameterized scalar query in its own transaction on the shared fields. On
		/// failure it rolls back and rethrows the exception to the caller. On success it commits
		/// and returns the first column of the first row.
		/// </summary>
		private object ExecuteScalarMinono(string sSQLCmd, params SqlParameter[] parameters)
		{
			DataManager.OpenConnection(DataManager.DataBaseName.MINONO, ref cnnSQL, ref sqtTransRec);
			using (SqlCommand cmd = new SqlCommand(sSQLCmd, cnnSQL, sqtTransRec))
			{
				cmd.CommandType = CommandType.Text;
				cmd.Parameters.AddRange(parameters);
				object oResult;
				try
				{
					oResult = cmd.ExecuteScalar();
				}
				catch
				{
					DataManager.Rollback(ref cnnSQL, ref sqtTransRec);
					throw;
				}
				DataManager.Commit(ref cnnSQL, ref sqtTransRec);
				return oResult;
			}
		}

		/// <summary>
		/// Puts the form in edit mode. It also runs after every added row, which resets company,
		/// plant and the approval type each time.
		/// </summary>
		private void ShowEditAccess()
		{
			Tools.LockCtrl(btnEditAccess);
			string sAccessBy = "P";
			btnSaveAccess.Enabled = true;
			btnCancelAccess.Enabled = true;
			// In filtered mode the access panel appears, and the grid moves to top 104 with 108
			// taken off its height. HideEditAccess uses the matching 47 and 51 to restore it.
			if (rdbOnlyReqSearch.Checked == false)
			{
				grbAccess.Visible = true;
				grdSearch.Top = 104;
				grdSearch.Height = grbSearchDetails.Height - 108;
			}

			btnConfirm.Enabled = false;
			btnCancel.Enabled = false;
			DGVTools.ShowHideColumn(grdSearch, "Sel", true);
			// Request-only mode edits existing requests, so only Expire and Approve are opened for
			// change.
			if (rdbOnlyReqSearch.Checked)
			{
				DGVTools.SetColumnReadOnlyMode(grdSearch, "Expire", false);
				DGVTools.ShowHideColumn(grdSearch, "Approve", true);
			}
			else
			{
				// AccessBy for the chosen option decides the scope of entry. "S" is system-wide,
				// "P" is per plant, and any other value is shown as "C", with the plant box
				// disabled.
				sAccessBy = ExecuteScalarMinono(
                    "SELECT AccessBy FROM MenuOptions WHERE SystemCode = @SystemCode" +
                    " AND Code = @Code",
					new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()),
					new SqlParameter("@Code", aOption[cboOption.SelectedIndex].ToString())).ToString();
                if (sAccessBy != "S")
				{
					lblCompanyAccess.Visible = true;
					txtCompanyAccess.Visible = true;
					lblPlantAccess.Visible = true;
					txtPlantAccess.Visible = true;
					txtCompanyAccess.Text = "";
					txtPlantAccess.Text = "";
					lblApprovalTypeSearch.Text = "";
                    if (sAccessBy == "P")
					{
						lblAccessByS.Text = "P";
						txtPlantAccess.Enabled = true;
					}
					else 
					{
						lblAccessByS.Text = "C";
						txtPlantAccess.Enabled = false;
					}
				}
				else 
				{
					// System-wide access hides company and plant and fills both with
					// Minono.g_SYSCode, so the entry checks in btnDownAccess_Click still pass.
					lblAccessByS.Text = "S";
					lblCompanyAccess.Visible = false;
					txtCompanyAccess.Visible = false;
					txtCompanyAccess.Text = Minono.g_SYSCode;
					txtPlantAccess.Text = Minono.g_SYSCode;
					lblPlantAccess.Visible = false;
					txtPlantAccess.Visible = false;
					// The approval type is "Y" only when CheckUserAccessOpt grants option "2" on
					// this form for that code. That makes new rows approved at once rather than
					// requested.
					if (User.CheckUserAccessOpt(txtCompanyAccess.Text.Trim(), this.Name, "2")) lblApprovalTypeSearch.Text = "Y"; else lblApprovalTypeSearch.Text = "N";
				}
			}

		}

		/// <summary>
		/// Leaves edit mode, undoing the layout and button states set by ShowEditAccess.
		/// </summary>
		private void HideEditAccess()
		{
			Tools.UnLockCtrl(btnEditAccess);
			btnSaveAccess.BackColor = Color.Transparent;
			btnSaveAccess.Enabled = false;
			btnCancelAccess.Enabled = false;
			grbAccess.Visible = false;
			grdSearch.Top = 47;
			grdSearch.Height = grbSearchDetails.Height - 51;
			btnConfirm.Enabled = true;
			btnCancel.Enabled = true;
			DGVTools.ShowHideColumn(grdSearch, "Sel", false);
		}

		/// <summary>
		/// Adds one access entry for the typed user, company and plant to the grid's table as a
		/// pending row.
		/// </summary>
		private void btnDownAccess_Click(object sender, System.EventArgs e)
		{
			Object[] arrValues;
			string sUserType = "";
			string sDeptE;
			string sApprv;
			string sReq;
			string strCode = aOption[cboOption.SelectedIndex].ToString() + aAccess[cboAccess.SelectedIndex].ToString();
			// The user type letter is expanded: "G" becomes GENERIC, "S" becomes SYSMGR, and any
			// other value becomes NORMAL.
			if (lblUserTypeE.Text.Trim() == "G") sUserType = "GENERIC"; else if (lblUserTypeE.Text.Trim() == "S") sUserType = "SYSMGR"; else sUserType = "NORMAL";
			if (lblDeptE.Text.Trim() == "") sDeptE = null; else sDeptE = lblDeptE.Text.Trim();
			// With approval rights the row is approved at once (Apprv "Y", Req ""). Without them
			// it becomes a pending request, marked with Req "+".
			if (lblApprovalTypeSearch.Text == "Y") 
			{
				sApprv = "Y";
				sReq = "";
			}
			else 
			{
				sApprv = "N";
				sReq = "+";
			}
			bool blnFound = false;
			// A grid table with a Descr column has one more column. That changes the positional
			// layout of the values loaded into it.
			foreach(DataColumn col in DGVTools.GetTable(grdSearch).Columns)
			{
				if(col.ColumnName == "Descr") blnFound = true;
			}

			object objExpire;
			// A visible lblExpire means no expiry, so DBNull is stored. Otherwise the picker date
			// goes in as a short date string.
			if (lblExpire.Visible) objExpire=System.DBNull.Value; else objExpire = dtExpire.Value.ToShortDateString();

			if(!blnFound) 
			{
				arrValues = new object[]
				{
					false.ToString(),
					txtUserAccess.Text.Trim(),
					lblUserNameAccess.Text.Trim(),
					lblUserTypeE.Text.Trim(), 
					sUserType,
					lblWCO.Text, 
					sDeptE, 
					lblDeptNameE.Text.Trim(),
					txtCompanyAccess.Text,
					txtPlantAccess.Text,
					"",
					strCode,
					sReq,
					sApprv,
					"",
					lblApprovalTypeSearch.Text,
					sReq,
					objExpire
		
				};
			}
			else
			{
				// In this layout cboAccess.Text fills the extra slot before the approval fields.
				// Both arrays must match the table's column order, because LoadDataRow assigns by
				// position.
				arrValues = new object[]
				{
					false.ToString(),
					txtUserAccess.Text.Trim(),
					lblUserNameAccess.Text.Trim(),
					lblUserTypeE.Text.Trim(), 
					sUserType,
					lblWCO.Text, 
					sDeptE, 
					lblDeptNameE.Text.Trim(),
					txtCompanyAccess.Text,
					txtPlantAccess.Text,
					"",
					strCode,
					sReq,
					sApprv,
					cboAccess.Text,
					"",
					lblApprovalTypeSearch.Text,
					sReq,
					objExpire
		
				};
			}

			try
			{ 
				if (txtUserAccess.Text == "")
				{
					MessageBox.Show("Enter User");
					txtUserAccess.Focus();
				} 
				else if (txtCompanyAccess.Text == "")
				{
					MessageBox.Show("Enter Company");
					txtCompanyAccess.Focus();
				} 
				else if (txtPlantAccess.Text == "")
				{
					MessageBox.Show("Enter Plant");
					txtPlantAccess.Focus();
				} 
				else if (ExecuteScalarMinono(
					"SELECT COUNT(*) FROM UserRoles AS U INNER JOIN RoleAccess AS R ON R.SystemCode = U.SystemCode AND R.RoleCode = U.RoleCode WHERE U.SystemCode = @SystemCode" +
					" AND U.UserCode = @UserCode" + 
					" AND U.Company = @Company" + 
					" AND U.PlantCode = @PlantCode" + 
					" AND R.Code = @Code",
					new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()),
					new SqlParameter("@UserCode", txtUserAccess.Text),
					new SqlParameter("@Company", txtCompanyAccess.Text),
					new SqlParameter("@PlantCode", txtPlantAccess.Text),
					new SqlParameter("@Code", strCode)).ToString() != "0")
				{
					MessageBox.Show("User already has the access for company " + txtCompanyAccess.Text);
					txtUserAccess.Focus();
				}
				else if (ExecuteScalarMinono(
					"SELECT COUNT(*) FROM UserAccess WHERE SystemCode = @SystemCode" +
					" AND UserCode = @UserCode" + 
					" AND Company = @Company" + 
					" AND PlantCode = @PlantCode" + 
					" AND Code = @Code",
					new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()),
					new SqlParameter("@UserCode", txtUserAccess.Text),
					new SqlParameter("@Company", txtCompanyAccess.Text),
					new SqlParameter("@PlantCode", txtPlantAccess.Text),
					new SqlParameter("@Code", strCode)).ToString() != "0")
				{
					MessageBox.Show("User already has the access for company " + txtCompanyAccess.Text);
					txtUserAccess.Focus();
				}
				else 
				{
					int i;
					DataTable dtbMain;
					dtbMain = DGVTools.GetTable(grdSearch);
					// The key on UserCode, Company, PlantCode and Code lets LoadDataRow update a
					// matching row instead of adding a second one.
					dtbMain.PrimaryKey = new DataColumn[] {
															  dtbMain.Columns["UserCode"], 
															  dtbMain.Columns["Company"], 
															  dtbMain.Columns["PlantCode"], 
															  dtbMain.Columns["Code"]};
					// Unsaved added rows for the same user, company and plant are deleted first,
					// whatever their Code.
					for (i = 0; i<=dtbMain.Rows.Count - 1; i++)
					{
						if(dtbMain.Rows[i].RowState.ToString() == "Added")
						{
							
							if (txtUserAccess.Text.Trim() == dtbMain.Rows[i]["UserCode"].ToString() & txtCompanyAccess.Text.Trim() == dtbMain.Rows[i]["Company"].ToString() & txtPlantAccess.Text.Trim() == dtbMain.Rows[i]["PlantCode"].ToString())
							{
								dtbMain.Rows[i].Delete();
							}
						}

					}
					dtbMain.BeginLoadData();
					// With false, the loaded row stays pending, so btnSaveAccess_Click sees it by
					// its row state.
					dtbMain.LoadDataRow(arrValues, false);
					dtbMain.EndLoadData();
					lblUserNameAccess.Text = "";
					txtCompanyAccess.Text = "";
					txtPlantAccess.Text = "";
					lblNotApprovedS.Visible = false;
					// Readies the panel for the next entry, with a default date seven days ahead
					// and expiry still off.
					dtExpire.Value = DateTime.Today.AddDays(7);
					lblExpire.Visible = true;
					txtUserAccess.SelectAll();
					txtUserAccess.Focus();
					ShowEditAccess();
					// The save button is colored to show there are unsaved additions.
					btnSaveAccess.BackColor = AppConstants.ColorSaveKey;
				}

			}
			catch (System.Data.ConstraintException ex)
			{
				Tools.ShowErrorMessage("DownButton", ex.Message, "btnDown_Click", this.Name);
			}
		}

		/// <summary>
		/// F2 opens the user lookup. If the box then holds text, a Tab is sent so the Leave handler
		/// fills in the user's details.
		/// </summary>
		private void txtUserAccess_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.F2)
				{
					frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
					lookUpGridView.ShowGridData(COMMON.GetInfo.GetUsers(COMMON.GetInfo.Option.GetF2, txtUserAccess.Text.Trim()));
					lookUpGridView.blnViewFilter = true;
					lookUpGridView.FieldToFind = "Name";
					lookUpGridView.ShowDialog();
					if (txtUserAccess.Text != string.Empty)
					{
						SendKeys.Send("{Tab}");
					}
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Ex.Message,Minono.g_strPlantNameSelected,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The dependent labels are cleared first, so an unknown or empty code leaves no details
		/// from an earlier user.
		/// </summary>
		private void txtUserAccess_Leave(object sender, System.EventArgs e)
		{
			try
			{
				lblUserNameAccess.Text = "";
				lblUserTypeE.Text = "";
				lblDeptE.Text = "";
				lblDeptNameE.Text = "";
				if (txtUserAccess.Text != "")
				{
					System.Data.DataTable dtbUsers;
					dtbUsers = COMMON.GetInfo.GetUsers(txtUserAccess.Text.Trim());
					if (dtbUsers.Rows.Count > 0)
					{
						lblUserNameAccess.Text = dtbUsers.Rows[0]["Name"].ToString();
						lblUserTypeE.Text = dtbUsers.Rows[0]["UserType"].ToString();
						lblDeptE.Text = dtbUsers.Rows[0]["DeptCode"].ToString();
						lblDeptNameE.Text = dtbUsers.Rows[0]["DeptName"].ToString();
						// The user's company goes to lblWCO, which btnDownAccess_Click writes into
						// each new row.
						lblWCO.Text = dtbUsers.Rows[0]["Company"].ToString();
					}
					else 
					{
						MessageBox.Show("User Code does not exist", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						txtUserAccess.Text = "";
						txtUserAccess.Focus();
					}
					dtbUsers=null;
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show("User not found" + Ex.Message, Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtUserAccess.Text = "";
				txtUserAccess.Focus();
			}
		}
	}
}
