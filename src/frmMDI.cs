/*
 * Hosts the application's MDI main window and builds its menu bar from database tables for the
 * module held in Minono.g_strModuleSelected. Construction runs fnobjModule, which looks up the
 * company currency, may force a company and plant choice through ChangeCandP, fills mnuModules
 * from the Module table, and lets GetMenu add the per-user option menus before the fixed menus are
 * merged onto mnuOptions, the form's Menu. Choosing a module item reruns fnobjModule; choosing an
 * option item runs MenuOptions_Click, which reads the form to open from MenuOptions and shows it
 * as an MDI child. State is shared through static Minono fields, and closing this window exits the
 * application unless objExit is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;

namespace MINONO.Shared
{
	public class frmMDI : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem mitMA_P;
		private System.Windows.Forms.MainMenu mnuDummy;
		private System.Windows.Forms.MainMenu mnuCommon;
		private System.Windows.Forms.MenuItem mitHome;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mnuModules;
		private System.Windows.Forms.MainMenu mnuDummy1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.MainMenu MdiMnuPlant;
		private System.Windows.Forms.MenuItem MdiMnuChPlant;
		private System.Windows.Forms.MenuItem mnuReplication;
		private System.Windows.Forms.MainMenu mnuBlank;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem mnuTools;
		private System.Windows.Forms.MenuItem mnuToolsPrinter;
		private string strDate;
		private System.Windows.Forms.MainMenu mnuOptions;
		private Thread thrCheckREP=null;
		/// <summary>
		/// Single-instance references for the three forms that MenuOptions_Click opens itself; each
		/// Closing handler sets its field back to null, so the next click creates a new form
		/// instead of bringing a closed one forward.
		/// </summary>
		private frmRoles objRole=null;
		private frmUsers objUser=null;
		private frmDocumentTypes objDocType=null;
		/// <summary>
		/// When false, disposing this form calls Application.Exit, so set it to true before closing
		/// the window if the process should keep running.
		/// </summary>
		public bool objExit=false;
		private System.Windows.Forms.MainMenu MdiUtil;
		/// <summary>
		/// Copied from the constructor after the menus are built and read only in frmMDI_Load.
		/// </summary>
		private bool bFirstT = false;

		public frmMDI(string strModuleType, bool bFirstTime)
		{
			// InitializeComponent must run first because fnobjModule clears and fills the menu
			// objects it creates; fnobjModule may also show the company and plant dialog before
			// the form is visible.
			InitializeComponent();
			fnobjModule(strModuleType);
			bFirstT = bFirstTime;
		}

		public frmMDI(string strModuleType, bool bFirstTime, System.Drawing.Icon iconForForms)
		{
			InitializeComponent();
			// The icon is set before fnobjModule so that a dialog opened by ChangeCandP during
			// construction takes this icon through this.Icon.
			this.Icon = iconForForms;
			fnobjModule(strModuleType);
			bFirstT = bFirstTime;
		}
		private System.Windows.Forms.MenuItem mnuPrinter;
		private System.Windows.Forms.MenuItem menuItem5;
		public object objExcessMat = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposing the main window ends the whole application unless objExit was set
				// first.
				if (!objExit) Application.Exit();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// mnuOptions starts empty and is the form's Menu, so the bar stays blank until fnobjModule
		/// fills it; mnuCommon, mnuBlank, MdiMnuPlant, MdiUtil and mnuModules serve as sources for
		/// MergeMenu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMDI));
			this.mnuDummy = new System.Windows.Forms.MainMenu(this.components);
			this.mnuCommon = new System.Windows.Forms.MainMenu(this.components);
			this.mitHome = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mnuModules = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuToolsPrinter = new System.Windows.Forms.MenuItem();
			this.mnuReplication = new System.Windows.Forms.MenuItem();
			this.mnuDummy1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.MdiMnuPlant = new System.Windows.Forms.MainMenu(this.components);
			this.MdiMnuChPlant = new System.Windows.Forms.MenuItem();
			this.mnuBlank = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.mnuOptions = new System.Windows.Forms.MainMenu(this.components);
			this.MdiUtil = new System.Windows.Forms.MainMenu(this.components);
			this.mnuPrinter = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mnuCommon
			// 
			this.mnuCommon.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mitHome});
			// 
			// mitHome
			// 
			this.mitHome.Index = 0;
			this.mitHome.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mitHome.Text = "&Exit";
			this.mitHome.Click += new System.EventHandler(this.mitHome_Click);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mnuModules
			// 
			this.mnuModules.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem12,
																					   this.mnuTools,
																					   this.mnuReplication});
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 0;
			this.menuItem12.Text = "";
			this.menuItem12.Visible = false;
			// 
			// mnuTools
			// 
			this.mnuTools.Index = 1;
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuToolsPrinter});
			this.mnuTools.Text = "&TOOLS";
			this.mnuTools.Visible = false;
			// 
			// mnuToolsPrinter
			// 
			this.mnuToolsPrinter.Index = 0;
			this.mnuToolsPrinter.Text = "&A - Printer - Citrix Selection";
			this.mnuToolsPrinter.Click += new System.EventHandler(this.mnuToolsPrinter_Click);
			// 
			// mnuReplication
			// 
			this.mnuReplication.Enabled = false;
			this.mnuReplication.Index = 2;
			this.mnuReplication.Text = "REPL";
			this.mnuReplication.Click += new System.EventHandler(this.mnuReplication_Click);
			// 
			// mnuDummy1
			// 
			this.mnuDummy1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem10,
																					  this.menuItem9,
																					  this.menuItem8,
																					  this.menuItem7,
																					  this.menuItem6,
																					  this.menuItem4,
																					  this.menuItem3,
																					  this.menuItem2,
																					  this.menuItem11});
			// 
			// menuItem10
			// 
			this.menuItem10.Enabled = false;
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "";
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = false;
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "";
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = false;
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "";
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = false;
			this.menuItem7.Index = 3;
			this.menuItem7.Text = "";
			// 
			// menuItem6
			// 
			this.menuItem6.Enabled = false;
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "";
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = false;
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "";
			// 
			// menuItem3
			// 
			this.menuItem3.Enabled = false;
			this.menuItem3.Index = 6;
			this.menuItem3.Text = "";
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = false;
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "";
			// 
			// menuItem11
			// 
			this.menuItem11.Enabled = false;
			this.menuItem11.Index = 8;
			this.menuItem11.Text = "";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// MdiMnuPlant
			// 
			this.MdiMnuPlant.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.MdiMnuChPlant});
			// 
			// MdiMnuChPlant
			// 
			this.MdiMnuChPlant.Index = 0;
			this.MdiMnuChPlant.Text = "Change C && P";
			this.MdiMnuChPlant.Click += new System.EventHandler(this.MdiMnuChPlant_Click);
			// 
			// mnuBlank
			// 
			this.mnuBlank.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem26});
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 0;
			this.menuItem26.Text = "BLANK";
			// 
			// MdiUtil
			// 
			this.MdiUtil.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuPrinter,
																					this.menuItem5});
			// 
			// mnuPrinter
			// 
			this.mnuPrinter.Index = 0;
			this.mnuPrinter.Text = "Default Printers...";
			this.mnuPrinter.Click += new System.EventHandler(this.mnuPrinter_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "";
			// 
			// frmMDI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(962, 733);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mnuOptions;
			this.Name = "frmMDI";
			this.Text = "FALCOERP - Order Entry";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmMDI_Load);
			this.DoubleClick += new System.EventHandler(this.frmMDI_DoubleClick);
			this.Activated += new System.EventHandler(this.frmMDI_Activated);
			this.Enter += new System.EventHandler(this.frmMDI_Enter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMDI_FormClosing);
			this.ResumeLayout(false);

		}
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void CloseChildForms()
		{
			// Closing a child raises its Closing event, which for the three single-instance forms
			// clears their field.
			foreach (Form frmChild in this.MdiChildren)
			{
				frmChild.Close();
			}
		}

		private void fnobjModule(string strModule)
		{
			try
			{
				string strCompanyCode;
				// The selected company is used only when both company and plant are chosen; an
				// empty or null value in either falls back to the default company.
				if (Minono.g_strCompanyCodeSelected == "" || Minono.g_strCompanyCodeSelected == null || Minono.g_strPlantNameSelected == "" || Minono.g_strPlantNameSelected == null)
					strCompanyCode = Minono.g_strDefaultCompany.ToUpper();
				else
					strCompanyCode = Minono.g_strCompanyCodeSelected.ToUpper();

				SqlParameter[] arrCompanyParam = new SqlParameter[1];
				arrCompanyParam[0] = new SqlParameter("@CompanyCode", SqlDbType.VarChar, 3);
				arrCompanyParam[0].Value = strCompanyCode;
				// Rows[0] throws when no company row matches; the catch below reports it, and the
				// menus are not rebuilt on that call.
				Minono.g_strCompanyFCY = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, "SELECT CURRENCYCODE FROM COMPANY WHERE COMPANYCODE = @CompanyCode", arrCompanyParam).Tables[0].Rows[0][0].ToString();

				Minono.g_strModuleSelected = strModule;

				Tools.RefreshAppCaption(this);

				// A guest ("G") who is not yet logged in must pass the company and plant dialog;
				// ChangeCandP calls fnobjModule itself, so after that nested rebuild this call
				// goes on and rebuilds the menus again.
				if (Minono.g_strUserType == "G" && Minono.g_strUserLoggedInStatus != "LOGGED IN")
				{
					ChangeCandP();
				}
				else
					if (Minono.g_strPlantNameSelected == "" && Minono.g_blnAccessByPlant && !Minono.g_blnHasSystemLevelAccess)
				{
					MessageBox.Show("You need to select a Plant.", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ChangeCandP();
				}

				// Positions matter: menuItem12 and mnuTools take indices 0 and 1, so the module
				// items from the query start at index 2, which is where GetMenu begins enabling or
				// disabling them.
				mnuModules.MenuItems.Clear();
				mnuModules.MenuItems.Add(this.menuItem12);
				mnuModules.MenuItems.Add(this.mnuTools);

				DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, "SELECT Descr, Module, MenuText FROM Module WHERE SystemCode = '" + Minono.g_SystemCode.ToString() + "' ORDER BY Seq").Tables[0];
				foreach (DataRow dr in dt.Rows)
				{
					// Each module item carries its Module code in Tag for MdiMnu_Click and
					// MyDrawItem, and it is owner-drawn so that the current module can be
					// highlighted.
					mnuModules.MenuItems.Add(dr["MenuText"].ToString(), new System.EventHandler(this.MdiMnu_Click));
					mnuModules.MenuItems[mnuModules.MenuItems.Count - 1].Tag = dr["Module"].ToString();
					mnuModules.MenuItems[mnuModules.MenuItems.Count - 1].OwnerDraw = true;
					mnuModules.MenuItems[mnuModules.MenuItems.Count - 1].DrawItem += new DrawItemEventHandler(this.MyDrawItem);
					mnuModules.MenuItems[mnuModules.MenuItems.Count - 1].MeasureItem += new MeasureItemEventHandler(this.MyMeasureItem);
				}
				dt = null;

				// The bar is assembled in a fixed order: the option menus from GetMenu, then Exit,
				// a spacer, the plant, utility and module menus, so the module items always end
				// the bar, which the Tag copy below relies on.
				mnuOptions.MenuItems.Clear();
				GetMenu(strModule);		
				mnuOptions.MergeMenu(mnuCommon);
				// The spacer's text is sized from what the bar leaves of 100 units: if SizeOfMenu
				// reports 60, GetBlankString is asked for 40.
				mnuBlank.MenuItems[0].Text = Tools.GetBlankString(100 - Tools.SizeOfMenu(mnuOptions, this), this);
				mnuOptions.MergeMenu(mnuBlank);
				mnuOptions.MergeMenu(this.MdiMnuPlant);
				mnuOptions.MergeMenu(this.MdiUtil);
				mnuOptions.MergeMenu(mnuModules);
				// The merged copies, last on the bar, do not carry Tag under Mono; MdiMnu_Click and
				// MyDrawItem read it from them.
				for (int i = 0; i < mnuModules.MenuItems.Count; i++)
					mnuOptions.MenuItems[mnuOptions.MenuItems.Count - mnuModules.MenuItems.Count + i].Tag = mnuModules.MenuItems[i].Tag;
				// mnuReplication is added after the merge, so it is not part of the bar built on
				// this call; the Clear at the top of the next call removes it again.
				mnuModules.MenuItems.Add(this.mnuReplication);
				this.mnuReplication.Click +=new EventHandler(mnuReplication_Click);
			}
			catch(Exception e)
			{
				// Any database or menu error stops the rebuild at that point and is only reported,
				// so the bar may be left partly built.
				Tools.ShowErrorMessage("Mdi Form", e.Message, "fnobjModule()", this.Name);
			}
		}

		private void MyMeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem mitem = (MenuItem)sender;
			Font nfont = SystemInformation.MenuFont;
			// Item size comes from measuring the text in the system menu font, truncated to whole
			// pixels.
			SizeF sz = e.Graphics.MeasureString(mitem.Text, nfont);
			e.ItemHeight = (int)sz.Height;
			e.ItemWidth = (int)sz.Width;
		}
	

		private void MyDrawItem(object sender, DrawItemEventArgs e)
		{
			System.Windows.Forms.MenuItem mitem = (System.Windows.Forms.MenuItem)sender;
			Font nfont = SystemInformation.MenuFont;
			SolidBrush sbr = null;
			// Text colour is gray for disabled items, highlight text only when the item is drawn
			// in a non-None state and its Tag equals the selected module, and plain menu text
			// otherwise.
			if (!mitem.Enabled)
			{
				sbr = new SolidBrush(SystemColors.GrayText);
			}
			else if (e.State != DrawItemState.None && mitem.Tag != null)
			{
				if (mitem.Tag.ToString() == Minono.g_strModuleSelected)
				{
					sbr = new SolidBrush(SystemColors.HighlightText);
				}
				else
				{
					sbr = new SolidBrush(SystemColors.MenuText);
				}
			}
			else
			{
				sbr = new SolidBrush(SystemColors.MenuText);
			}

			StringFormat sFormat = new StringFormat();
			sFormat.LineAlignment = StringAlignment.Center;

			// The background follows the same rule: if the selected module is "AB", an item tagged
			// "AB" drawn in a non-None state gets the Highlight fill, while an item tagged "CD"
			// keeps the Menu fill.
			if (e.State != DrawItemState.None && mitem.Tag != null)
			{
				if (mitem.Tag.ToString() == Minono.g_strModuleSelected)
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				}
				else
				{
					e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
				}
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
			}

			e.Graphics.DrawString(mitem.Text, nfont, sbr,e.Bounds);
			sbr.Dispose();
			sFormat.Dispose();
		}

	
		private void MdiMnu_Click(object sender, System.EventArgs e)
		{
			// Tag holds the module code copied onto the merged item; UpdateUserDefaults runs with
			// the new module already in the static field, and then the menus are rebuilt for it.
			Minono.g_strModuleSelected = ((System.Windows.Forms.MenuItem)sender).Tag.ToString();

			Tools.UpdateUserDefaults();
		
			fnobjModule(Minono.g_strModuleSelected);
			
		}


		private void GetMenu(string strModule)
		{
			System.Windows.Forms.MenuItem mitRootMenu = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem mitSubMenu = new System.Windows.Forms.MenuItem();
			string strMenu = "";
			string strSysTab = "";

			SqlParameter[] arrParam = new SqlParameter[5];
			arrParam[0] = new SqlParameter("@vchCompanyCode", SqlDbType.VarChar, 3);
			arrParam[0].Value = Minono.g_strCompanyCodeSelected;
			arrParam[1] = new SqlParameter("@vchPlantCode", SqlDbType.VarChar, 3);
			arrParam[1].Value = Minono.g_strPlantNameSelected;
			arrParam[2] = new SqlParameter("@vchUserCode", SqlDbType.VarChar, 15);
			arrParam[2].Value = Minono.g_strUserName;
			arrParam[3] = new SqlParameter("@vchModule", SqlDbType.VarChar, 5);
			arrParam[3].Value = strModule;
			arrParam[4] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
			arrParam[4].Value = Minono.g_SystemCode.ToString();
			// GetUserModules returns two tables: Tables[0] holds the option rows for this user,
			// company, plant and module, and Tables[1] holds one Enabled flag per module.
			DataSet ds = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "GetUserModules", arrParam);
			DataTable dtContent = ds.Tables[0];
			DataTable dtModule = ds.Tables[1];
			// Rows of Tables[1] are matched to mnuModules by position from index 2, so they must
			// come in the same order and number as the Module query in fnobjModule; an extra row
			// raises an index error.
			int mitemCount = 2;
			foreach(DataRow dr in dtModule.Rows)
			{
				mnuModules.MenuItems[mitemCount].Enabled = (dr["Enabled"].ToString() == "Y" ? true : false);
				mitemCount = mitemCount + 1;
			}
			foreach(DataRow dr in dtContent.Rows)
			{
				// Tab "1" rows become children of the last second-level item created, which gives
				// a third menu level; before any other row they attach to the initial item, which
				// is never added to the bar.
				if (dr["Tab"].ToString() == "1")
				{		
					System.Windows.Forms.MenuItem SysMitem = new System.Windows.Forms.MenuItem();
					SysMitem.Text = dr["Descr"].ToString();
					SysMitem.Tag = dr["Code"].ToString();
					SysMitem.Click += new System.EventHandler(this.MenuOptions_Click);
					if (dr["Hide"].ToString() == "Y") SysMitem.Visible = false;
					if (dr["Enabled"].ToString() != "Y")
					{
						SysMitem.Enabled = false;
					}
					mitSubMenu.MenuItems.Add(SysMitem);
				}
				else
				{
					strSysTab = dr["Code"].ToString();
					// Rows are grouped into root menus by consecutive Menu values, so the rows
					// must arrive sorted by Menu; a value that appears again after another one
					// starts a second root with the same text.
					if (strMenu == "" || strMenu != dr["Menu"].ToString())		// Root Menu whould be created only for the first instance if multiple menu items are under the same root menu 
					{
						if (strMenu != "")
							mnuOptions.MenuItems.Add(mitRootMenu);

						mitRootMenu = new System.Windows.Forms.MenuItem();
						mitRootMenu.Text = dr["Menu"].ToString();
						// A root starts disabled and is enabled as soon as one of its children is
						// enabled, so a root whose children are all disabled stays gray.
						mitRootMenu.Enabled = false;
						mnuOptions.MenuItems.Add(mitRootMenu);
						strMenu = dr["Menu"].ToString();		// this is assigned after loading in root array
					}

					if (mitRootMenu.Visible)
					{
						mitSubMenu = new System.Windows.Forms.MenuItem();
						mitSubMenu.Text = dr["Descr"].ToString();
						mitSubMenu.Tag = dr["Code"].ToString();
						mitSubMenu.Click += new System.EventHandler(this.MenuOptions_Click);
						if (dr["Hide"].ToString() == "Y") mitSubMenu.Visible = false;
						if (dr["Enabled"].ToString() != "Y")
						{
							mitSubMenu.Enabled = false;
						} 
						else mitRootMenu.Enabled = true;
						mitRootMenu.MenuItems.Add(mitSubMenu);
					}
				}
			}
			if (strMenu != "")
				mnuOptions.MenuItems.Add(mitRootMenu);		// to avoid aggregation error adding missing root menu at the end, as it was only added after submenu
		}

		private void MenuOptions_Click(object sender, System.EventArgs e)
		{
			// restrict access if the session has started 24 hrs ago
			if (DateTime.Compare(DateTime.Parse(Tools.GetServerDateTime()).AddHours(24), DateTime.Parse(Tools.GetServerDateTime()))< 0)
			{
				MessageBox.Show("Your session has expired, please restart FALCOERP and try again.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
			System.Windows.Forms.MenuItem miTemp = (System.Windows.Forms.MenuItem)sender;

			System.Windows.Forms.FormCollection fcCollection = new FormCollection();
		   
			// Retreive form name
			SqlParameter[] arrParam = new SqlParameter[2];
			arrParam[0] = new SqlParameter("@SystemCode", SqlDbType.VarChar, 10);
			arrParam[0].Value = Minono.g_SystemCode.ToString();
			arrParam[1] = new SqlParameter("@Code", SqlDbType.VarChar);
			arrParam[1].Value = miTemp.Tag.ToString();
			// The clicked item's Tag code selects a MenuOptions row; with no row nothing opens.
			// The row gives the form's full type name, its plain name, a parameter string and a
			// Location.
			DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, "SELECT FullQualifiedFormName = FormNamespace + '.' + FormName, FormName, Param, Location FROM MenuOptions WHERE Systemcode = @SystemCode AND Code = @Code", arrParam).Tables[0];
			if (dt.Rows.Count > 0)
			{
			string strFullQualifiedFormName = dt.Rows[0]["FullQualifiedFormName"].ToString();
			string strFormName = dt.Rows[0]["FormName"].ToString();
			string strParam = dt.Rows[0]["Param"].ToString();
			string strLocation = dt.Rows[0]["Location"].ToString();
			bool blnCreateNew = true;

				// Only LOCAL forms are gated here: by plant when the user is restricted by plant,
				// otherwise by company.
				if (strLocation == "LOCAL")
				{
					if (Minono.g_blnAccessByPlant && !Tools.IsAuthorizedPlant(Minono.g_strPlantNameSelected))
					{
						UserMsgBox.ShowMsgStop("The plant you have selected is no authorized for this module.");
						blnCreateNew = false;
					}
					else if (!Minono.g_blnAccessByPlant && !Tools.IsAuthorizedCompany(Minono.g_strCompanyCodeSelected))
					{
						UserMsgBox.ShowMsgStop("The company you have selected is no authorized for this module.");
						blnCreateNew = false;
					}
				}

				// SystemReloadRequired can stop the form from opening, based on its name; the
				// check is skipped when the name is empty.
				if (blnCreateNew &&	strFormName != "" && Tools.SystemReloadRequired(strFormName))
				{
					blnCreateNew = false;
				}

				if (blnCreateNew &&
					strFullQualifiedFormName != "")
				{
					#region Create a new Form and instantiate
					
					// The three forms named here are kept to one instance each through their
					// fields; any other name goes to Minono._OpenForm together with the Param
					// string.
					switch (strFullQualifiedFormName)
					{
						#region Case Users
						case "MINONO.Shared.frmUsers":
							if(this.objUser == null)
							{
								// Instatiate the User object
								objUser = new frmUsers();
								objUser.Owner = this;
								objUser.MdiParent = this;
								objUser.Icon  = this.Icon;
								objUser.Closing+=new System.ComponentModel.CancelEventHandler(this.objUser_Closing);
								
								// Show the User form
								objUser.Show();
							}
							else
							{
								objUser.BringToFront();
							}
							break;
						#endregion
						#region Case Roles
						case "MINONO.Shared.frmRoles":
							if(this.objRole == null)
							{
								// Instatiate the Role object
								objRole = new frmRoles();
								objRole.Owner = this;
								objRole.MdiParent = this;
								objRole.Icon  = this.Icon;
								objRole.Closing+=new System.ComponentModel.CancelEventHandler(this.objRole_Closing);
								
								// Show the Role form
								objRole.Show();
							}
							else
							{
								objRole.BringToFront();
							}
							break;
						#endregion
						#region Case DocumentTypes
						case "MINONO.Shared.frmDocumentTypes":
							if(this.objDocType == null)
							{
								// Instatiate the Document Type object
								objDocType = new frmDocumentTypes();
								objDocType.Owner = this;
								objDocType.MdiParent = this;
								objDocType.Icon  = this.Icon;
								objDocType.Closing+=new System.ComponentModel.CancelEventHandler(this.objDocType_Closing);
								
								// Show the Document Type form
								objDocType.Show();
							}
							else
							{
								objDocType.BringToFront();
							}
							break;
						#endregion
						default:
							Minono._OpenForm(this, strFullQualifiedFormName, strParam);
							break;
					}
					#endregion
				}
			}
			}
		}

		private void frmForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			sender=null;
			GC.Collect();
		}
		/// <summary>
		/// Clearing the field on Closing lets the next menu click build a fresh form; without it,
		/// BringToFront would target a closed form.
		/// </summary>
		private void objUser_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.objUser = null;
		}
		private void objDocType_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.objDocType = null;
		}
		private void objRole_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.objRole = null;
		}



		#region Commmon Menu navigation

		/// <summary>
		/// This is the F10 Exit item: Close raises FormClosing, which does the supervisor log-off,
		/// and then disposal, which exits the application unless objExit is true.
		/// </summary>
		private void mitHome_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mitExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		#endregion
		private void mnuToolsPrinter_Click(object sender, System.EventArgs e)
		{
			// Printer choice through this item is allowed only inside a Citrix session;
			// mnuPrinter_Click below opens the same dialog without that check.
			if (Tools.IsCitrixSession())
			{
				frmSetDefaultPrinter frm = new frmSetDefaultPrinter();
				frm.Owner = this.MdiParent;
				frm.ShowDialog(this);
				frm.Dispose();
			}
			else 
			{
				MessageBox.Show("Option not available working locally", Minono.g_SystemCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}


		#region string and date manipulation
		/// <summary>
		/// Reads a day/month/year string up to the first space and returns year, month and day
		/// joined together, with month and day padded to two digits; characters after a third slash
		/// are dropped. For example, day 5 and month 3 become "05" and "03" after the year digits.
		/// </summary>
		private string DateToString(string str)
		{
			string strTemp = "";
			string strMon = "";
			string strDay = "";
			string strYear = "";
			int intCount = 0;

			for(int i=0;i<str.Length;i++)
			{
				if (str.Substring(i, 1) != " ")
				{
					if (str.Substring(i, 1) == "/")
					{
						intCount = intCount + 1;
					}
					else
					{
						if (intCount == 0)
						{
							strDay = strDay + str.Substring(i, 1);
						}
						else if (intCount == 1)
						{
							strMon = strMon + str.Substring(i, 1);
						}
						else if (intCount == 2)
						{
							strYear = strYear + str.Substring(i, 1);
						}
					}
				}
				else
				{
					// Moving i past the end stops the loop at the first space, so any time part
					// after the date is ignored.
					i = str.Length + 1;
				}
			}
			strTemp = strYear + strMon.PadLeft(2, '0') + strDay.PadLeft(2, '0');
			return strTemp;
		}


		#endregion

		
		private void frmMDI_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (bFirstT && Tools.IsCitrixSession())
				{
				}
				// Publishes this window through Minono.g_objMDI for use elsewhere.
				Minono.g_objMDI = this;
				bool bAuthorized = false;

				SqlParameter[] arrUserParam = new SqlParameter[1];
				arrUserParam[0] = new SqlParameter("@UserCode", SqlDbType.VarChar, 15);
				arrUserParam[0].Value = Minono.g_strUserName;
				// A REPLICATIONSTATUS of Y in either case enables the REPL item; a missing user
				// row throws, and the empty catch leaves the item disabled.
				if(DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, " SELECT ISnull(REPLICATIONSTATUS , 'N') FROM USERNAME WHERE USERCODE = @UserCode ", arrUserParam).Tables[0].Rows[0][0].ToString().ToUpper().Equals("Y"))
				{
					bAuthorized = true;
				}
				else
					bAuthorized = false;

				if (bAuthorized)
				{
					mnuReplication.Enabled = true;
				}
				else
				{
					mnuReplication.Enabled = false;
				}
				strDate=Tools.GetServerDateTime();
				string strValDate;
				// The date-format check runs only outside CRSSerial and when the system location
				// is MX1; the message text comes from ValidateDateFormat.
				if (Minono.g_SystemCode != Minono.SystemCode.CRSSerial && Tools.GetSystemLocation()=="MX1" && !(Tools.ValidateDateFormat(out strValDate)))
					MessageBox.Show(strValDate,Minono.g_SystemCode.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				// blnExit is set by ChangeCandP when a guest does not log in during construction,
				// so the window closes as soon as it loads.
				if (Minono.blnExit)
					Close();
			}
			catch
			{
			}
		}

		private void CheckReplication()
		{
			try
			{
				// The stored procedure's status code picks the REPL text: 2 or 4 show IDLE, 1 or 3
				// show RUNNING, 5 or 6 show ERROR; any other value leaves the text unchanged.
				switch(Convert.ToInt32(DataManager.ExecuteScalar(CommandType.StoredProcedure, "SP_GetReplicationStatus").ToString()))
				{
					case 2:
					case 4: mnuReplication.Text="IDLE";
						break;
					case 1:
					case 3: mnuReplication.Text="RUNNING";
						break;
					case 5:
					case 6:mnuReplication.Text="ERROR";
						break;
				}
			
		
				// The status stays visible for two seconds, then the text returns to REPL and
				// thrCheckREP is cleared; a failure also restores REPL.
				Thread.Sleep(2000);
				thrCheckREP=null;
				mnuReplication.Text="REPL";
			}
			catch
			{
				mnuReplication.Text="REPL";
				thrCheckREP=null;
			}
		}


		private void DisableForms(string strModuleName, System.Windows.Forms.Menu mnuModule)
		{
			try
			{
				// Disables every second- and third-level item under each top-level item of
				// mnuModule, while the top-level items keep their state.
				foreach (System.Windows.Forms.MenuItem miRootMenu in mnuModule.MenuItems)
				{
					foreach (System.Windows.Forms.MenuItem miChildMenu in miRootMenu.MenuItems)
					{
						miChildMenu.Enabled = false;
						if (miChildMenu.MenuItems.Count > 0)
						{
							foreach(System.Windows.Forms.MenuItem miSubChildMenu in miChildMenu.MenuItems)
							{
								miSubChildMenu.Enabled = false;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception (ex.Message);
			}
		}

		private string RemoveSymbols(string strObject)
		{
			string strTemp = strObject;

			strTemp = strObject.Substring(strObject.IndexOf("-", 0) + 1).Trim().Replace(" ", "").Trim();
			strTemp = strObject.Substring(strObject.IndexOf("&", 0) + 1).Trim().Replace(" ", "").Trim();
			strTemp = strObject.Substring(strObject.IndexOf("'", 0) + 1).Trim().Replace(" ", "").Trim();
			strTemp = strObject.Substring(strObject.IndexOf("(", 0) + 1).Trim().Replace(" ", "").Trim();
			strTemp = strObject.Substring(strObject.IndexOf(")", 0) + 1).Trim().Replace(" ", "").Trim();
			// IndexOf returns -1 when the character is absent, so adding 1 gives 0 and the whole
			// string is kept; the value returned is strObject after its first "/", with spaces
			// removed and upper-cased.
			strTemp = strObject.Substring(strObject.IndexOf("/", 0) + 1).Trim().Replace(" ", "").Trim();

			strTemp = strTemp.ToUpper();

			return strTemp;
		}

		private void CreateMyToolTip()
		{
			// This local ToolTip hides the toolTip1 field; because it is added to components, it
			// is disposed with the form.
			ToolTip toolTip1 = new ToolTip(this.components);

			// Set up the delays for the ToolTip.
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;
			// Force the ToolTip text to be displayed whether or not the form is active.
			toolTip1.ShowAlways = true;
		}

		private void MdiMnuChPlant_Click(object sender, System.EventArgs e)
		{
			try
			{
				ChangeCandP();
				if (Minono.blnExit)
					Close();
			}
			catch (Exception ex) 
			{
				Tools.ShowErrorMessage("Initialization Form", ex.Message, "MdiMnuChPlant_Click", this.Name);
			}
		}

		private void ChangeCandP()
		{
			// Child forms are closed first because the company and plant may change under them.
			CloseChildForms();
					
			frmInitialScreen objInitialScreen = new frmInitialScreen();

			objInitialScreen.Owner = this.MdiParent;
			objInitialScreen.Icon  = this.Icon;
			objInitialScreen.ShowDialog(this);
			objInitialScreen.Dispose();

			// A guest who is still not logged in after the modal dialog sets blnExit, and callers
			// then close the window; anyone else has their defaults saved.
			if (Minono.g_strUserType == "G" && Minono.g_strUserLoggedInStatus != "LOGGED IN")
			{
				Minono.blnExit = true;
				return;
			}
			else 
			{
				Tools.UpdateUserDefaults();

				// The menus are rebuilt unless a plant is still required and none is selected.
				if (!Minono.g_blnAccessByPlant || Minono.g_strPlantNameSelected != "" || Minono.g_blnHasSystemLevelAccess)
				{
					fnobjModule(Minono.g_strModuleSelected);
				}
			}
		}

		/// <summary>
		/// Builds a string of Count spaces one at a time; a Count of 1 or less still gives one
		/// space. For Count 3 the loop runs twice after the first space, giving three.
		/// </summary>
		private string Space(int Count)
		{
			string strTemp = " ";

			for (int i=0; i<Count-1; i++)
			{
				strTemp = strTemp + " ";
			}

			return strTemp;

		}



		private void mnuReplication_Click(object sender, System.EventArgs e)
		{
		}

		private void frmMDI_Activated(object sender, System.EventArgs e)
		{
		}

		private void frmMDI_Enter(object sender, System.EventArgs e)
		{
		}

		private void frmMDI_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The supervisor log-off runs only when both supervisor values are non-empty.
			if(Minono.g_strSupervisor!="" && Minono.g_strSupervisorCom!="")
				Tools.LogOffEmp(Minono.g_strSupervisor,Minono.g_strSupervisorCom);
		}


		private void mnuPrinter_Click(object sender, System.EventArgs e)
		{
			
			// Unlike mnuToolsPrinter_Click, this opens the printer dialog without checking for a
			// Citrix session.
			frmSetDefaultPrinter frm = new frmSetDefaultPrinter();
			frm.Owner = this.MdiParent;
			frm.ShowDialog(this);
			frm.Dispose();
		}

		private void frmMDI_DoubleClick(object sender, System.EventArgs e)
		{
		}

	}
}
