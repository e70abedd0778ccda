/*
 * Handles clicks in the user form's access grid and search grid, turning each click into changes
 * to in-memory rows that a later save uses. In the access grid, a click on the Selected cell ticks
 * or unticks an access row and carries the change up through its program, group and main-group
 * rows. It then recomputes the company row's tick and pending mark and flags the confirm button.
 * For a row granted through a role, the matching role on the role grid is toggled instead of the
 * row. In the search grid, a click on Approve or Sel changes one row, or every row of the same
 * user and role once the user agrees. Req holds a pending mark: "+" for an access to add, "-" for
 * one to remove, "." for a parent row ticked to carry a child, and empty for none.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;


namespace MINONO.Shared
{
	/// <summary>
	/// Summary description for frmUsers.
	/// </summary>
	public partial class frmUsers : Form
	{
		#region Browse

		/// <summary>
		/// Acts only while the form is in operation "A" or "M" and the grid has rows. The cell is
		/// found by hit-testing the current mouse position, so a click that lands outside a cell,
		/// such as on a header, changes nothing. Only the Selected column is handled.
		/// </summary>
		private void grdAccess_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			#region Constants

			// Filled only for the GetRoleAccess stored procedure call further down.
			SqlParameter[] sqlParameters;

			#endregion

			if (m_strOperation == "A" || m_strOperation == "M")
			{
				if (DGVTools.GetTable(grdAccess).Rows.Count > 0)
				{
					Point ptMousePosition = grdAccess.PointToClient(Control.MousePosition);

					DataGridView.HitTestInfo hitCell = grdAccess.HitTest(ptMousePosition.X, ptMousePosition.Y);
					if (hitCell.Type == DataGridViewHitTestType.Cell)
					{
						DataRow drwRow = DGVTools.GetCurrentRow(grdAccess);

						// Saved before any row changes so the first visible row can be restored at
						// the end, keeping the view from jumping.
						int iCurrentRow = grdAccess.FirstDisplayedScrollingRowIndex;

						if (DGVTools.GetCurrentColumnName(grdAccess) == "Selected")
						{
							string strSQL;

							// Values are compared as text with true.ToString(), which is "True",
							// so the test works whether the column holds a bool or its text form.
							// This branch takes rows that can't be selected directly and rows
							// marked "*" as coming from a role. The else branch takes selectable
							// rows of the user's own.
							if (drwRow["AllowSel"].ToString() != true.ToString() ||
								drwRow["IsFromRole"].ToString() == "*")
							{
								// Writes the stored value back as a bool, so the row's tick is not
								// flipped here.
								drwRow["Selected"] = bool.Parse(drwRow["Selected"].ToString());

								if (drwRow["IsFromRole"].ToString() == "*")
								{
									// Only role rows go further, and only if the user agrees to
									// change the whole role.
									if (MessageBox.Show("Access belongs to a Role. " +
										"Action requested will be applied to full role." + "\r\n\r\n" +
										"Do you want to continue?", Minono.g_SystemCode.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
									{
										#region Variables

										string strCode;

										int iColumnRoleSelected;
										int iRowRole;

										int iRowCounter;

										bool ChkAll;
										bool ChkSel;
										bool ChkReq;

										#endregion

										// strCode is the role code GetRole returns for this access
										// row. An empty result leaves the role grid's current cell
										// as it is.
										strCode = GetRole(drwRow["Code"].ToString(), drwRow["Selected"].ToString(),
											drwRow["Req"].ToString());

										iColumnRoleSelected = 0;
										iRowRole = 0;

										ChkAll = false;
										ChkSel = false;
										ChkReq = false;
										// The filter the user chose is saved here and restored
										// after the key is passed, because the filter is switched
										// to selected roles in between.
										if (rdbRoleAll.Checked) ChkAll = true;
										else if (rdbRoleOnlySel.Checked) ChkSel = true;
										else if (rdbRoleOnlyReq.Checked) ChkReq = true;

										rdbRoleOnlySel.Checked = true;
										FilterGrdRoles();

										iRowCounter = 0;
										// Records the position of the Selected column in the role
										// table's column list, which is then used as the column
										// index of the cell made current.
										foreach (DataColumn dc in DGVTools.GetTable(grdRoles).Columns)
										{
											if (dc.ColumnName == "Selected") iColumnRoleSelected = iRowCounter;

											iRowCounter++;
										}

										iRowCounter = 0;
										// Walks the rows shown under that filter and keeps the
										// index of the last one whose Code matches. With no match
										// the index stays 0.
										foreach (DataGridViewRow r in grdRoles.Rows)
										{
											if (r.Cells["Code"].Value.ToString() == strCode) iRowRole = iRowCounter;

											iRowCounter++;
										}

										// The key below acts on the current role row, so the role found is made
										// current first.
										if (strCode != "") grdRoles.CurrentCell = grdRoles[iColumnRoleSelected, iRowRole];

										// A Space key is handed to grdRoles_KeyUp, so the role is
										// toggled by the same code as a key press on the role
										// grid.
										KeyEventArgs eventKey = new KeyEventArgs(Keys.Space);
										grdRoles_KeyUp(grdRoles, eventKey);

										if (ChkAll) rdbRoleAll.Checked = true;
										else if (ChkSel) rdbRoleOnlySel.Checked = true;
										else if (ChkReq) rdbRoleOnlyReq.Checked = true;
									}
								}
							}
							else
							{
								#region Variables

								string strCode;
								string strRoleList;

								string strParent;
								string strParent2;
								string strParent3;

								DataSet dstResult;

								int iRowCounter;

								#endregion

								if (drwRow["Selected"].ToString() == true.ToString())
								{
									if (drwRow["IsFromRole"].ToString() == "*")
									{
										// For a row marked as coming from a role, the row is
										// unticked and the user's ticked roles are checked again
										// one by one.
										drwRow["Selected"] = false;
										// An approver's marks are cleared at once. For anyone
										// else, an access already approved gets "-" as a request
										// to remove it, and one not approved loses any request.
										if (drwRow["AllowApprove"].ToString() == "Y")
										{
											drwRow["Apprv"] = "";
											drwRow["Req"] = "";
										}
										else
										{
											if (drwRow["Apprv"].ToString() == "Y") drwRow["Req"] = "-";
											else drwRow["Req"] = "";
										}

										#region CHECKING ROLES

										// strRoleList collects, in fixed-width slots, the user's
										// ticked roles that survive the check. strCode is reused
										// as the role code inside the loop.
										strRoleList = "";
										strCode = drwRow["Code"].ToString();
										strSQL = "";

										foreach (DataRow drw in DGVTools.GetTable(grdRoles).
											Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "'"))
										{
											if (bool.Parse(drw["Selected"].ToString()))
											{
												strCode = drw["Code"].ToString();
												// Counts the RoleAccess rows that link this user's
												// role to the access code being removed, within the
												// form's company and plant.
												strSQL = " SELECT COUNT(*) " +
													"FROM UserRoles U INNER JOIN RoleAccess R ON R.RoleCode = U.RoleCode " +
													"WHERE (U.UserCode = '" + SqlQuote(txtCode.Text) + "') " +
													"AND (U.Company = '" + SqlQuote(lblCompany.Text) + 
													"') AND (U.PlantCode = '" + SqlQuote(lblPlant.Text) + 
													"') AND (R.Code = '" + SqlQuote(drwRow["Code"].ToString()) + 
													"') AND (R.RoleCode = '" + SqlQuote(drw["Code"].ToString()) + "')";

												// A count of 0 means the role does not grant this
												// access, so the role is kept in the list. A role
												// that does grant it is unticked on the role grid
												// and its approval cleared.
												if (DataManager.ExecuteScalar(CommandType.Text, strSQL).ToString() == "0")
												{
													// Each role code takes an 8-character slot; for
													// example, "ADM" becomes "ADM" plus five spaces. The
													// 2500-character parameter below holds 312 full
													// slots.
													strCode = strCode.PadRight(8, ' ');
													strRoleList += strCode;
												}
												else
												{
													foreach (DataRow drwRoleRow in DGVTools.GetTable(grdRoles).
														Select("Company = '" + lblCompany.Text + 
														"' AND PlantCode = '" + lblPlant.Text + 
														"' AND Code = '" + strCode + "'"))
													{
														drwRoleRow["Selected"] = false;
														drwRoleRow["Apprv"] = "";
													}
												}
											}
										}

										// Role markers are cleared for the whole company, plant
										// and access type before being rebuilt from the kept
										// roles.
										foreach (DataRow drw in dstAccess.Tables[0].
											Select("Company = '" + lblCompany.Text + 
											"' AND PlantCode = '" + lblPlant.Text + 
											"' AND AccessBy = '" + lblAccessBy.Text + 
											"' AND IsFromRole <> ''"))
										{
											drw["IsFromRole"] = "";
										}

										//GET ALL PERMISSIONS SET BY CURRENT SET OF ROLES
										if (strRoleList.Length != 0)
										{
											// GetRoleAccess gets the kept role list, an empty
											// module, the access type and the system code.
											sqlParameters = new SqlParameter[4];

											sqlParameters[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar, 2500);
											sqlParameters[0].Value = strRoleList;

											sqlParameters[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
											sqlParameters[1].Value = "";

											sqlParameters[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar, 1);
											sqlParameters[2].Value = lblAccessBy.Text;

											sqlParameters[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
											sqlParameters[3].Value = Minono.g_SystemCode.ToString();

											dstResult = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,
												CommandType.StoredProcedure,
												"GetRoleAccess",
												sqlParameters);

											iRowCounter = 0;
											// Results are matched by position: the nth access row
											// in IDE order takes the nth result row. The
											// procedure's rows must therefore come in that same
											// order and in at least that number.
											foreach (DataRow drw in dstAccess.Tables[0].
												Select("Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND AccessBy = '" + lblAccessBy.Text + "'", "IDE"))
											{

												// Rows that a kept role grants become ticked and
												// marked "*". Other rows keep their tick.
												if (dstResult.Tables[0].Rows[iRowCounter]["Selected"].ToString() == true.ToString())
												{
													drw["Selected"] = true;
													drw["IsFromRole"] = "*";
												}

												iRowCounter++;
											}
										}
										#endregion

										#region Check Parents

										iRowCounter = 0;
										// Walks rows that can't be selected or are ticked, from
										// the highest IDE down. A selectable row passes the filter
										// only when ticked, so the counter becomes 1 at the first
										// such row and then stays 1. Only non-selectable rows met
										// before it get unticked, for example IDE 90 when the
										// highest ticked row is IDE 80.
										foreach (DataRow drw in dstAccess.Tables[0].
											Select("(AllowSel = 0 OR Selected = 1) AND Company = '" + 
											lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + 
											"' AND AccessBy = '" + lblAccessBy.Text + "'", "IDE DESC"))
										{
											if (drw["AllowSel"].ToString() == true.ToString())
											{
												iRowCounter = 0;
												if (drw["Selected"].ToString() == true.ToString()) iRowCounter++;
											}
											else
											{
												if (iRowCounter == 0)
												{
													drw["Selected"] = false;
												}
											}
										}
										#endregion

										grdAccess.Refresh();
									}
									else
									{
										// Unticking a row of the user's own also clears its expiry
										// date. The marks follow the same rule as for role rows.
										drwRow["Selected"] = false;
										drwRow["Expire"] = System.DBNull.Value;
										if (drwRow["AllowApprove"].ToString() == "Y")
										{
											drwRow["Apprv"] = "";
											drwRow["Req"] = "";
										}
										else
										{
											if (drwRow["Apprv"].ToString() == "Y") drwRow["Req"] = "-";
											else drwRow["Req"] = "";
										}

										#region CHECK PARENTS

										// The clicked row's three parent keys pick out its
										// program, group and main-group rows for the checks below.
										strParent3 = drwRow["Parent3"].ToString();
										strParent2 = drwRow["Parent2"].ToString();
										strParent = drwRow["Parent"].ToString();

										// Targets the program-level parent row, which is the one
										// whose Code equals its own Parent. An unticked program row
										// is its own match and keeps the "-" set above.
										foreach (DataRow drw in DGVTools.GetTable(grdAccess).
											Select("Company = '" + lblCompany.Text + 
											"' AND PlantCode = '" + lblPlant.Text + 
											"' AND Parent3 = '" + strParent3 + "' AND Parent2 = '" + strParent2 + 
											"' AND [Parent] = '" + strParent + "' AND [Parent] = Code"))
										{
											if (drw == drwRow) continue;

											// The program row loses its pending mark only when
											// none of its child rows under the same Parent carries
											// ".". It is unticked when none of those children is
											// still ticked.
											if (DGVTools.GetTable(grdAccess).
												Select("Req = '.' AND Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 = '" + strParent2 + "' AND [Parent] = '" + strParent + 
												"' AND [Parent] <> Code").Length == 0)
											{
												drw["Req"] = "";
											}

											bool blSelect;
											blSelect = false;

											foreach (DataRow rw in DGVTools.GetTable(grdAccess).
												Select("Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 = '" + strParent2 + "' AND [Parent] = '" + strParent + "' AND [Parent] <> Code"))
											{
												if (bool.Parse(rw["Selected"].ToString())) blSelect = true;
											}

											if (!blSelect)
											{
												drw["Selected"] = false;
											}
										}

										// Group rows are those with the same Parent3 and Parent2
										// and an empty Parent. Each is checked against every row
										// below it, that is, every row with a non-empty Parent.
										foreach (DataRow drw in DGVTools.GetTable(grdAccess).
											Select("Company = '" + lblCompany.Text + 
											"' AND PlantCode = '" + lblPlant.Text + 
											"' AND Parent3 = '" + strParent3 + 
											"' AND Parent2 = '" + strParent2 + "' AND [Parent] = ''"))
										{

											if (DGVTools.GetTable(grdAccess).
												Select("Req = '.' AND Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 = '" + strParent2 + "' AND [Parent] <> ''").Length == 0)
											{
												drw["Req"] = "";
											}

											bool blSelect;
											blSelect = false;

											foreach (DataRow rw in DGVTools.GetTable(grdAccess).
												Select("Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 = '" + strParent2 + "' AND [Parent] <> ''"))
											{
												if (bool.Parse(rw["Selected"].ToString())) blSelect = true;
											}

											if (!blSelect)
											{
												drw["Selected"] = false;
											}
										}

										// Main-group rows have an empty Parent2 and Parent. Their
										// children are the rows of the same Parent3 with both keys
										// filled.
										foreach (DataRow drw in DGVTools.GetTable(grdAccess).
											Select("Company = '" + lblCompany.Text + 
											"' AND PlantCode = '" + lblPlant.Text + 
											"' AND Parent3 = '" + strParent3 + "' AND Parent2 = '' AND [Parent] = ''"))
										{

											if (DGVTools.GetTable(grdAccess).
												Select("Req = '.' AND Company = '" + lblCompany.Text + "' AND PlantCode = '" + 
												lblPlant.Text + "' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 <> '' AND [Parent] <> ''").Length == 0)
											{
												drw["Req"] = "";
											}

											bool blSelect;
											blSelect = false;

											foreach (DataRow rw in DGVTools.GetTable(grdAccess).
												Select("Company = '" + lblCompany.Text + 
												"' AND PlantCode = '" + lblPlant.Text + 
												"' AND Parent3 = '" + strParent3 + 
												"' AND Parent2 <> '' AND [Parent] <> ''"))
											{
												if (bool.Parse(rw["Selected"].ToString())) blSelect = true;
											}

											if (!blSelect)
											{
												drw["Selected"] = false;
											}
										}
										#endregion
									}
								}
								else
								{
									// On ticking, an approver's tick is approved at once. For
									// anyone else, an access already approved needs no request and
									// any other gets "+".
									drwRow["Selected"] = true;
									if (drwRow["AllowApprove"].ToString() == "Y")
									{
										drwRow["Apprv"] = "Y";
										drwRow["Req"] = "";
									}
									else
									{
										if (drwRow["Apprv"].ToString() == "Y") drwRow["Req"] = ""; 
										else drwRow["Req"] = "+";
									}

									#region CHECK PARENTS

									strParent3 = drwRow["Parent3"].ToString();
									strParent2 = drwRow["Parent2"].ToString();
									strParent = drwRow["Parent"].ToString();

									// Every row of the same main group is tested against three
									// shapes. Each match is ticked, so the path from the clicked
									// row up to its main group ends up ticked.
									foreach (DataRow drw in DGVTools.GetTable(grdAccess).
										Select("Company = '" + lblCompany.Text + "' AND PlantCode = '" + 
										lblPlant.Text + "' AND Parent3 = '" + strParent3 + "'"))
									{
										//>= PROGRAM, REPORT, PROCESS
										if (drw["Parent3"].ToString() == strParent3 && 
											drw["Parent2"].ToString() == strParent2 && 
											drw["Parent"].ToString() == strParent && 
											drw["Code"].ToString() == strParent)
										{
											drw["Selected"] = true;
											if (drw["AllowApprove"].ToString() == "Y")
											{
												drw["Apprv"] = "Y";
												drw["Req"] = "";
											}
											else
											{
												// A program row that can itself be selected gets "+"
												// like the clicked row. One that can't gets ".",
												// marking it as ticked only to carry its child.
												if (bool.Parse(drw["AllowSel"].ToString())) drw["Req"] = "+";
												else drw["Req"] = ".";
											}
										}

										//>= GROUPS, SUB GROUPS
										if (drw["Parent3"].ToString() == strParent3 && 
											drw["Parent2"].ToString() == strParent2 && 
											drw["Parent"].ToString() == "")
										{
											// Group rows are ticked too; for non-approvers they
											// are marked ".".
											drw["Selected"] = true;
											if (drw["AllowApprove"].ToString() == "Y")
											{
												drw["Apprv"] = "Y";
												drw["Req"] = "";
											}
											else
											{
												drw["Req"] = ".";
											}
										}

										//>= MAIN GROUPS
										if (drw["Parent3"].ToString() == strParent3 && 
											drw["Parent2"].ToString() == "" && 
											drw["Parent"].ToString() == "")
										{
											// The main-group row is ticked in the same way.
											drw["Selected"] = true;
											if (drw["AllowApprove"].ToString() == "Y")
											{
												drw["Apprv"] = "Y";
												drw["Req"] = "";
											}
											else
											{
												drw["Req"] = ".";
											}
										}
									}
									#endregion
								}
							}

							// AcceptChanges marks every edit in both tables as accepted, so their
							// rows end with no pending changes.
							DGVTools.GetTable(grdAccess).AcceptChanges();
							DGVTools.GetTable(grdRoles).AcceptChanges();

							#region Checking All Selections

							bool blSel;
							string strReq;
							bool blSelRoles;

							blSel = false;
							strReq = "";
							blSelRoles = false;

							// blSel is true when any selectable row of this company and plant is
							// ticked. Parent-only rows don't count.
							blSel = DGVTools.GetTable(grdAccess).
								Select("Company = '" + lblCompany.Text + 
								"' AND PlantCode = '" + lblPlant.Text + "' AND AllowSel = 1 AND Selected = 1").Length > 0;

							#endregion

							#region Checking All Requests

							// The company's mark is chosen in this order of priority: a "-" in the
							// access rows, then in the role rows, then a "+" in the access rows,
							// then in the role rows. For example, access rows with "+" and a role
							// row with "-" give "-". With no marks at all it stays empty.
							if (DGVTools.GetTable(grdAccess).
								Select("Company = '" + lblCompany.Text + 
								"' AND PlantCode = '" + lblPlant.Text + "' AND AllowSel = 1 AND Req = '-'").Length > 0) strReq = "-";
							else
							{
								if (DGVTools.GetTable(grdRoles).
									Select("Company = '" + lblCompany.Text + 
									"' AND PlantCode = '" + lblPlant.Text + "' AND Req = '-'").Length > 0) strReq = "-";
								else
								{
									if (DGVTools.GetTable(grdAccess).
										Select("Company = '" + lblCompany.Text + 
										"' AND PlantCode = '" + lblPlant.Text + "' AND AllowSel = 1 AND Req = '+'").Length > 0) strReq = "+";
									else
									{
										if (DGVTools.GetTable(grdRoles).
											Select("Company = '" + lblCompany.Text + 
											"' AND PlantCode = '" + lblPlant.Text + "' AND Req = '+'").Length > 0) strReq = "+";
									}
								}
							}
							#endregion

							#region Checking If Company has Roles

							string strRoleCode;

							strRoleCode = "";
							strSQL = "";

							// Looks up the role flagged IsNothing = 'Y' for this system, taking
							// the highest code if several match. Access type 'C' is used when the
							// company label equals the plant label, 'P' otherwise.
							strSQL = "SELECT MAX(RoleCode) FROM Roles WHERE SystemCode = '" +
								Minono.g_SystemCode.ToString() + "' AND ISNULL(IsNothing, '') = 'Y'";
							if (lblCompany.Text == lblPlant.Text) strSQL += " AND AccessBy = 'C'";
							else strSQL += " AND AccessBy = 'P'";

							// An empty result is read below as meaning no such role exists.
							strRoleCode = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).ToString();

							#endregion

							// With nothing ticked, the company row stays ticked through that role
							// instead: blSel is forced to true and the role is ticked.
							if (!blSel)
							{
								blSel = true;
								blSelRoles = true;

								if (strRoleCode != "")
								{
									foreach (DataRow drw in DGVTools.GetTable(grdRoles).
										Select("Company = '" + lblCompany.Text + 
										"' AND PlantCode = '" + lblPlant.Text + "' AND Code = '" + strRoleCode + "'"))
									{
										drw["Selected"] = blSelRoles;
									}
								}
							}

							// blSel is true on both paths, so the company row ends ticked. Its Req
							// takes the mark worked out above.
							foreach (DataRow drw in DGVTools.GetTable(grdCompany).Select("Company = '" + 
								lblCompany.Text + "' AND PlantCode = '" + lblPlant.Text + "'"))
							{
								drw["Selected"] = blSel;
								drw["Req"] = strReq;
							}

							// blSelRoles is false when some access was ticked, so this unticks the
							// IsNothing role once real access exists. With none ticked, it ticks
							// the role again.
							if (strRoleCode != "")
							{
								foreach (DataRow drw in DGVTools.GetTable(grdRoles).
									Select("Company = '" + lblCompany.Text + 
									"' AND PlantCode = '" + lblPlant.Text + "' AND Code = '" + strRoleCode + "'"))
								{
									drw["Selected"] = blSelRoles;
								}
							}

							// Marks the confirm button so the user sees there are changes to save.
							btnConfirm.BackColor = AppConstants.ColorSaveKey;
						}

						//Move back grid on current position only if grd completely visible
						if (DGVTools.GetTable(grdAccess).DefaultView.Count > 0) grdAccess.FirstDisplayedScrollingRowIndex = iCurrentRow;
					}
				}
			}
		}
		
		#endregion

		#region Search Screens
		/// <summary>
		/// Handles search-grid clicks only while the grid has rows and either the requests-only
		/// option is checked or the access group box is visible. As in the access grid, the cell is
		/// found from the current mouse position. Approve and Sel are handled, and every other
		/// column is ignored.
		/// </summary>
		private void grdSearch_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (DGVTools.GetTable(grdSearch).Rows.Count > 0)
			{
				if (rdbOnlyReqSearch.Checked || grbAccess.Visible)
				{
					Point ptMousePosition = grdSearch.PointToClient(Control.MousePosition);

					DataGridView.HitTestInfo hitCell = grdSearch.HitTest(ptMousePosition.X, ptMousePosition.Y);
					if (hitCell.Type == DataGridViewHitTestType.Cell)
					{
						DataRow drwRow;

						if (DGVTools.GetCurrentColumnName(grdSearch) == "Approve")
						{
							drwRow = DGVTools.GetCurrentRow(grdSearch);

							// Only a row whose AllowApprove is "Y" can change its approval. Other
							// rows get a warning and stay as they are.
							if (drwRow["AllowApprove"].ToString() != "Y")
							{
								MessageBox.Show("You do not have access to approve access", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							else
							{
								// Toggles approval. Removing it needs no confirmation; for a role
								// row, approval is removed from every search row with the same
								// company, plant, user and role code.
								if (drwRow["Approve"].ToString() == true.ToString())
								{
									drwRow["Approve"] = false;
									drwRow["Apprv"] = "N";
									if (drwRow["IsFromRole"].ToString() == "*")
									{
										foreach (DataRow r in DGVTools.GetTable(grdSearch)
											.Select("Company = '" + drwRow["Company"].ToString() + "' AND PlantCode = '" + drwRow["PlantCode"].ToString()
											+ "' AND UserCode = '" + drwRow["UserCode"].ToString() + "' AND RoleCode = '" + drwRow["RoleCode"].ToString() + "'"))
										{
											r["Approve"] = false;
											r["Apprv"] = "N";
										}
									}
								}
								else
								{
									if (drwRow["IsFromRole"].ToString() == "*")
									{
										// Approving a role row asks first and, on yes, approves
										// every row of that role. On no, nothing changes.
										if (MessageBox.Show("Access belongs to a Role. " +
											"Action requested will be applied to " +
											"full role." + "\r\n\r\n" +
											"Do you want to continue?", Minono.g_SystemCode.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
										{
											drwRow["Approve"] = true;
											drwRow["Apprv"] = "Y";

											foreach (DataRow r in DGVTools.GetTable(grdSearch)
												.Select("Company = '" + drwRow["Company"].ToString() + "' AND PlantCode = '" + drwRow["PlantCode"].ToString()
												+ "' AND UserCode = '" + drwRow["UserCode"].ToString() + "' AND RoleCode = '" + drwRow["RoleCode"].ToString() + "'"))
											{
												r["Approve"] = true;
												r["Apprv"] = "Y";
											}
										}
									}
									else
									{
										drwRow["Approve"] = true;
										drwRow["Apprv"] = "Y";
									}
								}
							}

							// The save button is marked after any click in this column, including
							// the warning case.
							btnSaveAccess.BackColor = AppConstants.ColorSaveKey;

							drwRow = null;
						}
						else if (DGVTools.GetCurrentColumnName(grdSearch) == "Sel")
						{
							drwRow = DGVTools.GetCurrentRow(grdSearch);

							// Unticking Sel undoes the row's pending mark. An approver's row
							// returns to approved with no request, and anyone else's Req returns
							// to OriginalReq.
							if (drwRow["Sel"].ToString() == true.ToString())
							{
								drwRow["Sel"] = false;
								if (drwRow["IsFromRole"].ToString() == "*")
								{
									//IF it from roles, unselects all search items from roles with same code
									foreach (DataRow r in DGVTools.GetTable(grdSearch)
										.Select("Company = '" + drwRow["Company"].ToString() + "' AND PlantCode = '" + drwRow["PlantCode"].ToString()
										+ "' AND UserCode = '" + drwRow["UserCode"].ToString() + "' AND RoleCode = '" + drwRow["RoleCode"].ToString() + "'"))
									{
										r["Sel"] = false;
										// Each row of the role gets back its pending action, as the clicked row does below.
										if (r["AllowApprove"].ToString() == "Y")
										{
											r["Apprv"] = "Y";
											r["Req"] = "";
										}
										else
											r["Req"] = r["OriginalReq"].ToString();
									}
								}

								if (drwRow["AllowApprove"].ToString() == "Y")
								{
									drwRow["Apprv"] = "Y";
									drwRow["Req"] = "";
								}
								else
									drwRow["Req"] = drwRow["OriginalReq"].ToString();
							}
							else
							{
								if (drwRow["IsFromRole"].ToString() == "*")
								{
									// The question depends on the user's right: a non-approver is
									// told a request will be made for the full role, an approver
									// that the full role will be removed.
									if (MessageBox.Show("Access belongs to a Role. " +
											(drwRow["AllowApprove"].ToString() != "Y" ? "Action vill be requested for full role" : "Full Role will be removed") +
											"." + "\r\n\r\n" + "Do you want to continue?", Minono.g_SystemCode.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
									{
										// Ticks Sel on every row of the role. On no, nothing
										// changes.
										foreach (DataRow r in DGVTools.GetTable(grdSearch)
											.Select("Company = '" + drwRow["Company"].ToString() + "' AND PlantCode = '" + drwRow["PlantCode"].ToString()
											+ "' AND UserCode = '" + drwRow["UserCode"].ToString() + "' AND RoleCode = '" + drwRow["RoleCode"].ToString() + "'"))
										{
											r["Sel"] = true;
											if (r["AllowApprove"].ToString() == "Y")
												r["Req"] = "";
											else
											{
												// A non-approver asks to remove an access that is
												// already approved and has no pending mark, which
												// gives "-". Any other row, for example one holding
												// "+", has its mark cleared.
												if (r["Apprv"].ToString() == "Y" && r["Req"].ToString() == "") r["Req"] = "-";
												else r["Req"] = "";
											}
										}
									}
								}
								else
								{
									// A row of the user's own gets the same marks as in the role
									// case, with no question asked.
									drwRow["Sel"] = true;
									if (drwRow["AllowApprove"].ToString() == "Y")
										drwRow["Req"] = "";
									else
									{
										if (drwRow["Apprv"].ToString() == "Y" && drwRow["Req"].ToString() == "") drwRow["Req"] = "-";
										else drwRow["Req"] = "";
									}
								}
							}

							// Marks the save button after any Sel click, even when the role
							// question was answered no.
							btnSaveAccess.BackColor = AppConstants.ColorSaveKey;

							drwRow = null;
						}
					}
				}
			}
		}

		#endregion

	}
}
