/*
 * A test window that signs in through Minono.Initialize as the program start does, then shows one
 * button per shared dialog or helper. Each button runs its call with fixed sample arguments and
 * appends what comes back to a text log. Add wraps every action, so an exception becomes a log
 * line and the window stays open. The field locks carries the lock object from the lock button to
 * the release button, so the release button works on the lock the lock button took. UserReport
 * fills the report that the report, label and mail buttons all use.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using MINONO.Shared.Forms;
using MINONO.Shared.Forms.Reports.ReportFiles;

namespace Examples
{
	/// <summary>
	/// Plays the part of the systems' screens: signs in as the start does, then opens each dialog and
	/// calls each helper class with the arguments their callers give, showing the results.
	/// </summary>
	public class Dialogs : Form
	{
		/// <summary>
		/// The log everything is written to; WordWrap is off so the tab-separated table lines from
		/// Log(DataTable) stay one line each.
		/// </summary>
		readonly TextBox txtLog = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
		readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 180, FlowDirection = FlowDirection.TopDown };
		/// <summary>
		/// Set by LockRecord through ref and read by the release button, which then sets it back to
		/// null.
		/// </summary>
		LocksManager locks;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// Program.OpenForm is handed over as the menu's form opener, the same as at the real
			// start; the connection settings come from App.config.
			if (!Minono.Initialize(Minono.SystemCode.FALCOERP, Environment.MachineName, ConfigurationManager.AppSettings["server"],
				ConfigurationManager.AppSettings["initialCatalog"], ConfigurationManager.AppSettings["uid"], ConfigurationManager.AppSettings["pwd"], Program.OpenForm))
			{
				// Initialize returned false, so Main returns before Application.Run and no window
				// opens.
				MessageBox.Show("User " + Minono.g_strUserName + " could not be signed in.");
				return;
			}
			Application.Run(new Dialogs());
		}

		public Dialogs()
		{
			Text = "MINONO.Shared dialogs and helpers";
			ClientSize = new System.Drawing.Size(900, 600);
			// The Fill text box is added before the Left panel. Docking lays out the last-added
			// control first, so the panel takes its 180 pixels and the log fills the rest.
			Controls.Add(txtLog);
			Controls.Add(pnlButtons);
			Add("Send mail", SendMail);
			// Each button only builds the dialog and shows it modally over this window; whatever
			// the dialog does comes from its own code.
			Add("Customer details", () => new frmCustomerDetails("CUS001").ShowDialog(this));
			Add("Report", () => ShowReport(new frmReport(), false));
			Add("Report (label)", () => ShowReport(new frmReport(true) { IsLabel = true }, true));
			Add("Report (MASTER)", () => ShowReport(new frmReportMASTER(), false));
			Add("Print list or record", () => Log("PrintForm.ShowInputBox: " + PrintForm.ShowInputBox()));
			Add("Select rows", SelectRows);
			Add("Lookup with filters", Lookup);
			Add("FPN tree", () => new frmViewTree { strPlant = "P01", strFPN = "FPN-100", strSC = "" }.ShowDialog(this));
			Add("Lock record", LockRecord);
			// The log line shows what UnLockRecord returns. Clearing locks afterwards means a
			// second press does not reuse the released lock object.
			Add("Release lock", () => { Log("Released, UTC date " + ConcurrencyControl.UnLockRecord(locks, false, "")); locks = null; });
			// The record is compared against a UTC time two days back, passed as text in the
			// current culture's format.
			Add("Record changed?", () => Log("TradeOrd TO-0001: " + ConcurrencyControl.RecordHasChanged("TradeOrd", "TO-0001", "TradeOrd", false, DateTime.UtcNow.AddDays(-2).ToString())));
			Add("Source log", SourceLog);
			Add("Search filter", SearchFilter);
			Add("Catalog lookups", Catalogs);
			Add("User", Users);
			Add("Data manager", Data);
			Add("Error log", () => { ErrorLog.WriteToLog("Example error entry", Minono.g_strServerName); Log("Written to the event log."); });
		}

		/// <summary>
		/// Every action runs inside a try/catch. An exception is logged as "button text: message"
		/// instead of leaving the click handler.
		/// </summary>
		void Add(string text, Action action)
		{
			var btn = new Button { Text = text, Width = 170 };
			btn.Click += (s, e) => { try { action(); } catch (Exception ex) { Log(text + ": " + ex.Message); } };
			pnlButtons.Controls.Add(btn);
		}

		void Log(string text) => txtLog.AppendText(text + Environment.NewLine);

		/// <summary>
		/// One header line of column names, then one line per row with the row's values joined by
		/// tabs.
		/// </summary>
		void Log(DataTable dt)
		{
			Log(string.Join("\t", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
			foreach (DataRow r in dt.Rows) Log(string.Join("\t", r.ItemArray));
		}

		/// <summary>The user report, filled as the Users screen fills it.</summary>
		static rptUser UserReport()
		{
			// The query's table gets the name of the report's "username" table before
			// SetDataSource, so the data is matched to the table the report reads.
			var rpt = new rptUser();
			DataSet ds = DataManager.ExecuteDataset(CommandType.Text, "SELECT UserCode, UserName, Company, Location FROM username");
			ds.Tables[0].TableName = rpt.Database.Tables["username"].Name;
			rpt.SetDataSource(ds);
			return rpt;
		}

		/// <summary>
		/// Each report form keeps its viewer in a public field named crvControl, read here by
		/// reflection. A form without that field makes GetField return null and the call throw,
		/// which Add logs. The printer is logged after the dialog closes.
		/// </summary>
		void ShowReport(Form frm, bool label)
		{
			((CrystalDecisions.Windows.Forms.CrystalReportViewer)frm.GetType().GetField("crvControl").GetValue(frm)).ReportSource = UserReport();
			frm.ShowDialog(this);
			Log("Default printer now: " + Tools.GetDefaultPrinterName());
		}

		void SendMail()
		{
			// The PDF is exported to the temp folder before the dialog is built, so the attachment
			// file exists when the mail screen lists it.
			string pdf = Path.Combine(Path.GetTempPath(), "PO-0001.pdf");
			Tools.ExportToPDF(UserReport(), pdf);
			new frmSendMail
			{
				ToEmail = "JPEREZ",
				Subject = "Purchase order PO-0001",
				Body = "Please find the purchase order attached.",
				AttachedFiles = new[] { new Tools.AttachedFileInfo { FullName = pdf, NameToDisplay = "PO-0001.pdf", AllowToRemove = true, Type = Tools.FileTypesToAttach.PDF } },
				CustOrVendor = Tools.CustOrVendor.Vendor,
				CustOrVendorCode = "V001"
			}.ShowDialog(this);
		}

		void SelectRows()
		{
			// The selection dialog's keys are read from this shared field afterwards, so it starts
			// as "" when it has never been set.
			if (Minono.gstrSeletedRows == null) Minono.gstrSeletedRows = "";
			var dt = new DataTable();
			dt.Columns.Add("IdKey", typeof(int));
			dt.Columns.Add("Description");
			// IdKey is numbered from the running row count: the first country gets 1, the second
			// 2, and so on.
			foreach (DataRow r in FALCOERP_GetInfo_Countries().Rows) dt.Rows.Add(dt.Rows.Count + 1, r["Name"]);
			var frm = new frmSelectGridView(this);
			frm.ShowGridDataEx(dt);
			// Logs the dialog result and the keys held in the shared field once the dialog has
			// closed.
			Log("Select rows: " + frm.ShowDialog(this) + ", selected keys: " + Minono.gstrSeletedRows);
		}

		static DataTable FALCOERP_GetInfo_Countries() => MINONO.Shared.FALCOERP.GetInfo.GetCountry(MINONO.Shared.FALCOERP.GetInfo.Option.GetF2, "");

		void Lookup()
		{
			// The text filter searches Name. Further down, the combo filter works on Status, where
			// the "" entry stands for all statuses, and a third filter on IndustryCode uses the
			// value AUT.
			var frm = new frmLookUpGridView(this) { AutoPopulate = false, blnViewFilter = true, FieldToFind = "Name" };
			frm.blnViewComboFilter = true;
			frm.ColumnToFind = "Status";
			frm.dctList = new Dictionary<string, string> { { "", "ALL" }, { "A", "ACTIVE" }, { "S", "SUSPENDED" } };
			frm.blnViewOtherFilter = true;
			frm.strCaptionOtherFilter = "Automotive";
			frm.strFieldOtherFilter = "IndustryCode";
			frm.strValueOtherFilter = "AUT";
			frm.ShowGridData(DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, "SELECT CustomerCode, Name, Status, IndustryCode FROM Customer").Tables[0]);
			frm.ShowDialog(this);
			Log("Lookup returned: " + frm.ReturnValue);
		}

		void LockRecord()
		{
			// locks is passed by ref so the lock object stays in the field for the release button.
			// A true result is reported as a lock held by another user.
			bool locked = ConcurrencyControl.CheckLocking(ref locks, "TradeOrd", "TradeOrd", "TO-0001", "N", Minono.g_strUserName, Minono.g_strComputerName, "EXAMPLE", "");
			Log(locked ? "TO-0001 is locked by another user." : "TO-0001 locked for " + Minono.g_strUserName + " on " + Minono.g_strComputerName + " in " + locks.LocksTable);
		}

		void SourceLog()
		{
			var frm = new Form { Text = "Source Log", Width = 1000, Height = 300 };
			var grid = new DataGridView { Dock = DockStyle.Fill };
			frm.Controls.Add(grid);
			// The grid is filled in the form's Load handler, once the form is being shown. The
			// caption that LoadGridSourceLog returns by ref becomes the window title.
			frm.Load += (s, e) =>
			{
				string caption = "";
				GridSourceLog.LoadGridSourceLog(grid, "ITEM-01", "", "", "AVL", 0, 0, "", true, ref caption);
				frm.Text = caption;
			};
			frm.ShowDialog(this);
		}

		void SearchFilter()
		{
			// The quoted phrase and the +word show how the search text is parsed into a WHERE
			// condition on Name. The condition is logged, then used as the query's WHERE clause.
			string filter = GoogleSearchString.GetFilter("Name", "\"Autopartes del\" +Norte electronica");
			Log("Filter: " + filter);
			Log(DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, "SELECT CustomerCode, Name FROM Customer WHERE " + filter).Tables[0]);
		}

		void Catalogs()
		{
			var f = MINONO.Shared.FALCOERP.GetInfo.Option.GetF2;
			Log(MINONO.Shared.FALCOERP.GetInfo.GetWeek(f, "2026"));
			Log(MINONO.Shared.FALCOERP.GetInfo.GetCommodity(f, ""));
			Log(MINONO.Shared.FALCOERP.GetInfo.GetVendor("V", "RM", AppConstants.SearchOption.F2));
			Log(MINONO.Shared.FALCOERP.GetInfo.GetSAT_Monedas(AppConstants.SearchOption.F2, ""));
			Log(MINONO.Shared.ATTEND.GetInfo.GetShift(MINONO.Shared.ATTEND.GetInfo.Option.GetF2, ""));
			Log("Customer CUS001: " + MINONO.Shared.FALCOERP.GetInfo.GetNomCli("CUS001") + ", class IMP01: " + MINONO.Shared.FALCOERP.GetInfo.GetCType("P01", "IMP01"));
		}

		void Users()
		{
			Log("E-mail of JPEREZ: " + User.GetEmailUser("JPEREZ"));
			Log("JPEREZ may open frmUsers in C01: " + User.CheckUserAccess("C01", "", "frmUsers", "JPEREZ"));
			Log("Users with option 5 of frmUsers:");
			Log(User.GetAccessUsersList("frmUsers", "5"));
			Log("Buyers: " + User.GetUsersRole("Buyer", ""));
		}

		void Data()
		{
			// The using block opens its own connection and disposes of it after the stored
			// procedure call. The number logged is the row count that ExecuteNonQuery returns.
			using (var cnn = new SqlConnection(ConnectionString()))
			{
				cnn.Open();
				int changed = DataManager.ExecuteNonQuery(cnn, "FileSystemRoutes_Save", new SqlParameter("@vchOperation", "Add"), new SqlParameter("@vchModule", "SAL"),
					new SqlParameter("@vchType", "QT"), new SqlParameter("@vchSystemCode", "MX1"), new SqlParameter("@vchDescription", "Quotes"),
					new SqlParameter("@vchRUTLAN", @"s:\ERPFiles\pdf\SAL\QT"), new SqlParameter("@vchRUTFTP", @"\\files-mx.example\OFDIR\ERPFiles\pdf\SAL\QT"));
				Log("FileSystemRoutes_Save by values: " + changed + " row(s)");
			}
			SqlConnection conn = null;
			SqlTransaction trn = null;
			// Connection and transaction are created through ref and shared by the next two calls.
			// The rollback undoes the update, so the separate read below should show the
			// description as it was before.
			DataManager.OpenConnection(ref conn, ref trn);
			DataManager.ExecuteNonQueryWithTrans(ref conn, ref trn, CommandType.Text, "UPDATE Modules SET Description = 'Sales (draft)' WHERE IdModule = 'SAL'");
			DataManager.Rollback(ref conn, ref trn);
			Log("After rollback: " + DataManager.ExecuteScalar(CommandType.Text, "SELECT Description FROM Modules WHERE IdModule = 'SAL'"));
		}

		static string ConnectionString()
		{
			// ReadDatabaseConfigSetting runs first because the connection string is read from the
			// static field afterwards.
			DataManager.ReadDatabaseConfigSetting(DataManager.DataBaseName.Current);
			return DataManager.strConnectionString;
		}
	}
}
