namespace MINONO.Shared
{
	partial class frmUsers
	{
		/// <summary>
		/// Creates the screen's controls, places them on their tabs and groups, and wires their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tlbUser = new System.Windows.Forms.ToolBar();
			this.tbcGroups = new System.Windows.Forms.TabControl();
			this.tbpSearch = new System.Windows.Forms.TabPage();
			this.tbpDetails = new System.Windows.Forms.TabPage();
			this.grbSearch = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtSCompany = new System.Windows.Forms.TextBox();
			this.lblSWhs = new System.Windows.Forms.Label();
			this.txtSWhs = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.txtSRole = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSUser = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.txtSECompany = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.txtSDept = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.chkShowNormal = new System.Windows.Forms.CheckBox();
			this.chkShowGeneric = new System.Windows.Forms.CheckBox();
			this.chkShowSysMgr = new System.Windows.Forms.CheckBox();
			this.chkShowDeptName = new System.Windows.Forms.CheckBox();
			this.chkShowUserName = new System.Windows.Forms.CheckBox();
			this.chkViewUserInfo = new System.Windows.Forms.CheckBox();
			this.chkViewModuleMenu = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cboModule = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cboMenu = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cboOption = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cboAccess = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdbOnlySelSearch = new System.Windows.Forms.RadioButton();
			this.rdbOnlyReqSearch = new System.Windows.Forms.RadioButton();
			this.btnGo = new System.Windows.Forms.Button();
			this.grbSearchDetails = new System.Windows.Forms.GroupBox();
			this.btnEditAccess = new System.Windows.Forms.Button();
			this.btnExp2Excel = new System.Windows.Forms.Button();
			this.btnViewReport = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.lblApprovalTypeSearch = new System.Windows.Forms.Label();
			this.lblNotApprovedS = new System.Windows.Forms.Label();
			this.grbAccess = new System.Windows.Forms.GroupBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtUserAccess = new System.Windows.Forms.TextBox();
			this.lblUserNameAccess = new System.Windows.Forms.Label();
			this.lblCompanyAccess = new System.Windows.Forms.Label();
			this.txtCompanyAccess = new System.Windows.Forms.TextBox();
			this.lblPlantAccess = new System.Windows.Forms.Label();
			this.txtPlantAccess = new System.Windows.Forms.TextBox();
			this.lblExpire = new System.Windows.Forms.Label();
			this.dtExpire = new System.Windows.Forms.DateTimePicker();
			this.lblAccessByS = new System.Windows.Forms.Label();
			this.btnDownAccess = new System.Windows.Forms.Button();
			this.btnSaveAccess = new System.Windows.Forms.Button();
			this.btnCancelAccess = new System.Windows.Forms.Button();
			this.grdSearch = new System.Windows.Forms.DataGridView();
			this.grbUserDetails = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.chkShowReplication = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.lblWCO = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.txtDept = new System.Windows.Forms.TextBox();
			this.lblDeptE = new System.Windows.Forms.Label();
			this.lblDeptNameE = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.cboUserType = new System.Windows.Forms.ComboBox();
			this.lblUserTypeE = new System.Windows.Forms.Label();
			this.chkIsReportTo = new System.Windows.Forms.CheckBox();
			this.label32 = new System.Windows.Forms.Label();
			this.txtEmp = new System.Windows.Forms.TextBox();
			this.lblEmpName = new System.Windows.Forms.Label();
			this.pnlRoles = new System.Windows.Forms.Panel();
			this.chkDE = new System.Windows.Forms.CheckBox();
			this.chkPE = new System.Windows.Forms.CheckBox();
			this.chkME = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.lblUpdUser = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.lblUpdDate = new System.Windows.Forms.Label();
			this.tabAccess = new System.Windows.Forms.TabControl();
			this.tpgCompany = new System.Windows.Forms.TabPage();
			this.tpgAccess = new System.Windows.Forms.TabPage();
			this.tbpVendors = new System.Windows.Forms.TabPage();
			this.grdCompany = new System.Windows.Forms.DataGridView();
			this.lblCompanyCaption = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblPlantCaption = new System.Windows.Forms.Label();
			this.lblPlant = new System.Windows.Forms.Label();
			this.lblNotApproved = new System.Windows.Forms.Label();
			this.lblBy = new System.Windows.Forms.Label();
			this.lblAccessBy = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.cboFilterModule = new System.Windows.Forms.ComboBox();
			this.btnExp = new System.Windows.Forms.Button();
			this.btnExpAll = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdbAll = new System.Windows.Forms.RadioButton();
			this.rdbOnlySel = new System.Windows.Forms.RadioButton();
			this.rdbOnlyReq = new System.Windows.Forms.RadioButton();
			this.rdbOnlyCustom = new System.Windows.Forms.RadioButton();
			this.rdbOnlyFromRole = new System.Windows.Forms.RadioButton();
			this.cboRoles = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rdbRoleAll = new System.Windows.Forms.RadioButton();
			this.rdbRoleOnlySel = new System.Windows.Forms.RadioButton();
			this.rdbRoleOnlyReq = new System.Windows.Forms.RadioButton();
			this.grdRoles = new System.Windows.Forms.DataGridView();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.grdAccess = new System.Windows.Forms.DataGridView();
			this.grdvVendors = new System.Windows.Forms.DataGridView();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.btntlbAdd = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.btntlbMod = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.btntlbApprove = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.btntlbDelete = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator4 = new System.Windows.Forms.ToolBarButton();
			this.btntlbRequest = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator5 = new System.Windows.Forms.ToolBarButton();
			this.btntlbView = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator6 = new System.Windows.Forms.ToolBarButton();
			this.btntlbSimulate = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator7 = new System.Windows.Forms.ToolBarButton();
			this.btntlbSimulatePIN = new System.Windows.Forms.ToolBarButton();
			this.imlCustomerStatus = new System.Windows.Forms.ImageList(this.components);
			this.cmsGridActions = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			// tlbUser
			this.tlbUser.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] { this.btntlbAdd, this.btntlbSeparator1, this.btntlbMod, this.btntlbSeparator2, this.btntlbApprove, this.btntlbSeparator3, this.btntlbDelete, this.btntlbSeparator4, this.btntlbRequest, this.btntlbSeparator5, this.btntlbView, this.btntlbSeparator6, this.btntlbSimulate, this.btntlbSeparator7, this.btntlbSimulatePIN });
			this.btntlbAdd.Text = "Add";
			this.btntlbAdd.ToolTipText = "Add";
			this.btntlbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbMod.Text = "Modify";
			this.btntlbMod.ToolTipText = "Modify";
			this.btntlbSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbApprove.Text = "Approve";
			this.btntlbApprove.ToolTipText = "Approve";
			this.btntlbSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbDelete.Text = "Delete";
			this.btntlbDelete.ToolTipText = "Delete";
			this.btntlbSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbRequest.Text = "Request";
			this.btntlbRequest.ToolTipText = "Request";
			this.btntlbSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbView.Text = "View";
			this.btntlbView.ToolTipText = "View";
			this.btntlbSeparator6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbSimulate.Text = "Simulate";
			this.btntlbSimulate.ToolTipText = "Simulate";
			this.btntlbSeparator7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.btntlbSimulatePIN.Text = "Simulate PIN";
			this.btntlbSimulatePIN.ToolTipText = "Simulate PIN";
			// cmsGridActions
			this.cmsGridActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuDelete });
			this.mnuDelete.Name = "mnuDelete";
			this.mnuDelete.Text = "Delete";
			this.imlCustomerStatus.ImageSize = new System.Drawing.Size(16, 16);
			this.cboUserType.Items.AddRange(new object[] { "GENERIC", "SYSMGR", "NORMAL" });
			// tlbUser
			this.tlbUser.Name = "tlbUser";
			this.tlbUser.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tlbUser.ShowToolTips = true;
			this.tlbUser.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tlbUser.DropDownArrows = true;
			this.Controls.Add(this.tlbUser);
			// tbcGroups
			this.tbcGroups.Name = "tbcGroups";
			this.tbcGroups.Location = new System.Drawing.Point(4, 46);
			this.tbcGroups.Size = new System.Drawing.Size(988, 600);
			this.tbcGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.Controls.Add(this.tbcGroups);
			// tbpSearch
			this.tbpSearch.Name = "tbpSearch";
			this.tbpSearch.Location = new System.Drawing.Point(4, 22);
			this.tbpSearch.Size = new System.Drawing.Size(980, 574);
			this.tbpSearch.Text = "Search";
			this.tbpSearch.UseVisualStyleBackColor = true;
			this.tbcGroups.TabPages.Add(this.tbpSearch);
			// tbpDetails
			this.tbpDetails.Name = "tbpDetails";
			this.tbpDetails.Location = new System.Drawing.Point(4, 22);
			this.tbpDetails.Size = new System.Drawing.Size(980, 574);
			this.tbpDetails.Text = "Details";
			this.tbpDetails.UseVisualStyleBackColor = true;
			this.tbcGroups.TabPages.Add(this.tbpDetails);
			// grbSearch
			this.grbSearch.Name = "grbSearch";
			this.grbSearch.Location = new System.Drawing.Point(6, 4);
			this.grbSearch.Size = new System.Drawing.Size(968, 150);
			this.grbSearch.Text = "Search By";
			this.tbpSearch.Controls.Add(this.grbSearch);
			// label7
			this.label7.Name = "label7";
			this.label7.Location = new System.Drawing.Point(10, 22);
			this.label7.Size = new System.Drawing.Size(70, 20);
			this.label7.Text = "Company";
			this.label7.AutoSize = false;
			this.grbSearch.Controls.Add(this.label7);
			// txtSCompany
			this.txtSCompany.Name = "txtSCompany";
			this.txtSCompany.Location = new System.Drawing.Point(80, 19);
			this.txtSCompany.Size = new System.Drawing.Size(60, 20);
			this.txtSCompany.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSCompany.MaxLength = 3;
			this.grbSearch.Controls.Add(this.txtSCompany);
			// lblSWhs
			this.lblSWhs.Name = "lblSWhs";
			this.lblSWhs.Location = new System.Drawing.Point(150, 22);
			this.lblSWhs.Size = new System.Drawing.Size(40, 20);
			this.lblSWhs.Text = "Plant";
			this.lblSWhs.AutoSize = false;
			this.grbSearch.Controls.Add(this.lblSWhs);
			// txtSWhs
			this.txtSWhs.Name = "txtSWhs";
			this.txtSWhs.Location = new System.Drawing.Point(195, 19);
			this.txtSWhs.Size = new System.Drawing.Size(60, 20);
			this.txtSWhs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSWhs.MaxLength = 3;
			this.grbSearch.Controls.Add(this.txtSWhs);
			// label18
			this.label18.Name = "label18";
			this.label18.Location = new System.Drawing.Point(265, 22);
			this.label18.Size = new System.Drawing.Size(40, 20);
			this.label18.Text = "Role";
			this.label18.AutoSize = false;
			this.grbSearch.Controls.Add(this.label18);
			// txtSRole
			this.txtSRole.Name = "txtSRole";
			this.txtSRole.Location = new System.Drawing.Point(305, 19);
			this.txtSRole.Size = new System.Drawing.Size(80, 20);
			this.txtSRole.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSRole.MaxLength = 8;
			this.grbSearch.Controls.Add(this.txtSRole);
			// label2
			this.label2.Name = "label2";
			this.label2.Location = new System.Drawing.Point(395, 22);
			this.label2.Size = new System.Drawing.Size(40, 20);
			this.label2.Text = "User";
			this.label2.AutoSize = false;
			this.grbSearch.Controls.Add(this.label2);
			// txtSUser
			this.txtSUser.Name = "txtSUser";
			this.txtSUser.Location = new System.Drawing.Point(435, 19);
			this.txtSUser.Size = new System.Drawing.Size(110, 20);
			this.txtSUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSUser.MaxLength = 15;
			this.grbSearch.Controls.Add(this.txtSUser);
			// label30
			this.label30.Name = "label30";
			this.label30.Location = new System.Drawing.Point(555, 22);
			this.label30.Size = new System.Drawing.Size(75, 20);
			this.label30.Text = "Working Co.";
			this.label30.AutoSize = false;
			this.grbSearch.Controls.Add(this.label30);
			// txtSECompany
			this.txtSECompany.Name = "txtSECompany";
			this.txtSECompany.Location = new System.Drawing.Point(630, 19);
			this.txtSECompany.Size = new System.Drawing.Size(50, 20);
			this.txtSECompany.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSECompany.MaxLength = 3;
			this.grbSearch.Controls.Add(this.txtSECompany);
			// label26
			this.label26.Name = "label26";
			this.label26.Location = new System.Drawing.Point(690, 22);
			this.label26.Size = new System.Drawing.Size(40, 20);
			this.label26.Text = "Dept.";
			this.label26.AutoSize = false;
			this.grbSearch.Controls.Add(this.label26);
			// txtSDept
			this.txtSDept.Name = "txtSDept";
			this.txtSDept.Location = new System.Drawing.Point(730, 19);
			this.txtSDept.Size = new System.Drawing.Size(50, 20);
			this.txtSDept.MaxLength = 6;
			this.grbSearch.Controls.Add(this.txtSDept);
			// label28
			this.label28.Name = "label28";
			this.label28.Location = new System.Drawing.Point(790, 22);
			this.label28.Size = new System.Drawing.Size(70, 20);
			this.label28.Text = "User Types";
			this.label28.AutoSize = false;
			this.grbSearch.Controls.Add(this.label28);
			// chkShowNormal
			this.chkShowNormal.Name = "chkShowNormal";
			this.chkShowNormal.Location = new System.Drawing.Point(10, 48);
			this.chkShowNormal.Size = new System.Drawing.Size(80, 20);
			this.chkShowNormal.Text = "Normal";
			this.chkShowNormal.Checked = true;
			this.grbSearch.Controls.Add(this.chkShowNormal);
			// chkShowGeneric
			this.chkShowGeneric.Name = "chkShowGeneric";
			this.chkShowGeneric.Location = new System.Drawing.Point(95, 48);
			this.chkShowGeneric.Size = new System.Drawing.Size(80, 20);
			this.chkShowGeneric.Text = "Generic";
			this.chkShowGeneric.Checked = true;
			this.grbSearch.Controls.Add(this.chkShowGeneric);
			// chkShowSysMgr
			this.chkShowSysMgr.Name = "chkShowSysMgr";
			this.chkShowSysMgr.Location = new System.Drawing.Point(180, 48);
			this.chkShowSysMgr.Size = new System.Drawing.Size(90, 20);
			this.chkShowSysMgr.Text = "Sys. Mgr.";
			this.chkShowSysMgr.Checked = true;
			this.grbSearch.Controls.Add(this.chkShowSysMgr);
			// chkShowDeptName
			this.chkShowDeptName.Name = "chkShowDeptName";
			this.chkShowDeptName.Location = new System.Drawing.Point(290, 48);
			this.chkShowDeptName.Size = new System.Drawing.Size(120, 20);
			this.chkShowDeptName.Text = "Show Dept. Name";
			this.grbSearch.Controls.Add(this.chkShowDeptName);
			// chkShowUserName
			this.chkShowUserName.Name = "chkShowUserName";
			this.chkShowUserName.Location = new System.Drawing.Point(415, 48);
			this.chkShowUserName.Size = new System.Drawing.Size(120, 20);
			this.chkShowUserName.Text = "Show User Name";
			this.chkShowUserName.Checked = true;
			this.grbSearch.Controls.Add(this.chkShowUserName);
			// chkViewUserInfo
			this.chkViewUserInfo.Name = "chkViewUserInfo";
			this.chkViewUserInfo.Location = new System.Drawing.Point(540, 48);
			this.chkViewUserInfo.Size = new System.Drawing.Size(120, 20);
			this.chkViewUserInfo.Text = "View User Info";
			this.chkViewUserInfo.Checked = true;
			this.grbSearch.Controls.Add(this.chkViewUserInfo);
			// chkViewModuleMenu
			this.chkViewModuleMenu.Name = "chkViewModuleMenu";
			this.chkViewModuleMenu.Location = new System.Drawing.Point(665, 48);
			this.chkViewModuleMenu.Size = new System.Drawing.Size(140, 20);
			this.chkViewModuleMenu.Text = "View Module/Menu";
			this.grbSearch.Controls.Add(this.chkViewModuleMenu);
			// label4
			this.label4.Name = "label4";
			this.label4.Location = new System.Drawing.Point(10, 80);
			this.label4.Size = new System.Drawing.Size(50, 20);
			this.label4.Text = "Module";
			this.label4.AutoSize = false;
			this.grbSearch.Controls.Add(this.label4);
			// cboModule
			this.cboModule.Name = "cboModule";
			this.cboModule.Location = new System.Drawing.Point(60, 77);
			this.cboModule.Size = new System.Drawing.Size(150, 21);
			this.cboModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grbSearch.Controls.Add(this.cboModule);
			// label5
			this.label5.Name = "label5";
			this.label5.Location = new System.Drawing.Point(220, 80);
			this.label5.Size = new System.Drawing.Size(40, 20);
			this.label5.Text = "Menu";
			this.label5.AutoSize = false;
			this.grbSearch.Controls.Add(this.label5);
			// cboMenu
			this.cboMenu.Name = "cboMenu";
			this.cboMenu.Location = new System.Drawing.Point(260, 77);
			this.cboMenu.Size = new System.Drawing.Size(150, 21);
			this.cboMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grbSearch.Controls.Add(this.cboMenu);
			// label6
			this.label6.Name = "label6";
			this.label6.Location = new System.Drawing.Point(420, 80);
			this.label6.Size = new System.Drawing.Size(50, 20);
			this.label6.Text = "Option";
			this.label6.AutoSize = false;
			this.grbSearch.Controls.Add(this.label6);
			// cboOption
			this.cboOption.Name = "cboOption";
			this.cboOption.Location = new System.Drawing.Point(470, 77);
			this.cboOption.Size = new System.Drawing.Size(200, 21);
			this.cboOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grbSearch.Controls.Add(this.cboOption);
			// label8
			this.label8.Name = "label8";
			this.label8.Location = new System.Drawing.Point(680, 80);
			this.label8.Size = new System.Drawing.Size(50, 20);
			this.label8.Text = "Access";
			this.label8.AutoSize = false;
			this.grbSearch.Controls.Add(this.label8);
			// cboAccess
			this.cboAccess.Name = "cboAccess";
			this.cboAccess.Location = new System.Drawing.Point(730, 77);
			this.cboAccess.Size = new System.Drawing.Size(130, 21);
			this.cboAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grbSearch.Controls.Add(this.cboAccess);
			// groupBox2
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Location = new System.Drawing.Point(10, 102);
			this.groupBox2.Size = new System.Drawing.Size(400, 40);
			this.grbSearch.Controls.Add(this.groupBox2);
			// rdbOnlySelSearch
			this.rdbOnlySelSearch.Name = "rdbOnlySelSearch";
			this.rdbOnlySelSearch.Location = new System.Drawing.Point(8, 13);
			this.rdbOnlySelSearch.Size = new System.Drawing.Size(150, 22);
			this.rdbOnlySelSearch.Text = "Only Selected";
			this.rdbOnlySelSearch.Checked = true;
			this.groupBox2.Controls.Add(this.rdbOnlySelSearch);
			// rdbOnlyReqSearch
			this.rdbOnlyReqSearch.Name = "rdbOnlyReqSearch";
			this.rdbOnlyReqSearch.Location = new System.Drawing.Point(165, 13);
			this.rdbOnlyReqSearch.Size = new System.Drawing.Size(150, 22);
			this.rdbOnlyReqSearch.Text = "Only Requests";
			this.groupBox2.Controls.Add(this.rdbOnlyReqSearch);
			// btnGo
			this.btnGo.Name = "btnGo";
			this.btnGo.Location = new System.Drawing.Point(880, 110);
			this.btnGo.Size = new System.Drawing.Size(75, 28);
			this.btnGo.Text = "Go";
			this.grbSearch.Controls.Add(this.btnGo);
			// grbSearchDetails
			this.grbSearchDetails.Name = "grbSearchDetails";
			this.grbSearchDetails.Location = new System.Drawing.Point(6, 158);
			this.grbSearchDetails.Size = new System.Drawing.Size(968, 410);
			this.grbSearchDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.tbpSearch.Controls.Add(this.grbSearchDetails);
			// btnEditAccess
			this.btnEditAccess.Name = "btnEditAccess";
			this.btnEditAccess.Location = new System.Drawing.Point(8, 16);
			this.btnEditAccess.Size = new System.Drawing.Size(100, 26);
			this.btnEditAccess.Text = "Edit Access";
			this.grbSearchDetails.Controls.Add(this.btnEditAccess);
			// btnExp2Excel
			this.btnExp2Excel.Name = "btnExp2Excel";
			this.btnExp2Excel.Location = new System.Drawing.Point(114, 16);
			this.btnExp2Excel.Size = new System.Drawing.Size(100, 26);
			this.btnExp2Excel.Text = "Excel";
			this.grbSearchDetails.Controls.Add(this.btnExp2Excel);
			// btnViewReport
			this.btnViewReport.Name = "btnViewReport";
			this.btnViewReport.Location = new System.Drawing.Point(220, 16);
			this.btnViewReport.Size = new System.Drawing.Size(100, 26);
			this.btnViewReport.Text = "View Report";
			this.btnViewReport.Enabled = false;
			this.grbSearchDetails.Controls.Add(this.btnViewReport);
			// btnPrint
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Location = new System.Drawing.Point(326, 16);
			this.btnPrint.Size = new System.Drawing.Size(100, 26);
			this.btnPrint.Text = "Print";
			this.btnPrint.Visible = false;
			this.grbSearchDetails.Controls.Add(this.btnPrint);
			// lblApprovalTypeSearch
			this.lblApprovalTypeSearch.Name = "lblApprovalTypeSearch";
			this.lblApprovalTypeSearch.Location = new System.Drawing.Point(440, 20);
			this.lblApprovalTypeSearch.Size = new System.Drawing.Size(20, 20);
			this.lblApprovalTypeSearch.AutoSize = false;
			this.lblApprovalTypeSearch.Visible = false;
			this.grbSearchDetails.Controls.Add(this.lblApprovalTypeSearch);
			// lblNotApprovedS
			this.lblNotApprovedS.Name = "lblNotApprovedS";
			this.lblNotApprovedS.Location = new System.Drawing.Point(470, 20);
			this.lblNotApprovedS.Size = new System.Drawing.Size(300, 20);
			this.lblNotApprovedS.Text = "Changes will be saved as requests";
			this.lblNotApprovedS.AutoSize = false;
			this.lblNotApprovedS.ForeColor = System.Drawing.Color.Red;
			this.lblNotApprovedS.Visible = false;
			this.grbSearchDetails.Controls.Add(this.lblNotApprovedS);
			// grbAccess
			this.grbAccess.Name = "grbAccess";
			this.grbAccess.Location = new System.Drawing.Point(4, 44);
			this.grbAccess.Size = new System.Drawing.Size(958, 58);
			this.grbAccess.Visible = false;
			this.grbSearchDetails.Controls.Add(this.grbAccess);
			// label16
			this.label16.Name = "label16";
			this.label16.Location = new System.Drawing.Point(6, 22);
			this.label16.Size = new System.Drawing.Size(35, 20);
			this.label16.Text = "User";
			this.label16.AutoSize = false;
			this.grbAccess.Controls.Add(this.label16);
			// txtUserAccess
			this.txtUserAccess.Name = "txtUserAccess";
			this.txtUserAccess.Location = new System.Drawing.Point(41, 19);
			this.txtUserAccess.Size = new System.Drawing.Size(100, 20);
			this.txtUserAccess.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtUserAccess.MaxLength = 15;
			this.grbAccess.Controls.Add(this.txtUserAccess);
			// lblUserNameAccess
			this.lblUserNameAccess.Name = "lblUserNameAccess";
			this.lblUserNameAccess.Location = new System.Drawing.Point(145, 22);
			this.lblUserNameAccess.Size = new System.Drawing.Size(150, 20);
			this.lblUserNameAccess.AutoSize = false;
			this.grbAccess.Controls.Add(this.lblUserNameAccess);
			// lblCompanyAccess
			this.lblCompanyAccess.Name = "lblCompanyAccess";
			this.lblCompanyAccess.Location = new System.Drawing.Point(300, 22);
			this.lblCompanyAccess.Size = new System.Drawing.Size(60, 20);
			this.lblCompanyAccess.Text = "Company";
			this.lblCompanyAccess.AutoSize = false;
			this.grbAccess.Controls.Add(this.lblCompanyAccess);
			// txtCompanyAccess
			this.txtCompanyAccess.Name = "txtCompanyAccess";
			this.txtCompanyAccess.Location = new System.Drawing.Point(360, 19);
			this.txtCompanyAccess.Size = new System.Drawing.Size(45, 20);
			this.txtCompanyAccess.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCompanyAccess.MaxLength = 3;
			this.grbAccess.Controls.Add(this.txtCompanyAccess);
			// lblPlantAccess
			this.lblPlantAccess.Name = "lblPlantAccess";
			this.lblPlantAccess.Location = new System.Drawing.Point(410, 22);
			this.lblPlantAccess.Size = new System.Drawing.Size(40, 20);
			this.lblPlantAccess.Text = "Plant";
			this.lblPlantAccess.AutoSize = false;
			this.grbAccess.Controls.Add(this.lblPlantAccess);
			// txtPlantAccess
			this.txtPlantAccess.Name = "txtPlantAccess";
			this.txtPlantAccess.Location = new System.Drawing.Point(450, 19);
			this.txtPlantAccess.Size = new System.Drawing.Size(45, 20);
			this.txtPlantAccess.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtPlantAccess.MaxLength = 3;
			this.grbAccess.Controls.Add(this.txtPlantAccess);
			// lblExpire
			this.lblExpire.Name = "lblExpire";
			this.lblExpire.Location = new System.Drawing.Point(500, 22);
			this.lblExpire.Size = new System.Drawing.Size(45, 20);
			this.lblExpire.Text = "Expire";
			this.lblExpire.AutoSize = false;
			this.grbAccess.Controls.Add(this.lblExpire);
			// dtExpire
			this.dtExpire.Name = "dtExpire";
			this.dtExpire.Location = new System.Drawing.Point(545, 19);
			this.dtExpire.Size = new System.Drawing.Size(100, 20);
			this.dtExpire.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtExpire.ShowCheckBox = true;
			this.dtExpire.Checked = false;
			this.grbAccess.Controls.Add(this.dtExpire);
			// lblAccessByS
			this.lblAccessByS.Name = "lblAccessByS";
			this.lblAccessByS.Location = new System.Drawing.Point(650, 22);
			this.lblAccessByS.Size = new System.Drawing.Size(20, 20);
			this.lblAccessByS.AutoSize = false;
			this.lblAccessByS.Visible = false;
			this.grbAccess.Controls.Add(this.lblAccessByS);
			// btnDownAccess
			this.btnDownAccess.Name = "btnDownAccess";
			this.btnDownAccess.Location = new System.Drawing.Point(680, 16);
			this.btnDownAccess.Size = new System.Drawing.Size(80, 26);
			this.btnDownAccess.Text = "Down";
			this.grbAccess.Controls.Add(this.btnDownAccess);
			// btnSaveAccess
			this.btnSaveAccess.Name = "btnSaveAccess";
			this.btnSaveAccess.Location = new System.Drawing.Point(790, 16);
			this.btnSaveAccess.Size = new System.Drawing.Size(80, 26);
			this.btnSaveAccess.Text = "Save";
			this.btnSaveAccess.Enabled = false;
			this.grbSearchDetails.Controls.Add(this.btnSaveAccess);
			// btnCancelAccess
			this.btnCancelAccess.Name = "btnCancelAccess";
			this.btnCancelAccess.Location = new System.Drawing.Point(876, 16);
			this.btnCancelAccess.Size = new System.Drawing.Size(80, 26);
			this.btnCancelAccess.Text = "Cancel";
			this.btnCancelAccess.Enabled = false;
			this.grbSearchDetails.Controls.Add(this.btnCancelAccess);
			// grdSearch
			this.grdSearch.Name = "grdSearch";
			this.grdSearch.Location = new System.Drawing.Point(4, 47);
			this.grdSearch.Size = new System.Drawing.Size(958, 359);
			this.grdSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.grdSearch.AllowUserToAddRows = false;
			this.grdSearch.AllowUserToDeleteRows = false;
			this.grdSearch.ReadOnly = true;
			this.grdSearch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.grbSearchDetails.Controls.Add(this.grdSearch);
			// grbUserDetails
			this.grbUserDetails.Name = "grbUserDetails";
			this.grbUserDetails.Location = new System.Drawing.Point(6, 4);
			this.grbUserDetails.Size = new System.Drawing.Size(968, 132);
			this.tbpDetails.Controls.Add(this.grbUserDetails);
			// label1
			this.label1.Name = "label1";
			this.label1.Location = new System.Drawing.Point(10, 20);
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "User";
			this.label1.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label1);
			// txtCode
			this.txtCode.Name = "txtCode";
			this.txtCode.Location = new System.Drawing.Point(75, 17);
			this.txtCode.Size = new System.Drawing.Size(110, 20);
			this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCode.MaxLength = 15;
			this.grbUserDetails.Controls.Add(this.txtCode);
			// label9
			this.label9.Name = "label9";
			this.label9.Location = new System.Drawing.Point(195, 20);
			this.label9.Size = new System.Drawing.Size(45, 20);
			this.label9.Text = "Name";
			this.label9.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label9);
			// txtName
			this.txtName.Name = "txtName";
			this.txtName.Location = new System.Drawing.Point(240, 17);
			this.txtName.Size = new System.Drawing.Size(260, 20);
			this.txtName.MaxLength = 50;
			this.grbUserDetails.Controls.Add(this.txtName);
			// label12
			this.label12.Name = "label12";
			this.label12.Location = new System.Drawing.Point(510, 20);
			this.label12.Size = new System.Drawing.Size(45, 20);
			this.label12.Text = "E-mail";
			this.label12.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label12);
			// txtEmail
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Location = new System.Drawing.Point(555, 17);
			this.txtEmail.Size = new System.Drawing.Size(220, 20);
			this.txtEmail.MaxLength = 100;
			this.grbUserDetails.Controls.Add(this.txtEmail);
			// chkShowReplication
			this.chkShowReplication.Name = "chkShowReplication";
			this.chkShowReplication.Location = new System.Drawing.Point(790, 17);
			this.chkShowReplication.Size = new System.Drawing.Size(160, 20);
			this.chkShowReplication.Text = "Replication";
			this.grbUserDetails.Controls.Add(this.chkShowReplication);
			// label3
			this.label3.Name = "label3";
			this.label3.Location = new System.Drawing.Point(10, 46);
			this.label3.Size = new System.Drawing.Size(65, 20);
			this.label3.Text = "Working Co.";
			this.label3.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label3);
			// txtCompany
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.Location = new System.Drawing.Point(75, 43);
			this.txtCompany.Size = new System.Drawing.Size(45, 20);
			this.txtCompany.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCompany.MaxLength = 3;
			this.grbUserDetails.Controls.Add(this.txtCompany);
			// lblWCO
			this.lblWCO.Name = "lblWCO";
			this.lblWCO.Location = new System.Drawing.Point(125, 46);
			this.lblWCO.Size = new System.Drawing.Size(120, 20);
			this.lblWCO.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblWCO);
			// label25
			this.label25.Name = "label25";
			this.label25.Location = new System.Drawing.Point(250, 46);
			this.label25.Size = new System.Drawing.Size(40, 20);
			this.label25.Text = "Dept.";
			this.label25.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label25);
			// txtDept
			this.txtDept.Name = "txtDept";
			this.txtDept.Location = new System.Drawing.Point(290, 43);
			this.txtDept.Size = new System.Drawing.Size(50, 20);
			this.txtDept.MaxLength = 6;
			this.grbUserDetails.Controls.Add(this.txtDept);
			// lblDeptE
			this.lblDeptE.Name = "lblDeptE";
			this.lblDeptE.Location = new System.Drawing.Point(345, 46);
			this.lblDeptE.Size = new System.Drawing.Size(20, 20);
			this.lblDeptE.AutoSize = false;
			this.lblDeptE.Visible = false;
			this.grbUserDetails.Controls.Add(this.lblDeptE);
			// lblDeptNameE
			this.lblDeptNameE.Name = "lblDeptNameE";
			this.lblDeptNameE.Location = new System.Drawing.Point(365, 46);
			this.lblDeptNameE.Size = new System.Drawing.Size(170, 20);
			this.lblDeptNameE.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblDeptNameE);
			// label10
			this.label10.Name = "label10";
			this.label10.Location = new System.Drawing.Point(540, 46);
			this.label10.Size = new System.Drawing.Size(40, 20);
			this.label10.Text = "Type";
			this.label10.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label10);
			// cboUserType
			this.cboUserType.Name = "cboUserType";
			this.cboUserType.Location = new System.Drawing.Point(580, 43);
			this.cboUserType.Size = new System.Drawing.Size(110, 21);
			this.cboUserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grbUserDetails.Controls.Add(this.cboUserType);
			// lblUserTypeE
			this.lblUserTypeE.Name = "lblUserTypeE";
			this.lblUserTypeE.Location = new System.Drawing.Point(695, 46);
			this.lblUserTypeE.Size = new System.Drawing.Size(20, 20);
			this.lblUserTypeE.AutoSize = false;
			this.lblUserTypeE.Visible = false;
			this.grbUserDetails.Controls.Add(this.lblUserTypeE);
			// chkIsReportTo
			this.chkIsReportTo.Name = "chkIsReportTo";
			this.chkIsReportTo.Location = new System.Drawing.Point(720, 43);
			this.chkIsReportTo.Size = new System.Drawing.Size(120, 20);
			this.chkIsReportTo.Text = "Is Report To";
			this.grbUserDetails.Controls.Add(this.chkIsReportTo);
			// label32
			this.label32.Name = "label32";
			this.label32.Location = new System.Drawing.Point(10, 72);
			this.label32.Size = new System.Drawing.Size(65, 20);
			this.label32.Text = "Employee";
			this.label32.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label32);
			// txtEmp
			this.txtEmp.Name = "txtEmp";
			this.txtEmp.Location = new System.Drawing.Point(75, 69);
			this.txtEmp.Size = new System.Drawing.Size(70, 20);
			this.txtEmp.MaxLength = 8;
			this.grbUserDetails.Controls.Add(this.txtEmp);
			// lblEmpName
			this.lblEmpName.Name = "lblEmpName";
			this.lblEmpName.Location = new System.Drawing.Point(150, 72);
			this.lblEmpName.Size = new System.Drawing.Size(250, 20);
			this.lblEmpName.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblEmpName);
			// pnlRoles
			this.pnlRoles.Name = "pnlRoles";
			this.pnlRoles.Location = new System.Drawing.Point(410, 66);
			this.pnlRoles.Size = new System.Drawing.Size(250, 26);
			this.grbUserDetails.Controls.Add(this.pnlRoles);
			// chkDE
			this.chkDE.Name = "chkDE";
			this.chkDE.Location = new System.Drawing.Point(2, 3);
			this.chkDE.Size = new System.Drawing.Size(60, 20);
			this.chkDE.Text = "DE";
			this.pnlRoles.Controls.Add(this.chkDE);
			// chkPE
			this.chkPE.Name = "chkPE";
			this.chkPE.Location = new System.Drawing.Point(70, 3);
			this.chkPE.Size = new System.Drawing.Size(60, 20);
			this.chkPE.Text = "PE";
			this.pnlRoles.Controls.Add(this.chkPE);
			// chkME
			this.chkME.Name = "chkME";
			this.chkME.Location = new System.Drawing.Point(138, 3);
			this.chkME.Size = new System.Drawing.Size(60, 20);
			this.chkME.Text = "ME";
			this.pnlRoles.Controls.Add(this.chkME);
			// label14
			this.label14.Name = "label14";
			this.label14.Location = new System.Drawing.Point(10, 100);
			this.label14.Size = new System.Drawing.Size(70, 20);
			this.label14.Text = "Location";
			this.label14.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label14);
			// lblLocation
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Location = new System.Drawing.Point(80, 100);
			this.lblLocation.Size = new System.Drawing.Size(60, 20);
			this.lblLocation.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblLocation);
			// label21
			this.label21.Name = "label21";
			this.label21.Location = new System.Drawing.Point(150, 100);
			this.label21.Size = new System.Drawing.Size(80, 20);
			this.label21.Text = "Modified By";
			this.label21.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label21);
			// lblUpdUser
			this.lblUpdUser.Name = "lblUpdUser";
			this.lblUpdUser.Location = new System.Drawing.Point(230, 100);
			this.lblUpdUser.Size = new System.Drawing.Size(120, 20);
			this.lblUpdUser.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblUpdUser);
			// label22
			this.label22.Name = "label22";
			this.label22.Location = new System.Drawing.Point(360, 100);
			this.label22.Size = new System.Drawing.Size(40, 20);
			this.label22.Text = "Date";
			this.label22.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.label22);
			// lblUpdDate
			this.lblUpdDate.Name = "lblUpdDate";
			this.lblUpdDate.Location = new System.Drawing.Point(400, 100);
			this.lblUpdDate.Size = new System.Drawing.Size(150, 20);
			this.lblUpdDate.AutoSize = false;
			this.grbUserDetails.Controls.Add(this.lblUpdDate);
			// tabAccess
			this.tabAccess.Name = "tabAccess";
			this.tabAccess.Location = new System.Drawing.Point(6, 140);
			this.tabAccess.Size = new System.Drawing.Size(968, 430);
			this.tabAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.tbpDetails.Controls.Add(this.tabAccess);
			// tpgCompany
			this.tpgCompany.Name = "tpgCompany";
			this.tpgCompany.Location = new System.Drawing.Point(4, 22);
			this.tpgCompany.Size = new System.Drawing.Size(960, 404);
			this.tpgCompany.Text = "Companies and Plants";
			this.tpgCompany.UseVisualStyleBackColor = true;
			this.tabAccess.TabPages.Add(this.tpgCompany);
			// tpgAccess
			this.tpgAccess.Name = "tpgAccess";
			this.tpgAccess.Location = new System.Drawing.Point(4, 22);
			this.tpgAccess.Size = new System.Drawing.Size(960, 404);
			this.tpgAccess.Text = "Access";
			this.tpgAccess.UseVisualStyleBackColor = true;
			this.tabAccess.TabPages.Add(this.tpgAccess);
			// tbpVendors
			this.tbpVendors.Name = "tbpVendors";
			this.tbpVendors.Location = new System.Drawing.Point(4, 22);
			this.tbpVendors.Size = new System.Drawing.Size(960, 404);
			this.tbpVendors.Text = "Vendors";
			this.tbpVendors.UseVisualStyleBackColor = true;
			this.tabAccess.TabPages.Add(this.tbpVendors);
			// grdCompany
			this.grdCompany.Name = "grdCompany";
			this.grdCompany.Location = new System.Drawing.Point(4, 4);
			this.grdCompany.Size = new System.Drawing.Size(952, 396);
			this.grdCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.grdCompany.AllowUserToAddRows = false;
			this.grdCompany.AllowUserToDeleteRows = false;
			this.tpgCompany.Controls.Add(this.grdCompany);
			// lblCompanyCaption
			this.lblCompanyCaption.Name = "lblCompanyCaption";
			this.lblCompanyCaption.Location = new System.Drawing.Point(6, 8);
			this.lblCompanyCaption.Size = new System.Drawing.Size(60, 20);
			this.lblCompanyCaption.Text = "Company";
			this.lblCompanyCaption.AutoSize = false;
			this.tpgAccess.Controls.Add(this.lblCompanyCaption);
			// lblCompany
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Location = new System.Drawing.Point(66, 8);
			this.lblCompany.Size = new System.Drawing.Size(50, 20);
			this.lblCompany.AutoSize = false;
			this.tpgAccess.Controls.Add(this.lblCompany);
			// lblPlantCaption
			this.lblPlantCaption.Name = "lblPlantCaption";
			this.lblPlantCaption.Location = new System.Drawing.Point(120, 8);
			this.lblPlantCaption.Size = new System.Drawing.Size(40, 20);
			this.lblPlantCaption.Text = "Plant";
			this.lblPlantCaption.AutoSize = false;
			this.tpgAccess.Controls.Add(this.lblPlantCaption);
			// lblPlant
			this.lblPlant.Name = "lblPlant";
			this.lblPlant.Location = new System.Drawing.Point(160, 8);
			this.lblPlant.Size = new System.Drawing.Size(50, 20);
			this.lblPlant.AutoSize = false;
			this.tpgAccess.Controls.Add(this.lblPlant);
			// lblNotApproved
			this.lblNotApproved.Name = "lblNotApproved";
			this.lblNotApproved.Location = new System.Drawing.Point(215, 8);
			this.lblNotApproved.Size = new System.Drawing.Size(260, 20);
			this.lblNotApproved.Text = "Changes will be saved as requests";
			this.lblNotApproved.AutoSize = false;
			this.lblNotApproved.ForeColor = System.Drawing.Color.Red;
			this.lblNotApproved.Visible = false;
			this.tpgAccess.Controls.Add(this.lblNotApproved);
			// lblBy
			this.lblBy.Name = "lblBy";
			this.lblBy.Location = new System.Drawing.Point(480, 8);
			this.lblBy.Size = new System.Drawing.Size(20, 20);
			this.lblBy.AutoSize = false;
			this.lblBy.Visible = false;
			this.tpgAccess.Controls.Add(this.lblBy);
			// lblAccessBy
			this.lblAccessBy.Name = "lblAccessBy";
			this.lblAccessBy.Location = new System.Drawing.Point(500, 8);
			this.lblAccessBy.Size = new System.Drawing.Size(20, 20);
			this.lblAccessBy.AutoSize = false;
			this.lblAccessBy.Visible = false;
			this.tpgAccess.Controls.Add(this.lblAccessBy);
			// label24
			this.label24.Name = "label24";
			this.label24.Location = new System.Drawing.Point(530, 8);
			this.label24.Size = new System.Drawing.Size(50, 20);
			this.label24.Text = "Module";
			this.label24.AutoSize = false;
			this.tpgAccess.Controls.Add(this.label24);
			// cboFilterModule
			this.cboFilterModule.Name = "cboFilterModule";
			this.cboFilterModule.Location = new System.Drawing.Point(580, 5);
			this.cboFilterModule.Size = new System.Drawing.Size(150, 21);
			this.cboFilterModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tpgAccess.Controls.Add(this.cboFilterModule);
			// btnExp
			this.btnExp.Name = "btnExp";
			this.btnExp.Location = new System.Drawing.Point(740, 3);
			this.btnExp.Size = new System.Drawing.Size(100, 26);
			this.btnExp.Text = "Excel";
			this.tpgAccess.Controls.Add(this.btnExp);
			// btnExpAll
			this.btnExpAll.Name = "btnExpAll";
			this.btnExpAll.Location = new System.Drawing.Point(846, 3);
			this.btnExpAll.Size = new System.Drawing.Size(100, 26);
			this.btnExpAll.Text = "Excel (All)";
			this.tpgAccess.Controls.Add(this.btnExpAll);
			// groupBox1
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Location = new System.Drawing.Point(4, 30);
			this.groupBox1.Size = new System.Drawing.Size(620, 40);
			this.tpgAccess.Controls.Add(this.groupBox1);
			// rdbAll
			this.rdbAll.Name = "rdbAll";
			this.rdbAll.Location = new System.Drawing.Point(8, 13);
			this.rdbAll.Size = new System.Drawing.Size(60, 22);
			this.rdbAll.Text = "All";
			this.groupBox1.Controls.Add(this.rdbAll);
			// rdbOnlySel
			this.rdbOnlySel.Name = "rdbOnlySel";
			this.rdbOnlySel.Location = new System.Drawing.Point(70, 13);
			this.rdbOnlySel.Size = new System.Drawing.Size(100, 22);
			this.rdbOnlySel.Text = "Only Selected";
			this.rdbOnlySel.Checked = true;
			this.groupBox1.Controls.Add(this.rdbOnlySel);
			// rdbOnlyReq
			this.rdbOnlyReq.Name = "rdbOnlyReq";
			this.rdbOnlyReq.Location = new System.Drawing.Point(175, 13);
			this.rdbOnlyReq.Size = new System.Drawing.Size(110, 22);
			this.rdbOnlyReq.Text = "Only Requests";
			this.groupBox1.Controls.Add(this.rdbOnlyReq);
			// rdbOnlyCustom
			this.rdbOnlyCustom.Name = "rdbOnlyCustom";
			this.rdbOnlyCustom.Location = new System.Drawing.Point(290, 13);
			this.rdbOnlyCustom.Size = new System.Drawing.Size(110, 22);
			this.rdbOnlyCustom.Text = "Only Custom";
			this.groupBox1.Controls.Add(this.rdbOnlyCustom);
			// rdbOnlyFromRole
			this.rdbOnlyFromRole.Name = "rdbOnlyFromRole";
			this.rdbOnlyFromRole.Location = new System.Drawing.Point(405, 13);
			this.rdbOnlyFromRole.Size = new System.Drawing.Size(110, 22);
			this.rdbOnlyFromRole.Text = "From Role";
			this.groupBox1.Controls.Add(this.rdbOnlyFromRole);
			// cboRoles
			this.cboRoles.Name = "cboRoles";
			this.cboRoles.Location = new System.Drawing.Point(515, 12);
			this.cboRoles.Size = new System.Drawing.Size(100, 21);
			this.cboRoles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.groupBox1.Controls.Add(this.cboRoles);
			// groupBox3
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Location = new System.Drawing.Point(630, 30);
			this.groupBox3.Size = new System.Drawing.Size(326, 40);
			this.groupBox3.Text = "Roles";
			this.tpgAccess.Controls.Add(this.groupBox3);
			// rdbRoleAll
			this.rdbRoleAll.Name = "rdbRoleAll";
			this.rdbRoleAll.Location = new System.Drawing.Point(8, 13);
			this.rdbRoleAll.Size = new System.Drawing.Size(60, 22);
			this.rdbRoleAll.Text = "All";
			this.groupBox3.Controls.Add(this.rdbRoleAll);
			// rdbRoleOnlySel
			this.rdbRoleOnlySel.Name = "rdbRoleOnlySel";
			this.rdbRoleOnlySel.Location = new System.Drawing.Point(70, 13);
			this.rdbRoleOnlySel.Size = new System.Drawing.Size(110, 22);
			this.rdbRoleOnlySel.Text = "Only Selected";
			this.rdbRoleOnlySel.Checked = true;
			this.groupBox3.Controls.Add(this.rdbRoleOnlySel);
			// rdbRoleOnlyReq
			this.rdbRoleOnlyReq.Name = "rdbRoleOnlyReq";
			this.rdbRoleOnlyReq.Location = new System.Drawing.Point(185, 13);
			this.rdbRoleOnlyReq.Size = new System.Drawing.Size(120, 22);
			this.rdbRoleOnlyReq.Text = "Only Requests";
			this.groupBox3.Controls.Add(this.rdbRoleOnlyReq);
			// grdRoles
			this.grdRoles.Name = "grdRoles";
			this.grdRoles.Location = new System.Drawing.Point(630, 74);
			this.grdRoles.Size = new System.Drawing.Size(326, 324);
			this.grdRoles.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom));
			this.grdRoles.AllowUserToAddRows = false;
			this.grdRoles.AllowUserToDeleteRows = false;
			this.tpgAccess.Controls.Add(this.grdRoles);
			// groupBox4
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Visible = false;
			this.tpgAccess.Controls.Add(this.groupBox4);
			// grdAccess
			this.grdAccess.Name = "grdAccess";
			this.grdAccess.Location = new System.Drawing.Point(4, 74);
			this.grdAccess.Size = new System.Drawing.Size(620, 324);
			this.grdAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.grdAccess.AllowUserToAddRows = false;
			this.grdAccess.AllowUserToDeleteRows = false;
			this.tpgAccess.Controls.Add(this.grdAccess);
			// grdvVendors
			this.grdvVendors.Name = "grdvVendors";
			this.grdvVendors.Location = new System.Drawing.Point(4, 4);
			this.grdvVendors.Size = new System.Drawing.Size(952, 396);
			this.grdvVendors.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.grdvVendors.ContextMenuStrip = this.cmsGridActions;
			this.tbpVendors.Controls.Add(this.grdvVendors);
			// btnConfirm
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Location = new System.Drawing.Point(700, 652);
			this.btnConfirm.Size = new System.Drawing.Size(90, 30);
			this.btnConfirm.Text = "Save";
			this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.Controls.Add(this.btnConfirm);
			// btnCancel
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Location = new System.Drawing.Point(796, 652);
			this.btnCancel.Size = new System.Drawing.Size(90, 30);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.Controls.Add(this.btnCancel);
			// btnClose
			this.btnClose.Name = "btnClose";
			this.btnClose.Location = new System.Drawing.Point(892, 652);
			this.btnClose.Size = new System.Drawing.Size(90, 30);
			this.btnClose.Text = "Close";
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.Controls.Add(this.btnClose);
			// label11
			this.label11.Name = "label11";
			this.label11.AutoSize = false;
			this.label11.Visible = false;
			this.groupBox4.Controls.Add(this.label11);
			// label13
			this.label13.Name = "label13";
			this.label13.AutoSize = false;
			this.label13.Visible = false;
			this.groupBox4.Controls.Add(this.label13);
			// label15
			this.label15.Name = "label15";
			this.label15.AutoSize = false;
			this.label15.Visible = false;
			this.groupBox4.Controls.Add(this.label15);
			// label19
			this.label19.Name = "label19";
			this.label19.AutoSize = false;
			this.label19.Visible = false;
			this.groupBox4.Controls.Add(this.label19);
			// label20
			this.label20.Name = "label20";
			this.label20.AutoSize = false;
			this.label20.Visible = false;
			this.groupBox4.Controls.Add(this.label20);
			// label29
			this.label29.Name = "label29";
			this.label29.AutoSize = false;
			this.label29.Visible = false;
			this.groupBox4.Controls.Add(this.label29);
			// label31
			this.label31.Name = "label31";
			this.label31.AutoSize = false;
			this.label31.Visible = false;
			this.groupBox4.Controls.Add(this.label31);
			// label33
			this.label33.Name = "label33";
			this.label33.AutoSize = false;
			this.label33.Visible = false;
			this.groupBox4.Controls.Add(this.label33);
			// label34
			this.label34.Name = "label34";
			this.label34.AutoSize = false;
			this.label34.Visible = false;
			this.groupBox4.Controls.Add(this.label34);
			// label35
			this.label35.Name = "label35";
			this.label35.AutoSize = false;
			this.label35.Visible = false;
			this.groupBox4.Controls.Add(this.label35);
			// label36
			this.label36.Name = "label36";
			this.label36.AutoSize = false;
			this.label36.Visible = false;
			this.groupBox4.Controls.Add(this.label36);
			// label37
			this.label37.Name = "label37";
			this.label37.AutoSize = false;
			this.label37.Visible = false;
			this.groupBox4.Controls.Add(this.label37);
			// label38
			this.label38.Name = "label38";
			this.label38.AutoSize = false;
			this.label38.Visible = false;
			this.groupBox4.Controls.Add(this.label38);
			// label39
			this.label39.Name = "label39";
			this.label39.AutoSize = false;
			this.label39.Visible = false;
			this.groupBox4.Controls.Add(this.label39);
			// label40
			this.label40.Name = "label40";
			this.label40.AutoSize = false;
			this.label40.Visible = false;
			this.groupBox4.Controls.Add(this.label40);
			// label41
			this.label41.Name = "label41";
			this.label41.AutoSize = false;
			this.label41.Visible = false;
			this.groupBox4.Controls.Add(this.label41);
			// label42
			this.label42.Name = "label42";
			this.label42.AutoSize = false;
			this.label42.Visible = false;
			this.groupBox4.Controls.Add(this.label42);
			// label43
			this.label43.Name = "label43";
			this.label43.AutoSize = false;
			this.label43.Visible = false;
			this.groupBox4.Controls.Add(this.label43);
			// label44
			this.label44.Name = "label44";
			this.label44.AutoSize = false;
			this.label44.Visible = false;
			this.groupBox4.Controls.Add(this.label44);
			// label45
			this.label45.Name = "label45";
			this.label45.AutoSize = false;
			this.label45.Visible = false;
			this.groupBox4.Controls.Add(this.label45);
			// label51
			this.label51.Name = "label51";
			this.label51.AutoSize = false;
			this.label51.Visible = false;
			this.groupBox4.Controls.Add(this.label51);
			// events
			this.Load += new System.EventHandler(this.frmUsers_Load);
			this.tlbUser.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbUser_ButtonClick);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			this.btnEditAccess.Click += new System.EventHandler(this.btnEditAccess_Click);
			this.btnSaveAccess.Click += new System.EventHandler(this.btnSaveAccess_Click);
			this.btnCancelAccess.Click += new System.EventHandler(this.btnCancelAccess_Click);
			this.btnDownAccess.Click += new System.EventHandler(this.btnDownAccess_Click);
			this.btnExp.Click += new System.EventHandler(this.btnExp_Click);
			this.btnExp2Excel.Click += new System.EventHandler(this.btnExp2Excel_Click);
			this.btnExpAll.Click += new System.EventHandler(this.btnExpAll_Click);
			this.btnViewReport.Click += new System.EventHandler(this.btnViewReport_Click);
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
			this.txtCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCode_KeyPress);
			this.txtCode.Leave += new System.EventHandler(this.txtCode_Leave);
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.txtCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCompany_KeyDown);
			this.txtCompany.Leave += new System.EventHandler(this.txtCompany_Leave);
			this.txtDept.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDept_KeyDown);
			this.txtDept.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDept_KeyPress);
			this.txtDept.Leave += new System.EventHandler(this.txtDept_Leave);
			this.txtSDept.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSDept_KeyDown);
			this.txtSDept.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSDept_KeyPress);
			this.txtSDept.Leave += new System.EventHandler(this.txtSDept_Leave);
			this.txtEmp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEmp_KeyDown);
			this.txtEmp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEmp_KeyPress);
			this.txtEmp.Leave += new System.EventHandler(this.txtEmp_Leave);
			this.txtSCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSCompany_KeyDown);
			this.txtSCompany.Leave += new System.EventHandler(this.txtSCompany_Leave);
			this.txtSUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSUser_KeyDown);
			this.txtSUser.Leave += new System.EventHandler(this.txtSUser_Leave);
			this.txtSWhs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSWhs_KeyDown);
			this.txtSWhs.Leave += new System.EventHandler(this.txtSWhs_Leave);
			this.txtSRole.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSRole_KeyDown);
			this.txtSRole.Leave += new System.EventHandler(this.txtSRole_Leave);
			this.txtSECompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSECompany_KeyDown);
			this.txtSECompany.Leave += new System.EventHandler(this.txtSECompany_Leave);
			this.txtUserAccess.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUserAccess_KeyDown);
			this.txtUserAccess.Leave += new System.EventHandler(this.txtUserAccess_Leave);
			this.txtPlantAccess.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlantAccess_KeyDown);
			this.txtPlantAccess.Leave += new System.EventHandler(this.txtPlantAccess_Leave);
			this.txtCompanyAccess.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCompanyAccess_KeyDown);
			this.txtCompanyAccess.Leave += new System.EventHandler(this.txtCompanyAccess_Leave);
			this.tabAccess.SelectedIndexChanged += new System.EventHandler(this.tabAccess_SelectedIndexChanged);
			this.tabAccess.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabAccess_KeyDown);
			this.tbcGroups.SelectedIndexChanged += new System.EventHandler(this.tbcGroups_SelectedIndexChanged);
			this.cboModule.SelectedIndexChanged += new System.EventHandler(this.cboModule_SelectedIndexChanged);
			this.cboMenu.SelectedIndexChanged += new System.EventHandler(this.cboMenu_SelectedIndexChanged);
			this.cboOption.SelectedIndexChanged += new System.EventHandler(this.cboOption_SelectedIndexChanged);
			this.cboAccess.SelectedIndexChanged += new System.EventHandler(this.cboAccess_SelectedIndexChanged);
			this.cboRoles.SelectedIndexChanged += new System.EventHandler(this.cboRoles_SelectedIndexChanged);
			this.cboFilterModule.SelectedIndexChanged += new System.EventHandler(this.cboFilterModule_SelectedIndexChanged);
			this.cboUserType.SelectedIndexChanged += new System.EventHandler(this.cboUserType_SelectedIndexChanged);
			this.rdbAll.Click += new System.EventHandler(this.rdbAll_Click);
			this.rdbOnlySel.Click += new System.EventHandler(this.rdbOnlySel_Click);
			this.rdbOnlyCustom.Click += new System.EventHandler(this.rdbOnlyCustom_Click);
			this.rdbOnlyReq.Click += new System.EventHandler(this.rdbOnlyReq_Click);
			this.rdbRoleOnlySel.Click += new System.EventHandler(this.rdbRoleOnlySel_Click);
			this.rdbRoleOnlyReq.Click += new System.EventHandler(this.rdbRoleOnlyReq_Click);
			this.rdbOnlySelSearch.Click += new System.EventHandler(this.rdbOnlySelSearch_Click);
			this.rdbOnlyReqSearch.Click += new System.EventHandler(this.rdbOnlyReqSearch_Click);
			this.rdbOnlyFromRole.CheckedChanged += new System.EventHandler(this.rdbOnlyFromRole_CheckedChanged);
			this.chkShowDeptName.Click += new System.EventHandler(this.chkShowDeptName_Click);
			this.chkShowNormal.Click += new System.EventHandler(this.chkShowNormal_Click);
			this.chkShowGeneric.Click += new System.EventHandler(this.chkShowGeneric_Click);
			this.chkShowSysMgr.Click += new System.EventHandler(this.chkShowSysMgr_Click);
			this.grdSearch.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSearch_CellClick);
			this.grdSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdSearch_KeyUp);
			this.grdSearch.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdSearch_CellFormatting);
			this.grdSearch.Click += new System.EventHandler(this.grdSearch_Click);
			this.grdAccess.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdAccess_CellClick);
			this.grdAccess.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdAccess_CellFormatting);
			this.grdAccess.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdAccess_KeyUp);
			this.grdRoles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdRoles_CellClick);
			this.grdRoles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdRoles_CellFormatting);
			this.grdRoles.Leave += new System.EventHandler(this.grdRoles_Leave);
			this.grdRoles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdRoles_KeyUp);
			this.grdCompany.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCompany_CellClick);
			this.grdCompany.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCompany_CellDoubleClick);
			this.grdCompany.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdCompany_CellFormatting);
			this.grdCompany.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdCompany_KeyUp);
			this.grbSearchDetails.Enter += new System.EventHandler(this.grbSearchDetails_Enter);
			this.label1.Click += new System.EventHandler(this.label1_Click);
			this.label21.Click += new System.EventHandler(this.label21_Click);
			// frmUsers
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(996, 690);
			this.MinimumSize = new System.Drawing.Size(1012, 728);
			this.Name = "frmUsers";
			this.Text = "Users";
			this.ResumeLayout(false);
		}
	}
}
