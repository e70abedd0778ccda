/*
 * Maintains the roles of the current system and the access items each role grants, in a two-tab
 * form. The Search tab lists roles with their user counts, and the Details tab shows one role with
 * a grid of access items. The toolbar handler sets the operation (A, M, D or V) in m_strOperation,
 * clears the details and reloads the access grid through GetMenu; leaving the code box then fills
 * in the role and its access. Clicking the Selected column, or pressing Space in it, toggles an
 * item and cascades the change through the Parent3/Parent2/Parent columns. On save, AddModRole
 * runs the role procedure and rewrites RoleAccess in one transaction held in the form's connection
 * fields, and the form then returns to View mode and marks the role list for reload.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace MINONO.Shared
{
	/// <summary>
	/// Most handlers branch on m_strOperation, so that value decides what may be edited. It is ""
	/// before any toolbar press, and A, M, D or V after one.
	/// </summary>
	public class frmRoles : System.Windows.Forms.Form
	{

		/// <summary>
		/// AddModRole opens this transaction with DataManager.OpenConnection and ends it with
		/// Commit or Rollback. It is passed by ref so those DataManager calls can set it.
		/// </summary>
		private SqlTransaction sqtTransRec1 = null;
		/// <summary>
		/// The connection paired with sqtTransRec1. It is opened and closed only through the
		/// DataManager calls in AddModRole.
		/// </summary>
		private SqlConnection cnnSQL1 = null;
		/// <summary>
		/// Operation code set by tlbRole_ButtonClick: A, M, D or V, and "" until the first toolbar
		/// press.
		/// </summary>
		private string m_strOperation ="";	
		/// <summary>
		/// lvwCompanyRole1_ItemCheck reads this flag and resets it to false on every call. While it
		/// is true, the next item check there is not reverted.
		/// </summary>
		private bool firstClick = false;		// added to solve treeview checkbox first click problem
		private System.Windows.Forms.ToolBarButton btntlbAdd;
		private System.Windows.Forms.ToolBarButton btntlbSeparator1;
		private System.Windows.Forms.ToolBarButton btntlbModify;
		private System.Windows.Forms.ToolBarButton btntlbSeparator2;
		private System.Windows.Forms.ToolBarButton btntlbDelete;
		private System.Windows.Forms.ToolBarButton btntlbSeparator3;
		private System.Windows.Forms.ImageList imlRoles;
		private System.Windows.Forms.ToolBar tlbRole;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components;
		private Hashtable HTRoles = new Hashtable();
		private System.Windows.Forms.TabControl tbcGroups;
		private System.Windows.Forms.TabPage tbpSearch;
		private System.Windows.Forms.GroupBox grbSearchDetails;
		private System.Windows.Forms.DataGrid grdRole;
		private System.Windows.Forms.TabPage tbpDetails;
		private System.Windows.Forms.GroupBox grbRole;
		private System.Windows.Forms.CheckBox chkAll;
		private System.Windows.Forms.ToolBarButton btntlbView;
		/// <summary>
		/// Set after a save. The next switch to the Search tab reloads the role list once and
		/// clears the flag.
		/// </summary>
		private bool boolReload = false;
		private System.Windows.Forms.DataGrid grdAccess;
		/// <summary>
		/// While true, trvAccess_BeforeCheck lets node checks through in any operation.
		/// </summary>
		private bool boolLoading = false;
		private System.Windows.Forms.CheckBox chkOnlySelected;
		private System.Windows.Forms.Button btnExp;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ComboBox cboFilterModule;
		/// <summary>
		/// Cached column positions used by MyBackColorRole. A value of -1 means the position has
		/// not been looked up yet.
		/// </summary>
		private int iColAllowSel = -1;
		private int iColDescr = -1;
		private System.Windows.Forms.GroupBox grbRoleDetails;
		private System.Windows.Forms.Label lblAccessBy;
		private System.Windows.Forms.ComboBox cboAccessBy;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtCode;
		/// <summary>
		/// Runs parallel to the cboFilterModule items. Index 0 holds "" for ALL, and each later
		/// index holds the Module code of the description at the same combo index.
		/// </summary>
		private ArrayList aModule = new ArrayList();
		/// <summary>
		/// Hidden label holding the IsNothing value of the loaded role. A value of Y blocks
		/// deletion and any change to the role's access.
		/// </summary>
		private System.Windows.Forms.Label lblIsNothing;
		private System.Windows.Forms.Label lblRoleType;

		/// <summary>
		/// Only builds the controls. Data is loaded later, in frmRoles_Load.
		/// </summary>
		public frmRoles()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

		/// <summary>
		/// On explicit disposal, releases the designer container, which owns the image list, and
		/// then lets the base form release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRoles));
			this.tlbRole = new System.Windows.Forms.ToolBar();
			this.btntlbAdd = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.btntlbModify = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.btntlbDelete = new System.Windows.Forms.ToolBarButton();
			this.btntlbSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.btntlbView = new System.Windows.Forms.ToolBarButton();
			this.imlRoles = new System.Windows.Forms.ImageList(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbcGroups = new System.Windows.Forms.TabControl();
			this.tbpSearch = new System.Windows.Forms.TabPage();
			this.grbSearchDetails = new System.Windows.Forms.GroupBox();
			this.grdRole = new System.Windows.Forms.DataGrid();
			this.tbpDetails = new System.Windows.Forms.TabPage();
			this.grbRole = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this.cboFilterModule = new System.Windows.Forms.ComboBox();
			this.btnExp = new System.Windows.Forms.Button();
			this.chkOnlySelected = new System.Windows.Forms.CheckBox();
			this.grdAccess = new System.Windows.Forms.DataGrid();
			this.chkAll = new System.Windows.Forms.CheckBox();
			this.grbRoleDetails = new System.Windows.Forms.GroupBox();
			this.lblRoleType = new System.Windows.Forms.Label();
			this.lblIsNothing = new System.Windows.Forms.Label();
			this.lblAccessBy = new System.Windows.Forms.Label();
			this.cboAccessBy = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.tbcGroups.SuspendLayout();
			this.tbpSearch.SuspendLayout();
			this.grbSearchDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdRole)).BeginInit();
			this.tbpDetails.SuspendLayout();
			this.grbRole.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdAccess)).BeginInit();
			this.grbRoleDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlbRole
			// 
			this.tlbRole.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btntlbAdd,
																					   this.btntlbSeparator1,
																					   this.btntlbModify,
																					   this.btntlbSeparator2,
																					   this.btntlbDelete,
																					   this.btntlbSeparator3,
																					   this.btntlbView});
			this.tlbRole.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tlbRole.DropDownArrows = true;
			this.tlbRole.ImageList = this.imlRoles;
			this.tlbRole.Location = new System.Drawing.Point(0, 0);
			this.tlbRole.Name = "tlbRole";
			this.tlbRole.ShowToolTips = true;
			this.tlbRole.Size = new System.Drawing.Size(614, 28);
			this.tlbRole.TabIndex = 1;
			this.tlbRole.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbRole_ButtonClick);
			// 
			// btntlbAdd
			// 
			this.btntlbAdd.ImageIndex = 0;
			this.btntlbAdd.Name = "btntlbAdd";
			this.btntlbAdd.ToolTipText = "Add";
			// 
			// btntlbSeparator1
			// 
			this.btntlbSeparator1.Name = "btntlbSeparator1";
			this.btntlbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btntlbModify
			// 
			this.btntlbModify.ImageIndex = 1;
			this.btntlbModify.Name = "btntlbModify";
			this.btntlbModify.ToolTipText = "Modify";
			// 
			// btntlbSeparator2
			// 
			this.btntlbSeparator2.Name = "btntlbSeparator2";
			this.btntlbSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btntlbDelete
			// 
			this.btntlbDelete.ImageIndex = 2;
			this.btntlbDelete.Name = "btntlbDelete";
			this.btntlbDelete.ToolTipText = "Delete";
			// 
			// btntlbSeparator3
			// 
			this.btntlbSeparator3.Name = "btntlbSeparator3";
			this.btntlbSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btntlbView
			// 
			this.btntlbView.ImageIndex = 3;
			this.btntlbView.Name = "btntlbView";
			this.btntlbView.ToolTipText = "View";
			// 
			// imlRoles
			// 
			this.imlRoles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlRoles.ImageStream")));
			this.imlRoles.TransparentColor = System.Drawing.Color.Transparent;
			this.imlRoles.Images.SetKeyName(0, "Add.ICO");
			this.imlRoles.Images.SetKeyName(1, "Modify.ICO");
			this.imlRoles.Images.SetKeyName(2, "Delete.ICO");
			this.imlRoles.Images.SetKeyName(3, "View.ICO");
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(544, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(60, 20);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Clo&se";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnConfirm
			// 
			this.btnConfirm.Location = new System.Drawing.Point(414, 8);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(60, 20);
			this.btnConfirm.TabIndex = 2;
			this.btnConfirm.Text = "&Save";
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(480, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(60, 20);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Ca&ncel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbcGroups
			// 
			this.tbcGroups.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tbcGroups.Controls.Add(this.tbpSearch);
			this.tbcGroups.Controls.Add(this.tbpDetails);
			this.tbcGroups.Location = new System.Drawing.Point(7, 34);
			this.tbcGroups.Name = "tbcGroups";
			this.tbcGroups.SelectedIndex = 0;
			this.tbcGroups.Size = new System.Drawing.Size(599, 628);
			this.tbcGroups.TabIndex = 0;
			this.tbcGroups.SelectedIndexChanged += new System.EventHandler(this.tbcGroups_SelectedIndexChanged);
			// 
			// tbpSearch
			// 
			this.tbpSearch.Controls.Add(this.grbSearchDetails);
			this.tbpSearch.Location = new System.Drawing.Point(4, 22);
			this.tbpSearch.Name = "tbpSearch";
			this.tbpSearch.Size = new System.Drawing.Size(591, 602);
			this.tbpSearch.TabIndex = 0;
			this.tbpSearch.Text = "Search";
			// 
			// grbSearchDetails
			// 
			this.grbSearchDetails.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.grbSearchDetails.Controls.Add(this.grdRole);
			this.grbSearchDetails.Location = new System.Drawing.Point(8, 3);
			this.grbSearchDetails.Name = "grbSearchDetails";
			this.grbSearchDetails.Size = new System.Drawing.Size(576, 587);
			this.grbSearchDetails.TabIndex = 0;
			this.grbSearchDetails.TabStop = false;
			this.grbSearchDetails.Text = "Search Details";
			// 
			// grdRole
			// 
			this.grdRole.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.grdRole.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
			this.grdRole.CaptionVisible = false;
			this.grdRole.DataMember = "";
			this.grdRole.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdRole.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdRole.Location = new System.Drawing.Point(7, 19);
			this.grdRole.Name = "grdRole";
			this.grdRole.PreferredColumnWidth = 100;
			this.grdRole.ReadOnly = true;
			this.grdRole.Size = new System.Drawing.Size(563, 562);
			this.grdRole.TabIndex = 1;
			this.grdRole.TabStop = false;
			// 
			// tbpDetails
			// 
			this.tbpDetails.Controls.Add(this.grbRole);
			this.tbpDetails.Controls.Add(this.grbRoleDetails);
			this.tbpDetails.Location = new System.Drawing.Point(4, 22);
			this.tbpDetails.Name = "tbpDetails";
			this.tbpDetails.Size = new System.Drawing.Size(591, 602);
			this.tbpDetails.TabIndex = 1;
			this.tbpDetails.Text = "Details";
			// 
			// grbRole
			// 
			this.grbRole.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.grbRole.Controls.Add(this.label24);
			this.grbRole.Controls.Add(this.cboFilterModule);
			this.grbRole.Controls.Add(this.btnExp);
			this.grbRole.Controls.Add(this.chkOnlySelected);
			this.grbRole.Controls.Add(this.grdAccess);
			this.grbRole.Controls.Add(this.chkAll);
			this.grbRole.Location = new System.Drawing.Point(3, 79);
			this.grbRole.Name = "grbRole";
			this.grbRole.Size = new System.Drawing.Size(581, 520);
			this.grbRole.TabIndex = 1;
			this.grbRole.TabStop = false;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(416, 14);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(45, 13);
			this.label24.TabIndex = 0;
			this.label24.Text = "Module:";
			// 
			// cboFilterModule
			// 
			this.cboFilterModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilterModule.FormattingEnabled = true;
			this.cboFilterModule.Location = new System.Drawing.Point(462, 14);
			this.cboFilterModule.MaxDropDownItems = 20;
			this.cboFilterModule.Name = "cboFilterModule";
			this.cboFilterModule.Size = new System.Drawing.Size(113, 21);
			this.cboFilterModule.TabIndex = 1;
			this.cboFilterModule.SelectedIndexChanged += new System.EventHandler(this.cboFilterModule_SelectedIndexChanged);
			// 
			// btnExp
			// 
			this.btnExp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnExp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnExp.Image = ((System.Drawing.Image)(resources.GetObject("btnExp.Image")));
			this.btnExp.Location = new System.Drawing.Point(434, 482);
			this.btnExp.Name = "btnExp";
			this.btnExp.Size = new System.Drawing.Size(76, 23);
			this.btnExp.TabIndex = 3;
			this.btnExp.Text = "&Export";
			this.btnExp.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.btnExp.Click += new System.EventHandler(this.btnExp_Click);
			// 
			// chkOnlySelected
			// 
			this.chkOnlySelected.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.chkOnlySelected.Checked = true;
			this.chkOnlySelected.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOnlySelected.Location = new System.Drawing.Point(6, 487);
			this.chkOnlySelected.Name = "chkOnlySelected";
			this.chkOnlySelected.Size = new System.Drawing.Size(137, 17);
			this.chkOnlySelected.TabIndex = 2;
			this.chkOnlySelected.Text = "Show only selected";
			this.chkOnlySelected.Click += new System.EventHandler(this.chkOnlySelected_Click);
			// 
			// grdAccess
			// 
			this.grdAccess.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.grdAccess.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
			this.grdAccess.CaptionVisible = false;
			this.grdAccess.DataMember = "";
			this.grdAccess.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdAccess.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdAccess.Location = new System.Drawing.Point(6, 41);
			this.grdAccess.Name = "grdAccess";
			this.grdAccess.PreferredColumnWidth = 180;
			this.grdAccess.Size = new System.Drawing.Size(569, 435);
			this.grdAccess.TabIndex = 2;
			this.grdAccess.TabStop = false;
			this.grdAccess.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdAccess_KeyUp);
			this.grdAccess.Click += new System.EventHandler(this.grdAccess_Click);
			// 
			// chkAll
			// 
			this.chkAll.Location = new System.Drawing.Point(26, 360);
			this.chkAll.Name = "chkAll";
			this.chkAll.Size = new System.Drawing.Size(104, 24);
			this.chkAll.TabIndex = 1;
			this.chkAll.Text = "Check All";
			// 
			// grbRoleDetails
			// 
			this.grbRoleDetails.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grbRoleDetails.Controls.Add(this.lblRoleType);
			this.grbRoleDetails.Controls.Add(this.lblIsNothing);
			this.grbRoleDetails.Controls.Add(this.lblAccessBy);
			this.grbRoleDetails.Controls.Add(this.cboAccessBy);
			this.grbRoleDetails.Controls.Add(this.label2);
			this.grbRoleDetails.Controls.Add(this.label1);
			this.grbRoleDetails.Controls.Add(this.txtName);
			this.grbRoleDetails.Controls.Add(this.txtCode);
			this.grbRoleDetails.Location = new System.Drawing.Point(3, 3);
			this.grbRoleDetails.Name = "grbRoleDetails";
			this.grbRoleDetails.Size = new System.Drawing.Size(581, 70);
			this.grbRoleDetails.TabIndex = 0;
			this.grbRoleDetails.TabStop = false;
			this.grbRoleDetails.Text = "Role Details";
			// 
			// lblRoleType
			// 
			this.lblRoleType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblRoleType.Location = new System.Drawing.Point(126, 18);
			this.lblRoleType.Name = "lblRoleType";
			this.lblRoleType.Size = new System.Drawing.Size(100, 20);
			this.lblRoleType.TabIndex = 2;
			// 
			// lblIsNothing
			// 
			this.lblIsNothing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblIsNothing.Location = new System.Drawing.Point(374, 42);
			this.lblIsNothing.Name = "lblIsNothing";
			this.lblIsNothing.Size = new System.Drawing.Size(27, 20);
			this.lblIsNothing.TabIndex = 7;
			this.lblIsNothing.Visible = false;
			// 
			// lblAccessBy
			// 
			this.lblAccessBy.AutoSize = true;
			this.lblAccessBy.Location = new System.Drawing.Point(8, 43);
			this.lblAccessBy.Name = "lblAccessBy";
			this.lblAccessBy.Size = new System.Drawing.Size(56, 13);
			this.lblAccessBy.TabIndex = 5;
			this.lblAccessBy.Text = "Applies to:";
			// 
			// cboAccessBy
			// 
			this.cboAccessBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAccessBy.FormattingEnabled = true;
			this.cboAccessBy.Items.AddRange(new object[] {
															 "COMPANY",
															 "PLANT"});
			this.cboAccessBy.Location = new System.Drawing.Point(70, 41);
			this.cboAccessBy.Name = "cboAccessBy";
			this.cboAccessBy.Size = new System.Drawing.Size(94, 21);
			this.cboAccessBy.TabIndex = 6;
			this.cboAccessBy.SelectedIndexChanged += new System.EventHandler(this.cboAccessBy_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(245, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Name:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Code:";
			// 
			// txtName
			// 
			this.txtName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtName.Location = new System.Drawing.Point(285, 18);
			this.txtName.MaxLength = 25;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(230, 20);
			this.txtName.TabIndex = 4;
			// 
			// txtCode
			// 
			this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCode.Location = new System.Drawing.Point(45, 18);
			this.txtCode.MaxLength = 8;
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(79, 20);
			this.txtCode.TabIndex = 1;
			this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
			this.txtCode.Leave += new System.EventHandler(this.txtCode_Leave);
			// 
			// frmRoles
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(614, 673);
			this.Controls.Add(this.tbcGroups);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tlbRole);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "frmRoles";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Roles";
			this.Load += new System.EventHandler(this.frmRoles_Load);
			this.tbcGroups.ResumeLayout(false);
			this.tbpSearch.ResumeLayout(false);
			this.grbSearchDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdRole)).EndInit();
			this.tbpDetails.ResumeLayout(false);
			this.grbRole.ResumeLayout(false);
			this.grbRole.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdAccess)).EndInit();
			this.grbRoleDetails.ResumeLayout(false);
			this.grbRoleDetails.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns true when the node has at least one child, because FirstNode is null only for a
		/// leaf.
		/// </summary>
		private bool  ChildNodesCheck(TreeNode  node)
		{
			if ( node.FirstNode != null ) 
				return true ;
			else
				return false ;
		}

		/// <summary>
		/// Joins the codes of rows that are both selected and selectable, each padded on the right
		/// to six characters. For example, codes "A1" and "B22" give "A1    B22   ". Codes longer
		/// than six characters are kept whole, because PadRight never truncates. Both flag columns
		/// must parse as booleans, since an empty value makes bool.Parse throw.
		/// </summary>
		private string GetNodes()
		{
			string strNodes="";
			string strCode;
			// Walks the table's Rows rather than its view, so rows hidden by the grid filter are
			// included.
			foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
			{
				if(bool.Parse(drw["Selected"].ToString()) && bool.Parse(drw["AllowSel"].ToString()))
				{
					strCode = drw["Code"].ToString();
					strCode = strCode.PadRight(6,' ');
					strNodes = strNodes + strCode;
				}
			}
			return (strNodes);
		}
			
		/// <summary>
		/// Validates the form, copies the ticked and selectable access rows into a fresh table, and
		/// builds the five procedure parameters. It then runs AddModRole for the operation and
		/// finally reruns the View branch. Any exception, including those re-thrown by AddModRole,
		/// ends in an error box.
		/// </summary>
		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (FormValidation() == true)
				{	
					string strNodes = GetNodes();
					DataTable dtbRoleAccess ;
					// Clone copies only the columns, so dtbRoleAccess starts empty. For Delete it
					// stays empty, so UpdateRoleAccess removes every access row of the role and
					// inserts none.
					dtbRoleAccess = ((DataTable) grdAccess.DataSource).Clone();
					((DataTable) grdAccess.DataSource).AcceptChanges();
					if(m_strOperation == "A" || m_strOperation == "M")
					{
						// The AcceptChanges just above marks the grid's own edits as unchanged.
						// Copying ItemArray into the clone adds each row in the Added state, which
						// is what lets UpdateRoleAccess insert them. The filter applies the same
						// rule as GetNodes: selected and selectable.
						DataRow[] rows  = ((DataTable) grdAccess.DataSource).Select("AllowSel = 1 AND Selected = 1");
						for(int i = 0; i < rows.Length; i++)
						{
							 dtbRoleAccess.Rows.Add(rows[i].ItemArray);
						}
					}
					SqlParameter[] sqpRoles = new SqlParameter[5];
					sqpRoles[0] = new SqlParameter("@vchOperation",SqlDbType.VarChar,1);		sqpRoles[0].Value = m_strOperation;
					sqpRoles[1] = new SqlParameter("@vchRoleCode" ,SqlDbType.VarChar,8);		sqpRoles[1].Value = txtCode.Text.Trim();
					sqpRoles[2] = new SqlParameter("@vchRoleName" ,SqlDbType.VarChar,25);		sqpRoles[2].Value = txtName.Text.Trim();
					// The access-by code is the first letter of the combo text, so COMPANY gives C
					// and PLANT gives P. An empty combo text makes Substring throw, and the catch
					// below reports it.
					sqpRoles[3] = new SqlParameter("@vchAccessBy" ,SqlDbType.VarChar,1);		sqpRoles[3].Value = cboAccessBy.Text.Substring(0,1);
					sqpRoles[4] = new SqlParameter("@SystemCode" ,SqlDbType.VarChar,10);		sqpRoles[4].Value = Minono.g_SystemCode.ToString();
					// Inside each case the operation is already fixed, so a successful Add always
					// shows message 7 and a successful Modify shows message 2.
					switch(m_strOperation)
					{
						case "A":
							if (AddModRole(sqpRoles, dtbRoleAccess)== true)
							{
								if(m_strOperation=="A")
								{
									ShowMessage(7);
								}
								else
								{
									ShowMessage(2);
								}
							}
							break;
						case "M":
							if (AddModRole(sqpRoles, dtbRoleAccess)== true)
							{
								if(m_strOperation=="A")
								{
									ShowMessage(7);
								}
								else
								{
									ShowMessage(2);
								}
							}
							break;
						case "D":
							// Answering No leaves the database untouched, but the View refresh
							// below still runs.
							if (MessageBox.Show("Do you want to delete the role?",Minono.g_SystemCode.ToString(),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
							{
								// 'D' is a char here; AddModRole compares Value.ToString(), which
								// still gives "D".
								sqpRoles[0].Value='D';
								if (AddModRole(sqpRoles, dtbRoleAccess)== true)
								{
									ShowMessage(3);
									// With the code cleared, the View refresh below finds no role
									// to reload.
									txtCode.Text="";
								}
							}
							break;
						default:
							break;
					}
					
					// After any save the screen returns to view mode for the same role, and
					// boolReload makes the Search tab reload its list next time it is shown.
					ToolBarButtonClickEventArgs arg = new ToolBarButtonClickEventArgs(btntlbView);
					tlbRole_ButtonClick(tlbRole,arg);
					boolReload = true;
				}
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("Button Click",ex.Message,"btnConfirm_Click",this.Name);
			}
		}

		/// <summary>
		/// Runs one role save inside a single transaction. It checks the code against Roles for the
		/// operation: Add needs a new code, Modify and Delete need an existing one, and Delete also
		/// needs no UserRoles rows. It then calls AddModDelRole and rewrites RoleAccess before
		/// committing. Each refusal shows its message, rolls back and returns false. SQL errors and
		/// other errors are rolled back and re-thrown with context, while a concurrency error is
		/// rolled back, logged, and returns false.
		/// </summary>
		private bool AddModRole (SqlParameter[] sqpRoles, DataTable dtRoleAccess)
		{
			try 
			{
				DataManager.OpenConnection(DataManager.DataBaseName.MINONO, ref  cnnSQL1, ref sqtTransRec1);
				
				
				// The existence checks and the user count below go through
				// DataManager.ExecuteDataset, not through cnnSQL1 and sqtTransRec1.
				if(sqpRoles[0].Value.ToString()=="A")
				{
					if(CheckCode(sqpRoles[1].Value.ToString()) == true)
					{	
						ShowMessage(8);
						DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
						return false;
					}
				}
				else if(sqpRoles[0].Value.ToString()=="M")
				{
					if (CheckCode(sqpRoles[1].Value.ToString()) == false)
					{	
						ShowMessage(9);
						DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
						return false;
					}
				}
				else if(sqpRoles[0].Value.ToString()=="D")
				{
					if (CheckCode(sqpRoles[1].Value.ToString()) == false)
					{	
						ShowMessage(9);
						DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
						return false;
					}
					
					// Code added to prevent the delete of roles which are assigned to users
					SqlParameter[] sqpCount = new SqlParameter[2];
					sqpCount[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpCount[0].Value = Minono.g_SystemCode.ToString();
					sqpCount[1] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpCount[1].Value = sqpRoles[1].Value.ToString();
					// Any count above zero means users still hold the role. For example, a count
					// of 2 shows message 10 and rolls back.
					if(int.Parse(DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text,"select count(*) from UserRoles WHERE SystemCode = @SystemCode AND roleCode=@RoleCode", sqpCount).Tables[0].Rows[0][0].ToString())!=0)
					{	
						ShowMessage(10);
						DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
						return false;
					}
				}
				// The procedure runs first and then the access rows, so both commit or roll back
				// together.
				DataManager.ExecuteNonQueryWithTrans(cnnSQL1,sqtTransRec1, CommandType.StoredProcedure, "AddModDelRole", sqpRoles);
				UpdateRoleAccess(ref cnnSQL1, ref sqtTransRec1, sqpRoles[1].Value.ToString(), dtRoleAccess);
				DataManager.Commit(ref cnnSQL1, ref sqtTransRec1);
				return true;
			}
			catch (SqlException sqlException)
			{
				DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
				// The new message starts with the SQL error number, followed by " : " and the
				// server text.
				throw(new Exception(sqlException.Number.ToString() + " : " + sqlException.Message));
			}		
	
			catch (DBConcurrencyException dbException)
			{
				DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
				
				// The error is only logged; the caller sees false and shows no success message.
				Tools.WriteToErrorLog(dbException.Message,"AddModRole","frmRoles.cs");
				return false;
			}
			catch(Exception exc)
			{	DataManager.Rollback(ref cnnSQL1, ref sqtTransRec1);
				throw new Exception("AddModDelRole :" + exc.Message);
			}
			finally
			{

			}
		}

		/// <summary>
		/// Replaces the role's access rows inside the caller's transaction. It deletes every
		/// RoleAccess row for the system and role, then inserts one row for each added row of
		/// dtbRoleAccess. It returns true, or wraps any error and leaves the rollback to the
		/// caller.
		/// </summary>
		private bool UpdateRoleAccess(ref SqlConnection cnnSQL, ref SqlTransaction sqtTransRec, string strRole, DataTable dtbRoleAccess)
		{
			SqlDataAdapter dataAdapter;
			SqlCommand cmdRoleAccess;
			
			dataAdapter = new SqlDataAdapter();
			cmdRoleAccess = new SqlCommand();
			// Only an InsertCommand is set, so the table passed in must hold only added rows. A
			// modified or deleted row would make Update throw for lack of a command.
			dataAdapter.InsertCommand = cmdRoleAccess;
			
			try
			{
				string strSQL ;
				// The delete runs first, so the inserts below become the whole new set rather than
				// an addition to the old one.
				strSQL = "DELETE FROM dbo.RoleAccess WHERE SystemCode = @SystemCode AND RoleCode = @RoleCode";
				SqlParameter[] sqpDelete = new SqlParameter[2];
				sqpDelete[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpDelete[0].Value = Minono.g_SystemCode.ToString();
				sqpDelete[1] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpDelete[1].Value = strRole;
				DataManager.ExecuteNonQueryWithTrans(cnnSQL, sqtTransRec, CommandType.Text, strSQL, sqpDelete);
				cmdRoleAccess.CommandText = "INSERT INTO dbo.RoleAccess (SystemCode, RoleCode, Code) VALUES (@SystemCode, @RoleCode, @Code)";
				cmdRoleAccess.Connection = cnnSQL;
				cmdRoleAccess.Transaction = sqtTransRec;
				cmdRoleAccess.Parameters.Add(new SqlParameter("@SystemCode", SqlDbType.VarChar, 10)).Value = Minono.g_SystemCode.ToString();
				cmdRoleAccess.Parameters.Add(new SqlParameter("@RoleCode", SqlDbType.VarChar, 8)).Value = strRole;
				// @Code is bound to the source column Code, so each row supplies its own value,
				// while SystemCode and RoleCode are the same for every row.
				cmdRoleAccess.Parameters.Add(new SqlParameter("@Code", SqlDbType.VarChar, 6, "Code"));
				// GetChanges returns null when no row was added, as for a Delete or a save with
				// nothing ticked. In that case the role is left with no access rows.
				DataTable dtbUpdRoleAccess = dtbRoleAccess.GetChanges();
				if(dtbUpdRoleAccess!= null)
				{
					dataAdapter.Update(dtbUpdRoleAccess);
					dtbRoleAccess.AcceptChanges();
				}
				return true;
			}
			catch(Exception exc)
			{	
				throw new Exception("UpdateRoleAccess :" + exc.Message);
			}

		}



		/// <summary>
		/// Drops unsaved edits by rerunning the View branch. That branch reloads the role in
		/// txtCode from the database unless the form was already in View.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				
				ToolBarButtonClickEventArgs arg = new ToolBarButtonClickEventArgs(btntlbView);
				tlbRole_ButtonClick(tlbRole,arg);
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("Cancel",ex.Message,"btnCancel_click",this.Name);
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();	
		}


		private void GetMenu()
		{
			SqlParameter[] sqpRoles = new SqlParameter[4];
			sqpRoles[0] = new SqlParameter("@vchRoleList", SqlDbType.VarChar ,8);	sqpRoles[0].Value =txtCode.Text;
			sqpRoles[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5); sqpRoles[1].Value = "";
			sqpRoles[2] = new SqlParameter("@vchAccessBy", SqlDbType.VarChar ,1);	sqpRoles[2].Value =cboAccessBy.Text.Substring(0,1);
			sqpRoles[3] = new SqlParameter("@SystemCode", SqlDbType.VarChar ,10);	sqpRoles[3].Value =Minono.g_SystemCode.ToString();
			DataSet dsMenu =  DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetRoleAccess", sqpRoles) ;
			// Binds the first result table directly. The click handlers and filters read its
			// Parent3, Parent2, Parent, Code, Selected, AllowSel and Descr columns by name.
			grdAccess.DataSource = dsMenu.Tables[0];
			FormatGrid(grdAccess);
			FilterGrdAccess();
		}



		/// <summary>
		/// Picks a column layout by the grid's Name. The role list shows four named columns, with
		/// Num as a whole number. The access grid hides its hierarchy and flag columns and shows
		/// Descr next to a Selected tick box. Any other grid gets the default layout.
		/// </summary>
		private void FormatGrid(DataGrid grd)
		{
			string[] straColumns;
			DGTools.GrdColumnFormat[] grfColumnFormat;
			DGTools.GrdColumnEventHandler deleColumnHandler;

			if(grd.Name == "grdRole")
			{
				straColumns = new String[] {"RoleCode", "RoleName", "Num", "RoleType"};
				grfColumnFormat = DGTools.GrdColumnFormatFromString(straColumns);
				DGTools.GrdColumnHeaderName (grfColumnFormat, "RoleCode", "Role");
				DGTools.GrdColumnHeaderName (grfColumnFormat, "RoleName", "Name");
				DGTools.GrdColumnHeaderName (grfColumnFormat, "RoleType", "Type");
				DGTools.GrdColumnHeaderName (grfColumnFormat, "Num", "Number of Users");
				DGTools.GrdColumnNumeric(grfColumnFormat,"Num","F0");
				DGTools.GrdColumnMinWidth(grfColumnFormat, "RoleName", 200);
				DGTools.GrdColumnMinWidth(grfColumnFormat, "RoleType", 50);
				DGTools.GrdFormat(grd, grfColumnFormat);
			}
				else if(grd.Name == "grdAccess")
				{
				
					straColumns = new String[] {"Company", "Parent3", "Parent2", "Parent","Code" , "Selected", "Hide","Descr","AllowSel", "ID"};
					grfColumnFormat = DGTools.GrdColumnFormatFromString(straColumns);
					DGTools.GrdColumnHide(grfColumnFormat, "Company");
					DGTools.GrdColumnHide(grfColumnFormat, "Parent3");
					DGTools.GrdColumnHide(grfColumnFormat, "Parent2");
					DGTools.GrdColumnHide(grfColumnFormat, "Parent");
					DGTools.GrdColumnHide(grfColumnFormat, "Code");
					DGTools.GrdColumnHide(grfColumnFormat, "Code");
					DGTools.GrdColumnHide(grfColumnFormat, "Hide");
					DGTools.GrdColumnHide(grfColumnFormat, "AllowSel");
					DGTools.GrdColumnHide(grfColumnFormat, "ID");
					DGTools.GrdColumnHeaderName (grfColumnFormat, "Descr", "Description");
					DGTools.GrdColumnMinWidth(grfColumnFormat, "Descr", 200);
					DGTools.GrdColumnCheckBox(grfColumnFormat, "Selected");
					// The tick box is editable only in Add and Modify; View and Delete show it
					// read-only.
					if(m_strOperation == "A" || m_strOperation == "M") DGTools.GrdColumnNotReadOnly(grfColumnFormat, "Selected");
					deleColumnHandler = new DGTools.GrdColumnEventHandler();
					// MyBackColorRole is called for each cell to choose its background.
					deleColumnHandler.ColorRowColHandler = new DGTools.GrdDelegateGetColorRowCol(MyBackColorRole);
					DGTools.GrdFormat(grd, grfColumnFormat, deleColumnHandler);

				}
				
		    else DGTools.GrdFormat(grd);
		}

		/// <summary>
		/// Greys the Descr cell of rows whose AllowSel shows as "False", the text of
		/// false.ToString(), and leaves every other cell white. A null AllowSel shows as empty
		/// text, so that row stays white.
		/// </summary>
		private Color MyBackColorRole(int iRow, int iCol)
		{
			Color colColor = Color.White;

			// Each index is looked up on the first call and cached in its field for later cells.
			if(iColDescr == -1) iColDescr = DGTools.GetIdx(grdAccess, "Descr");
			if(iColAllowSel == -1) iColAllowSel = DGTools.GetIdx(grdAccess, "AllowSel");
			

			if(iCol == iColDescr)
			{
				if(grdAccess[iRow,iColAllowSel].ToString() == false.ToString()) 
					colColor = Color.LightGray;
				else
				{
					colColor = Color.White;
				}

			}
			else
			{
				colColor = Color.White;

			}

			return colColor;

		}



		/// <summary>
		/// Disables Add, Modify and Delete. Tools.EnableFrmToolBar is then called with this form's
		/// name and toolbar only when Tools.GetSystemLocation returns "MX1". The View button is
		/// never disabled here.
		/// </summary>
		private void EnableButtons()
		{
			try
			{
				btntlbAdd.Enabled=false;
				btntlbModify.Enabled=false;
				btntlbDelete.Enabled=false;
				if (Tools.GetSystemLocation() == "MX1" )
				{
					Tools.EnableFrmToolBar(this.Name,tlbRole);
				}
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("EnableButtons",ex.Message,"EnableButtons","frmCPO.cs");
			}
		}


		/// <summary>
		/// The order of steps matters. FillCombo must add the ALL item to cboFilterModule before
		/// the View branch sets its SelectedIndex to 0, which would throw on an empty list. The
		/// View call switches to Details, after which the form returns to Search and loads the role
		/// list.
		/// </summary>
		private void frmRoles_Load(object sender, System.EventArgs e)
		{
			try                             
			{
				System.Environment.CurrentDirectory = Minono.ApplicationPath;
				
				EnableButtons();
				FillCombo();

				ToolBarButtonClickEventArgs arg = new ToolBarButtonClickEventArgs(btntlbView);
				tlbRole_ButtonClick(tlbRole,arg);
				tbcGroups.SelectedIndex=0;
				RefreshDataGrid("","","","");
				grbRoleDetails.Focus();

				// When plant-level access is off, the Applies-to label and combo are hidden, but
				// the combo's value is still sent on save.
				if (Minono.g_blnAccessByPlant == false ) {lblAccessBy.Visible = false; cboAccessBy.Visible = false;}

				txtCode.Focus();
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("FormLoad",ex.Message,"frmUsers_Load",this.Name);
			}
		}


		/// <summary>
		/// Fills the module filter with ALL followed by each module description in Seq order, and
		/// keeps aModule aligned. For example, a module row ("X1", "First") puts "First" at combo
		/// index 1 and "X1" at aModule[1].
		/// </summary>
		private void FillCombo()
		{
			cboFilterModule.Items.Clear();

			cboFilterModule.Items.Add("ALL");

			aModule.Clear();
			aModule.Add("");

			SqlParameter[] sqpModule = new SqlParameter[1];
			sqpModule[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpModule[0].Value = Minono.g_SystemCode.ToString();
			DataTable dtb=
				DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,
						CommandType.Text,
						"SELECT Module, Descr FROM Module WHERE SystemCode = @SystemCode ORDER BY Seq",
						sqpModule
						).Tables[0]; 

			foreach(DataRow drw in dtb.Rows)
			{
				cboFilterModule.Items.Add(drw["Descr"].ToString());
				aModule.Add(drw["Module"].ToString());
			}

			// Selecting index 0 raises cboFilterModule_SelectedIndexChanged; FilterGrdAccess does
			// nothing while the grid has no data.
			cboFilterModule.SelectedIndex = 0;

		}




		/// <summary>
		/// Reloads the Search grid with the current system's roles and wraps any error with the
		/// method name. The four arguments are not read.
		/// </summary>
		private void RefreshDataGrid(string strCode, string strDescription, string strCompany, string strLocation)
		{
			try
			{
				DataSet dsRole = null;  
				string strSql = null;
			

					// A null IsNothing counts as N, so only roles marked Y are hidden. Any
					// RoleType other than S shows as USER, and any AccessBy other than C shows as
					// PLANT. Num counts the distinct users of the role in the same system.
					strSql = "SELECT RoleCode, RoleType = CASE RoleType WHEN 'S' THEN 'SYSTEM' ELSE 'USER' END, RoleName, [Applies to] = CASE AccessBy WHEN 'C' THEN 'COMPANY' ELSE 'PLANT' END, "+
						"Num =  "+
						"(SELECT COUNT(DISTINCT UserCode) FROM UserRoles "+
						"WHERE SystemCode = R.SystemCode "+
						"AND RoleCode = R.RoleCode) "+
						"FROM Roles R "+
						"WHERE R.SystemCode = @SystemCode " +
						"AND ISNULL(R.IsNothing, 'N') <> 'Y'";
				
				SqlParameter[] sqpRole = new SqlParameter[1];
				sqpRole[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpRole[0].Value = Minono.g_SystemCode.ToString();
				
				dsRole = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSql, sqpRole);
				grdRole.DataSource = dsRole.Tables[0];		
				FormatGrid(grdRole);
			}
			catch(Exception exc)
			{
				throw(new Exception("RefreshDataGrid :" + exc.Message));
			}
	
		}

		/// <summary>
		/// Clears the role detail controls, moves focus to the role grid and re-enables the code
		/// box.
		/// </summary>
		private void btnGo_Click(object sender, System.EventArgs e)
		{
			try 
			{
				
				Tools.ClearControlsInside(grbRoleDetails);
				grdRole.Focus();
				txtCode.Enabled=true;
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("Go",ex.Message,"btnGo_Click",this.Name);
			}
			
		}

		private void txtSearchBy_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		/// <summary>
		/// Reloads access only when a code is entered. Failures are shown in a message box rather
		/// than thrown, so callers such as txtCode_Leave carry on.
		/// </summary>
		private void RefreshAccess()
		{
			if (txtCode.Text !=string.Empty)
			{
				try	
				{
					GetMenu();
				}		
				catch (Exception ex)
				{
					Tools.ShowErrorMessage("Grid Double Click",ex.Message,"grdRole_DoubleClick",this.Name);
				}
			}
		}

		/// <summary>
		/// Clears the check on every node in the collection and, depth first, on all their
		/// descendants. Each assignment raises the tree's check events, so trvAccess_BeforeCheck
		/// can cancel it.
		/// </summary>
		private void DoUnCheck(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{

				node.Checked = false;

				if(ChildNodesCheck(node) ) DoUnCheck(node.Nodes);

			}
		}

		/// <summary>
		/// Switches the form to the mode of the pressed toolbar button. It clears the details,
		/// reloads the access grid and sets which controls may be edited. For Modify, Delete and
		/// View, it reloads a carried-over role code through txtCode_Leave.
		/// </summary>
		private void tlbRole_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				string strRole;
				// On the Search tab no role is carried over; on Details the typed code is kept so
				// the chosen mode can reload it.
				if(tbcGroups.SelectedIndex==0)
				{
					strRole = ""; // could not fill from the grid because sometimes there are no rows
				}
				else
				{
					strRole = txtCode.Text.Trim();
				}
			

				// Coming from Search, this assignment raises tbcGroups_SelectedIndexChanged. If
				// grdRole has a current row, that handler reenters this method for View and loads
				// that row's role before the switch below runs.
				tbcGroups.SelectedIndex=1;
				// IndexOf counts separators too, so Add is 0, Modify 2, Delete 4 and View 6.
				switch(tlbRole.Buttons.IndexOf(e.Button))
				{
					case 0: // Add
						m_strOperation = "A";
						this.Text = "Roles - Add";
						grbRoleDetails.Text = "Roles - Add";
						Tools.ClearControls(grbRoleDetails);
						txtCode.Enabled = true;
						txtName.Enabled = true;
						cboAccessBy.Enabled = true;
						// Add shows every item. Setting Checked in code does not raise Click, so
						// the grid filter follows only on the next FilterGrdAccess call.
						chkOnlySelected.Checked = false;
						// Setting the index can raise cboAccessBy_SelectedIndexChanged, which in
						// Add already reloads the grid; GetMenu below loads it again.
						cboAccessBy.SelectedIndex=0;
						cboFilterModule.Enabled = true;
						cboFilterModule.SelectedIndex = 0;
						GetMenu();
						lblRoleType.Text="USER ROLE";
						txtCode.Focus();
						break;
					case 2: // Edit
						// Pressing Modify while already in Modify drops the carried code and gives
						// an empty form. Pressing Modify from View keeps role R and reloads it for
						// editing.
						if(m_strOperation == "M"){strRole = "";}
						m_strOperation = "M";
						this.Text = "Roles - Modify";
						grbRoleDetails.Text = "Roles - Modify";
						Tools.ClearControls(grbRoleDetails);
						GetMenu();
						txtCode.Enabled = true;
						txtName.Enabled = true;
						cboAccessBy.Enabled = false;
						chkOnlySelected.Checked = true;
						cboAccessBy.SelectedIndex=0;
						cboFilterModule.Enabled = true;
						cboFilterModule.SelectedIndex = 0;
						txtCode.Focus();
						if(strRole.Length>0)
						{
							txtCode.Text = strRole;
							// Calls the code-box leave logic directly to load the name, access-by
							// value and access rows for strRole.
							txtCode_Leave(sender,e);
						}
						break;
					case 4:	//Delete
						if(m_strOperation == "D"){strRole = "";}
						m_strOperation = "D";
						this.Text = "Roles - Delete";
						grbRoleDetails.Text = "Roles - Delete";
						Tools.ClearControls(grbRoleDetails);
						GetMenu();
						txtCode.Enabled = true;
						txtName.Enabled = false;
						cboAccessBy.Enabled = false;
						chkOnlySelected.Checked = true;
						cboAccessBy.SelectedIndex=0;
						cboFilterModule.Enabled = true;
						cboFilterModule.SelectedIndex = 0;
						txtCode.Focus();
						if(strRole.Length>0)
						{
							txtCode.Text = strRole;
							txtCode_Leave(sender,e);
						}
						
						break;
					case 6:	//View
						if(m_strOperation == "V"){strRole = "";}
						m_strOperation = "V";
						this.Text = "Roles - View";
						grbRoleDetails.Text = "Roles - View";
						Tools.ClearControls(grbRoleDetails);
						GetMenu();
						txtCode.Enabled = true;
						txtName.Enabled = false;
						cboAccessBy.Enabled = false;
						chkOnlySelected.Checked = true;
						cboAccessBy.SelectedIndex=0;
						cboFilterModule.SelectedIndex = 0;
						txtCode.Focus();
						if(strRole.Length>0)
						{
							txtCode.Text = strRole;
							txtCode_Leave(sender,e);
						}
						break;
					case 8: //Exit
						MessageBox.Show("in case 8");
						Close();
						break;
				}
			}
			catch(Exception exc)
			{
				// After the error box, btnCancel_Click reruns the View branch.
				Tools.ShowErrorMessage("ToolbarClick",exc.Message,"tlbRole_ButtonClick",this.Name);
				btnCancel_Click (sender, e);
			}
		}

		/// <summary>
		/// Checks, in order: an operation other than View, a non-blank code, a non-blank name, and
		/// for Delete a role not marked Y. It stops at the first failure after showing its message.
		/// </summary>
		public bool FormValidation()
		{
			if(m_strOperation == "V")
			{
				ShowMessage(1);
				return false;
			}
			if (txtCode.Text.Trim()==string.Empty) 
			{
				ShowMessage(4);
				txtCode.Focus();
				return false;
			}

			if(txtName.Text.Trim()==string.Empty) 
			{
				ShowMessage(5);
				txtName.Focus();
				return false;
			}
			
			// lblIsNothing holds the IsNothing value loaded by txtCode_Leave.
			if(m_strOperation == "D" && lblIsNothing.Text == "Y")
			{
				MessageBox.Show("Role cannot be deleted because it is system Role",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			return true;

		}

		/// <summary>
		/// Shows one of the form's fixed messages by number. Numbers not listed, such as 6, show
		/// nothing.
		/// </summary>
		public void ShowMessage(int intMsgNo)
		{
			switch(intMsgNo)
			{
				case 1:
					MessageBox.Show("Select any operation (Add,Modify,Delete) ", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				case 2:
					MessageBox.Show("Role details modified",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case 3:
					MessageBox.Show("Role details deleted",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case 4:
					MessageBox.Show("Enter Role Code",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				case 5:
					MessageBox.Show("Enter Role Name",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				case 7:
					MessageBox.Show("Role details entered",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case 8:
					MessageBox.Show("Role details already exist",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case 9:
					MessageBox.Show("Role details not exist",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case 10:
					MessageBox.Show("ROLE has users assigned; it CAN NOT be deleted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					break;

			}
		}

		/// <summary>
		/// Returns true when Roles already holds this exact code for the current system, unlike the
		/// F2 lookup, which matches by prefix.
		/// </summary>
		private bool CheckCode(string strCode)
		{
			SqlParameter[] sqpCheck = new SqlParameter[2];
			sqpCheck[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpCheck[0].Value = Minono.g_SystemCode.ToString();
			sqpCheck[1] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpCheck[1].Value = strCode;
			return
			(
				DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,
					"select RoleCode from Roles WHERE SystemCode = @SystemCode AND RoleCode=@RoleCode",
					sqpCheck
				)

				.Tables[0].Rows.Count) >0;
		}

		private void txtCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F2 is ignored in Add, where a new code is typed, and before any operation is chosen.
			if(e.KeyCode == Keys.F2 && m_strOperation != "A" && m_strOperation != "")
			{
				try
				{
					frmLookUpGridView objLookUp = new frmLookUpGridView(this);
					SqlParameter[] sqpLookUp = new SqlParameter[2];
					sqpLookUp[0] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpLookUp[0].Value = txtCode.Text.Trim();
					sqpLookUp[1] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpLookUp[1].Value = Minono.g_SystemCode.ToString();
					// The lookup matches codes of the current system that start with the typed text.
					objLookUp.ShowGridData(DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,
						"select RoleCode AS Code , RoleName AS Name from Roles where RoleCode like @RoleCode +'%' AND SystemCode = @SystemCode", sqpLookUp).Tables[0]);
					objLookUp.blnViewFilter=true;
					objLookUp.FieldToFind="Name";
					objLookUp.ShowDialog(); 
					objLookUp.Dispose();
					objLookUp=null;
					// If the box holds a code once the dialog closes, focus moves on: to the name
					// in Modify, or to Save in Delete.
					if(txtCode.Text !=string.Empty)
					{
						if(m_strOperation == "M") txtName.Focus();
						else if(m_strOperation == "D") btnConfirm.Focus();

						txtCode.Enabled=true;
					}
					else txtCode.Focus();
					
				}
				catch(Exception exc)
				{
					Tools.ShowErrorMessage("KeyDownEnter",exc.Message,"txtCode_KeyDown",this.Name);
					btnCancel_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.Return)
			{
				// Enter only fills in the code and name and locks the code box; the access grid is
				// loaded by txtCode_Leave when focus leaves.
				try
				{
					if(txtCode.Text == "") 
					{
						// An empty code only sets the shared Minono.blnCheck flag.
						Minono.blnCheck=true;
					}
					else
					{
						if(m_strOperation != "A")
						{
							SqlParameter[] sqpRole = new SqlParameter[2];
							sqpRole[0] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpRole[0].Value = txtCode.Text.Trim();
							sqpRole[1] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpRole[1].Value = Minono.g_SystemCode.ToString();
							DataSet dsRole = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,
								"select RoleCode,RoleName from Roles where RoleCode = @RoleCode AND SystemCode = @SystemCode", sqpRole);
							if(dsRole.Tables[0].Rows.Count > 0)
							{
								txtCode.Text = dsRole.Tables[0].Rows[0]["RoleCode"].ToString();
								txtName.Text = dsRole.Tables[0].Rows[0]["RoleName"].ToString();
								txtCode.Enabled=false;
							}
							else
							{
								MessageBox.Show("Role Code does not exist",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
								txtCode.Text = string.Empty;
								txtCode.Focus();
							}
							dsRole=null;
						}
					}
				}
				catch(Exception exc)
				{
					Tools.ShowErrorMessage("KeyDownEnter",exc.Message,"txtCode_KeyDown",this.Name);
				}
			}
			else
			{
				// Any other key is passed to Tools.CheckAlphaNummeric.
				Tools.CheckAlphaNummeric(e);
			}
		}

		private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
		{
			Tools.CheckKeyPress(e);
		}

		/// <summary>
		/// Loads the typed role into the detail controls and reloads its access grid. The toolbar
		/// and tab handlers also call this directly, so sender need not be txtCode.
		/// </summary>
		private void txtCode_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Before the first toolbar press the box is ignored, and in Add the code is new,
				// so nothing is loaded.
				if(m_strOperation != string.Empty)
				{
					if(txtCode.Text == "") 
					{
						Minono.blnCheck=true;
					}
					else
					{
						if(m_strOperation != "A")
						{
							SqlParameter[] sqpRole = new SqlParameter[2];
							sqpRole[0] = new SqlParameter("@RoleCode", SqlDbType.VarChar, 8);	sqpRole[0].Value = txtCode.Text.Trim();
							sqpRole[1] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);	sqpRole[1].Value = Minono.g_SystemCode.ToString();
							DataSet dsRole = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO,CommandType.Text,
								"select RoleCode, RoleName, AccessBy, IsNothing, CASE RoleType WHEN 'S' THEN 'SYSTEM' ELSE 'USER' END AS RoleType from Roles where RoleCode = @RoleCode AND SystemCode = @SystemCode", sqpRole);
							if(dsRole.Tables[0].Rows.Count > 0)
							{
								txtCode.Text = dsRole.Tables[0].Rows[0]["RoleCode"].ToString();
								txtName.Text = dsRole.Tables[0].Rows[0]["RoleName"].ToString();
								lblIsNothing.Text = dsRole.Tables[0].Rows[0]["IsNothing"].ToString();
								// FindString matches by prefix and ignores case, so C selects
								// COMPANY at index 0 and P selects PLANT at index 1. A value
								// matching neither gives -1 and clears the selection.
								cboAccessBy.SelectedIndex=cboAccessBy.FindString(dsRole.Tables[0].Rows[0]["AccessBy"].ToString());
								txtCode.Enabled=false;
								lblRoleType.Text = dsRole.Tables[0].Rows[0]["RoleType"].ToString();
								if(lblIsNothing.Text == "Y")
								{
									// A role marked Y loses the module filter, and grdAccess_Click
									// and grdAccess_KeyUp also refuse to change its access.
									cboFilterModule.Enabled = false;
								}
								// Modify shows every item so new ones can be ticked; Delete and
								// View show only what the role holds.
								if(m_strOperation == "A" || m_strOperation == "M") chkOnlySelected.Checked = false; else chkOnlySelected.Checked = true;
								RefreshAccess();
							}
							else
							{
								MessageBox.Show("Role Code not exist",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
								txtCode.Text = string.Empty;
								txtCode.Focus();
							}
							dsRole=null;
						}
					}
				}
			}
			catch(Exception exc)
			{
				Tools.ShowErrorMessage("KeyDownEnter",exc.Message,"txtCode_KeyDown",this.Name);
			}
		}

		/// <summary>
		/// With no operation chosen, or in Delete, an item check is turned back, unless firstClick
		/// was set. The flag is cleared after every call.
		/// </summary>
		private void lvwCompanyRole1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if((m_strOperation == "" || m_strOperation == "D") && !firstClick)
			{
				// This allows the operator to see which permissions are held and check them but not to change them
				if(e.NewValue==CheckState.Checked) e.NewValue= CheckState.Unchecked;
				else e.NewValue= CheckState.Checked;
				
			}
			firstClick=false;
		}

		/// <summary>
		/// Outside no-operation and Delete, marks every row Selected whether the box is being
		/// checked or unchecked. Rows with AllowSel false are marked too, but the save filter skips
		/// them.
		/// </summary>
		private void chkAll_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_strOperation != "" && m_strOperation != "D")
				{
					foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
					{
						drw["Selected"] = true;
					}
				
				}
			}
			catch(Exception exc)
			{
				Tools.ShowErrorMessage("chkAll_CheckedChanged",exc.Message,"chkAll_CheckedChanged",this.Name);
			}

			

		}

		/// <summary>
		/// Going to Search reloads the role list only when a save has flagged it. Going to Details
		/// with a current row in grdRole puts the form in View and loads that row's RoleCode.
		/// </summary>
		private void tbcGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tbcGroups.SelectedIndex==0)
			{
				if(boolReload)
				{
					boolReload=false;
					RefreshDataGrid("","","","");
				}
			}
			else
			{
				if(grdRole.CurrentRowIndex != -1)
				{
					ToolBarButtonClickEventArgs arg = new ToolBarButtonClickEventArgs(btntlbView);
					tlbRole_ButtonClick(sender,arg);
					txtCode.Text=grdRole[grdRole.CurrentRowIndex,DGTools.GetIdx(grdRole,"RoleCode")].ToString();
					// Lets pending window messages run before the role is loaded.
					Application.DoEvents();
					txtCode_Leave(sender, e);
					boolReload = false;
				}
			}
		}

		/// <summary>
		/// Checking a node also checks its parent, whose own AfterCheck then checks its parent, and
		/// so on up the tree. Unchecking a node clears all of its descendants.
		/// </summary>
		private void trvAccess_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node.Checked)
			{
				if(e.Node.Parent != null)
				{
					if(!e.Node.Parent.Checked) e.Node.Parent.Checked = true;

				}

			}
			else
			{
				if( ChildNodesCheck(e.Node) ) DoUnCheck(e.Node.Nodes);
			}
		}

		private void trvAccess_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Cancels every check change outside Add and Modify unless boolLoading is set,
			// including changes made in code such as DoUnCheck.
			if(!boolLoading && (m_strOperation != "A" && m_strOperation != "M")) e.Cancel=true;
		}

		private void trvAccess_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
		}

		private void trvAccess_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
		}

		/// <summary>
		/// In Add and Modify, toggles the clicked Selected cell and cascades the change through the
		/// hierarchy columns. Rows of a role marked Y are refused with a warning.
		/// </summary>
		private void grdAccess_Click(object sender, System.EventArgs e)
		{
			if(m_strOperation == "A" || m_strOperation == "M")
			{
				if(lblIsNothing.Text == "Y")
				{
					MessageBox.Show("Access cannot be updated because it is a System Role",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					if(grdAccess.DataSource != null)
					{
						// Only clicks on the Selected column act; clicks elsewhere change nothing.
						if(grdAccess.CurrentCell.ColumnNumber == DGTools.GetIdx(grdAccess, "Selected"))
						{
							// For a row whose AllowSel is not True, the cell is written back with
							// its own parsed value, so the click leaves it unchanged.
							if(grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "AllowSel")].ToString() != true.ToString())
							{
								grdAccess[grdAccess.CurrentCell]=bool.Parse(grdAccess[grdAccess.CurrentCell].ToString());
							}
							else
							{
							
								if(grdAccess[grdAccess.CurrentCell].ToString().ToUpper() =="TRUE")
								{
									grdAccess[grdAccess.CurrentCell]=false;
								
									string strParent3 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent3")].ToString();
									string strParent2 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent2")].ToString();
									string strParent  = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent")].ToString();
									
									// Unchecking cascades only from a row that heads a group,
									// meaning its Parent is blank or equals its own Code;
									// unchecking any other row clears only that row.
									if(strParent == "" || strParent == grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Code")].ToString())
									{
										foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
										{
											// Worked cases for the clicked row: with Parent2 and
											// Parent blank, every row of that Parent3 is cleared.
											// With only Parent blank, every row with the same
											// Parent3 and Parent2 is cleared. With Parent equal to
											// its Code P, every row under that Parent3/Parent2/P
											// is cleared. Rows hidden by the filter are changed
											// too.
											if(drw["Parent3"].ToString() == strParent3 && strParent2 == "" && strParent == "") drw["Selected"]=false;
											if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && strParent == "") drw["Selected"]=false;
											if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == strParent) drw["Selected"]=false;
										}
									}
								}
								else
								{
									grdAccess[grdAccess.CurrentCell]=true;

									// If the user wants access to a procedure then access to procedures parent is also given
									string strParent3 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent3")].ToString();
									string strParent2 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent2")].ToString();
									string strParent  = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent")].ToString();

									// Checking marks the row's ancestors. For a row under M/G/P
									// these are the row whose Code is P, the M/G row with a blank
									// Parent, and the M row with a blank Parent2 and Parent.
									foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
									{
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == strParent && drw["Code"].ToString() == strParent) drw["Selected"]=true;
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == "") drw["Selected"]=true;
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == "" && drw["Parent"].ToString() == "") drw["Selected"]=true;
										

									}
								}
							}
							// Under Mono the tick-box column is still editing this cell with its old
							// value, which it writes back when another row is clicked; ending that edit
							// without writing keeps the value set above.
							grdAccess.EndEdit(grdAccess.TableStyles[0].GridColumnStyles[grdAccess.CurrentCell.ColumnNumber], grdAccess.CurrentRowIndex, true);
						}
					}
				}
			}
		}

		private void chkOnlySelected_Click(object sender, System.EventArgs e)
		{
			FilterGrdAccess();
		}
		/// <summary>
		/// Applies the Only Selected and module choices as the grid table's RowFilter. It does
		/// nothing while the grid has no data.
		/// </summary>
		private void FilterGrdAccess()
		{
			if(grdAccess.DataSource != null)
			{

				string strModFilter = "";
				// For example, module index 2 with aModule[2] = "X1" adds " AND Parent3 = 'X1'".
				// ALL at index 0 adds nothing, and "1 = 1" keeps the unfiltered case valid.
				if(cboFilterModule.SelectedIndex > 0) strModFilter = " AND Parent3 = '" + aModule[cboFilterModule.SelectedIndex] + "'";

				if(chkOnlySelected.Checked) ((DataTable) grdAccess.DataSource).DefaultView.RowFilter="Selected = 1" + strModFilter;
				else ((DataTable) grdAccess.DataSource).DefaultView.RowFilter="1 = 1" + strModFilter;
			}


		}

		/// <summary>
		/// Handles the Space key in the Selected column with the same toggle and cascade rules as
		/// grdAccess_Click.
		/// </summary>
		private void grdAccess_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(m_strOperation == "A" || m_strOperation == "M")
			{
				if(lblIsNothing.Text == "Y")
				{
					MessageBox.Show("Access cannot be updated because it is a System Role",Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					if(grdAccess.DataSource != null)
					{
						// Only Space in the Selected column acts; other keys and columns change
						// nothing.
						if(grdAccess.CurrentCell.ColumnNumber == DGTools.GetIdx(grdAccess, "Selected") && e.KeyData == Keys.Space)
						{
							if(grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "AllowSel")].ToString() != true.ToString())
							{
								grdAccess[grdAccess.CurrentCell]=bool.Parse(grdAccess[grdAccess.CurrentCell].ToString());
							}
							else
							{
							
								if(grdAccess[grdAccess.CurrentCell].ToString().ToUpper() =="TRUE")
								{
									grdAccess[grdAccess.CurrentCell]=false;
								
									string strParent3 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent3")].ToString();
									string strParent2 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent2")].ToString();
									string strParent  = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent")].ToString();
									
									if(strParent == "" || strParent == grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Code")].ToString())
									{
										foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
										{
											if(drw["Parent3"].ToString() == strParent3 && strParent2 == "" && strParent == "") drw["Selected"]=false;
											if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && strParent == "") drw["Selected"]=false;
											if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == strParent) drw["Selected"]=false;
										}
									}
								}
								else
								{
									grdAccess[grdAccess.CurrentCell]=true;

									// If the user wants access to a procedure then access to procedures parent is also given
									string strParent3 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent3")].ToString();
									string strParent2 = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent2")].ToString();
									string strParent  = grdAccess[grdAccess.CurrentRowIndex,DGTools.GetIdx(grdAccess, "Parent")].ToString();
								
									foreach(DataRow drw in ((DataTable) grdAccess.DataSource).Rows)
									{
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == strParent && drw["Code"].ToString() == strParent) drw["Selected"]=true;
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == strParent2 && drw["Parent"].ToString() == "") drw["Selected"]=true;
										if(drw["Parent3"].ToString() == strParent3 && drw["Parent2"].ToString() == "" && drw["Parent"].ToString() == "") drw["Selected"]=true;

									}

								}
							}
							// Under Mono the tick-box column is still editing this cell with its old
							// value, which it writes back when another row is clicked; ending that edit
							// without writing keeps the value set above.
							grdAccess.EndEdit(grdAccess.TableStyles[0].GridColumnStyles[grdAccess.CurrentCell.ColumnNumber], grdAccess.CurrentRowIndex, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Exports the access grid through Tools.ExportTableToExcel with header lines "ROLE: " plus
		/// the code and, when Only Selected is on, that box's caption.
		/// </summary>
		private void btnExp_Click(object sender, System.EventArgs e)
		{

			ArrayList al_Params = new ArrayList();
			string strt_Title = "";
			string strLine = "";
			
			strLine = "ROLE: " + txtCode.Text;
			al_Params.Add(strLine);
			
			if(chkOnlySelected.Checked)
			{
				strt_Title = chkOnlySelected.Text;
				al_Params.Add(strt_Title);
			}

			Tools.ExportTableToExcel(grdAccess, al_Params, true);





		}

		private void cboFilterModule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FilterGrdAccess();
		}

		/// <summary>
		/// Only Add reloads the access grid when the access-by choice changes, because GetMenu
		/// sends that letter; in other modes the choice is loaded from the role itself.
		/// </summary>
		private void cboAccessBy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_strOperation == "A") GetMenu();
		}
	}
}
