/*
 * Holds the state of a Windows Forms form: references to its controls, a SQL connection and
 * transaction that both start as null, string fields and lists that start empty, and two fixed
 * arrays of column names. Both constructors run InitializeComponent first and then set strType,
 * the parameterless one to an empty string and the other to whatever the caller passes. Dispose
 * releases the components container only on an explicit dispose, and always passes the call on to
 * the base Form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MINONO.Shared.Forms.Reports.ReportFiles;
using MINONO.Shared;

namespace MINONO.Shared
{
	public partial class frmUsers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.ToolBarButton btntlbDelete;
		private System.Windows.Forms.ToolBarButton btntlbSeparator3;
		private System.Windows.Forms.ToolBarButton btntlbAdd;
		private System.Windows.Forms.ToolBarButton btntlbSeparator1;
		private System.Windows.Forms.ToolBarButton btntlbMod;
		private System.Windows.Forms.ToolBarButton btntlbSeparator2;
		private System.Windows.Forms.ImageList imlCustomerStatus;
		private System.Windows.Forms.GroupBox grbUserDetails;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.ToolBar tlbUser;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Set only in the two constructors: either an empty string or the caller's argument as
		/// given. Nothing else shown here changes it.
		/// </summary>
		private string strType;
		/// <summary>
		/// Starts as null rather than empty, so a null check and an empty-string check give
		/// different results for it until it is assigned.
		/// </summary>
		private string strCompanyFound = null;
		/// <summary>
		/// The transaction and the connection below both start as null. Code that uses either one
		/// must first check that a value has been assigned.
		/// </summary>
		private System.Data.SqlClient.SqlTransaction sqtTransRec = null;
		private System.Data.SqlClient.SqlConnection cnnSQL = null;
		/// <summary>
		/// Dispose reads this container and allows for it being null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TabPage tpgCompany;
		private System.Windows.Forms.TabPage tpgAccess;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TabControl tabAccess;

		private System.Windows.Forms.Button btnPrint;
		private string m_strOperation;
		/// <summary>
		/// This field and roleList start as empty strings rather than null, so string operations on
		/// them need no null check.
		/// </summary>
		private string alterCompanyList = "";
		private string roleList = "";
		private System.Data.DataSet dstAccess;
		private MINONO.Shared.Forms.Reports.ReportFiles.rptUser objUserRpt;
		private System.Windows.Forms.CheckBox chkShowReplication;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TabControl tbcGroups;
		private System.Windows.Forms.TabPage tbpSearch;
		private System.Windows.Forms.GroupBox grbSearchDetails;
		private System.Windows.Forms.TabPage tbpDetails;
		private System.Windows.Forms.ToolBarButton btntlbView;
		private System.Windows.Forms.DataGridView grdAccess;
		private System.Windows.Forms.DataGridView grdRoles;
		private System.Windows.Forms.DataGridView grdCompany;
		private System.Windows.Forms.GroupBox grbSearch;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSUser;
		private System.Windows.Forms.ComboBox cboOption;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cboModule;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnViewReport;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.ComboBox cboMenu;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtSCompany;
		private System.Windows.Forms.DataGridView grdSearch;
		private System.Windows.Forms.ComboBox cboAccess;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtSWhs;
		private System.Windows.Forms.Label lblSWhs;
		private System.Windows.Forms.Button btnSaveAccess;
		private System.Windows.Forms.Button btnCancelAccess;
		private System.Windows.Forms.Button btnEditAccess;
		private System.Windows.Forms.GroupBox grbAccess;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label lblUserNameAccess;
		private System.Windows.Forms.TextBox txtUserAccess;
		private System.Windows.Forms.Button btnDownAccess;
		private System.Windows.Forms.TextBox txtCompanyAccess;
		private System.Windows.Forms.Label lblCompanyAccess;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtSRole;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label lblUpdUser;
		private System.Windows.Forms.Label lblUpdDate;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.RadioButton rdbAll;
		private System.Windows.Forms.RadioButton rdbOnlyCustom;
		private System.Windows.Forms.RadioButton rdbOnlySel;
		private System.Windows.Forms.ComboBox cboRoles;
		private System.Windows.Forms.RadioButton rdbOnlyFromRole;
		private System.Windows.Forms.Button btnExp;
		private System.Windows.Forms.Button btnExp2Excel;
		private System.Windows.Forms.ToolBarButton btntlbSeparator4;
		private ToolBarButton btntlbSimulate;
		private Label lblCompany;
		private Label lblPlant;
		private Label lblPlantCaption;
		private Label lblCompanyCaption;
		private Label label24;
		private ComboBox cboFilterModule;
		private TextBox txtDept;
		private Label label25;
		private TextBox txtSDept;
		private Label label26;
		private TextBox txtPlantAccess;
		private Label lblPlantAccess;
		private Label lblAccessByS;
		private Label label28;
		private ComboBox cboUserType;
		private CheckBox chkShowSysMgr;
		private CheckBox chkShowGeneric;
		private CheckBox chkShowNormal;
		private CheckBox chkShowDeptName;
		private TextBox txtSECompany;
		private Label label30;
		private Label lblDeptNameE;
		private Label lblDeptE;
		private Label lblUserTypeE;
		private TextBox txtEmp;
		private Label lblEmpName;
		private Label label32;
		private Label lblWCO;
		private Button btnExpAll;
		private ToolBarButton btntlbSeparator5;
		private ToolBarButton btntlbApprove;
		private RadioButton rdbOnlyReq;
		private RadioButton rdbRoleOnlyReq;
		private RadioButton rdbRoleOnlySel;
		private GroupBox groupBox4;
		private GroupBox groupBox3;
		private RadioButton rdbRoleAll;
		private Label label34;
		private Label label33;
		private Label label31;
		private Label lblNotApproved;
		private Label lblApprovalTypeSearch;
		private Label lblNotApprovedS;
		private Label label29;
		private RadioButton rdbOnlyReqSearch;
		private RadioButton rdbOnlySelSearch;
		private Label label38;
		private Label label40;
		private Label label39;
		private Label label41;
		private Label label42;
		private Label label43;
		private Label label44;
		private Label label13;
		private Label label35;
		private Label label36;
		private Label label37;
		private ToolBarButton btntlbSeparator6;
		private ToolBarButton btntlbRequest;
		private DateTimePicker dtExpire;
		private Label label51;
		private Label lblExpire;
		private CheckBox chkShowUserName;
		private Label label45;
		private CheckBox chkViewModuleMenu;
		private CheckBox chkViewUserInfo;
		private CheckBox chkIsReportTo;
		private ToolBarButton btntlbSeparator7;
		private ToolBarButton btntlbSimulatePIN;
        private TabPage tbpVendors;
        private DataGridView grdvVendors;
        private Panel pnlRoles;
        /// <summary>
        /// Ten column names in a fixed order, from "Sel" at index 0 to "Code" at index 9.
        /// Reordering them changes what any positional lookup into this array returns.
        /// </summary>
        string[] strAccess = new string[] { "Sel", "UserCode", "UserName", "UserType", "Type", "Dept", "DeptName", "WCO", "IsFromRole", "Code" };
        /// <summary>
        /// Three column names. "UserCode" comes first here and sits at index 1 in strAccess.
        /// </summary>
        string[] astrVendors = new string[] { "UserCode", "VendorCode", "VendorName" };
        private Label label11;
        private CheckBox chkDE;
        private CheckBox chkME;
        private CheckBox chkPE;
        private ContextMenuStrip cmsGridActions;
        private ToolStripMenuItem mnuDelete;
        /// <summary>
        /// This field and strExpireColumn hold empty strings, not null, until they are assigned.
        /// </summary>
        string strSearchColumn = "";
        string strExpireColumn = "";
        private Label label12;
        private TextBox txtEmail;
        /// <summary>
        /// These five fields start as string.Empty, so comparing them with string.Empty or reading
        /// their Length works before they are ever set.
        /// </summary>
        private string nodeStatus = string.Empty;
        private string strCboComCustIndexSel = string.Empty;
        private string strCboComAccessIndexSel = string.Empty;
        private string strClipboard_Expire = string.Empty;
        private string strCustmers = string.Empty;
        /// <summary>
        /// The four lists are created when the field initializers run, so they are empty rather
        /// than null when a constructor body starts. ArrayList stores items as object, so every
        /// read needs a cast.
        /// </summary>
        private ArrayList aMenu = new ArrayList();
        private ArrayList aModule = new ArrayList();
        private ArrayList aOption = new ArrayList();
        private ArrayList aAccess = new ArrayList();
        private Label lblBy;
        private Label lblAccessBy;
        /// <summary>
        /// This field and fromConfirm start empty rather than null, the same way as the string
        /// fields above.
        /// </summary>
        private string fromDown = string.Empty;
        private string fromConfirm = string.Empty;

		/// <summary>
		/// Field initializers have already run when this body starts, so only the controls and
		/// strType remain to be set.
		/// </summary>
		public frmUsers()
		{			
			// The controls must exist before anything refers to them, so this call comes first.
			InitializeComponent();

			// The parameterless form of construction gives strType an empty string, never null.
			this.strType = "";
		}

		/// <summary>
		/// strParam is stored exactly as given, so a null argument leaves strType null.
		/// </summary>
		public frmUsers(string strParam)
		{
			// Runs before strType is assigned, the same order as in the parameterless constructor.
			InitializeComponent();

			this.strType = strParam;
		}

		/// <summary>
		/// Follows the standard disposing pattern. Managed objects are released only on an explicit
		/// Dispose call, because during finalization they may already have been collected.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when Dispose is called directly and false when the call comes from
			// the finalizer.
			if( disposing )
			{
				// components stays null when nothing was added to the container, so this check
				// avoids a NullReferenceException.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether disposing is true or false, so the base Form always releases its own
			// window handle and resources.
			base.Dispose( disposing );
		}
	}
}
