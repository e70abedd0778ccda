/*
 * Drives the roles form against the MINONO database: the role list, loading a role with its
 * options grid, toolbar add, modify and delete, the filter to selected options only, and the
 * export. The constructor signs in and shows one form, which each test then works through in
 * steps. Dispose closes the form and deletes the TSTROLE rows in UserRoles, RoleAccess and Roles,
 * plus the FSM VIEWER row that one test inserts.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>The Roles screen: list, view, add, modify, delete, filter and export.</summary>
	public class RolesTests : IDisposable
	{
		/// <summary>
		/// Indexes of the tlbRole buttons that are passed to its click handler.
		/// </summary>
		const int Add = 0, Modify = 2, Delete = 4, View = 6;
		readonly frmRoles frm;

		public RolesTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			frm = new frmRoles();
			frm.Show();
		}

		public void Dispose()
		{
			frm.Dispose();
			// UserRoles and RoleAccess rows are deleted before the Roles row.
			foreach (string table in new[] { "UserRoles", "RoleAccess", "Roles" })
				Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM " + table + " WHERE RoleCode = 'TSTROLE'");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM Roles WHERE SystemCode = 'FSM' AND RoleCode = 'VIEWER'");
		}

		/// <summary>
		/// The access grid's bound table. Its DefaultView holds the rows as filtered on screen.
		/// </summary>
		DataTable Access => (DataTable)Ui.Get<DataGrid>(frm, "grdAccess").DataSource;

		static int Count(string sql) => Db.Count(DataManager.DataBaseName.MINONO, sql);

		/// <summary>Clicks the Selected cell of the access row with the code.</summary>
		void Tick(string code)
		{
			var grid = Ui.Get<DataGrid>(frm, "grdAccess");
			// The row index is taken in the filtered view, because the grid shows the view's rows.
			int row = Access.DefaultView.Cast<DataRowView>().ToList().FindIndex(r => r["Code"].ToString() == code);
			Ui.ClickCell(grid, row, DGTools.GetIdx(grid, "Selected"));
		}

		void OnlySelected(bool only)
		{
			Ui.Get<CheckBox>(frm, "chkOnlySelected").Checked = only;
			// Setting Checked does not raise Click, so the click handler is called by name to
			// apply the filter.
			Ui.Click(frm, "chkOnlySelected_Click");
		}

		[Fact]
		public void List_ShowsTheRolesAndARoleOpensWithItsOptions()
		{
			// The same code in another system, stored ahead of this system's row.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO Roles VALUES ('FSM', 'VIEWER', 'Vendor viewer', 'S', 'P', 'Y')");
			Db.Exec(DataManager.DataBaseName.MINONO, "UPDATE Roles SET RoleName = RoleName WHERE SystemCode = 'FALCOERP' AND RoleCode = 'VIEWER'");
			var roles = (DataTable)Ui.Get<DataGrid>(frm, "grdRole").DataSource;
			// Only this system's roles are listed, so the FSM row with the same code does not
			// appear.
			Assert.Equal(new[] { "VIEWER" }, roles.Rows.Cast<DataRow>().Select(r => r["RoleCode"].ToString()));
			Assert.Equal("COMPANY", roles.Rows[0]["Applies to"]);

			Ui.Type(frm, "txtCode", "VIEWER");
			Assert.Equal("Security viewer", Ui.Get<TextBox>(frm, "txtName").Text);
			Assert.Equal("USER", Ui.Get<Label>(frm, "lblRoleType").Text);
			// The role has exactly these three options ticked, with ADM counted whenever it is
			// ticked.
			Assert.Equal(new[] { "ADM", "SEC01", "SEC015" }, Access.Select("Selected = 1 AND AllowSel = 1 OR Code = 'ADM' AND Selected = 1").Select(r => r["Code"].ToString()).OrderBy(c => c));
		}

		[Fact]
		public void AddModifyDelete_KeepTheRoleAndItsOptions()
		{
			Ui.Toolbar(frm, "tlbRole", "tlbRole_ButtonClick", Add);
			Ui.Get<TextBox>(frm, "txtCode").Text = "TSTROLE";
			Ui.Get<TextBox>(frm, "txtName").Text = "TEST ROLE";
			// Ticking a child option also ticks its parent and ADM, so four rows are saved: SEC02,
			// SEC021, SEC01 and SEC011.
			Tick("SEC021");
			Tick("SEC011");
			Assert.Equal(true, Access.Select("Code = 'SEC02'")[0]["Selected"]);
			Assert.Equal(true, Access.Select("Code = 'ADM'")[0]["Selected"]);
			Assert.Contains("Role details entered", Ui.Run(() => Ui.Press(frm, "btnConfirm")));
			Assert.Equal(4, Count("SELECT COUNT(*) FROM RoleAccess WHERE RoleCode = 'TSTROLE' AND Code IN ('SEC02', 'SEC021', 'SEC01', 'SEC011')"));

			Ui.Toolbar(frm, "tlbRole", "tlbRole_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "TSTROLE");
			OnlySelected(false);
			// Unticking the parent SEC02 also unticks its child SEC021, so no row starting with
			// SEC02 remains.
			Tick("SEC02");
			Assert.Equal(false, Access.Select("Code = 'SEC021'")[0]["Selected"]);
			Assert.Contains("Role details modified", Ui.Run(() => Ui.Press(frm, "btnConfirm")));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM RoleAccess WHERE RoleCode = 'TSTROLE' AND Code LIKE 'SEC02%'"));

			// Once the role is assigned to a user, delete refuses it.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserRoles VALUES ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'TSTROLE', 'Y', '', NULL)");
			Ui.Toolbar(frm, "tlbRole", "tlbRole_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "TSTROLE");
			Assert.Contains("ROLE has users assigned; it CAN NOT be deleted", Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			// The refused save ends the transaction it opened.
			Assert.Equal(ConnectionState.Closed, Ui.Get<System.Data.SqlClient.SqlConnection>(frm, "cnnSQL1").State);
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserRoles WHERE RoleCode = 'TSTROLE'");
			Ui.Toolbar(frm, "tlbRole", "tlbRole_ButtonClick", Delete);
			Ui.Type(frm, "txtCode", "TSTROLE");
			Assert.Contains("Role details deleted", Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM Roles WHERE RoleCode = 'TSTROLE'"));
		}

		[Fact]
		public void AccessGrid_FiltersAndExportsToExcel()
		{
			Ui.Get<TabControl>(frm, "tbcGroups").SelectedIndex = 1;
			Ui.Type(frm, "txtCode", "VIEWER");
			OnlySelected(false);
			// Count with the filter off, used for the comparison below.
			int all = Access.DefaultView.Count;
			OnlySelected(true);
			Assert.True(Access.DefaultView.Count < all);
			Assert.All(Access.DefaultView.Cast<DataRowView>(), r => Assert.Equal(true, r["Selected"]));

			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "role-" + Guid.NewGuid().ToString("N") + ".xls");
			// Ui.SaveAs answers the save dialog with the temporary file path.
			Ui.Run(() => Ui.Press(frm, "btnExp"), Ui.SaveAs(file));
			var lines = System.IO.File.ReadAllLines(file);
			// A leading byte order mark is trimmed before the title line is compared.
			Assert.Equal("ROLE: VIEWER", lines[0].TrimStart('\uFEFF'));
			// Besides one line for each visible row, the file holds three more lines, the first of
			// which is the title.
			Assert.Equal(Access.DefaultView.Count, lines.Length - 3);
		}
	}
}
