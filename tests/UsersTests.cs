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
		const int Add = 0, Modify = 2, Delete = 6, View = 10;
		readonly frmUsers frm;

		public UsersTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			frm = new frmUsers();
			frm.Show();
		}

		public void Dispose()
		{
			frm.Dispose();
			foreach (string table in new[] { "UserAccess", "UserRoles", "UserName" })
				Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM " + table + " WHERE UserCode = 'NEWUSR'");
		}

		DataGridView Grid(string name) => Ui.Get<DataGridView>(frm, name);

		static int Count(string sql) => Convert.ToInt32(Db.Scalar(DataManager.DataBaseName.MINONO, sql));

		void Go()
		{
			Ui.Get<TabControl>(frm, "tbcGroups").SelectedIndex = 0;
			Assert.Empty(Ui.Run(() => Ui.Click(frm, "btnGo_Click")));
		}

		[Fact]
		public void Search_ListsTheUsersByTheFilters()
		{
			Go();
			Assert.Equal(new[] { "JPEREZ", "PISO1", Minono.g_strUserName }, Grid("grdSearch").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["UserCode"].Value.ToString()));
			Assert.True(Ui.Get<Button>(frm, "btnViewReport").Enabled);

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
			Ui.Type(frm, "txtCode", "JPEREZ");
			Assert.Equal("Juan Perez", Ui.Get<TextBox>(frm, "txtName").Text);
			Assert.Equal("JUAN PEREZ", Ui.Get<Label>(frm, "lblEmpName").Text);
			Assert.Equal("jperez@falco.example", Ui.Get<TextBox>(frm, "txtEmail").Text);
			int c01 = Ui.Row(frm, "grdCompany", "PlantCode", "C01");
			Assert.Equal(true, Grid("grdCompany")["Selected", c01].Value);
			Assert.Equal(false, Grid("grdCompany")["Selected", Ui.Row(frm, "grdCompany", "PlantCode", "P02")].Value);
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
			Ui.Get<ComboBox>(frm, "cboUserType").SelectedIndex = 2;
			Ui.Type(frm, "txtEmp", "1005");
			int p01 = Ui.Row(frm, "grdCompany", "PlantCode", "P01");
			Ui.ClickCell(frm, "grdCompany", "grdCompany_CellClick", p01, "Selected");
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			Ui.ClickCell(frm, "grdAccess", "grdAccess_CellClick", Ui.Row(frm, "grdAccess", "Code", "CAT01"), "Selected");
			Assert.Empty(Ui.Run(() => Ui.Click(frm, "btnConfirm_Click")));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR' AND Emp = 1005 AND DeptCode = 10 AND UserType = 'N'"));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'NEWUSR' AND PlantCode = 'P01' AND Code = 'CAT01' AND Apprv = 'Y'"));

			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "NEWUSR");
			Ui.Get<TextBox>(frm, "txtName").Text = "Renamed User";
			Grid("grdCompany").CurrentCell = Grid("grdCompany")["PlantCode", Ui.Row(frm, "grdCompany", "PlantCode", "P01")];
			Ui.Get<TabControl>(frm, "tabAccess").SelectedIndex = 1;
			Ui.Run(() => Ui.ClickCell(frm, "grdAccess", "grdAccess_CellClick", Ui.Row(frm, "grdAccess", "Code", "CAT01"), "Selected"), (f, t) => DialogResult.No);
			Assert.Empty(Ui.Run(() => Ui.Click(frm, "btnConfirm_Click"), (f, t) => DialogResult.No));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR' AND UserName = 'Renamed User'"));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM UserAccess WHERE UserCode = 'NEWUSR' AND Code = 'CAT01'"));

			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "NEWUSR");
			Ui.Run(() => Ui.Click(frm, "btnConfirm_Click"), (f, t) => DialogResult.Yes);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'NEWUSR'"));
		}

		[Fact]
		public void Delete_IsRefusedWhileTheUserIsReferenced()
		{
			Ui.Toolbar(frm, "tlbUser", "tlbUser_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "JPEREZ");
			var messages = Ui.Run(() => Ui.Click(frm, "btnConfirm_Click"), (f, t) => DialogResult.Yes);
			Assert.NotEmpty(messages);
			Assert.Equal(1, Count("SELECT COUNT(*) FROM UserName WHERE UserCode = 'JPEREZ'"));
		}
	}
}
