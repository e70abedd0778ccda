/*
 * Drives the Users screen as a user does, opening it from the main window's menu and working its
 * toolbar, tabs, grids and buttons through Ui, then counts the rows written to the MINONO,
 * FALCOERP and FSM databases. Each test gets a new instance, signed in to FALCOERP with the screen
 * open, and Dispose closes the main window and undoes every row the tests add or change, so the
 * tests do not depend on their order. Tests acting as another user set g_strUserName before the
 * screen reads it, and some reopen the screen for that. Small helpers bundle the search, the
 * access panel and the move to a plant's access that several tests repeat.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>The Users screen: search, view, add, modify, delete, requests, bulk access, exports, report.</summary>
	public class UsersTests : IDisposable
	{
		/// <summary>
		/// Button indexes in tlbUser as Ui.Toolbar takes them; it throws when the button at that
		/// index is disabled.
		/// </summary>
		const int Add = 0, Modify = 2, Delete = 6, View = 10;
		/// <summary>
		/// The main window owns the screen as an MDI child, so closing it also closes the screen.
		/// </summary>
		frmMDI mdi;
		frmUsers frm;

		public UsersTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			Open();
		}

		/// <summary>Opens the screen as the program does: Security > Users on the main window.</summary>
		void Open()
		{
			mdi = new frmMDI(Minono.g_strModuleSelected, true) { objExit = true };
			mdi.Show();
			// The menu is found by its text with the & shortcut marks removed, so the screen opens
			// through the real menu handler.
			Ui.FindMenu(mdi.Menu, "Users").PerformClick();
			// Single fails the test if the click opened no Users screen or more than one.
			frm = mdi.MdiChildren.OfType<frmUsers>().Single();
		}

		/// <summary>
		/// Runs even when a test fails: NEWUSR goes from all three user tables, the rights,
		/// requests, roles and Supervisor rows added for PISO1 and JPEREZ are removed, the AUDIT
		/// and FSM VIEWER roles are deleted, and CAT01 goes back to AccessBy P.
		/// </summary>
		public void Dispose()
		{
			mdi.Close();
			foreach (string table in new[] { "UserAccess", "UserRoles", "UserName" })
				Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM " + table + " WHERE UserCode = 'NEWUSR'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserAccess WHERE UserCode IN ('PISO1', 'JPEREZ') AND Code IN ('CAT02', 'SEC014', 'INV01')");
			// PISO1 keeps its rows; only their request marks are cleared.
			Db.Exec(DataManager.DataBaseName.MINONO, "UPDATE UserAccess SET Req = '' WHERE UserCode = 'PISO1'");
			Db.Exec(DataManager.DataBaseName.FALCOERP, "DELETE FROM Supervisor WHERE UserCode = 'JPEREZ'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserAccess WHERE UserCode = 'PISO1' AND Code = 'CAT02'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserRoles WHERE UserCode = 'JPEREZ'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM RoleAccess WHERE RoleCode = 'AUDIT'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM Roles WHERE RoleCode = 'AUDIT' OR SystemCode = 'FSM' AND RoleCode = 'VIEWER'");
			Db.Exec(DataManager.DataBaseName.MINONO, "UPDATE MenuOptions SET AccessBy = 'P' WHERE Code = 'CAT01'");
		}

		DataGridView Grid(string name) => Ui.Get<DataGridView>(frm, name);

		static int Count(string sql) => Db.Count(DataManager.DataBaseName.MINONO, sql);

		void Go()
		{
			// The search works from the first tab; any message box during it fails the test.
			Ui.Get<TabControl>(frm, "tbcGroups").SelectedIndex = 0;
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnGo")));
		}

		[Fact]
		public void Search_ListsTheUsersByTheFilters()
		{
			Go();
			// With no filters the list holds the two seeded users and the signed-in one, in this
			// order.
			Assert.Equal(new[] { "JPEREZ", "PISO1", Minono.g_strUserName }, Grid("grdSearch").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["UserCode"].Value.ToString()));
			Assert.True(Ui.Get<Button>(frm, "btnViewReport").Enabled);

			// The second item of module, menu and option, with chkShowSysMgr unticked, narrows the
			// list to one row, for option SEC01.
			Ui.Get<ComboBox>(frm, "cboModule").SelectedIndex = 1;
			Ui.Get<ComboBox>(frm, "cboMenu").SelectedIndex = 1;
			Ui.Get<ComboBox>(frm, "cboOption").SelectedIndex = 1;
			Ui.Get<CheckBox>(frm, "chkShowSysMgr").Checked = false;
			Go();
			Assert.Equal(1, Grid("grdSearch").Rows.Count);
			Assert.Equal("SEC01", Grid("grdSearch")["Code", 0].Value);
		}

		[Fact]
		public void View_ShowsTheUserWithCompaniesAndAccess()
		{
			Ui.Get<TabControl>(frm, "tbcGroups").SelectedIndex = 1;
			// Leaving the code box loads the user into every field and grid.
			Ui.Type(frm, "txtCode", "JPEREZ");
			Assert.Equal("Juan Perez", Ui.Get<TextBox>(frm, "txtName").Text);
			Assert.Equal("JUAN PEREZ", Ui.Get<Label>(frm, "lblEmpName").Text);
			Assert.Equal("jperez@falco.example", Ui.Get<TextBox>(frm, "txtEmail").Text);
			// grdCompany lists companies and plants in the one PlantCode column, so C01 is found
			// there as a company row.
			int c01 = Ui.Row(frm, "grdCompany", "PlantCode", "C01");
			Assert.Equal(true, Grid("grdCompany")["Selected", c01].Value);
			Assert.Equal(false, Grid("grdCompany")["Selected", Ui.Row(frm, "grdCompany", "PlantCode", "P02")].Value);
			// The access tab shows the rights of the current company row, so that row is chosen
			// first.
			Grid("grdCompany").CurrentCell = Grid("grdCompany")["PlantCode", c01];
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			Assert.Equal(new[] { "SEC01", "SEC015" }, Grid("grdAccess").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Code"].Value.ToString()));
		}

		[Fact]
		public void AddModifyDelete_KeepTheUserAndItsAccess()
		{
			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Add);
			Ui.Type(frm, "txtCode", "NEWUSR");
			Ui.Get<TextBox>(frm, "txtName").Text = "New User";
			Ui.Type(frm, "txtCompany", "C01");
			Ui.Type(frm, "txtDept", "10");
			// Index 2 of the user type list is saved as N, as the count after saving shows.
			Ui.Get<ComboBox>(frm, "cboUserType").SelectedIndex = 2;
			Ui.Type(frm, "txtEmp", "1005");
			int p01 = Ui.Row(frm, "grdCompany", "PlantCode", "P01");
			// ClickCell goes through the grid's own mouse handling, so the screen reacts as to a
			// real click.
			Ui.ClickCell(frm, "grdCompany", p01, "Selected");
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", "CAT01"), "Selected");
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 0;
			// C01 is ticked as well, because the VIEWER role is saved against company C01, as the
			// role count below shows.
			Ui.ClickCell(frm, "grdCompany", Ui.Row(frm, "grdCompany", "PlantCode", "C01"), "Selected");
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			// ClickCell aims at the cell's display rectangle, which only exists while the grid is
			// shown, so the roles grid must lie inside the tab page.
			Assert.True(Ui.Get<TabPage>(frm, "tpgAccess").ClientRectangle.Contains(Grid("grdRoles").Bounds));
			Ui.ClickCell(frm, "grdRoles", Ui.Row(frm, "grdRoles", "Code", "VIEWER"), "Selected");
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm")));
			// The user, its approved CAT01 right at P01 and its VIEWER role at C01 must each be
			// saved once.
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR' AND Emp = 1005 AND DeptCode = 10 AND UserType = 'N'"));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'NEWUSR' AND PlantCode = 'P01' AND Code = 'CAT01' AND Apprv = 'Y'"));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserRoles WHERE UserCode = 'NEWUSR' AND PlantCode = 'C01' AND RoleCode = 'VIEWER'"));

			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "NEWUSR");
			Ui.Get<TextBox>(frm, "txtName").Text = "Renamed User";
			Grid("grdCompany").CurrentCell = Grid("grdCompany")["PlantCode", Ui.Row(frm, "grdCompany", "PlantCode", "P01")];
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			// Unticking CAT01 asks a question, answered No; after saving the right is gone and the
			// new name is stored.
			Ui.Run(() => Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", "CAT01"), "Selected"), (f, t) => DialogResult.No);
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.No));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR' AND UserName = 'Renamed User'"));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'NEWUSR' AND Code = 'CAT01'"));

			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "NEWUSR");
			// Delete asks for confirmation; Yes removes the user.
			Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR'"));
		}

		[Fact]
		public void Delete_IsRefusedWhileTheUserIsReferenced()
		{
			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "JPEREZ");
			// Yes is given to every question, so the refusal comes from the screen itself: at
			// least one message, and the user row stays.
			var messages = Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes);
			Assert.NotEmpty(messages);
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'JPEREZ'"));
		}
	
		/// <summary>A search on the Customer Details option (no screen options), ready for the Edit Access panel.</summary>
		void SearchCustomerDetails(bool onlyRequests = false)
		{
			// Index 1 of module and index 2 of menu and option pick the option this helper is
			// named for in the test data.
			Ui.Get<ComboBox>(frm, "cboModule").SelectedIndex = 1;
			Ui.Get<ComboBox>(frm, "cboMenu").SelectedIndex = 2;
			Ui.Get<ComboBox>(frm, "cboOption").SelectedIndex = 2;
			// The search is limited either to pending requests or to rights already selected.
			Ui.Get<RadioButton>(frm, onlyRequests ? "rdbOnlyReqSearch" : "rdbOnlySelSearch").Checked = true;
			Go();
		}

		void GrantInPanel(string user, string company, string plant)
		{
			// Opening, typing and saving all run in one Ui.Run, so a message box at any step fails
			// the assertion.
			Assert.Empty(Ui.Run(() =>
			{
				Ui.Press(frm, "btnEditAccess");
				// The plant box shows here, for an option given by plant; the system-wide case in
				// the next test expects it hidden.
				Assert.True(Ui.Get<TextBox>(frm, "txtPlantAccess").Visible);
				Ui.Type(frm, "txtUserAccess", user);
				Ui.Type(frm, "txtCompanyAccess", company);
				Ui.Type(frm, "txtPlantAccess", plant);
				Ui.Press(frm, "btnDownAccess");
				Ui.Press(frm, "btnSaveAccess");
			}));
		}

		[Fact]
		public void EditAccess_GrantsAnOptionToAUserFromTheSearch()
		{
			// A system-wide option first: its panel has no company or plant.
			Db.Exec(DataManager.DataBaseName.MINONO, "UPDATE MenuOptions SET AccessBy = 'S' WHERE Code = 'CAT01'");
			SearchCustomerDetails();
			// A different option of the same menu, with the second access filter, is searched
			// after CAT01 was made system-wide above.
			Ui.Get<ComboBox>(frm, "cboOption").SelectedIndex = 1;
			Ui.Get<ComboBox>(frm, "cboAccess").SelectedIndex = 1;
			Go();
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnEditAccess")));
			Assert.False(Ui.Get<TextBox>(frm, "txtPlantAccess").Visible);
			Ui.Press(frm, "btnCancelAccess");
			// The user's role, whose code another system uses for a no-access role, stays.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserRoles VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'VIEWER', 'Y', '', NULL)");
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO Roles VALUES ('FSM', 'VIEWER', 'Vendor viewer', 'S', 'C', 'Y')");
			SearchCustomerDetails();
			// The grant is for plant P02, which JPEREZ does not have in the seed data.
			GrantInPanel("JPEREZ", "C01", "P02");
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'JPEREZ' AND PlantCode = 'P02' AND Code = 'CAT02' AND Apprv = 'Y'"));
			// Still one VIEWER role after the grant.
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserRoles WHERE UserCode = 'JPEREZ' AND RoleCode = 'VIEWER'"));
		}

		[Fact]
		public void Requests_AreSavedAsRequestsAndApprovedByAnApprover()
		{
			// JPEREZ gets SEC014 at C01 before the screen is used as that user.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'SEC014', 'Y', '', NULL)");
			string approver = Minono.g_strUserName;
			// The screen takes the acting user from g_strUserName, so JPEREZ makes the grant,
			// which is saved as a request (Req +) and not approved.
			Minono.g_strUserName = "JPEREZ";
			SearchCustomerDetails();
			GrantInPanel("PISO1", "C01", "P01");
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'PISO1' AND PlantCode = 'P01' AND Code = 'CAT02' AND Req = '+' AND Apprv <> 'Y'"));

			// Back as the signed-in user, who acts as the approver.
			Minono.g_strUserName = approver;
			SearchCustomerDetails(onlyRequests: true);
			int row = Ui.Row(frm, "grdSearch", "UserCode", "PISO1");
			Assert.True(row >= 0);
			// CellFormatting is raised by hand for the Req cell with the value +, and a pending
			// request must be painted gold.
			var paint = new DataGridViewCellFormattingEventArgs(Grid("grdSearch").Columns["Req"].Index, row, "+", typeof(string), new DataGridViewCellStyle());
			Ui.Call(frm, "grdSearch_CellFormatting", Grid("grdSearch"), paint);
			Assert.Equal(System.Drawing.Color.Gold, paint.CellStyle.BackColor);
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnEditAccess")));
			// Ticking Approve on the row and saving with Yes turns the request into an approved
			// right with an empty Req.
			Ui.ClickCell(frm, "grdSearch", row, "Approve");
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnSaveAccess"), (f, t) => DialogResult.Yes));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'PISO1' AND PlantCode = 'P01' AND Code = 'CAT02' AND Req = '' AND Apprv = 'Y'"));
		}

		[Fact]
		public void Excel_ExportsTheSearchTheAccessAndAllCompanies()
		{
			// A new folder per run, so files left by another run cannot satisfy the checks.
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "minono-xls-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(dir);
			Go();
			// Ui.SaveAs types the path into the save dialog and presses Save; other windows get
			// OK.
			Ui.Run(() => Ui.Press(frm, "btnExp2Excel"), Ui.SaveAs(dir + "/search.xls"));
			// The search export is tab-separated text, one line per user.
			Assert.Contains("JPEREZ\tJuan Perez\tNORMAL", System.IO.File.ReadAllText(dir + "/search.xls"));

			Ui.Get<TabControl>(frm, "tbcGroups").SelectedIndex = 1;
			Ui.Type(frm, "txtCode", "JPEREZ");
			Grid("grdCompany").CurrentCell = Grid("grdCompany")["PlantCode", Ui.Row(frm, "grdCompany", "PlantCode", "C01")];
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			Ui.Run(() => Ui.Press(frm, "btnExp"), Ui.SaveAs(dir + "/access.xls"));
			string access = System.IO.File.ReadAllText(dir + "/access.xls");
			Assert.Contains("USER: JPEREZ", access);
			Assert.Contains("Users", access);

			Ui.Run(() => Ui.Press(frm, "btnExpAll"), Ui.SaveAs(dir + "/all.xls"));
			string all = System.IO.File.ReadAllText(dir + "/all.xls");
			// The full export marks its parts as company_plant: C01_C01 must be there, Document
			// Types must come after C01_P01, and P02, unticked for JPEREZ, must not appear.
			Assert.Contains("C01_C01", all);
			Assert.Contains("Document Types", all.Substring(all.IndexOf("C01_P01")));
			Assert.DoesNotContain("C01_P02", all);
		}

		[Fact]
		public void Failures_OfTheSearchAndTheViewAreShownOnceAndLeaveTheScreenUsable()
		{
			// Each step renames one database function so that it fails, then runs the action that
			// calls it.
			foreach (var step in new[] { Tuple.Create("GetSearchUser", (Action)(() => Ui.Press(frm, "btnGo"))),
				Tuple.Create("GetUserAccess", (Action)(() => Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", View))) })
			{
				bool off = true;
				Db.Exec(DataManager.DataBaseName.MINONO, "ALTER FUNCTION " + step.Item1 + " RENAME TO " + step.Item1 + "Off");
				try
				{
					// Should the failure repeat itself, the function comes back at the third message.
					int shown = 0;
					var messages = Ui.Run(step.Item2, (f, t) =>
					{
						// If the failure keeps raising messages, the third one renames the
						// function back so the action can end; Assert.Single then fails.
						if (t != null && ++shown == 3 && off) { Db.Exec(DataManager.DataBaseName.MINONO, "ALTER FUNCTION " + step.Item1 + "Off RENAME TO " + step.Item1); off = false; }
						return DialogResult.OK;
					});
					// One message means the failure was reported once and the action stopped.
					Assert.Single(messages);
				}
				finally
				{
					// Renames the function back when no third message did, even if an assertion
					// failed.
					if (off) Db.Exec(DataManager.DataBaseName.MINONO, "ALTER FUNCTION " + step.Item1 + "Off RENAME TO " + step.Item1);
				}
			}
			// After both failures the Go button shows &Go again, and a new search lists the three
			// users.
			Assert.Equal("&Go", Ui.Get<Button>(frm, "btnGo").Text);
			Go();
			Assert.Equal(3, Grid("grdSearch").Rows.Count);
		}

		[Fact]
		public void Report_ShowsTheUsersInTheReportWindow()
		{
			Go();
			int rows = -1;
			Ui.Run(() => Ui.Press(frm, "btnViewReport"), (f, t) =>
			{
				if (!(f is frmReportMASTER report)) return DialogResult.OK;
				// Counts the rows of the username table behind the report, which must equal the
				// rows of UserName.
				rows = ((CrystalDecisions.CrystalReports.Engine.ReportDocument)report.crvControl.ReportSource).DataSource.Tables["username"].Rows.Count;
				// Cancel closes the report window.
				return DialogResult.Cancel;
			});
			Assert.Equal(Count("SELECT COUNT(*) FROM UserName"), rows);
		}
	
		/// <summary>Modify the user and go to the access of a plant.</summary>
		void ModifyAccessOf(string user, string plant)
		{
			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", user);
			// Clicking the PlantCode cell, not Selected, makes the plant current without changing
			// its tick.
			Ui.ClickCell(frm, "grdCompany", Ui.Row(frm, "grdCompany", "PlantCode", plant), "PlantCode");
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
		}

		[Fact]
		public void GrantNeedingTheEmployee_WritesTheSupervisorRows()
		{
			ModifyAccessOf("JPEREZ", "P01");
			Ui.Get<RadioButton>(frm, "rdbAll").Checked = true;
			// rdbAll lists every option, so INV01 can be ticked though the user lacks it.
			Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", "INV01"), "Selected");
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.No));
			// Granting INV01 writes a Supervisor row for JPEREZ at C01 and P01, with employee
			// number 1002 from the test data.
			Assert.Equal(1, Db.Count(DataManager.DataBaseName.FALCOERP, "SELECT COUNT(*) FROM Supervisor WHERE CveCia = 'C01' AND PlantCode = 'P01' AND SupervisorCode = 1002 AND UserCode = 'JPEREZ'"));
		}

		[Fact]
		public void UntickingAnApprovedOption_WithoutApproval_IsSavedAsARemovalRequest()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'SEC014', 'Y', '', NULL)");
			Minono.g_strUserName = "JPEREZ";
			// The screen is reopened so it starts as JPEREZ.
			mdi.Close();
			Open();
			ModifyAccessOf("PISO1", "P01");
			int row = Ui.Row(frm, "grdAccess", "Code", "CAT01");
			// Unticking an approved right as JPEREZ only marks it - in the grid instead of
			// removing it.
			Ui.ClickCell(frm, "grdAccess", row, "Selected");
			Assert.Equal("-", Grid("grdAccess")["Req", row].Value);
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.No));
			// The row stays approved (Apprv Y) with Req -, a removal request.
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'PISO1' AND PlantCode = 'P01' AND Code = 'CAT01' AND Apprv = 'Y' AND Req = '-'"));
		}

		[Fact]
		public void RemovingACompany_WithoutApproval_DropsItsPendingRights()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'SEC014', 'Y', '', NULL)");
			// PISO1 holds CAT02 at P01 as a pending request (+, not approved).
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'PISO1', 'C01', 'P01', 'CAT02', '', '+', NULL)");
			Minono.g_strUserName = "JPEREZ";
			mdi.Close();
			Open();
			ModifyAccessOf("PISO1", "P01");
			Assert.Equal(true, Grid("grdAccess")["Selected", Ui.Row(frm, "grdAccess", "Code", "CAT02")].Value);
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 0;
			// Unticking P01, answered Yes, turns the approved CAT01 into a removal request (-) and
			// drops the pending CAT02 with an empty Req.
			Ui.Run(() => Ui.ClickCell(frm, "grdCompany", Ui.Row(frm, "grdCompany", "PlantCode", "P01"), "Selected"), (f, t) => DialogResult.Yes);
			var access = DGVTools.GetTable(Grid("grdAccess")).Select("PlantCode = 'P01' AND Code IN ('CAT01', 'CAT02')", "Code");
			Assert.Equal(new object[] { false, "-", false, "" }, new[] { access[0]["Selected"], access[0]["Req"], access[1]["Selected"], access[1]["Req"] });
		}

		[Fact]
		public void ApplyingToTheFullRole_FindsTheRoleThatGrantsTheAccess()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO Roles VALUES ('FALCOERP', 'AUDIT', 'Auditor', 'U', 'C', 'N')");
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO RoleAccess VALUES ('FALCOERP', 'AUDIT', 'SEC02')");
			// AUDIT grants SEC02, and JPEREZ holds AUDIT only as a pending role request.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserRoles VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'AUDIT', '', '+', NULL)");
			void Confirm(string code) =>
				Assert.Single(Ui.Run(() => Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", code), "Selected"), (f, t) => DialogResult.Yes));
			ModifyAccessOf("JPEREZ", "C01");
			// Each tick must raise exactly one question, answered Yes.
			Confirm("SEC02");
			// An approved VIEWER role is added; the screen is reopened on C01 to read it.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserRoles VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'VIEWER', 'Y', '', NULL)");
			ModifyAccessOf("JPEREZ", "C01");
			Confirm("SEC02");
			Confirm("SEC01");
			// The questions leave the roles grid on VIEWER, the role found to grant the access.
			Assert.Equal("VIEWER", Grid("grdRoles").CurrentRow.Cells["Code"].Value);
		}

		[Fact]
		public void UntickingTheLastFunctionOfAProgram_UnticksTheProgram()
		{
			ModifyAccessOf("JPEREZ", "C01");
			Ui.Get<RadioButton>(frm, "rdbAll").Checked = true;
			// Ticking function SEC021 ticks its program SEC02 as well; unticking it, the last
			// ticked function, unticks SEC02 and leaves SEC01 ticked.
			Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", "SEC021"), "Selected");
			Assert.Equal(true, Grid("grdAccess")["Selected", Ui.Row(frm, "grdAccess", "Code", "SEC02")].Value);
			Ui.ClickCell(frm, "grdAccess", Ui.Row(frm, "grdAccess", "Code", "SEC021"), "Selected");
			Assert.Equal(false, Grid("grdAccess")["Selected", Ui.Row(frm, "grdAccess", "Code", "SEC02")].Value);
			Assert.Equal(true, Grid("grdAccess")["Selected", Ui.Row(frm, "grdAccess", "Code", "SEC01")].Value);
		}

		[Fact]
		public void Fsm_KeepsTheVendorsAndFlagsOfTheUser()
		{
			// The FALCOERP screen is closed before signing in to FSM, so Open builds the screen
			// for the new system.
			mdi.Close();
			Assert.True(Session.SignIn(Minono.SystemCode.FSM));
			string me = Minono.g_strUserName;
			Open();
			var fsm = frm;
			{
				Ui.Toolbar(fsm, "tlbUser", "tlbUser_ButtonClick", Modify);
				Ui.Type(fsm, "txtCode", me);
				Ui.Get<CheckBox>(fsm, "chkPE").Checked = true;
				// The vendor goes straight into the grid's table, with an empty third column; the
				// view below reads its name back.
				DGVTools.GetTable(Ui.Get<DataGridView>(fsm, "grdvVendors")).Rows.Add(me, "V002", "");
				Assert.Empty(Ui.Run(() => Ui.Press(fsm, "btnConfirm"), (f, t) => DialogResult.No));
				Ui.Toolbar(fsm, "tlbUser", "tlbUser_ButtonClick", View);
				Ui.Type(fsm, "txtCode", me);
				Assert.True(Ui.Get<CheckBox>(fsm, "chkPE").Checked);
				Assert.False(Ui.Get<CheckBox>(fsm, "chkDE").Checked);
				Assert.Equal(new[] { "V001", "V002" }, DGVTools.GetTable(Ui.Get<DataGridView>(fsm, "grdvVendors")).Rows.Cast<DataRow>().Select(r => r["VendorCode"].ToString()));
				// After saving and viewing again, V002 is the second vendor and its name is filled
				// in.
				Assert.Equal("Global Plastics", DGVTools.GetTable(Ui.Get<DataGridView>(fsm, "grdvVendors")).Rows[1]["VendorName"]);
			}
			// Removes the vendor and the flag that this test set for FSM users.
			Db.Exec(DataManager.DataBaseName.FSM, "DELETE FROM UserVendor WHERE VendorCode = 'V002'");
			Db.Exec(DataManager.DataBaseName.MINONO, "UPDATE UserName SET IsPE = 'N' WHERE SystemCode = 'FSM'");
		}
	}
}
