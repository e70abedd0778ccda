/*
 * Opens the main MDI window after a FALCOERP sign-in and checks the menus a module and a user get,
 * switching modules, opening screens from the menu, and what closing the window does. Open builds
 * the window for the module that sign-in selected. Dispose deletes the original user's
 * UserDefaults row, which switching modules writes and the next sign-in reads.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>Sign-in and the main window: menus, modules, screens and exit.</summary>
	public class MainWindowTests : IDisposable
	{
		public MainWindowTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
		}

		frmMDI Open()
		{
			var frm = new frmMDI(Minono.g_strModuleSelected, true) { objExit = true };
			frm.Show();
			return frm;
		}

		public void Dispose()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserDefaults WHERE UserCode = @u", Db.P("@u", Minono.g_strOriginalUserName));
		}

		[Fact]
		public void MainWindow_ShowsTheGrantedOptionsOfTheModule()
		{
			// The enabled state of each option follows this user's rights.
			Minono.g_strUserName = "JPEREZ";
			using (var frm = Open())
			{
				Assert.NotNull(Ui.FindMenu(frm.Menu, "Exit"));
				Assert.NotNull(Ui.FindMenu(frm.Menu, "Change C & P"));
				Assert.NotNull(Ui.FindMenu(frm.Menu, "Default Printers..."));
				Assert.True(Ui.FindMenu(frm.Menu, "Users").Enabled);
				Assert.False(Ui.FindMenu(frm.Menu, "Roles").Enabled);
				Assert.True(Ui.FindMenu(frm.Menu, "Document Types").Enabled);
				Assert.False(Ui.FindMenu(frm.Menu, "Customer Details").Enabled);
				// Options that belong to other modules are absent, not just disabled.
				Assert.Null(Ui.FindMenu(frm.Menu, "Stock Report"));
			}
		}

		[Fact]
		public void SignIn_RefusesAUserWithNoRowForTheSystem()
		{
			// The user has no row for TMS, so sign-in returns false.
			Assert.False(Session.SignIn(Minono.SystemCode.TMS));
		}

		/// <summary>Draws a module item of the bar as Mono does when the pointer is on it; true when it comes out highlighted.</summary>
		static bool DrawnHighlighted(MenuItem item)
		{
			using (var bmp = new System.Drawing.Bitmap(40, 20))
			using (var g = System.Drawing.Graphics.FromImage(bmp))
			{
				// Calls the protected OnDrawItem in the HotLight state on a 40 by 20 bitmap.
				Ui.Call(item, "OnDrawItem", new DrawItemEventArgs(g, SystemFonts.MenuFont, new System.Drawing.Rectangle(0, 0, 40, 20), 0, DrawItemState.HotLight));
				// The bottom-right pixel shows whether the item's background was filled with the
				// highlight colour.
				return bmp.GetPixel(39, 19).ToArgb() == SystemColors.Highlight.ToArgb();
			}
		}

		[Fact]
		public void SwitchingModule_RebuildsTheMenusAndIsKeptForTheNextStart()
		{
			using (var frm = Open())
			{
				Ui.FindMenu(frm.Menu, "Inventory").PerformClick();
				// After the switch, the bar holds the Inventory options in place of the
				// Administration ones.
				Assert.False(Ui.FindMenu(frm.Menu, "Stock Count").Visible);
				Assert.NotNull(Ui.FindMenu(frm.Menu, "Stock Report"));
				Assert.Null(Ui.FindMenu(frm.Menu, "Users"));
				// Only the selected module's item is drawn highlighted.
				Assert.True(DrawnHighlighted(Ui.FindMenu(frm.Menu, "Inventory")));
				Assert.False(DrawnHighlighted(Ui.FindMenu(frm.Menu, "Administration")));
				// The choice is stored as Module_Def under the original user's code.
				Assert.Equal("INV", Db.Scalar(DataManager.DataBaseName.MINONO, "SELECT Module_Def FROM UserDefaults WHERE UserCode = @u", Db.P("@u", Minono.g_strOriginalUserName)));

				Ui.FindMenu(frm.Menu, "Administration").PerformClick();
				Assert.NotNull(Ui.FindMenu(frm.Menu, "Users"));
				Ui.FindMenu(frm.Menu, "Inventory").PerformClick();
			}
			// A new sign-in reads that row back, so INV is selected again.
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			Assert.Equal("INV", Minono.g_strModuleSelected);
		}

		[Fact]
		public void MenuOption_OpensItsScreenOnceOrRefusesAPlaceNotAuthorized()
		{
			using (var frm = Open())
			{
				Ui.FindMenu(frm.Menu, "Roles").PerformClick();
				// Clicking the option twice still leaves a single Roles child window.
				Ui.FindMenu(frm.Menu, "Roles").PerformClick();
				Assert.Single(frm.MdiChildren.OfType<frmRoles>());

				Ui.FindMenu(frm.Menu, "Customer Details").PerformClick();
				var card = frm.MdiChildren.OfType<MINONO.Shared.Forms.frmCustomerDetails>().Single();
				Assert.Equal("CUS001", Ui.Get<TextBox>(card, "txtCustomerCode").Text);

				// With a plant the module does not authorize, the same option refuses with a
				// message.
				Minono.g_strPlantNameSelected = "P09";
				var messages = Ui.Run(() => Ui.FindMenu(frm.Menu, "Customer Details").PerformClick());
				Assert.Contains("The plant you have selected is no authorized for this module.", messages);
			}
		}

		[Fact]
		public void Exit_LogsTheEmployeeOff()
		{
			const string sql = "SELECT ISNULL(LogInPC, '') FROM EmpLocks WHERE CveCia = 'C01' AND Emp = 1001";
			// Before the window opens, the employee's lock row carries this machine's name.
			Assert.Equal(Environment.MachineName, Db.Scalar(DataManager.DataBaseName.TMS, sql).ToString());
			var frm = Open();
			frm.Close();
			// Closing the window clears LogInPC.
			Assert.Equal("", Db.Scalar(DataManager.DataBaseName.TMS, sql).ToString());
		}
	}
}
