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
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
		}

		public void Dispose()
		{
			Db.Exec(DataManager.DataBaseName.MINONO, "DELETE FROM UserDefaults WHERE UserCode IN ('PISO1', @u)", Db.P("@u", Minono.g_strOriginalUserName));
			Db.Exec(DataManager.DataBaseName.TMS, "UPDATE EmpLocks SET BlkPwd = 'N', Pwd = '4321', LogInPC = NULL WHERE CveCia = 'C01' AND Emp = 1003");
		}

		static string Pin(int emp) =>
			Db.Scalar(DataManager.DataBaseName.TMS, "SELECT Pwd + BlkPwd + ISNULL(LogInPC, '') FROM EmpLocks WHERE CveCia = 'C01' AND Emp = " + emp).ToString();

		/// <summary>Signs in as the shop floor's generic user, as Initialize does for it.</summary>
		static void AsGenericUser()
		{
			Minono.g_strUserName = Minono.g_strOriginalUserName = "PISO1";
			Minono.g_strUserType = "G";
			Minono.g_strSupervisor = Minono.g_strSupervisorCom = "";
			Minono.g_strUserLoggedInStatus = "NOT LOGGED IN";
		}

		[Fact]
		public void ChangeCandP_ChecksTheCompanyAndSavesTheChoiceAsDefaults()
		{
			using (var frm = new frmInitialScreen())
			{
				frm.Show();
				Assert.Contains("Company is not active", Ui.Run(() => Ui.Type(frm, "txtCompany", "C03")));
				Assert.Contains("Company code does not exist", Ui.Run(() => Ui.Type(frm, "txtCompany", "ZZ9")));
				Ui.Type(frm, "txtCompany", "C02");
				Ui.Type(frm, "txtPlantComp", "P03");
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal("C02", Minono.g_strCompanyCodeSelected);
			Assert.Equal("P03", Minono.g_strPlantNameSelected);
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
				Assert.Equal("OK", Ui.Get<Label>(frm, "lblPINStatus").Text);
				Ui.Get<TextBox>(frm, "txtPwd").Text = "4321";
				Assert.Empty(Ui.Run(() => Ui.Press(frm, "btnClose")));
			}
			Assert.Equal("LOGGED IN", Minono.g_strUserLoggedInStatus);
			Assert.Equal("4321N" + Environment.MachineName, Pin(1003));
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
				var messages = Ui.Run(() =>
				{
					for (int i = 0; i < 3; i++)
					{
						Ui.Get<TextBox>(frm, "txtPwd").Text = "0000";
						Ui.Press(frm, "btnClose");
					}
				});
				Assert.Contains("The current PIN is incorrect.", messages);
				Assert.Contains("The PIN has been blocked. Please contact Human Resources department.", messages);
				Assert.Equal("BLOCKED", Ui.Get<Label>(frm, "lblPINStatus").Text);
			}
			Assert.Equal("NOT LOGGED IN", Minono.g_strUserLoggedInStatus);
			Assert.Equal("4321Y", Pin(1003));
		}

		[Fact]
		public void LoggedInEmployees_ListsWhoIsLoggedInAndAPickDoesNotFail()
		{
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
					Ui.Call(f, "grdvLookUp_DoubleClick", grid, EventArgs.Empty);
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
				Assert.True(Ui.Get<TextBox>(frm, "lblUser").Enabled && !Ui.Get<TextBox>(frm, "lblUser").ReadOnly);
				Ui.Type(frm, "lblUser", "JPEREZ");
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
				Ui.Type(frm, "txtOld", "4321");
				Ui.Get<TextBox>(frm, "txtNew").Text = Ui.Get<TextBox>(frm, "txtConfirm").Text = "9999";
				Assert.Contains("The new PIN cannot be 9999.", Ui.Run(() => Ui.Press(frm, "btnOk")));
				Ui.Get<TextBox>(frm, "txtNew").Text = Ui.Get<TextBox>(frm, "txtConfirm").Text = "1357";
				Assert.Contains("PIN has been changed.", Ui.Run(() => Ui.Press(frm, "btnOk")));
			}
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
				Ui.Get<ComboBox>(frm, "cboLabelsSource").SelectedIndex = 1;
				Ui.Press(frm, "btnDefault");
			}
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
				plant.Text = "";
				frm.ActiveControl = plant;
				Ui.Run(() => Ui.Key(frm, "txtPlantComp_KeyDown", Keys.F2), Pick);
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
