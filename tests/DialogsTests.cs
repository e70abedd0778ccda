/*
 * Drives the shared dialogs of the application (send mail, customer card, report viewers, print
 * choice, multi-select grid, lookup grid and part tree) as real forms, through the Ui helper.
 * Ui.Run runs an action and answers each dialog it opens with a handler. Each test signs in to
 * FALCOERP in the constructor and gets its own temporary folder for exported files. Tests that
 * change shared state, such as the label printer cookie, the selected-rows global, the thread
 * culture or a customer row, put it back through Dispose, a finally block or a following
 * assertion, so the other tests see the seeded data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using MINONO.Shared.Forms;
using MINONO.Shared.Forms.Reports.ReportFiles;
using Xunit;

namespace Tests
{
	/// <summary>The dialogs that the systems' screens open, with the arguments their callers give.</summary>
	public class DialogsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test writes its PDFs into its own
		/// GUID-named folder and names such as PO-0001.pdf never collide.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "minono-dialogs-" + Guid.NewGuid().ToString("N"));

		public DialogsTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Clears the label printer cookie and sets the default printer back to PDF. The label
			// report test changes both, and the other tests expect PDF as the default.
			Tools.UpdateUserCookies(Minono.g_strComputerName, "DefPrintLbl" + Tools.GetSessionType(), "");
			Tools.myPrinters.SetDefaultPrinter("PDF");
		}

		/// <summary>Picks the first row of a lookup, as a double click does.</summary>
		static DialogResult PickFirst(Form f, string text)
		{
			// Used as a dialog handler. Forms that are not lookups are answered with OK. In a
			// lookup, the first cell is made current and the grid's double-click handler is called
			// by name, so the first row is chosen just as a user's double click would choose it.
			if (!(f is frmLookUpGridView lookup)) return DialogResult.OK;
			lookup.grdvLookUp.CurrentCell = lookup.grdvLookUp[0, 0];
			Ui.Call(lookup, "grdvLookUp_DoubleClick", lookup.grdvLookUp, EventArgs.Empty);
			return DialogResult.None;
		}

		static rptUser Report()
		{
			var rpt = new rptUser();
			DataSet ds = DataManager.ExecuteDataset(CommandType.Text, "SELECT UserCode, UserName, Company, Location FROM username");
			// The dataset's table is renamed to the report's own "username" table name, so
			// SetDataSource binds the query to that table.
			ds.Tables[0].TableName = rpt.Database.Tables["username"].Name;
			rpt.SetDataSource(ds);
			return rpt;
		}

		[Fact]
		public void SendMail_CompletesTheAddressesAndDeliversTheMessageWithItsAttachment()
		{
			string pdf = Path.Combine(dir, "PO-0001.pdf");
			Tools.ExportToPDF(Report(), pdf);
			string box = Environment.GetEnvironmentVariable("LOGS") ?? "/tmp/minono-logs";
			// Counts the messages already in the maildir's new folder, so that after sending,
			// Skip(before) leaves exactly the one this test delivered.
			int before = Directory.Exists(box + "/mail/box/new") ? Directory.GetFiles(box + "/mail/box/new").Length : 0;
			var frm = new frmSendMail
			{
				ToEmail = "JPEREZ", Subject = "Purchase order PO-0001", Body = "Attached.",
				AttachedFiles = new[] { new Tools.AttachedFileInfo { FullName = pdf, NameToDisplay = "PO-0001.pdf", AllowToRemove = true, Type = Tools.FileTypesToAttach.PDF } },
				CustOrVendor = Tools.CustOrVendor.Vendor, CustOrVendorCode = "V001"
			};
			Ui.Run(() => frm.Show(), PickFirst);
			Assert.Equal("erp@falco.example", Ui.Get<Label>(frm, "lblEmailFrom").Text);
			var grid = Ui.Get<DataGrid>(frm, "grdAttachments");
			Assert.Equal(1, grid.VisibleRowCount);
			var attachments = Ui.Get<DataTable>(frm, "dtblAttachements");
			string extra = Path.Combine(dir, "Specs.pdf");
			File.Copy(pdf, extra);
			// Ui.SaveAs answers the file dialog with the given path, so the copied Specs.pdf is
			// attached as a second row.
			Ui.Run(() => Ui.Press(frm, "btnAddAttach"), Ui.SaveAs(extra));
			Assert.Equal(new[] { "PO-0001.pdf", "Specs.pdf" }, attachments.Rows.Cast<DataRow>().Select(r => r["FileName"].ToString()));
			Ui.ClickCell(grid, 1, DGTools.GetIdx(grid, "FileName"));
			// The first context menu item removes the selected attachment once its confirmation is
			// answered Yes, which leaves only PO-0001.pdf.
			Ui.Run(() => grid.ContextMenu.MenuItems[0].PerformClick(), (f, t) => DialogResult.Yes);
			Assert.Equal("PO-0001.pdf", Assert.Single(attachments.Rows.Cast<DataRow>())["FileName"]);
			// A double click (count 2) on the Icon cell opens the PDF viewer, and exactly one
			// viewer must be open.
			Ui.ClickCell(grid, 0, DGTools.GetIdx(grid, "Icon"), 2);
			Assert.Single(Application.OpenForms.OfType<frmViewPDF>()).Close();
			// Specs.pdf is added back after its removal above, so the sent mail carries both
			// files.
			Ui.Run(() => Ui.Press(frm, "btnAddAttach"), Ui.SaveAs(extra));
			// Check Names turns the user code JPEREZ into that user's address. Add Contacts then
			// appends the vendor V001 contact picked in the lookup.
			Ui.Run(() => Ui.Press(frm, "btnCheckNames"), PickFirst);
			Assert.Equal("jperez@falco.example", Ui.Get<TextBox>(frm, "txtEmailTo").Text);
			Ui.Run(() => Ui.Press(frm, "btnAddContacts"), PickFirst);
			Assert.Contains("cdiaz@aceros.example", Ui.Get<TextBox>(frm, "txtEmailTo").Text);
			Assert.Contains("Message was sent succesfully.", Ui.Run(() => Ui.Press(frm, "btnConfirm"), PickFirst));
			var mail = Directory.GetFiles(box + "/mail/box/new").OrderBy(File.GetLastWriteTime).Skip(before).Single();
			string text = File.ReadAllText(mail);
			Assert.Contains("Subject: Purchase order PO-0001", text);
			Assert.Contains("filename=PO-0001.pdf", text);
			Assert.Contains("filename=Specs.pdf", text);
			// After sending, the generated PO file, which was marked AllowToRemove, no longer
			// exists, while the file the user added is still on disk.
			Assert.False(File.Exists(pdf));
			Assert.True(File.Exists(extra));
		}

		[Fact]
		public void CustomerDetails_ShowsTheCustomerCardReadOnly()
		{
			using (var frm = new frmCustomerDetails("CUS001"))
			{
				frm.Show();
				Assert.Equal("Autopartes del Norte", Ui.Get<TextBox>(frm, "txtName").Text);
				Assert.True(Ui.Get<TextBox>(frm, "txtName").ReadOnly);
			}
			// Adds a customer whose last field is empty, to check that the card shows a blank bill
			// code. The finally block deletes the row again so that later tests see only the
			// seeded customers.
			Db.Exec(DataManager.DataBaseName.FALCOERP, "INSERT INTO Customer VALUES ('CUS003', 'Nuevo Cliente', 'NEW', 'N', '')");
			try
			{
				using (var frm = new frmCustomerDetails("CUS003"))
				{
					frm.Show();
					Assert.Equal("Nuevo Cliente", Ui.Get<TextBox>(frm, "txtName").Text);
					Assert.Equal("", Ui.Get<TextBox>(frm, "txtBillCode").Text);
				}
			}
			finally
			{
				Db.Exec(DataManager.DataBaseName.FALCOERP, "DELETE FROM Customer WHERE CustomerCode = 'CUS003'");
			}
		}

		[Fact]
		public void Report_SwitchesToTheLabelPrinterExportsAndGivesThePrinterBack()
		{
			// Sets this computer's label printer cookie to LABELS. With IsLabel set, showing the
			// form must make LABELS the default printer and show it in the title, and closing the
			// form must give PDF back.
			Tools.UpdateUserCookies(Minono.g_strComputerName, "DefPrintLbl" + Tools.GetSessionType(), "LABELS");
			using (var frm = new frmReport(true) { IsLabel = true })
			{
				frm.crvControl.ReportSource = Report();
				frm.Show();
				Assert.Equal("LABELS", Tools.GetDefaultPrinterName());
				Assert.EndsWith("Default printer: LABELS", frm.Text);
				string pdf = Path.Combine(dir, "labels.pdf");
				Assert.Contains("Report exported successfully.", Ui.Run(() => Ui.Press(frm, "btnExport2PDF"), Ui.SaveAs(pdf)));
				Assert.StartsWith("%PDF", File.ReadAllText(pdf));
				Assert.Contains("JPEREZ", File.ReadAllText(pdf));
				frm.Close();
			}
			Assert.Equal("PDF", Tools.GetDefaultPrinterName());
		}

		[Fact]
		public void Reports_OwnPdfButtonWritesThePdf()
		{
			// Both report forms have a crvControl viewer and a btnExport2PDF button, so one loop
			// checks each form's own export.
			foreach (Form frm in new Form[] { new frmReport(), new frmReportMASTER() })
				using (frm)
				{
					Ui.Get<CrystalDecisions.Windows.Forms.CrystalReportViewer>(frm, "crvControl").ReportSource = Report();
					frm.Show();
					string pdf = Path.Combine(dir, frm.Name + ".pdf");
					Assert.Contains("Report exported successfully.", Ui.Run(() => Ui.Press(frm, "btnExport2PDF"), Ui.SaveAs(pdf)));
					Assert.StartsWith("%PDF", File.ReadAllText(pdf));
				}
		}

		[Fact]
		public void PrintForm_ReturnsTheChoiceOrCancel()
		{
			// -2 is neither answer, so the assertions show that ShowInputBox really returned 1
			// when button1 was pressed with rdOne checked, and -1 when button2 was pressed.
			int choice = -2;
			Ui.Run(() => choice = PrintForm.ShowInputBox(), (f, t) =>
			{
				Ui.Get<RadioButton>(f, "rdOne").Checked = true;
				Ui.Press(f, "button1");
				return DialogResult.None;
			});
			Assert.Equal(1, choice);
			Ui.Run(() => choice = PrintForm.ShowInputBox(), (f, t) => { Ui.Press(f, "button2"); return DialogResult.None; });
			Assert.Equal(-1, choice);
		}

		[Fact]
		public void SelectGridView_KeepsTheTickedKeysForTheNextOpening()
		{
			// gstrSeletedRows is a global that carries the ticked keys from one opening of the
			// form to the next, so it is cleared first to start from nothing.
			Minono.gstrSeletedRows = "";
			var dt = new DataTable();
			dt.Columns.Add("IdKey", typeof(int));
			dt.Columns.Add("Description");
			dt.Rows.Add(1, "One");
			dt.Rows.Add(2, "Two");
			dt.Rows.Add(3, "Three");
			using (var frm = new frmSelectGridView(new Form()))
			{
				frm.ShowGridDataEx(dt.Copy());
				frm.Show();
				Ui.ClickCell(frm, "grdvLookUp", 0, "SEL");
				Ui.ClickCell(frm, "grdvLookUp", 2, "SEL");
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnOK")));
			}
			// The ticked IdKey values are stored as a list joined with a comma and a space. The
			// second opening reads that list back and ticks rows 1 and 3 again.
			Assert.Equal("1, 3", Minono.gstrSeletedRows);
			using (var frm = new frmSelectGridView(new Form()))
			{
				frm.ShowGridDataEx(dt.Copy());
				frm.Show();
				var ticked = DGVTools.GetTable(Ui.Get<DataGridView>(frm, "grdvLookUp")).Select("SEL = true");
				Assert.Equal(new[] { 1, 3 }, ticked.Select(r => (int)r["IdKey"]));
			}
		}

		[Fact]
		public void SelectGridView_FromEachConstructor_ShowsTheRowsAndSelectAllTicksOnlyThoseShown()
		{
			Minono.gstrSeletedRows = "";
			var dt = new DataTable();
			dt.Columns.Add("IdKey", typeof(int));
			dt.Columns.Add("Description");
			dt.Columns.Add("Dates", typeof(DateTime));
			dt.Rows.Add(1, "One", DateTime.Today);
			dt.Rows.Add(2, "Two", DateTime.Today);
			dt.Rows.Add(3, "Three", DateTime.Today);
			var owner = new Form();
			// Each of the four constructors must load all three rows, with no dialog shown while
			// the data is loaded.
			foreach (var frm in new[] { new frmSelectGridView(), new frmSelectGridView(owner, "grbSearch", new string[0]), new frmSelectGridView(owner, new GroupBox(), new string[0]), new frmSelectGridView(owner, "grbSearch", "txtCode") })
				using (frm)
				{
					frm.blnViewIncludeDateFilter = true;
					Assert.Empty(Ui.Run(() => frm.ShowGridDataEx(dt.Copy())));
					frm.Show();
					Assert.Equal(3, frm.grdvLookUp.Rows.Count);
				}
			// The extra row filter hides "Two", so Select All ticks only rows 1 and 3, and the
			// stored keys are "1, 3" rather than all three.
			using (var frm = new frmSelectGridView(owner) { blnViewIncludeDateFilter = true, strAuxRowFilter = "Description <> 'Two'" })
			{
				frm.ShowGridDataEx(dt.Copy());
				frm.Show();
				Assert.Equal(2, frm.grdvLookUp.Rows.Count);
				Ui.Press(frm, "btnSelAll");
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnOK")));
			}
			Assert.Equal("1, 3", Minono.gstrSeletedRows);
		}

		[Fact]
		public void LookUp_FromEachConstructor_FiltersByDatesInADayFirstCulture()
		{
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// en-GB reads dates day first. 13 March is used because day 13 cannot be read as a
			// month, so a date parsed in the wrong order would fail.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
			try
			{
				var dt = new DataTable();
				dt.Columns.Add("Code");
				dt.Columns.Add("Dates", typeof(DateTime));
				dt.Rows.Add("JAN", new DateTime(2026, 1, 5));
				dt.Rows.Add("MAR", new DateTime(2026, 3, 13));
				dt.Rows.Add("NOV", new DateTime(2026, 11, 20));
				var owner = new Form();
				foreach (var frm in new[] { new frmLookUpGridView(), new frmLookUpGridView(owner, "grbSearch", new string[0]), new frmLookUpGridView(owner, "grbSearch", "txtCode") })
					using (frm)
					{
						frm.blnViewDateFilter = frm.blnViewIncludeDateFilter = frm.blnViewOtherFilter = true;
						frm.dtfromDate = new DateTime(2026, 1, 1);
						// The range from 1 January to 31 March keeps JAN and MAR and drops NOV.
						// Ticking Include with a from-date of 13 February then drops JAN (5
						// January), which leaves only MAR.
						frm.dttoDate = new DateTime(2026, 3, 31);
						frm.dtIncludefromDate = new DateTime(2026, 2, 13);
						Assert.Empty(Ui.Run(() => { frm.ShowGridData(dt.Copy()); frm.Show(); }));
						Ui.Get<CheckBox>(frm, "chkInclude").Checked = true;
						Assert.Equal(new[] { "MAR" }, DGVTools.GetTable(frm.grdvLookUp).DefaultView.Cast<DataRowView>().Select(r => r["Code"].ToString()));
						// The other-filters group must sit below the include-date group, not
						// overlap it, when all three filter groups are shown.
						Assert.True(Ui.Get<GroupBox>(frm, "grbOtherFilters").Top >= Ui.Get<GroupBox>(frm, "grbIncludeDate").Bottom);
					}
			}
			finally
			{
				// The thread culture is restored even when an assertion fails, so later tests
				// parse dates as before.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void LookUp_FiltersByTextListAndOtherAndReturnsTheRow()
		{
			var frm = new frmLookUpGridView(new Form()) { AutoPopulate = false, blnViewFilter = true, FieldToFind = "Name", blnViewComboFilter = true, ColumnToFind = "Status" };
			frm.dctList = new System.Collections.Generic.Dictionary<string, string> { { "", "ALL" }, { "A", "ACTIVE" }, { "S", "SUSPENDED" } };
			frm.blnViewOtherFilter = true;
			frm.strFieldOtherFilter = "IndustryCode";
			frm.strValueOtherFilter = "ELE";
			frm.ShowGridData(DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, "SELECT CustomerCode, Name, Status, IndustryCode FROM Customer").Tables[0]);
			frm.Show();
			var view = DGVTools.GetTable(frm.grdvLookUp).DefaultView;
			Ui.Get<TextBox>(frm, "txtDesc").Text = "E";
			// Index 2 is the third list entry, "S" (SUSPENDED), on Status. Together with "E" in
			// the Name text, it leaves only CUS002.
			frm.cboList.SelectedIndex = 2;
			Assert.Equal(new[] { "CUS002" }, view.Cast<DataRowView>().Select(r => r["CustomerCode"].ToString()));
			// Switching to the other filter applies IndustryCode = ELE, which still leaves one
			// row. Choosing ACTIVE then empties the view, and index 0 (ALL) removes the Status
			// filter before the row is picked.
			Ui.Get<RadioButton>(frm, "rdoOther").Checked = true;
			Assert.Single(view);
			frm.cboList.SelectedIndex = 1;
			Assert.Empty(view);
			frm.cboList.SelectedIndex = 0;
			frm.grdvLookUp.CurrentCell = frm.grdvLookUp[0, 0];
			Ui.Call(frm, "grdvLookUp_DoubleClick", frm.grdvLookUp, EventArgs.Empty);
			Assert.Equal("CUS002", frm.ReturnValue);
		}

		[Fact]
		public void ViewTree_ShowsTheFpnWithItsPartsAndStatusImages()
		{
			using (var frm = new frmViewTree { strPlant = "P01", strFPN = "FPN-100" })
			{
				frm.Show();
				var tree = Ui.Get<TreeView>(frm, "treeView1");
				var root = tree.Nodes.Cast<TreeNode>().Single();
				Assert.Equal("FPN-100 - Brake assembly (A)", root.Text);
				// Each node reads as code, description and the status letter in brackets, with the
				// parts of the FPN as child nodes in order. The image indexes checked below come
				// from those nodes' status.
				Assert.Equal(new[] { "PART-10 - Brake pad (A)", "PART-20 - Caliper (R)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal(2, root.Nodes[0].Nodes[0].ImageIndex);
				Assert.Equal(1, root.Nodes[0].ImageIndex);
			}
		}
	}
}
