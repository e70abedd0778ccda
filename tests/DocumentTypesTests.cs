/*
 * Drives the document types form through its controls as a user would, then checks the lines,
 * route rows and folders that the form writes to the FALCOERP database. The constructor gives each
 * test a fresh signed-in session and a shown form. Dispose closes the form, deletes the QA module
 * and the QT and RCV codes with their routes, puts back the two seeded descriptions the modify
 * tests change, removes the access row one test grants and deletes folders under the pdf root. The
 * tests rely on the seeded PUR module, with its INV and PO lines, being as the cleanup leaves it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>The Document Types screen: search, open, add and modify a module with its documents.</summary>
	public class DocumentTypesTests : IDisposable
	{
		/// <summary>
		/// Indexes of the Add and Modify buttons on tlbActions; they pick the clicked button for
		/// Ui.Toolbar and index the Buttons collection in the rights test.
		/// </summary>
		const int Add = 0, Modify = 2;
		readonly frmDocumentTypes frm;

		public DocumentTypesTests()
		{
			// If sign-in fails, the test stops here, before the form is created.
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			frm = new frmDocumentTypes();
			// With no MDI parent, the form is shown on its own, outside the main window.
			frm.MdiParent = null;
			frm.Show();
		}

		public void Dispose()
		{
			frm.Dispose();
			// Routes and document lines of QA, QT and RCV are deleted first, then the QA module
			// row, then the INV and PUR descriptions the modify tests change are restored.
			foreach (string sql in new[] { "DELETE FROM ModuleDocs WHERE ModuleId = 'QA' OR DocType IN ('QT', 'RCV')", "DELETE FROM FileSystemRoutes WHERE IdModule = 'QA' OR IdType IN ('QT', 'RCV')", "DELETE FROM Modules WHERE IdModule = 'QA'",
				"UPDATE ModuleDocs SET DocDesc = 'Vendor Invoice' WHERE DocType = 'INV'", "UPDATE Modules SET Description = 'Purchasing' WHERE IdModule = 'PUR'" })
				Db.Exec(DataManager.DataBaseName.FALCOERP, sql);
			// Removes the CAT011 grant that Toolbar_FollowsTheAddAndModifyRightsApart inserts into
			// MINONO.
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserAccess WHERE UserCode = 'JPEREZ' AND Code = 'CAT011'");
			// Each matched directory is deleted together with all its contents.
			foreach (string dir in Directory.GetDirectories(".", @"s:\ERPFiles\pdf\*"))
				Directory.Delete(dir, true);
		}

		/// <summary>
		/// Reads the documents grid back as a DataTable, so the assertions see the lines the form
		/// holds rather than what is stored.
		/// </summary>
		DataTable Lines => DGVTools.GetTable(Ui.Get<DataGridView>(frm, "grdvDocuments"));

		static int Count(string sql) => Db.Count(DataManager.DataBaseName.FALCOERP, sql);

		/// <summary>
		/// Enters one line: it fills the code and description boxes and presses the button that
		/// moves them into the grid. After the row of an existing code is clicked, entering that
		/// code again replaces its description, which the modify tests rely on.
		/// </summary>
		void Line(string code, string description)
		{
			Ui.Get<TextBox>(frm, "txtDocument").Text = code;
			Ui.Get<TextBox>(frm, "txtDocDesc").Text = description;
			Ui.Press(frm, "btnDownDoc");
		}

		[Fact]
		public void Search_FindsModulesAndOpensOneWithItsDocuments()
		{
			Ui.Get<TextBox>(frm, "txtSearchCode").Text = "PU";
			// Ui.Run returns the messages shown during the action, so an empty result means the
			// search raised no message box.
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnGo")));
			var found = Ui.Get<DataGridView>(frm, "grdvSearch");
			Assert.Equal("PUR", found["IdModule", 0].Value);
			// Moving to the second tab opens the found module, loading its description and
			// document lines.
			Ui.Get<TabControl>(frm, "tbcMain").SelectedIndex = 1;
			Assert.Equal("Purchasing", Ui.Get<TextBox>(frm, "txtDescription").Text);
			// The seeded PUR module has exactly INV and PO, in this order.
			Assert.Equal(new[] { "INV", "PO" }, Lines.Rows.Cast<DataRow>().Select(r => r["IdDocType"].ToString()));
		}

		[Fact]
		public void AddAndModify_SaveTheModuleItsDocumentsFoldersAndRoutes()
		{
			Ui.Toolbar(frm, "tlbActions", "tlbActions_ButtonClick", Add);
			Ui.Get<TextBox>(frm, "txtCode").Text = "QA";
			Ui.Get<TextBox>(frm, "txtDescription").Text = "Quality";
			Line("CERT", "Certificate");
			Line("INSP", "Inspection");
			Line("TMP", "Temporary");
			// Selects the TMP row, so the first context-menu item removes it and two lines are
			// left to save.
			Ui.ClickCell(frm, "grdvDocuments", Ui.Row(frm, "grdvDocuments", "IdDocType", "TMP"), "Description");
			Ui.ContextMenuItem(Ui.Get<DataGridView>(frm, "grdvDocuments"), 0);
			// The confirmation is answered Yes, and no other message may appear.
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			Assert.Equal(2, Count("SELECT COUNT(*) FROM ModuleDocs WHERE ModuleId = 'QA'"));
			// Six route rows for the two saved documents, that is three rows for each document.
			Assert.Equal(6, Count("SELECT COUNT(*) FROM FileSystemRoutes WHERE IdModule = 'QA'"));
			// The save also creates each document's folder on disk, with a Src subfolder.
			Assert.True(Directory.Exists(@"s:\ERPFiles\pdf\QA\CERT\Src"));

			Ui.Toolbar(frm, "tlbActions", "tlbActions_ButtonClick", Modify);
			// In Modify mode, typing the code loads the saved QA module and its lines.
			Ui.Type(frm, "txtCode", "QA");
			Ui.ClickCell(frm, "grdvDocuments", Ui.Row(frm, "grdvDocuments", "IdDocType", "INSP"), "Description");
			Line("INSP", "Final inspection");
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			Assert.Equal("Final inspection", Db.Scalar(DataManager.DataBaseName.FALCOERP, "SELECT DocDesc FROM ModuleDocs WHERE ModuleId = 'QA' AND DocType = 'INSP'"));
		}

		[Fact]
		public void ModifyingASeededLine_SavesItAndItsRoutes()
		{
			Ui.Toolbar(frm, "tlbActions", "tlbActions_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "PUR");
			Ui.ClickCell(frm, "grdvDocuments", Ui.Row(frm, "grdvDocuments", "IdDocType", "INV"), "Description");
			Line("INV", "Supplier invoice");
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			Assert.Equal("Supplier invoice", Db.Scalar(DataManager.DataBaseName.FALCOERP, "SELECT DocDesc FROM ModuleDocs WHERE ModuleId = 'PUR' AND DocType = 'INV'"));
			// The CN1 route of INV holds a path that ends in the module code and the document
			// code.
			Assert.Equal(@"\\files-cn.example\OFDIR\ERPFiles\pdf\PUR\INV", Db.Scalar(DataManager.DataBaseName.FALCOERP, "SELECT RutFTP FROM FileSystemRoutes WHERE IdModule = 'PUR' AND IdType = 'INV' AND SystemCode = 'CN1'"));
		}

		[Fact]
		public void ModifyingLines_WritesTheMissingRoutesOfEachSiteAndAddsANewCodeBesideAnEqualDescription()
		{
			// QT goes straight into ModuleDocs with no FileSystemRoutes rows, so the save must
			// write its routes for each site.
			Db.Exec(DataManager.DataBaseName.FALCOERP, "INSERT INTO ModuleDocs VALUES ('PUR', 'QT', 'Quotation', 'SRCQT', 'QT')");
			Ui.Toolbar(frm, "tlbActions", "tlbActions_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "PUR");
			Ui.ClickCell(frm, "grdvDocuments", Ui.Row(frm, "grdvDocuments", "IdDocType", "QT"), "Description");
			Line("QT", "Supplier quotation");
			// RCV is a new code that reuses INV's description. It is added as a fourth line and
			// does not replace INV.
			Line("RCV", "Vendor Invoice");
			// Sorted, so the check does not depend on the order of the grid's rows.
			Assert.Equal(new[] { "INV", "PO", "QT", "RCV" }, Lines.Rows.Cast<DataRow>().Select(r => r["IdDocType"].ToString()).OrderBy(c => c));
			Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnConfirm"), (f, t) => DialogResult.Yes));
			Assert.Equal(4, Count("SELECT COUNT(*) FROM ModuleDocs WHERE ModuleId = 'PUR'"));
			// The IN1 route that the save wrote for QT.
			Assert.Equal(@"\\files-in.example\OFDIR\ERPFiles\pdf\PUR\QT", Db.Scalar(DataManager.DataBaseName.FALCOERP, "SELECT RutFTP FROM FileSystemRoutes WHERE IdModule = 'PUR' AND IdType = 'QT' AND SystemCode = 'IN1'"));
		}

		[Fact]
		public void ChangingTab_OffersToSaveTheEdits()
		{
			Ui.Toolbar(frm, "tlbActions", "tlbActions_ButtonClick", Modify);
			Ui.Type(frm, "txtCode", "PUR");
			Ui.Type(frm, "txtDescription", "Purchases", "DataHeaderChanged");
			// Leaving the edit tab with an unsaved header prompts once, with exactly this text.
			// Answering Yes saves before the tab changes.
			Assert.Equal(new[] { "Data has change, Do you want save the Changes?" }, Ui.Run(() => Ui.Get<TabControl>(frm, "tbcMain").SelectedIndex = 0, (f, t) => DialogResult.Yes));
			Assert.Equal("Purchases", Db.Scalar(DataManager.DataBaseName.FALCOERP, "SELECT Description FROM Modules WHERE IdModule = 'PUR'"));
		}

		[Fact]
		public void Toolbar_FollowsTheAddAndModifyRightsApart()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'JPEREZ', 'C01', 'P01', 'CAT011', 'Y', '', NULL)");
			// Set before a second form is built, so that form's toolbar follows this user's
			// rights: Add is enabled and Modify is not.
			Minono.g_strUserName = "JPEREZ";
			using (var own = new frmDocumentTypes())
			{
				own.Show();
				var buttons = Ui.Get<ToolBar>(own, "tlbActions").Buttons;
				Assert.True(buttons[Add].Enabled);
				Assert.False(buttons[Modify].Enabled);
			}
		}
	}
}
