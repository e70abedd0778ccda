/*
 * Runs the user-maintenance form, where an administrator searches users, adds, modifies, deletes
 * or views one, and edits its company, menu, role and vendor access. A toolbar click sets the mode
 * in m_strOperation, prepares the detail controls and, when a user was already open, reloads it
 * through txtCode_Leave. txtCode_Leave fills the details and access grids from the database for
 * the entered code. btnConfirm_Click copies the chosen access and role rows, sends them with the
 * user fields to AddModUser, and then always goes back to View mode by replaying a View click.
 * Cancel, load and error handling also reach View through that same replayed click.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace MINONO.Shared
{
	public partial class frmUsers : System.Windows.Forms.Form
	{
		/// <summary>
		/// Process entry point, which runs this form on a single-threaded apartment thread as
		/// Windows Forms requires.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new frmUsers());
		}

		private void EnableButtons()
		{
			try
			{
				// All seven toolbar buttons start disabled, so outside location "MX1" every one of
				// them stays off.
				btntlbAdd.Enabled=false;
				btntlbMod.Enabled=false;
				btntlbApprove.Enabled=false;
				btntlbDelete.Enabled=false;
				btntlbRequest.Enabled=false;
				btntlbView.Enabled=false;
				btntlbSimulate.Enabled=false;

				if (Tools.GetSystemLocation().Equals("MX1"))
				{
					Tools.EnableFrmToolBar(this.Name,tlbUser);
					// Modify also opens when Approve or Request is enabled, so those rights
					// still reach the edit screen.
					btntlbMod.Enabled=(btntlbApprove.Enabled || btntlbRequest.Enabled);
				}

				// The Edit Access button follows Modify, so it is usable only in the cases where
				// Modify is.
				this.btnEditAccess.Enabled=btntlbMod.Enabled;
				this.btnEditAccess.Tag="IGNORE";

				DataTable dtbTemp = COMMON.GetInfo.GetCompany(COMMON.GetInfo.Option.GetF2,"");
				// With exactly one company there is nothing to pick, so the access tab handler
				// runs once for it and the company tab page is removed.
				if(dtbTemp.Rows.Count == 1)
				{
					tabAccess_SelectedIndexChanged(this.tabAccess,new System.EventArgs());
					this.tabAccess.Controls.Remove(this.tpgCompany);
				}
			}
			catch (Exception er)
			{
				Tools.ShowErrorMessage("EnableButtons",er.Message,"EnableButtons","frmCPO.cs");
			}
		}

		private void InitializeDefaultValues()
		{
			// Clears the vendor grid against the astrVendors column list and binds its now empty
			// table back to the grid.
			DGVTools.Clear(this.grdvVendors,astrVendors);
			FillDataGridView(this.grdvVendors,DGVTools.GetTable(this.grdvVendors));
		}
	

		private void frmUsers_Load(object sender, System.EventArgs e)
		{
			ToolBarButtonClickEventArgs obj=null;

			try
			{
				EnableButtons();

				FillCombo();
				InitializeDefaultValues();

				// Replaying a View click sets the mode to View and switches tbcGroups to page 1;
				// the next line puts the form back on page 0, so it opens on the search page.
				obj = new ToolBarButtonClickEventArgs(btntlbView);
				tlbUser_ButtonClick(this.tlbUser,obj);
				
				this.tbcGroups.SelectedIndex=0;

				// To Desactivate all that is relative to validations by Plant
				if (!Minono.g_blnAccessByPlant)
				{
					this.lblSWhs.Visible=false;
					this.txtSWhs.Visible=false;
					this.lblPlantAccess.Visible=false;
					this.txtPlantAccess.Visible=false;
				}

				if (Minono.g_SystemCode!=Minono.SystemCode.TMS)
					this.chkIsReportTo.Visible=false;
	
				if (Minono.g_SystemCode!=Minono.SystemCode.FSM)
				{
					this.tabAccess.TabPages.Remove(this.tbpVendors);
					this.pnlRoles.Visible=false;
				}else
					this.pnlRoles.Visible=true;
					
				// From here on, edits in the search group box go to StatusControlsChanged, which
				// marks the search results as out of date.
				ControlsChangesManager.AttachChangesManagementToControls(this.grbSearch,new ControlsChangesManager.ControlsDataChanged(StatusControlsChanged));
			}
			catch(Exception err)
			{
				Tools.ShowErrorMessage("FormLoad",err.Message,"frmUsers_Load",this.Name);
			}
		}


		#region Funciones del Sistema


		private void StatusControlsChanged(object sender, System.EventArgs e)
		{
			// A TextBox counts as changed only while its Modified flag is set, and the flag is
			// cleared again so the next edit is caught too.
			if (sender is TextBox)
			{
				TextBox obj=(TextBox)sender;
				if (obj.Modified)
				{
					// The Go button takes the refresh color, and export and report stay disabled
					// until the search runs again.
					btnGo.BackColor=AppConstants.ColorRefreshKey;
					btnExp2Excel.Enabled=false;
					btnViewReport.Enabled=false;
					obj.Modified=false;
				}
			}
			else
			{
				Control obj=(Control)sender;
				// Other controls count only while they have focus, which separates user changes
				// from changes made by code.
				if (obj.Focused)
				{
					HideEditAccess();
					btnGo.BackColor=AppConstants.ColorRefreshKey;
					btnExp2Excel.Enabled=false;
					btnViewReport.Enabled=false;
				}
			}
		}

		private void AddRow(DataGridView grdvGrid)
		{
			DataTable dtbAux = null;
			// Only the vendor grid gets a row; for any other grid the method does nothing.
			if (grdvGrid.Name==grdvVendors.Name)
			{
				dtbAux = DGVTools.GetTable(grdvGrid);
				DataRow drwAux = dtbAux.NewRow();
				// The new row belongs to the user code in txtCode, with the vendor code and name
				// left empty for the user to fill in.
				drwAux["UserCode"]= txtCode.Text.Trim();
				drwAux["VendorCode"]= "";
				drwAux["VendorName"]="";
				dtbAux.Rows.Add(drwAux);
			}
		}

		private void tlbUser_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			string strCode="";
			int intSelIndex=0;
			string strCompany="";
			string strPlant="";
			try
			{
				//Save Current Data
				if (tbcGroups.SelectedIndex==0)
				{
					strCode="";
					intSelIndex=0;
					strCompany="";
					strPlant="";
				}
				else
				{
					strCode=txtCode.Text.Trim();
					intSelIndex=tabAccess.SelectedIndex;
					strCompany=lblCompany.Text;
					strPlant=lblPlant.Text;
				}

				tbcGroups.SelectedIndex=1;
				btnConfirm.BackColor=Color.Transparent;
				HideEditAccess();

				// Toolbar indexes used here: 0 Add, 2 Modify, 6 Delete, 10 View. Index 1 and any
				// other index only switch the page and hide the access editor.
				switch(tlbUser.Buttons.IndexOf(e.Button))
				{
					case 0://Add

						m_strOperation="A";
						this.Text="Users - Add";
						grbUserDetails.Text="Users Details - Add";
						Tools.ClearControls(this.grbUserDetails);

						btnConfirm.BackColor=SystemColors.Control;

						rdbRoleOnlySel.Checked=false;
						rdbAll.Checked=true;

						cboFilterModule.SelectedIndex=0;
						cboUserType.SelectedIndex=0;

						// Add builds the menu with GetMenu(true) and refreshes companies before
						// the access tab handler runs, so that handler sees the new company list.
						GetMenu(true);
						RefreshCompany();
						tabAccess.SelectedIndex=0;
						tabAccess_SelectedIndexChanged(this.tabAccess,new System.EventArgs());
                        RefreshMenu();
						RefreshRoles();
                        txtCode.Enabled = true;
                        txtName.Enabled = true;
						txtEmail.Enabled = true;
                        txtCompany.Enabled = true;
                        txtDept.Enabled = true;
                        cboUserType.Enabled = true;
                        txtEmp.Enabled = true;
                        chkIsReportTo.Enabled = true;
                        chkDE.Enabled = true;
                        chkPE.Enabled = true;
                        chkME.Enabled = true;
                        txtCode.Focus();

						// FSM systems begin a new user with one blank vendor row.
						if (Minono.g_SystemCode==Minono.SystemCode.FSM)
							AddRow(grdvVendors);
					break;

					case 2://Modify

						// Pressing Modify again while already in Modify drops the carried code, so
						// the screen opens empty; coming from another mode keeps the same user.
						if (m_strOperation=="M")
						{
							strCode="";
						}
						tabAccess.SelectedIndex=0;

						txtCode.Enabled=false;
						m_strOperation="M";
						this.Text="Users - Modify";
						grbUserDetails.Text="Users Details - Modify";
						Tools.ClearControls(this.grbUserDetails);

						btnConfirm.BackColor=SystemColors.Control;

						rdbRoleOnlySel.Checked=true;
						rdbOnlySel.Checked=true;
						cboFilterModule.SelectedIndex=0;

						GetMenu(false);
						tabAccess.SelectedIndex=0;
						RefreshMenu();
                        RefreshCompany();
						RefreshRoles();

						txtCode.Enabled = true;
                        txtName.Enabled = true;
						txtEmail.Enabled = true;
                        txtCompany.Enabled = true;
                        txtDept.Enabled = true;
                        // The user type cannot be changed in Modify mode, although it can be in
                        // Add.
                        cboUserType.Enabled = false;
                        txtEmp.Enabled = true;
                        chkIsReportTo.Enabled = true;
                        chkDE.Enabled = true;
                        chkPE.Enabled = true;
                        chkME.Enabled = true;

						if (strCode.Length>0)
						{
							txtCode.Text=strCode;
							// Reloads the carried user exactly as if focus had left the code box.
							txtCode_Leave(sender,e);
							if (intSelIndex==1)
							{
								int i=0;
								// The loop index is used as a grid row index, so this depends on
								// grid rows being in the same order as the rows of the bound
								// table.
								foreach(DataRow drwCompany in DGVTools.GetTable(this.grdCompany).Rows)
								{
									if (drwCompany["Company"].ToString()==strCompany && drwCompany["PlantCode"].ToString()==strPlant)
									{
										grdCompany.CurrentCell = grdCompany[grdCompany.CurrentCell.ColumnIndex,i];
										grdCompany.Rows[i].Selected=true;
									}
									i++;
								}

								// The company tab comes back only if the user has access option
								// "2" or "4" for the kept company on this form.
								if(User.CheckUserAccessOpt(strCompany,this.Name,"2") || User.CheckUserAccessOpt(strCompany,this.Name,"4"))
									tabAccess.SelectedIndex=1;
							}
						}

						if (Minono.g_SystemCode==Minono.SystemCode.FSM)
							AddRow(grdvVendors);
					break;

					case 6://Delete

						// Pressing Delete twice in a row opens an empty screen instead of the
						// carried user.
						if (m_strOperation=="D")
						{
							strCode="";
						}
						m_strOperation="D";
						this.Text="Users - Delete";
						grbUserDetails.Text="Users Details - Delete";
						Tools.ClearControls(this.grbUserDetails);

						btnConfirm.BackColor=SystemColors.Control;

						rdbRoleOnlySel.Checked=true;
						rdbOnlySel.Checked=true;
						cboFilterModule.SelectedIndex=0;

						GetMenu(false);
						tabAccess.SelectedIndex=0;
						RefreshMenu();
						RefreshCompany();
						RefreshRoles();

						txtCode.Enabled=true;
						// In Delete mode only the code can be entered; the detail fields just show
						// the user being deleted.
						txtName.Enabled=false;
						txtEmail.Enabled = false;
						txtCompany.Enabled=false;
						txtDept.Enabled=false;
						cboUserType.Enabled=false;
						txtEmp.Enabled=false;
						chkIsReportTo.Enabled=false;
						chkDE.Enabled=false;
						chkPE.Enabled=false;
						chkME.Enabled=false;

						if (strCode.Length>0)
						{
							txtCode.Text=strCode;
							txtCode_Leave(sender,e);
							if (intSelIndex==1)
							{
								int i=0;
								foreach(DataRow drwCompany in DGVTools.GetTable(this.grdCompany).Rows)
								{
									if (drwCompany["Company"].ToString()==strCompany && drwCompany["PlantCode"].ToString()==strPlant)
									{
										grdCompany.CurrentCell = grdCompany[grdCompany.CurrentCell.ColumnIndex,i];
										grdCompany.Rows[i].Selected=true;
									}
									i++;
								}

								// When the screen is reopened in Delete mode, the company tab
								// comes back only with access option "3".
								if(User.CheckUserAccessOpt(strCompany,this.Name,"3"))
									tabAccess.SelectedIndex=1;
							}
						}						
					break;

					case 1:

					break;

					case 10://View

						// Pressing View twice in a row clears the carried code. btnConfirm_Click
						// relies on this, since its replayed View reopens the user it just saved.
						if (m_strOperation=="V")
						{
							strCode="";
						}
						m_strOperation="V";
						this.Text="Users - View";
						grbUserDetails.Text="Users Details - View";
						Tools.ClearControls(this.grbUserDetails);

						btnConfirm.BackColor=SystemColors.Control;

						rdbRoleOnlySel.Checked=true;
						rdbOnlySel.Checked=true;
						cboFilterModule.SelectedIndex=0;

						GetMenu(false);
						tabAccess.SelectedIndex=0;
						RefreshMenu();
						RefreshCompany();
						RefreshRoles();

						txtCode.Enabled=true;
						txtName.Enabled=false;
						txtEmail.Enabled = false;
						txtCompany.Enabled=false;
						txtDept.Enabled=false;
						cboUserType.Enabled=false;
						txtEmp.Enabled=false;
						chkIsReportTo.Enabled=false;
						chkDE.Enabled=false;
						chkPE.Enabled=false;
						chkME.Enabled=false;

						if (strCode.Length>0)
						{
							txtCode.Text=strCode;
							txtCode_Leave(sender,e);
							if (intSelIndex==1)
							{
								int i=0;
								foreach(DataRow drwCompany in DGVTools.GetTable(this.grdCompany).Rows)
								{
									if (drwCompany["Company"].ToString()==strCompany && drwCompany["PlantCode"].ToString()==strPlant)
									{
										grdCompany.CurrentCell = grdCompany[grdCompany.CurrentCell.ColumnIndex,i];
										grdCompany.Rows[i].Selected=true;
									}
									i++;
								}

								// When the screen is reopened in View mode, the company tab comes
								// back only with access option "5".
								if(User.CheckUserAccessOpt(strCompany,this.Name,"5"))
									tabAccess.SelectedIndex=1;
							}
						}						
					break;
				}
			}
			catch(Exception err)
			{
				// After any failure the screen falls back to View through Cancel, unless View itself
				// failed, which Cancel would only repeat.
				Tools.ShowErrorMessage("ToolbarClick",err.Message,"tlbUser_ButtonClick",this.Name);
				if (e.Button != btntlbView)
					btnCancel_Click(sender,e);
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();	
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancel leaves whatever is being edited by returning to View mode, which also
				// keeps the open user because the detail page is showing.
				ToolBarButtonClickEventArgs obj=new ToolBarButtonClickEventArgs(btntlbView);
				tlbUser_ButtonClick(this.tlbUser,obj);
			}
			catch(Exception er)
			{
				Tools.ShowErrorMessage("Cancel",er.Message,"btnCancel_click",this.Name);
			}
		}

		private void txtSearchBy_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		private void txtCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.F2)
				{
					
					// F2 opens a lookup of users whose data matches the current text, searched on
					// Name, with this form as its owner.
					frmLookUpGridView lookUpGridView = new frmLookUpGridView(this);
					lookUpGridView.ShowGridData(COMMON.GetInfo.GetUsers(COMMON.GetInfo.Option.GetF2, this.txtCode.Text.Trim()));
					lookUpGridView.blnViewFilter = true;
					lookUpGridView.FieldToFind = "Name";
					
					lookUpGridView.ShowDialog();
					// If a code is present after the lookup, a Tab keystroke moves focus out of
					// the box, so the Leave handler loads that user.
					if(txtCode.Text != string.Empty)
					{
						SendKeys.Send("{Tab}");
					}
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message, Minono.g_strPlantNameSelected, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void txtCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		private void txtCode_Leave(object sender, System.EventArgs e)
		{
			DataTable dtbAux;
			DataSet dtsAux;
			string strSql="";
			DataTable dtbTemp = null;
			bool bolValidation = true;

			try
			{
				// Runs only for a non-blank code. In Add mode, a match in the employee view fills
				// in the employee number and name ahead of time.
				if (this.txtCode.Text.Trim() !="")
				{
					strSql= "SELECT * FROM vw_TMS_Emp WHERE USerCodeTMS = @UserCode";
					dtbTemp = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@UserCode",this.txtCode.Text.Trim())}).Tables[0];
					if (dtbTemp.Rows.Count>0 && m_strOperation.Equals("A"))
					{
						this.txtEmp.Text=dtbTemp.Rows[0]["Emp"].ToString();
						this.lblEmpName.Text=dtbTemp.Rows[0]["Nombre"].ToString();
					}
				}

				if (bolValidation)
				{
					if (m_strOperation != string.Empty)
					{
						// Add mode and an empty code skip the load, so a new code is never checked
						// against existing users here.
						if (m_strOperation != "A" && this.txtCode.Text != "")
						{
							dtbAux = COMMON.GetInfo.GetUsers(txtCode.Text.Trim());
							if (dtbAux.Rows.Count > 0)
							{
								this.txtName.Text = dtbAux.Rows[0]["Name"].ToString();
								this.txtCompany.Text = dtbAux.Rows[0]["Company"].ToString();
								this.lblLocation.Text = dtbAux.Rows[0]["Location"].ToString();
								this.lblUpdUser.Text = dtbAux.Rows[0]["LastModifiedUser"].ToString();
								this.txtDept.Text=dtbAux.Rows[0]["DeptCode"].ToString();
								
								// The last-modified date is parsed only when it is non-empty, so a
								// missing date leaves the label as it was.
								if (dtbAux.Rows[0]["LastModifiedDate"].ToString()!="")
									this.lblUpdDate.Text=DateTime.Parse(dtbAux.Rows[0]["LastModifiedDate"].ToString()).ToShortDateString();
								
								if(dtbAux.Rows[0]["EmailTMS"].ToString().Trim()=="")
								{
									strSql="SELECT * FROM EmailConfig WHERE IdType = 'COM' AND Company = @Company";
									dtbTemp = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@Company",dtbAux.Rows[0]["Company"].ToString().Trim())}).Tables[0];
									if (dtbTemp.Rows.Count>0 && this.txtCode.Text.Trim()!="")
									{
										this.txtEmail.Text = this.txtCode.Text.ToLower().Trim() + dtbTemp.Rows[0]["Domain"].ToString().Trim();
									}
								}
								else
								{
									this.txtEmail.Text=dtbAux.Rows[0]["EmailTMS"].ToString();
								}

								// FindString matches the first item that begins with the stored
								// type; if none matches it returns -1, which clears the selection.
								cboUserType.SelectedIndex=cboUserType.FindString(dtbAux.Rows[0]["UserType"].ToString());
								this.chkIsReportTo.Checked= dtbAux.Rows[0]["IsReportTo"].ToString()=="Y";

								// GENERIC users have no employee, so the employee fields are
								// cleared. In Modify, a blank EmpName falls back to EmpNameAux.
								if (this.cboUserType.Text!="GENERIC")
								{
									this.txtEmp.Text=dtbAux.Rows[0]["Emp"].ToString();
									this.lblEmpName.Text=dtbAux.Rows[0]["EmpName"].ToString();
									if (m_strOperation.Equals("M"))
									{
										if (dtbAux.Rows[0]["EmpName"].ToString().Trim().Equals(string.Empty))
										{
											lblEmpName.Text=dtbAux.Rows[0]["EmpNameAux"].ToString();
										}
									}
								}
								else
								{
									this.txtEmp.Text="";
									this.lblEmpName.Text="";
								}

								// Only "N", in either case, unchecks replication; any other value,
								// including empty, checks it.
								if (dtbAux.Rows[0]["ReplicationStatus"].ToString().ToUpper().Equals("N"))
									chkShowReplication.Checked=false;
								else
									chkShowReplication.Checked=true;

								GetMenu();
								tabAccess.SelectedIndex=0;

								// Add never gets this far, so this branch is only taken in Modify:
								// it shows every access row and locks the details when View is
								// disabled. Delete and View show only the selected rows.
								if (m_strOperation=="A" || m_strOperation=="M")
								{
									rdbRoleOnlySel.Checked=false;
									rdbAll.Checked=true;
									
									if (!btntlbView.Enabled)
										Tools.LockCtrl(this.grbUserDetails);
								}
								else
								{
									rdbRoleOnlySel.Checked=true;
									rdbOnlySel.Checked=true;
								}

								RefreshRoles();
								RefreshMenu();
								RefreshCompany();

								// With one company, the access tab handler runs again so its grids
								// show that company without a selection.
								dtbTemp = COMMON.GetInfo.GetCompany(COMMON.GetInfo.Option.GetF2,"");
								if(dtbTemp.Rows.Count == 1)
								{
									tabAccess_SelectedIndexChanged(this.tabAccess,e);
								}

								if (Minono.g_SystemCode==Minono.SystemCode.FSM)
								{
									// For FSM, table 0 holds the DE/PE/ME flags, and all three are
									// cleared when it has no rows. Table 1, if returned, fills the
									// vendor grid.
									dtsAux = User.GetFSMInfo(this.txtCode.Text.Trim());
									if (dtsAux.Tables.Count>0)
									{
										if(dtsAux.Tables[0].Rows.Count>0)
										{
											chkDE.Checked = dtsAux.Tables[0].Rows[0]["DE"].ToString()=="Y";
											chkPE.Checked = dtsAux.Tables[0].Rows[0]["PE"].ToString()=="Y";
											chkME.Checked = dtsAux.Tables[0].Rows[0]["ME"].ToString()=="Y";
										}
										else
										{
											chkDE.Checked = false;
											chkPE.Checked = false;
											chkME.Checked = false;
										}

										if (dtsAux.Tables.Count>1)
											FillDataGridView(this.grdvVendors,dtsAux.Tables[1]);
									}
								}

								// Once a user is loaded the code is locked, so the details always
								// belong to the code shown until another toolbar action.
								this.txtCode.Enabled=false;
								
							}
							else
							{
								// An unknown code is refused, cleared and focused again, so the
								// user can type another one.
								MessageBox.Show("User Code does not exist",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
								this.txtCode.Text=string.Empty;
								this.txtCode.Focus();
							}
							dtbAux = null;
						}
					}
				}	
			}
			catch(Exception er)
			{
				Tools.ShowErrorMessage("txtCode_Leave",er.Message,"txtCode_Leave",this.Name);
			}
		}
		
		private bool CheckCode(string strCode)
		{
			// True when the code already exists as a user of the current system code.
			DataTable dtbTemp = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,"select UserCode from UserName WHERE SystemCode = @SystemCode AND UserCode = @UserCode",new SqlParameter[]{new SqlParameter("@SystemCode",Minono.g_SystemCode.ToString()),new SqlParameter("@UserCode",strCode)}).Tables[0];
			return (dtbTemp.Rows.Count>0);
		}

		private ArrayList GetCompanies()
		{
			ArrayList arlCompanies = new ArrayList();

			DataTable dtbCompanies = DGVTools.GetTable(this.grdCompany);
			DataRow drwTemp;
			// Returns the Company of every selected company-grid row, so a company selected for
			// two plants appears twice.
			DataRow[] drwFind = dtbCompanies.Select("Selected = 1");
			for (int i=0;i<drwFind.Length;i++)
			{
				drwTemp = drwFind[i];
				arlCompanies.Add(drwTemp["Company"].ToString());
			}
			return arlCompanies;
		}

		private string GetRoles(string strCompany)
		{
			string strRoles="";
			
			DataTable dtbRoles = (DataTable)this.grdRoles.DataSource;
			DataRow drwTemp;
			// Joins the selected role codes of one company, each padded to 8 characters. For
			// example, "ADM" and "SUP" give "ADM     SUP     ". Longer codes are not cut, and no
			// match gives "".
			DataRow[] drwFind = dtbRoles.Select("Selected = 1 AND Company = '" + strCompany + "'");
			string strCode;
					
			for (int i=0;i<drwFind.Length;i++)
			{
				drwTemp = drwFind[i];
				strCode = drwTemp["Code"].ToString();
				strCode = strCode.PadRight(8,' ');
				strRoles +=	 strCode;			
			}
			return strRoles;
		}

		private string GetNodes(string strCompany)
		{
			string strNodesList="";
			DataTable dtbAccess = (DataTable)grdAccess.DataSource;
			DataRow drwTemp;
			// Same as GetRoles but for selectable access nodes with width 6, skipping deleted
			// rows. For example, "M1" and "M20" give "M1    M20   ".
			DataRow[] drwFind = dtbAccess.Select("Selected = 1 AND AllowSel = 1 AND Company = '" + strCompany + "'");
			string strCode;
					
			for (int i=0;i<drwFind.Length;i++)
			{
				drwTemp = drwFind[i];
				
				if (drwTemp.RowState!=DataRowState.Deleted)
				{
					strCode = drwTemp["Code"].ToString();
					strCode = strCode.PadRight(6,' ');
					strNodesList +=	 strCode;
				}
			}
			return strNodesList;
		}

		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			bool bolAllAccess = false;
			ToolBarButtonClickEventArgs obj;
			string strComList="";
            
			try
			{
				if (FormValidation())
				{	
					// bolAllAccess is set when an Add or Modify of a non-GENERIC user selects any
					// access row that requires an employee ID.
					if ((m_strOperation=="A" || m_strOperation=="M") && cboUserType.Text!="GENERIC" && DGVTools.GetTable(this.grdAccess).Select("ReqEmpID = 'Y' AND Selected = 1").Length>0)
						bolAllAccess = true;
					

					// These shared fields are reset before saving, and fromConfirm marks that the
					// save began here.
					fromConfirm="Y";
					fromDown="N";
					alterCompanyList=string.Empty;
					roleList=string.Empty;

					// Clone copies only the schema, so the two tables start empty and receive just
					// the rows picked below. Delete sends them empty.
					DataTable dtbGrdAccess = DGVTools.GetTable(this.grdAccess).Clone();
					DataTable dtbGrdRoles = DGVTools.GetTable(this.grdRoles).Clone();

					// AcceptChanges commits pending grid edits, so the Select filters below read
					// the current values.
					DGVTools.GetTable(this.grdAccess).AcceptChanges();
					DGVTools.GetTable(this.grdRoles).AcceptChanges();

					if(m_strOperation=="A" || m_strOperation=="M")	
					{	
						foreach(DataRow drwcom in DGVTools.GetTable(this.grdCompany).Select("Selected = 1"))
						{
							// For each selected company, plant and access-by, the rows kept are
							// those approved or requested that are selectable and did not come
							// from a role.
							foreach(DataRow drw in DGVTools.GetTable(this.grdAccess).Select("(Apprv = 'Y' OR Req <> '') AND IsFromRole <> '*' AND AllowSel = 1 AND Company = '" + drwcom["Company"].ToString() + "' AND PlantCode = '" + drwcom["PlantCode"].ToString() + "' AND AccessBy = '" + drwcom["AccessBy"].ToString()  + "'"))
								dtbGrdAccess.Rows.Add(drw.ItemArray);

							// strComList is always empty here, so this condition only leaves out
							// roles with an empty code.
							foreach(DataRow drw in DGVTools.GetTable(this.grdRoles).Select( "(Apprv='Y' OR Req<>'') AND Company='" + drwcom["Company"].ToString() + "' AND PlantCode='" + drwcom["PlantCode"].ToString() + "' AND AccessBy = '" + drwcom["AccessBy"].ToString()  + "' AND Code<>'" + strComList + "'"))
								dtbGrdRoles.Rows.Add(drw.ItemArray);
						}
					}

					SqlParameter[] arrParam = new SqlParameter[17];
					arrParam[0] = new SqlParameter("@vchOperation", SqlDbType.VarChar, 1);
					arrParam[0].Value = m_strOperation;
					arrParam[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 15);
					arrParam[1].Value = this.txtCode.Text.Trim();
					arrParam[2] = new SqlParameter("@vchName", SqlDbType.VarChar, 40);
					arrParam[2].Value = this.txtName.Text.Trim();
			
					arrParam[3] = new SqlParameter("@vchCompany", SqlDbType.VarChar, 3);
					arrParam[3].Value = this.txtCompany.Text.Trim();			
					arrParam[4] = new SqlParameter("@vchLocation", SqlDbType.VarChar, 15);
					arrParam[4].Value = this.lblLocation.Text.Trim();
					arrParam[5] = new SqlParameter("@VCHSHOWREPLICATION", SqlDbType.Char, 1);
					if (chkShowReplication.Checked)
						arrParam[5].Value="Y";
					else
						arrParam[5].Value="N";

					arrParam[6] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
					arrParam[6].Value = Minono.g_SystemCode;

					arrParam[7] = new SqlParameter("@vchLastModifiedUser", SqlDbType.VarChar, 15);
					arrParam[7].Value = Minono.g_strUserName;
					
					arrParam[8] = new SqlParameter("@numDeptCode", SqlDbType.Int,2);
					arrParam[8].Value = Tools.IsEmptyZero(this.txtDept.Text);
					
					arrParam[9] = new SqlParameter("@vchUserType", SqlDbType.VarChar, 1);
					// Only the first letter of the user type text is sent.
					arrParam[9].Value = this.cboUserType.Text.Substring(0,1);

					arrParam[10] = new SqlParameter("@vchEmp", SqlDbType.VarChar, 6);
					// GENERIC users are saved with no employee number, whatever the box holds.
					arrParam[10].Value = (cboUserType.Text!="GENERIC"?this.txtEmp.Text:"");
				
					arrParam[11] = new SqlParameter("@vchIsReportTo", SqlDbType.VarChar, 1);
					arrParam[11].Value = (chkIsReportTo.Checked?"Y":"N");

					arrParam[12] = new SqlParameter("@vchSubType",SqlDbType.VarChar, 3);
					arrParam[12].Value = "";

					arrParam[13] = new SqlParameter("@vchIsDE",SqlDbType.VarChar, 1);
					arrParam[13].Value = (chkDE.Checked?"Y":"N");

					arrParam[14] = new SqlParameter("@vchIsPE",SqlDbType.VarChar, 1);
					arrParam[14].Value = (chkPE.Checked?"Y":"N");

					arrParam[15] = new SqlParameter("@vchIsME",SqlDbType.VarChar, 1);
					arrParam[15].Value = (chkME.Checked?"Y":"N");

					arrParam[16] = new SqlParameter("@vchEmail",SqlDbType.VarChar, 50);
					arrParam[16].Value = this.txtEmail.Text.Trim();

					//Operation with the db
					switch(m_strOperation)
					{
						case "A":
							if (AddModUser(arrParam,dtbGrdAccess,dtbGrdRoles,DGVTools.GetTable(this.grdvVendors),bolAllAccess))
							{
							}
							
							break;

						case "M":
							if (AddModUser(arrParam,dtbGrdAccess,dtbGrdRoles,DGVTools.GetTable(this.grdvVendors),bolAllAccess))
							{
							}
							
							break;

						case "D":
							// A delete runs only after a Yes. On success the code is cleared, so
							// the View replayed below opens an empty screen.
							if (MessageBox.Show("Are you sure, do you want to delete?",Minono.g_SystemCode.ToString(),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
							{
								if (AddModUser(arrParam,dtbGrdAccess,dtbGrdRoles,DGVTools.GetTable(this.grdvVendors),bolAllAccess))
								{
									this.txtCode.Text="";
								}
							}
							break;
					}


					//Visualizar registro en modo consulta
					obj=new ToolBarButtonClickEventArgs(btntlbView);
					// View is replayed after every branch, whether it succeeded, failed or was
					// declined. Because the detail page is showing, the kept code is reloaded
					// read-only.
					tlbUser_ButtonClick(this.tlbUser,obj);

					btnConfirm.BackColor=Color.Transparent;
					// If search results exist, Go takes the save color to show they may be stale
					// after the change.
					if (DGVTools.GetTable(this.grdSearch).Rows.Count>0)
						btnGo.BackColor=AppConstants.ColorSaveKey;
				}
			}
			catch(Exception er)
			{
				Tools.ShowErrorMessage("Button COnform Click",er.Message,"btnConfirm_Click",this.Name);
			}
		}
		#endregion



	}
}
