/*
 * Drives the initial screen, the PIN-change screen, the printer screen and the lookups through Ui,
 * then checks both the static Minono globals and the EmpLocks and UserDefaults rows the screens
 * write. xUnit builds a new instance for each test, so every test begins from a fresh sign-in and
 * ends in Dispose, which puts employee 1003 back to PIN 4321, unblocked and logged out, and
 * deletes the rows the tests add. Pin reads an employee's lock row as one string so that one
 * assertion covers the PIN, the blocked flag and the log-in computer. AsGenericUser sets the
 * globals under which the screen asks for an employee and a PIN.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	/// <summary>Change C &amp; P, employee log-in with a PIN, simulation, PIN change and default printers.</summary>
	public class SessionScreensTests : IDisposable
	{
		public SessionScreensTests()
		{
			// A failed sign-in stops the test here, before any screen is built on a half-set
			// session.
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
		}

		/// <summary>
		/// Runs after each test, pass or fail: the C02 rows and employee 1006 go, PISO1 loses plant
		/// P03 of C02, and the defaults saved by the C &amp; P change are deleted for both the
		/// generic and the signed-in user.
		/// </summary>
		public void Dispose()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserDefaults WHERE UserCode IN ('PISO1', @u)", Db.P("@u", Minono.g_strOriginalUserName));
			Db.Exec(DataManager.DataBaseName.TMS, "UPDATE EmpLocks SET BlkPwd = 'N', Pwd = '4321', LogInPC = NULL WHERE CveCia = 'C01' AND Emp = 1003");
			foreach (string table in new[] { "EmpLocks", "Empleado" })
				Db.Exec(DataManager.DataBaseName.TMS, "DELETE FROM " + table + " WHERE CveCia = 'C02' OR Emp = 1006");
			Db.Exec(DataManager.DataBaseName.FALCOERP, "DELETE FROM Supervisor WHERE CveCia = 'C02' OR SupervisorCode = 1006");
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserAccess WHERE UserCode = 'PISO1' AND PlantCode = 'P03'");
			// Wrong tries are counted in this static dictionary, not in the database, so without
			// clearing it one test's wrong PINs would count towards the next test's block.
			Minono.g_dicPinTries.Clear();
		}

		/// <summary>
		/// An empty string stands in for no computer. For PIN 4321, not blocked, logged in here,
		/// the result is 4321N plus the machine name; logged out, it is just 4321N.
		/// </summary>
		static string Pin(int emp, string company = "C01") =>
			Db.Scalar(DataManager.DataBaseName.TMS, "SELECT Pwd + BlkPwd + ISNULL(LogInPC, '') FROM EmpLocks WHERE CveCia = '" + company + "' AND Emp = " + emp).ToString();

		/// <summary>Signs in as the shop floor's generic user, as Initialize does for it.</summary>
		static void AsGenericUser()
		{
			Minono.g_strUserName = Minono.g_strOriginalUserName = "PISO1";
			// Type G with no supervisor makes the screen ask for an employee number and its PIN
			// instead of a user.
			Minono.g_strUserType = "G";
			Minono.g_strSupervisor = Minono.g_strSupervisorCom = "";
			// Starting from NOT LOGGED IN lets a test tell a successful log-in from a refused or
			// blocked one.
			Minono.g_strUserLoggedInStatus = "NOT LOGGED IN";
		}

		/// <summary>Types a wrong PIN and presses GO three times; returns the messages shown.</summary>
		static System.Collections.Generic.List<string> ThreeWrongPins(frmInitialScreen frm) => Ui.Run(() =>
		{
			// All three tries run inside one Ui.Run, so every message box of the series is
			// collected in order.
			for (int i = 0; i < 3; i++)
			{
				Ui.Get<TextBox>(frm, "txtPwd").Text = "0000";
				// btnClose is the screen's accept button; with an employee and a PIN typed, the
				// same press is the log-in.
				Ui.Press(frm, "btnClose");
			}
		});

		[Fact]
		public void ChangeCandP_ChecksTheCompanyAndSavesTheChoiceAsDefaults()
		{
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				// Ui.Type runs the box's Leave handler, which checks the code at once: C03 exists
				// but is inactive, ZZ9 does not exist, and each refusal arrives as a message box
				// text.
				Assert.Contains("Company is not active", Ui.Run(() => Ui.Type(frm, "txtCompany", "C03")));
				Assert.Contains("Company code does not exist", Ui.Run(() => Ui.Type(frm, "txtCompany", "ZZ9")));
				Ui.Type(frm, "txtCompany", "C02");
				Ui.Type(frm, "txtPlantComp", "P03");
				// An empty list means the choice was accepted without any message.
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal("C02", Minono.g_strCompanyCodeSelected);
			Assert.Equal("P03", Minono.g_strPlantNameSelected);
			// A new sign-in reads the saved defaults again, so C02 and P03 surviving it shows they
			// were stored, not only held in the globals.
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			Assert.Equal("C02", Minono.g_strCompanyCodeSelected);
			Assert.Equal("P03", Minono.g_strPlantNameSelected);
		}

		[Fact]
		public void GenericUser_LogsAnEmployeeInWithItsPin()
		{
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtPlantComp", "P01");
				Ui.Type(frm, "txtSupervisor", "1003");
				// The status label is filled when the employee box is left; OK is an unblocked
				// PIN.
				Assert.Equal("OK", Ui.Get<Label>(frm, "lblPINStatus").Text);
				Ui.Get<TextBox>(frm, "txtPwd").Text = "4321";
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal("LOGGED IN", Minono.g_strUserLoggedInStatus);
			// A log-in writes this computer's name into the employee's lock row.
			Assert.Equal("4321N" + Environment.MachineName, Pin(1003));

			// The next employee on the floor logs in with its own PIN.
			Db.Exec(DataManager.DataBaseName.TMS, "INSERT INTO Empleado VALUES ('C01', 1006, 'ROSA DIAZ', '20', 'PRODUCCION', '', '')");
			Db.Exec(DataManager.DataBaseName.TMS, "INSERT INTO EmpLocks (CveCia, Emp, Pwd, BlkPwd) VALUES ('C01', 1006, '6666', 'N')");
			// The Supervisor row ties employee 1006 to company C01, plant P01 and the generic user
			// PISO1.
			Db.Exec(DataManager.DataBaseName.FALCOERP, "INSERT INTO Supervisor VALUES ('C01', 'P01', 1006, 'PISO1')");
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtPlantComp", "P01");
				Ui.Type(frm, "txtSupervisor", "1006");
				Ui.Get<TextBox>(frm, "txtPwd").Text = "6666";
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			// Logging the next employee in logs out the first: 1003 keeps its PIN and loses the
			// computer name.
			Assert.Equal("4321N", Pin(1003));
			Assert.Equal("6666N" + Environment.MachineName, Pin(1006));
		}

		[Fact]
		public void GenericUser_ThreeWrongPinsBlockTheEmployee()
		{
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtPlantComp", "P01");
				Ui.Type(frm, "txtSupervisor", "1003");
				var messages = ThreeWrongPins(frm);
				Assert.Contains("The current PIN is incorrect.", messages);
				Assert.Contains("The PIN has been blocked. Please contact Human Resources department.", messages);
				Assert.Equal("BLOCKED", Ui.Get<Label>(frm, "lblPINStatus").Text);
			}
			Assert.Equal("NOT LOGGED IN", Minono.g_strUserLoggedInStatus);
			// The block sets the flag to Y and keeps the PIN; the log-in status is unchanged.
			Assert.Equal("4321Y", Pin(1003));
		}

		[Fact]
		public void WrongPins_CountForTheEmployeeAcrossItsFieldAndTheScreensUntilTheThirdBlocks()
		{
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtPlantComp", "P01");
				// The employee is typed again on each round, so its Leave handler runs twice and
				// the count still reaches 2: the tries belong to the employee, not to the box.
				for (int i = 0; i < 2; i++)
				{
					Ui.Type(frm, "txtSupervisor", "1003");
					Ui.Get<TextBox>(frm, "txtPwd").Text = "0000";
					Assert.Contains("The current PIN is incorrect.", Ui.Run(() => Ui.Press(frm, "btnClose")));
				}
				Assert.Equal("Attempts: 2 of 3", Ui.Get<Label>(frm, "lblAttemps").Text);
			}
			// Two wrong tries leave the row untouched; only the third writes the block.
			Assert.Equal("4321N", Pin(1003));
			using (var frm = new frmSupChangePwd("C01", "1003"))
			{
				frm.Show();
				// The PIN-change screen shares the count, so one wrong old PIN there is the third
				// try and blocks the employee.
				Assert.Contains("The PIN has been blocked. Please contact Human Resources department.", Ui.Run(() => Ui.Type(frm, "txtOld", "0000")));
			}
			Assert.Equal("4321Y", Pin(1003));
		}

		[Fact]
		public void GenericUser_EmployeeOfAnotherCompany_LogsInChangesItsPinAndIsBlockedThere()
		{
			Db.Exec(DataManager.DataBaseName.TMS, "INSERT INTO Empleado VALUES ('C02', 2001, 'ANN SMITH', '10', 'IT', '', '')");
			Db.Exec(DataManager.DataBaseName.TMS, "INSERT INTO EmpLocks (CveCia, Emp, Pwd, BlkPwd) VALUES ('C02', 2001, '7777', 'N')");
			Db.Exec(DataManager.DataBaseName.FALCOERP, "INSERT INTO Supervisor VALUES ('C02', 'P03', 2001, 'PISO1')");
			// This UserAccess row gives PISO1 plant P03 of company C02, so the screen lets the
			// generic user choose that company.
			Db.Exec(DataManager.DataBaseName.MINONO, "INSERT INTO UserAccess VALUES ('FALCOERP', 'PISO1', 'C02', 'P03', 'CAT01', 'Y', '', NULL)");
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtCompany", "C02");
				Ui.Type(frm, "txtPlantComp", "P03");
				Ui.Type(frm, "txtSupervisor", "2001");
				Ui.Get<TextBox>(frm, "txtPwd").Text = "7777";
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal("LOGGED IN", Minono.g_strUserLoggedInStatus);
			Assert.Equal("7777N" + Environment.MachineName, Pin(2001, "C02"));

			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				// btnChange opens frmSupChangePwd modally. The answer fills it and posts the OK
				// press with BeginInvoke, so the press runs in that window's own message loop
				// after the timer tick returns, rather than inside the tick that found the window.
				var messages = Ui.Run(() => Ui.Press(frm, "btnChange"), (f, text) =>
				{
					// Any other window, such as the confirmation box, is closed with OK.
					if (!(f is frmSupChangePwd)) return DialogResult.OK;
					Ui.Type(f, "txtOld", "7777");
					Ui.Get<TextBox>(f, "txtNew").Text = Ui.Get<TextBox>(f, "txtConfirm").Text = "8888";
					f.BeginInvoke((Action)(() => Ui.Press(f, "btnOk")));
					// None leaves the window open for the posted OK press to close it.
					return DialogResult.None;
				});
				Assert.Equal(new[] { "PIN has been changed." }, messages);
				Assert.Equal("LOGGED IN", Ui.Get<Label>(frm, "lblLogged").Text);
			}
			Assert.Equal("8888N" + Environment.MachineName, Pin(2001, "C02"));

			Tools.LogOffEmp("2001", "C02");
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtCompany", "C02");
				Ui.Type(frm, "txtPlantComp", "P03");
				Ui.Type(frm, "txtSupervisor", "2001");
				Assert.Contains("The PIN has been blocked. Please contact Human Resources department.", ThreeWrongPins(frm));
			}
			// The block lands on the C02 row and keeps the changed PIN 8888.
			Assert.Equal("8888Y", Pin(2001, "C02"));
		}

		[Fact]
		public void LoggedInEmployees_ListsWhoIsLoggedInAndAPickDoesNotFail()
		{
			// A computer name in LogInPC is what makes 1003 count as logged in; the test expects
			// exactly one listed row.
			Db.Exec(DataManager.DataBaseName.TMS, "UPDATE EmpLocks SET LogInPC = 'PC-FLOOR' WHERE CveCia = 'C01' AND Emp = 1003");
			AsGenericUser();
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Ui.Type(frm, "txtPlantComp", "P01");
				int rows = -1;
				Ui.Run(() => Ui.Press(frm, "btnCurrentLogIns"), (f, text) =>
				{
					var grid = Ui.Get<DataGridView>(f, "grdvLookUp");
					rows = grid.Rows.Count;
					// The double-click is the pick; the test only needs it to throw nothing and
					// the button text to stay the same.
					Ui.Call(f, "grdvLookUp_DoubleClick", grid, EventArgs.Empty);
					// None leaves the list window to the handler just raised; Ui.Run closes a
					// window still open after ten seconds.
					return DialogResult.None;
				});
				Assert.Equal(1, rows);
				Assert.Equal("Logged In Employees...", Ui.Get<Button>(frm, "btnCurrentLogIns").Text);
			}
		}

		[Fact]
		public void Simulation_WithThePinOfTheUsersEmployeeAndBack()
		{
			string me = Minono.g_strOriginalUserName;
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Assert.True(Ui.Get<TextBox>(frm, "txtUser").Enabled && !Ui.Get<TextBox>(frm, "txtUser").ReadOnly);
				Ui.Type(frm, "txtUser", "JPEREZ");
				// Accepting another user's code opens frmEnterPwd, which takes a PIN; the answer
				// types 2468 and presses OK, and any other window gets OK.
				Ui.Run(() => Ui.Press(frm, "btnClose"), (f, text) =>
				{
					if (!(f is frmEnterPwd)) return DialogResult.OK;
					Ui.Get<TextBox>(f, "txtPwd").Text = "2468";
					Ui.Press(f, "btnOk");
					return DialogResult.None;
				});
			}
			Assert.Equal("JPEREZ", Minono.g_strUserName);
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				// btnReset goes back to the user saved in me before the simulation; the accept
				// must then show no message.
				Ui.Press(frm, "btnReset");
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal(me, Minono.g_strUserName);
		}

		[Fact]
		public void PinChange_ChecksTheOldPinAndRefuses9999()
		{
			using (var frm = new frmSupChangePwd("C01", "1003"))
			{
				frm.Show();
				// The old PIN is checked when its box is left, before the new one is looked at.
				Ui.Type(frm, "txtOld", "4321");
				Ui.Get<TextBox>(frm, "txtNew").Text = Ui.Get<TextBox>(frm, "txtConfirm").Text = "9999";
				// 9999 is refused even with new and confirm matching; the second try with 1357
				// succeeds on the same screen.
				Assert.Contains("The new PIN cannot be 9999.", Ui.Run(() => Ui.Press(frm, "btnOk")));
				Ui.Get<TextBox>(frm, "txtNew").Text = Ui.Get<TextBox>(frm, "txtConfirm").Text = "1357";
				Assert.Contains("PIN has been changed.", Ui.Run(() => Ui.Press(frm, "btnOk")));
			}
			// The change keeps the row unblocked and writes no computer name.
			Assert.Equal("1357N", Pin(1003));
		}

		[Fact]
		public void DefaultPrinters_AreSavedForThisComputerAndShownAgain()
		{
			using (var frm = new frmSetDefaultPrinter())
			{
				frm.Show();
				var printers = Ui.Get<ComboBox>(frm, "cboPrinters");
				Assert.Contains("PDF", printers.Items.Cast<object>().Select(x => x.ToString()));
				printers.SelectedItem = "PDF";
				// Index 1 of the label source list is Avery 5164, as the second opening shows.
				Ui.Get<ComboBox>(frm, "cboLabelsSource").SelectedIndex = 1;
				Ui.Press(frm, "btnDefault");
			}
			// The choice is stored per computer, under a key made of DefPrinter and the session
			// type.
			Assert.Equal("PDF", Tools.GetUserCookies(Minono.g_strComputerName, "DefPrinter" + Tools.GetSessionType()));
			using (var frm = new frmSetDefaultPrinter())
			{
				frm.Show();
				Assert.Equal("PDF", Ui.Get<ComboBox>(frm, "cboPrinters").Text);
				Assert.Equal("Avery 5164", Ui.Get<ComboBox>(frm, "cboLabelsSource").Text);
			}
		}
	
		[Fact]
		public void Lookups_F2ShowsTheListAndFillsTheBox()
		{
			string[] listed = null;
			// Shared answer for both lookups: it records the first column of every row, picks the
			// last row by double-click and closes any other window with OK.
			DialogResult Pick(Form f, string text)
			{
				if (!(f is frmLookUpGridView lookup)) return DialogResult.OK;
				listed = lookup.grdvLookUp.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
				lookup.grdvLookUp.CurrentCell = lookup.grdvLookUp[0, lookup.grdvLookUp.Rows.Count - 1];
				Ui.Call(lookup, "grdvLookUp_DoubleClick", lookup.grdvLookUp, EventArgs.Empty);
				return DialogResult.None;
			}
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				var plant = Ui.Get<TextBox>(frm, "txtPlantComp");
				// Empty and made active, as when the user presses F2 in a blank plant box.
				plant.Text = "";
				frm.ActiveControl = plant;
				Ui.Run(() => Ui.Key(frm, "txtPlantComp_KeyDown", Keys.F2), Pick);
				// The plants are sorted before comparing, as their listed order is not part of the
				// check; the document types are compared in their listed order.
				Assert.Equal(new[] { "P01", "P02" }, listed.OrderBy(p => p));
				Assert.Equal(listed.Last(), plant.Text);
				Assert.True(Minono.blnLookUpSelected);
			}
			using (var frm = new frmDocumentTypes())
			{
				frm.Show();
				var code = Ui.Get<TextBox>(frm, "txtSearchCode");
				frm.ActiveControl = code;
				Ui.Run(() => Ui.Key(frm, "txtSearchCode_KeyDown", Keys.F2), Pick);
				Assert.Equal(new[] { "PUR", "SAL" }, listed);
				Assert.Equal("SAL", code.Text);
			}
		}
	}
}
