/*
 * Calls the shared helper classes directly against the signed-in session's database: record locks
 * in per-site tables, change detection by UTC date, the source log grid, search-text filters, grid
 * formatting, catalog and user lookups, DataManager connections and transactions, and the event
 * log. Several tests change seeded rows and undo those changes at their end. Dispose clears every
 * TradeOrd lock from the MX1, CN1 and IN1 lock tables. It also sets every UTCDates row back to
 * site MX1, with the date stored on order TO-0001, so each test starts with the record unlocked
 * and unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>The helper classes that the systems' code calls.</summary>
	public class HelpersTests : IDisposable
	{
		/// <summary>
		/// Short name for the database the signed-in session points at, used by most queries here.
		/// </summary>
		const DataManager.DataBaseName Current = DataManager.DataBaseName.Current;

		public HelpersTests()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
		}

		public void Dispose()
		{
			// There is one lock table per site, named TableLocks followed by the site code.
			foreach (string site in new[] { "MX1", "CN1", "IN1" })
				Db.Exec(Current, "DELETE FROM TableLocks" + site + " WHERE tableName = 'TradeOrd'");
			Db.Exec(Current, "UPDATE UTCDates SET CVEPLA = 'MX1', UTCDate = (SELECT UTCDate FROM TradeOrd WHERE TradeOrd = 'TO-0001')");
		}

		static int Locks(string site) => Db.Count(Current, "SELECT COUNT(*) FROM TableLocks" + site + " WHERE tableName = 'TradeOrd'");

		/// <summary>
		/// Plants a TradeOrd lock on TO-0001 in a site's table as another user's node would, dated
		/// hoursAgo hours back, so a test can set up a recent lock or an old one.
		/// </summary>
		static void LockedElsewhere(string site, string user, string node, int hoursAgo) =>
			Db.Exec(Current, "INSERT INTO TableLocks" + site + " (tableName, fieldIdName, fieldIdValue, idIsComp, userLock, nodeLock, dateLock, module) " +
				"VALUES ('TradeOrd', 'TradeOrd', 'TO-0001', 'N', @u, @n, GETUTCDATE() - make_interval(hours => @h), 'PURCHASING')",
				Db.P("@u", user), Db.P("@n", node), Db.P("@h", hoursAgo));

		[Fact]
		public void Locks_ReportTheHolderLockExpireAndAreReleasedNormallyOrByForce()
		{
			// A lock taken one hour ago at CN1 is still in force.
			LockedElsewhere("CN1", "JPEREZ", "CN1-PC07", 1);
			LocksManager mine = null;
			// True means the record is held elsewhere, and the user is told who holds it and on
			// which node. The ref argument mine is filled in with a LocksManager for that lock.
			var messages = Ui.Run(() => Assert.True(ConcurrencyControl.CheckLocking(ref mine, "TradeOrd", "TradeOrd", "TO-0001", "N", Minono.g_strUserName, Minono.g_strComputerName, "PURCHASING", "")));
			Assert.Contains(messages, m => m.Contains("is being modified by JPEREZ") && m.Contains("CN1-PC07"));

			// With the first argument true and the CN1 table named, the lock held at the other
			// site is removed by force.
			mine.UnLockRecord(true, "TableLocksCN1");
			Assert.Equal(0, Locks("CN1"));

			// With no lock left, CheckLocking returns false and takes the lock itself in MX1, this
			// session's site.
			Assert.False(ConcurrencyControl.CheckLocking(ref mine, "TradeOrd", "TradeOrd", "TO-0001", "N", Minono.g_strUserName, Minono.g_strComputerName, "PURCHASING", ""));
			Assert.Equal(1, Locks("MX1"));
			// ReleaseLocks releases the lock of each LocksManager in the list.
			ConcurrencyControl.ReleaseLocks(new List<LocksManager> { mine });
			Assert.Equal(0, Locks("MX1"));

			// A lock taken 13 hours ago is treated as expired: the new LocksManager does not
			// report the record as locked, and the stale IN1 row is deleted.
			LockedElsewhere("IN1", "JPEREZ", "IN1-PC01", 13);
			var other = new LocksManager(Minono.g_SystemCode, "TradeOrd", "TradeOrd", "TO-0001", "N", Minono.g_strUserName, Minono.g_strComputerName, "PURCHASING", 0, "", false, "");
			Assert.False(other.IsLocked);
			Assert.Equal(0, Locks("IN1"));
		}

		[Fact]
		public void StaticLocks_LockCheckAndUnlockInThisSitesTable()
		{
			// The static overloads take the table, the id value and the id field in that order.
			// False means the record was free, and it is now locked for the user and node given.
			Assert.False(ConcurrencyControl.CheckLocking("TradeOrd", "TO-0001", "TradeOrd", "JPEREZ", "PC-01", "PURCHASING"));
			// A different user on another node finds the lock, so the result is true.
			Assert.True(ConcurrencyControl.CheckLocking("TradeOrd", "TO-0001", "TradeOrd", Minono.g_strUserName, "PC-02", "PURCHASING"));
			ConcurrencyControl.UnLockRecord("TradeOrd", "TO-0001", "TradeOrd", "JPEREZ", "PC-01", "PURCHASING");
			Assert.Equal(0, Locks("MX1"));
		}

		[Fact]
		public void RecordHasChanged_TellsAChangeNotYetReplicated()
		{
			// The stored date, kept as text, is what RecordHasChanged later compares against.
			string original = ConcurrencyControl.GetUTCDate("TradeOrd", "TO-0001", "TradeOrd", false).ToString();
			Assert.Equal(ConcurrencyControl.StatusRecord.mNotChanged, ConcurrencyControl.RecordHasChanged("TradeOrd", "TO-0001", "TradeOrd", false, original));
			// A newer date stamped with CVEPLA CN1 stands for a later edit made at that site.
			Db.Exec(Current, "UPDATE UTCDates SET CVEPLA = 'CN1', UTCDate = GETUTCDATE() WHERE TableName = 'TradeOrd'");
			var status = ConcurrencyControl.StatusRecord.mNotChanged;
			// Because the date is newer and was stamped by another site, the result is
			// mChangedNotReplicated, with a message that names the site.
			var messages = Ui.Run(() => status = ConcurrencyControl.RecordHasChanged("TradeOrd", "TO-0001", "TradeOrd", false, original));
			Assert.Equal(ConcurrencyControl.StatusRecord.mChangedNotReplicated, status);
			Assert.Contains(messages, m => m.StartsWith("The record was modified in CN1 but hasn't been replicated"));
		}

		[Fact]
		public void SourceLog_LoadsTheGridWithCaptionAndColours()
		{
			using (var frm = new Form())
			{
				var grid = new DataGridView();
				frm.Controls.Add(grid);
				// The form is shown, so the grid exists on screen before it is loaded.
				frm.Show();
				string caption = "";
				// The caption comes back through ref with the item code. The rows for ITEM-01 get
				// coloured status, total and revision cells.
				GridSourceLog.LoadGridSourceLog(grid, "ITEM-01", "", "", "AVL", 0, 0, "", true, ref caption);
				Assert.Equal("Source Log - Item: ITEM-01", caption);
				Assert.Equal(2, grid.Rows.Count);
				Assert.Equal(Color.LightYellow, grid.Rows[1].Cells["StatusDisplay"].Style.BackColor);
				Assert.Equal(Color.Yellow, grid.Rows[1].Cells["TotalToolUP"].Style.BackColor);
				Assert.Equal(Color.LightBlue, grid.Rows[0].Cells["Rev"].Style.BackColor);
			}
		}

		[Fact]
		public void GoogleSearchString_FilterFindsWordsAndPhrases()
		{
			// Builds a WHERE clause on Name from the search text and returns the matching customer
			// codes, sorted and comma-joined.
			string Find(string text) => string.Join(",", DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text,
				"SELECT CustomerCode FROM Customer WHERE " + GoogleSearchString.GetFilter("Name", text) + " ORDER BY CustomerCode").Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
			// Loose words match a name containing any of them: one customer has Norte, the other
			// has Electronica.
			Assert.Equal("CUS001,CUS002", Find("norte electronica"));
			// A quoted phrase has to appear whole.
			Assert.Equal("CUS001", Find("\"del Norte\""));
			Assert.Equal("", Find("\"del Sur\""));
			// Terms joined by + must all appear in the name.
			Assert.Equal("CUS002", Find("Electronica+Sur"));
			// No name has Autopartes, "del Norte" and Sur together, so nothing matches.
			Assert.Equal("", Find("Autopartes+\"del Norte\"+Sur"));
		}

		[Fact]
		public void GridFormat_TakesAViewOrDeletedRowsAndTheSumSkipsEmptyCells()
		{
			using (var frm = new Form())
			{
				var grid = new DataGrid();
				frm.Controls.Add(grid);
				frm.Show();
				var dt = new DataTable("Lines");
				dt.Columns.Add("Code");
				dt.Columns.Add("Qty", typeof(double));
				dt.Rows.Add("A", 2.5);
				dt.Rows.Add("B", DBNull.Value);
				dt.Rows.Add("C", 4.0);
				dt.AcceptChanges();
				var formats = DGTools.GrdColumnFormatFromString(new[] { "Code", "Qty" });
				grid.DataSource = new DataView(dt);
				// A DataView as the source is accepted, with and without the third argument, and
				// no message is shown.
				Assert.Empty(Ui.Run(() => { DGTools.GrdFormat(grid, formats); DGTools.GrdFormat(grid, formats, 15); }));
				grid.DataSource = dt;
				// The sum skips the DBNull in row B: 2.5 + 4.0 = 6.5.
				Assert.Equal(6.5, DGTools.GrdDVGetSumCol(grid, "Qty"));
				// The deleted row stays in the table until changes are accepted, so formatting
				// meets a row in the Deleted state and must still build both column styles.
				dt.Rows[0].Delete();
				Assert.Empty(Ui.Run(() => DGTools.GrdFormat(grid, formats, 15)));
				Assert.Equal(2, grid.TableStyles[0].GridColumnStyles.Count);
			}
		}

		[Fact]
		public void GetInfo_LooksUpTheCatalogsByCodeAndAsLists()
		{
			var f2 = MINONO.Shared.FALCOERP.GetInfo.Option.GetF2;
			var info = MINONO.Shared.FALCOERP.GetInfo.Option.GetInfo;
			Assert.Equal("MEXICO", MINONO.Shared.FALCOERP.GetInfo.GetCountry(info, "MX").Rows[0]["Name"]);
			Assert.Equal(2, MINONO.Shared.FALCOERP.GetInfo.GetWeek(f2, "2026").Rows.Count);
			Assert.Equal("2026-12", MINONO.Shared.FALCOERP.GetInfo.GetPeriod(f2, "2026").Rows[0]["Code"]);
			Assert.Equal("STL", MINONO.Shared.FALCOERP.GetInfo.GetCommodity(f2, "").Rows[0]["Code"]);
			// Single also checks that exactly one vendor matches.
			Assert.Equal("V001", MINONO.Shared.FALCOERP.GetInfo.GetVendor("V", "RM", AppConstants.SearchOption.F2).Rows.Cast<DataRow>().Single()["Code"]);
			Assert.Equal(2, MINONO.Shared.FALCOERP.GetInfo.GetCostCenter("CC1", "P01", "", AppConstants.SearchOption.F2).Rows.Count);
			Assert.Equal("Free On Board", MINONO.Shared.FALCOERP.GetInfo.GetMTOICT("FOB", AppConstants.SearchOption.Details).Rows[0]["Description"]);
			Assert.Equal("Autopartes del Norte", MINONO.Shared.FALCOERP.GetInfo.GetNomCli("CUS001"));
			Assert.Equal("TEMP IMPORT", MINONO.Shared.FALCOERP.GetInfo.GetCType("P01", "IMP01"));
			Assert.Equal(3, MINONO.Shared.FALCOERP.GetInfo.GetCC(AppConstants.SearchOption.Search, "P01", "").Rows.Count);
			Assert.Equal("Dolar americano", MINONO.Shared.FALCOERP.GetInfo.GetSAT_Monedas(AppConstants.SearchOption.Details, "USD").Rows[0]["Description"]);
			Assert.Equal("Jalisco", MINONO.Shared.FALCOERP.GetInfo.GetSAT_Estados(AppConstants.SearchOption.Details, "JAL", "MEX").Rows[0]["Description"]);
			Assert.Equal("PRODUCCION", MINONO.Shared.FALCOERP.GetInfo.GetDept("20", "C01").Rows[0]["Description"]);
			Assert.Equal(new[] { "T1", "T2" }, MINONO.Shared.ATTEND.GetInfo.GetShift(MINONO.Shared.ATTEND.GetInfo.Option.GetF2, "T").Rows.Cast<DataRow>().Select(r => r["Shift"].ToString()));
			Assert.Equal("Juan Perez", MINONO.Shared.COMMON.GetInfo.GetUsers("JPEREZ").Rows[0]["Name"]);
		}

		[Fact]
		public void User_AddressesAccessChecksAndRoles()
		{
			Assert.Equal("JPEREZ@falco.example", User.GetEmailUser("JPEREZ"));
			// Access depends on the company: it is granted in C01 and not in C02.
			Assert.True(User.CheckUserAccess("C01", "", "frmUsers", "JPEREZ"));
			Assert.False(User.CheckUserAccess("C02", "", "frmUsers", "JPEREZ"));
			// Option 5 of frmUsers is granted to the user, while option 2 is not.
			Assert.True(User.CheckUserAccessOpt("C01", "frmUsers", "5", "JPEREZ"));
			Assert.False(User.CheckUserAccessOpt("C01", "frmUsers", "2", "JPEREZ"));
			Assert.Contains("JPEREZ", User.GetAccessUsersList("frmUsers", "5", "C01").Rows.Cast<DataRow>().Select(r => r["UserCode"].ToString()));
			Assert.True(User.GetUsersRole("Buyer", "JPEREZ"));
			Assert.False(User.GetUsersRole("Approver", "JPEREZ"));
			Assert.Equal("V001", User.GetFSMInfo(Minono.g_strUserName).Tables[1].Rows[0]["VendorCode"]);
			// FALCOERP users in the order the lookup returns them, the signed-in user last.
			Assert.Equal(new[] { "JPEREZ", "PISO1", Minono.g_strUserName }, User.GetUser("FALCOERP").Rows.Cast<DataRow>().Select(r => r["Code"].ToString()));
		}

		[Fact]
		public void DataManager_CallsAProcedureByValuesAndCommitsOrRollsBack()
		{
			// Fills strConnectionString for the current database before a raw connection is opened
			// with it.
			DataManager.ReadDatabaseConfigSetting(Current);
			using (var cnn = new SqlConnection(DataManager.strConnectionString))
			{
				cnn.Open();
				// The procedure is called with SqlParameter values and reports one affected row.
				Assert.Equal(1, DataManager.ExecuteNonQuery(cnn, "FileSystemRoutes_Save", new SqlParameter("@vchOperation", "Add"), new SqlParameter("@vchModule", "SAL"),
					new SqlParameter("@vchType", "QT"), new SqlParameter("@vchSystemCode", "MX1"), new SqlParameter("@vchDescription", "Quotes"),
					new SqlParameter("@vchRUTLAN", "lan"), new SqlParameter("@vchRUTFTP", "ftp")));
				// A failing statement gives its connection back, as a successful one does.
				foreach (Action fails in new Action[] { () => DataManager.ExecuteNonQuery(cnn, CommandType.Text, "UPDATE NoSuchTable SET x = 1"),
					() => DataManager.ExecuteDataset(cnn, CommandType.Text, "SELECT x FROM NoSuchTable", null) })
				{
					// Reopened for each case, so a closed state after the throw can only come from
					// the helper.
					cnn.Open();
					Assert.ThrowsAny<Exception>(fails);
					Assert.Equal(ConnectionState.Closed, cnn.State);
				}
			}
			Assert.Equal("Quotes", Db.Scalar(Current, "SELECT Description FROM FileSystemRoutes WHERE IdModule = 'SAL'"));
			Db.Exec(Current, "DELETE FROM FileSystemRoutes WHERE IdModule = 'SAL'");

			// Runs once rolling back and once committing, each time with a new connection and
			// transaction from OpenConnection.
			foreach (bool commit in new[] { false, true })
			{
				SqlConnection conn = null;
				SqlTransaction trn = null;
				DataManager.OpenConnection(ref conn, ref trn);
				DataManager.ExecuteNonQueryWithTrans(ref conn, ref trn, CommandType.Text, "UPDATE Modules SET Description = 'Sales (new)' WHERE IdModule = 'SAL'");
				// A read through the same transaction sees its own uncommitted update.
				Assert.Equal("Sales (new)", DataManager.ExecuteDataset(trn, CommandType.Text, "SELECT Description FROM Modules WHERE IdModule = 'SAL'").Tables[0].Rows[0][0]);
				if (commit) DataManager.Commit(ref conn, ref trn); else DataManager.Rollback(ref conn, ref trn);
				// After the rollback the description is still Sales; after the commit it holds the
				// new text.
				Assert.Equal(commit ? "Sales (new)" : "Sales", Db.Scalar(Current, "SELECT Description FROM Modules WHERE IdModule = 'SAL'"));
			}
			// Puts the seeded description back after the committed run.
			Db.Exec(Current, "UPDATE Modules SET Description = 'Sales' WHERE IdModule = 'SAL'");
		}

		[Fact]
		public void ErrorLog_WritesTheEntryToTheEventLog()
		{
			// The GUID makes the message unique, so an earlier entry cannot satisfy the check.
			string text = "Test error " + Guid.NewGuid();
			ErrorLog.WriteToLog(text, Minono.g_strServerName);
			var log = new EventLog("Application");
			// The entry must be written with source FALCOERP and entry type Error.
			Assert.Contains(log.Entries.Cast<EventLogEntry>(), e => e.Message == text && e.Source == "FALCOERP" && e.EntryType == EventLogEntryType.Error);
		}
	}
}
