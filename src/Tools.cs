using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Word = Microsoft.Office.Interop.Word;

namespace MINONO.Shared
{
	/// <summary>
	/// Helpers that every screen calls: messages, key filters, controls, the session, the signed-in
	/// user, printers, files and exports.
	/// </summary>
	public static class Tools
	{
		public enum CustOrVendor { None, Customer, Vendor }

		public enum FileTypesToAttach { PDF, ZIP, OTHER }

		/// <summary>A file offered as a mail attachment.</summary>
		public struct AttachedFileInfo
		{
			public string FullName;
			public bool AllowToRemove;
			public string NameToDisplay;
			public FileTypesToAttach Type;
		}

		#region Messages and logs

		public static void ShowErrorMessage(string strTitle, string strMessage, string strMethod, string strFormName)
		{
			MessageBox.Show(strMessage + "\n\n" + strMethod + " (" + strFormName + ")", strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void WriteToErrorLog(string strMessage, string strMethod, string strFile)
		{
			ErrorLog.WriteToLog(strFile + " - " + strMethod + ": " + strMessage, Minono.g_strServerName);
		}

		#endregion

		#region Key filters

		/// <summary>Letters are typed upper-case (the screens' KeyDown handlers move on with Enter).</summary>
		public static void CheckKeyPress(KeyPressEventArgs e)
		{
			e.KeyChar = char.ToUpper(e.KeyChar);
		}

		/// <summary>Lets through digits and the editing keys only.</summary>
		public static void CheckNumbers(KeyEventArgs e)
		{
			bool blnDigit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Shift) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
			if (!blnDigit && !IsEditingKey(e))
				e.SuppressKeyPress = true;
		}

		/// <summary>Lets through letters, digits and the editing keys (codes).</summary>
		public static void CheckAlphaNummeric(KeyEventArgs e)
		{
			bool blnAlnum = (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Shift)
				|| (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
			if (!blnAlnum && !IsEditingKey(e))
				e.SuppressKeyPress = true;
		}

		/// <summary>As CheckAlphaNummeric, plus the blank and the punctuation of free text.</summary>
		public static void CheckAlphaNummericText(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Oemcomma || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)
				return;
			CheckAlphaNummeric(e);
		}

		private static bool IsEditingKey(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Back: case Keys.Delete: case Keys.Tab: case Keys.Return: case Keys.Escape:
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End:
				case Keys.ShiftKey: case Keys.ControlKey: case Keys.Menu:
				case Keys.F1: case Keys.F2: case Keys.F3: case Keys.F4: case Keys.F5: case Keys.F10:
					return true;
			}
			return e.Control;
		}

		#endregion

		#region Controls

		/// <summary>Empties the inputs inside a container; a drop-down list keeps its first item selected.</summary>
		public static void ClearControls(Control ctlContainer)
		{
			foreach (Control ctl in ctlContainer.Controls)
			{
				if (ctl is TextBox)
					ctl.Text = "";
				else if (ctl is ComboBox cbo)
				{
					if (cbo.DropDownStyle == ComboBoxStyle.DropDownList)
						cbo.SelectedIndex = cbo.Items.Count > 0 ? 0 : -1;
					else
						cbo.Text = "";
				}
				else if (ctl is CheckBox chk)
					chk.Checked = false;
				else if (ctl is DateTimePicker dtp)
					dtp.Value = DateTime.Today;
				else if (ctl.HasChildren && !(ctl is DataGridView) && !(ctl is DataGrid))
					ClearControls(ctl);
			}
		}

		/// <summary>Empties the text boxes directly inside a container.</summary>
		public static void ClearControlsInside(Control ctlContainer)
		{
			foreach (Control ctl in ctlContainer.Controls)
				if (ctl is TextBox)
					ctl.Text = "";
		}

		public static void LockCtrl(Control ctl)
		{
			SetLocked(ctl, true);
		}

		public static void UnLockCtrl(Control ctl)
		{
			SetLocked(ctl, false);
		}

		/// <summary>
		/// Text boxes become read-only (and usable again when unlocked), other inputs disabled;
		/// grids stay usable, so a row can still be picked; containers stay enabled and pass the
		/// state on, so a child unlocked after its parent was locked takes effect.
		/// </summary>
		private static void SetLocked(Control ctl, bool blnLock)
		{
			if (ctl is TextBox txt)
			{
				txt.ReadOnly = blnLock;
				txt.TabStop = !blnLock;
				if (!blnLock)
					txt.Enabled = true;
			}
			else if (ctl is ButtonBase || ctl is ComboBox || ctl is DateTimePicker || ctl is ListControl)
				ctl.Enabled = !blnLock;
			else if (!(ctl is DataGridView))
				foreach (Control child in ctl.Controls)
					SetLocked(child, blnLock);
		}

		/// <summary>
		/// Enables each toolbar button whose ToolTipText names a screen option (MenuOptionsScreen.Descr)
		/// that the user holds where the screen's access is kept: the selected plant, company or the
		/// system, as the screen's menu option says. A screen without options enables its buttons for a
		/// user who holds the screen.
		/// </summary>
		public static void EnableFrmToolBar(string strFormName, ToolBar tlb)
		{
			SqlParameter[] arrParam = {
				new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()),
				new SqlParameter("@FormName", strFormName) };
			DataTable dtOptions = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text,
				"SELECT S.Opt, S.Descr, O.AccessBy FROM MenuOptionsScreen S INNER JOIN MenuOptions O ON O.SystemCode = S.SystemCode AND O.Code = S.Code " +
				"WHERE S.SystemCode = @SystemCode AND O.FormName = @FormName AND ISNULL(S.Hide,'N') <> 'Y'", arrParam).Tables[0];
			bool blnScreen = dtOptions.Rows.Count == 0 && User.CheckUserAccess(Minono.g_strCompanyCodeSelected, strFormName);
			foreach (ToolBarButton btn in tlb.Buttons)
			{
				if (btn.Style == ToolBarButtonStyle.Separator)
					continue;
				DataRow[] drOpt = dtOptions.Select("Descr = '" + (btn.ToolTipText ?? "").Replace("'", "''") + "'");
				btn.Enabled = blnScreen || (drOpt.Length > 0 && User.CheckUserAccessOpt(AccessPlace(drOpt[0]["AccessBy"].ToString()), strFormName, drOpt[0]["Opt"].ToString()));
			}
		}

		/// <summary>EnableFrmToolBar for the ERP screens: the same rights, where each option is granted.</summary>
		public static void EnableFrmToolBarERP(string strFormName, ToolBar tlb)
		{
			EnableFrmToolBar(strFormName, tlb);
		}

		/// <summary>Where access of the given kind (P plant, C company, S system) is kept in this session.</summary>
		private static string AccessPlace(string strAccessBy)
		{
			if (strAccessBy == "S")
				return Minono.g_SYSCode;
			return strAccessBy == "C" ? Minono.g_strCompanyCodeSelected : Minono.g_strPlantNameSelected;
		}

		/// <summary>Main window caption: application, company, plant, module and user.</summary>
		public static void RefreshAppCaption(Form frm)
		{
			frm.Text = Minono.g_strApplicationName + " - Company: " + Minono.g_strCompanyCodeSelected
				+ (Minono.g_blnAccessByPlant ? " Plant: " + Minono.g_strPlantNameSelected : "")
				+ " - Module: " + Minono.g_strModuleSelected + " - User: " + Minono.g_strUserName;
		}

		/// <summary>Width of the menu bar's items, in blanks of the menu font.</summary>
		public static int SizeOfMenu(MainMenu mnu, Form frm)
		{
			using (Graphics g = frm.CreateGraphics())
			{
				float fltWidth = 0;
				foreach (MenuItem mi in mnu.MenuItems)
					if (mi.Visible)
						fltWidth += g.MeasureString(mi.Text, SystemInformation.MenuFont).Width + 16;
				return (int)(fltWidth / g.MeasureString(" ", SystemInformation.MenuFont).Width);
			}
		}

		/// <summary>A blank text that fills what is left of the form's width, at most intBlanks wide.</summary>
		public static string GetBlankString(int intBlanks, Form frm)
		{
			using (Graphics g = frm.CreateGraphics())
			{
				float fltBlank = g.MeasureString(" ", SystemInformation.MenuFont).Width;
				int intFit = (int)(frm.ClientSize.Width / fltBlank);
				return new string(' ', Math.Max(0, Math.Min(intBlanks, intFit)));
			}
		}

		#endregion

		#region Session and server

		public static void GetServerDateTime(ref string strDate, ref string strDateTime, ref string strUTCDateTime)
		{
			DataRow dr = DataManager.ExecuteDataset(CommandType.Text, "SELECT GETDATE() AS ServerDate, GETUTCDATE() AS UTCDate").Tables[0].Rows[0];
			DateTime dtServer = Convert.ToDateTime(dr["ServerDate"]);
			strDate = dtServer.ToShortDateString();
			strDateTime = dtServer.ToString();
			strUTCDateTime = Convert.ToDateTime(dr["UTCDate"]).ToString();
		}

		public static string GetServerDateTime()
		{
			string strDate = "", strDateTime = "", strUTC = "";
			GetServerDateTime(ref strDate, ref strDateTime, ref strUTC);
			return strDateTime;
		}

		public static string GetServerDate()
		{
			string strDate = "", strDateTime = "", strUTC = "";
			GetServerDateTime(ref strDate, ref strDateTime, ref strUTC);
			return strDate;
		}

		/// <summary>The site code (MX1, CN1, IN1) from MINONO's CONFIG LOCATION.</summary>
		public static string GetSystemLocation()
		{
			object objLocation = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, "SELECT ValueParam FROM CONFIG WHERE IdParam = 'LOCATION'");
			return objLocation == null ? "" : objLocation.ToString().Trim();
		}

		/// <summary>The site code; the callers use it where a location is meant.</summary>
		public static string GetSystemCode()
		{
			return GetSystemLocation();
		}

		public static bool IsCitrixSession()
		{
			return AppConstants.gIsCitrix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CLIENTNAME"));
		}

		public static AppConstants.SessionType GetSessionType()
		{
			if (!IsCitrixSession())
				return AppConstants.SessionType.LOCAL;
			return Environment.GetEnvironmentVariable("SESSIONNAME") == "Console" ? AppConstants.SessionType.XCITRIX : AppConstants.SessionType.CITRIX;
		}

		/// <summary>The screens expect the short date format MM/dd/yyyy; says what to change otherwise.</summary>
		public static bool ValidateDateFormat(out string strMessage)
		{
			string strFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			strMessage = "";
			if (strFormat == "MM/dd/yyyy" || strFormat == "M/d/yyyy")
				return true;
			strMessage = "The short date format of this computer is \"" + strFormat + "\". Change it to \"MM/dd/yyyy\" in the regional settings and restart the system.";
			return false;
		}

		/// <summary>
		/// A screen added after the program started is not in the loaded program: the user is told to
		/// restart, and the screen does not open.
		/// </summary>
		public static bool SystemReloadRequired(string strFormName)
		{
			bool blnLoaded = AppDomain.CurrentDomain.GetAssemblies().Any(a =>
			{
				try { return a.GetTypes().Any(t => t.Name == strFormName && typeof(Form).IsAssignableFrom(t)); }
				catch { return false; }
			});
			if (!blnLoaded)
				UserMsgBox.ShowMsgStop("The screen " + strFormName + " is not loaded yet. Please restart " + Minono.g_strApplicationName + " to open it.");
			return !blnLoaded;
		}

		#endregion

		#region Signed-in user

		/// <summary>Saves the selected company, plant, module and language as the user's defaults.</summary>
		public static void UpdateUserDefaults()
		{
			SqlParameter[] arrParam = {
				new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()),
				new SqlParameter("@UserCode", Minono.g_strUserName),
				new SqlParameter("@Company", Minono.g_strCompanyCodeSelected ?? ""),
				new SqlParameter("@Plant", Minono.g_strPlantNameSelected ?? ""),
				new SqlParameter("@Module", Minono.g_strModuleSelected ?? ""),
				new SqlParameter("@Language", Minono.g_strLanguageSelected ?? "_COM") };
			DataManager.ExecuteNonQuery(DataManager.DataBaseName.MINONO, CommandType.Text,
				"UPDATE UserDefaults SET CompanyCode_Def = @Company, PlantCode_Def = @Plant, Module_Def = @Module, Language_Def = @Language " +
				"WHERE SystemCode = @SystemCode AND UserCode = @UserCode; " +
				"INSERT INTO UserDefaults (SystemCode, UserCode, CompanyCode_Def, PlantCode_Def, Module_Def, Language_Def) " +
				"SELECT @SystemCode, @UserCode, @Company, @Plant, @Module, @Language " +
				"WHERE NOT EXISTS (SELECT 1 FROM UserDefaults WHERE SystemCode = @SystemCode AND UserCode = @UserCode)", arrParam);
		}

		public static bool IsAuthorizedPlant(string strPlant)
		{
			DataTable dt = FALCOERP.GetInfo.GetPlant(FALCOERP.GetInfo.Option.GetInfo, strPlant);
			return dt != null && dt.Rows.Count > 0;
		}

		public static bool IsAuthorizedCompany(string strCompany)
		{
			DataTable dt = COMMON.GetInfo.GetCompany(COMMON.GetInfo.Option.GetInfo, strCompany, true);
			return dt != null && dt.Rows.Count > 0;
		}

		/// <summary>
		/// Logs the employee in on this computer unless another computer holds the log-in; returns the
		/// computer that holds it.
		/// </summary>
		public static string LogInEmp(string strEmp, string strCompany)
		{
			SqlParameter[] arrParam = EmpParams(strEmp, strCompany);
			DataManager.ExecuteNonQuery(DataManager.DataBaseName.TMS, CommandType.Text,
				"UPDATE EmpLocks SET LogInPC = @PC, LogInDate = GETDATE() WHERE CveCia = @Company AND Emp = @Emp AND (ISNULL(LogInPC,'') = '' OR LogInPC = @PC)", arrParam);
			object objPC = DataManager.ExecuteScalar(DataManager.DataBaseName.TMS, CommandType.Text,
				"SELECT ISNULL(LogInPC,'') FROM EmpLocks WHERE CveCia = @Company AND Emp = @Emp", EmpParams(strEmp, strCompany));
			string strPC = objPC == null ? "" : objPC.ToString();
			if (strPC == Minono.g_strComputerName)
				Minono.g_strUserLoggedInStatus = "LOGGED IN";
			return strPC;
		}

		/// <summary>Logs the employee off this computer.</summary>
		public static void LogOffEmp(string strEmp, string strCompany)
		{
			DataManager.ExecuteNonQuery(DataManager.DataBaseName.TMS, CommandType.Text,
				"UPDATE EmpLocks SET LogInPC = NULL, LogInDate = NULL WHERE CveCia = @Company AND Emp = @Emp AND LogInPC = @PC", EmpParams(strEmp, strCompany));
			Minono.g_strUserLoggedInStatus = "NOT LOGGED IN";
		}

		private static SqlParameter[] EmpParams(string strEmp, string strCompany)
		{
			return new[] {
				new SqlParameter("@Company", strCompany ?? ""),
				new SqlParameter("@Emp", strEmp ?? ""),
				new SqlParameter("@PC", Minono.g_strComputerName) };
		}

		/// <summary>The company's mail account (EmailConfig): Email, UserCode, Pass, Domain.</summary>
		public static DataSet GetEmailAccount(string strType, string strUserCode, string strCompany)
		{
			SqlParameter[] arrParam = {
				new SqlParameter("@IdType", strType),
				new SqlParameter("@UserCode", strUserCode ?? ""),
				new SqlParameter("@Company", strCompany ?? "") };
			return DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text,
				"SELECT IdType, Company, Email, UserCode, Pass, Domain FROM EmailConfig WHERE IdType = @IdType AND Company = @Company AND (@UserCode = '' OR UserCode = @UserCode)", arrParam);
		}

		public static bool IsValidEmail(string strEmail)
		{
			try
			{
				return new MailAddress(strEmail.Trim()).Address == strEmail.Trim() && strEmail.Contains(".");
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion

		#region Printers

		public static string GetDefaultPrinterName()
		{
			return myPrinters.strDefaultPrinter ?? new PrinterSettings().PrinterName ?? "";
		}

		/// <summary>The installed printer whose name matches the given one, ignoring case; "" when none.</summary>
		public static string GetExactPrinterName(string strPrinter)
		{
			foreach (string strInstalled in PrinterSettings.InstalledPrinters)
				if (string.Equals(strInstalled, (strPrinter ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
					return strInstalled;
			return "";
		}

		/// <summary>Makes the user's saved normal or label printer the default one; returns it, "" when none.</summary>
		public static string GetPrinter(bool blnLabel)
		{
			string strPrinter = GetExactPrinterName(GetUserCookies(Minono.g_strComputerName, (blnLabel ? "DefPrintLbl" : "DefPrinter") + GetSessionType()));
			if (strPrinter != "" && strPrinter != GetDefaultPrinterName())
				myPrinters.SetDefaultPrinter(strPrinter);
			return strPrinter;
		}

		/// <summary>Paper size and orientation of a report, by the size names the printer offers.</summary>
		public static void SetPrinterPaper(ReportClass rpt, AppConstants.PaperSizes size, AppConstants.PageOrientation orientation)
		{
			rpt.PrintOptions.PrinterName = GetDefaultPrinterName();
			rpt.PrintOptions.PaperOrientation = orientation == AppConstants.PageOrientation.Landscape ? PaperOrientation.Landscape : PaperOrientation.Portrait;
			if (size == AppConstants.PaperSizes.SizeDefault)
				return;
			foreach (System.Drawing.Printing.PaperSize paper in new PrinterSettings { PrinterName = rpt.PrintOptions.PrinterName }.PaperSizes)
				if (paper.PaperName.Replace(" ", "").IndexOf(size.ToString().Replace("Size", "").Replace("_", "."), StringComparison.OrdinalIgnoreCase) >= 0)
				{
					rpt.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)paper.RawKind;
					return;
				}
		}

		public static class myPrinters
		{
			[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
			private static extern bool SetDefaultPrinterW(string Name);

			/// <summary>The default printer this program last set; the printer list read once per process does not show it.</summary>
			internal static string strDefaultPrinter;

			/// <summary>Makes the printer this user's default (CUPS' lpoptions where there is no spooler API).</summary>
			public static bool SetDefaultPrinter(string strPrinter)
			{
				bool blnSet;
				if (Environment.OSVersion.Platform != PlatformID.Unix)
					blnSet = SetDefaultPrinterW(strPrinter);
				else
					using (Process prc = Process.Start(new ProcessStartInfo("lpoptions", "-d \"" + strPrinter + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
					{
						prc.WaitForExit();
						blnSet = prc.ExitCode == 0;
					}
				if (blnSet)
					strDefaultPrinter = strPrinter;
				return blnSet;
			}
		}

		/// <summary>A per-computer setting kept in the database; "" when not set.</summary>
		public static string GetUserCookies(string strComputer, string strKey)
		{
			SqlParameter[] arrParam = { new SqlParameter("@Computer", strComputer), new SqlParameter("@Key", strKey) };
			object objValue = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text,
				"SELECT CookieValue FROM UserCookies WHERE ComputerName = @Computer AND CookieName = @Key", arrParam);
			return objValue == null ? "" : objValue.ToString();
		}

		public static void UpdateUserCookies(string strComputer, string strKey, string strValue)
		{
			SqlParameter[] arrParam = { new SqlParameter("@Computer", strComputer), new SqlParameter("@Key", strKey), new SqlParameter("@Value", strValue ?? "") };
			DataManager.ExecuteNonQuery(DataManager.DataBaseName.MINONO, CommandType.Text,
				"UPDATE UserCookies SET CookieValue = @Value WHERE ComputerName = @Computer AND CookieName = @Key; " +
				"INSERT INTO UserCookies (ComputerName, CookieName, CookieValue) SELECT @Computer, @Key, @Value " +
				"WHERE NOT EXISTS (SELECT 1 FROM UserCookies WHERE ComputerName = @Computer AND CookieName = @Key)", arrParam);
		}

		#endregion

		#region Files and folders

		public static void DeleteFile(string strFile)
		{
			if (File.Exists(strFile))
				File.Delete(strFile);
		}

		public static bool DirectoryExists(string strPath)
		{
			return Directory.Exists(strPath);
		}

		public static void CreateDir(string strPath)
		{
			Directory.CreateDirectory(strPath);
		}

		/// <summary>Asks where to save an export of the given kind; "" when cancelled.</summary>
		public static string GetFileNameToExport(string strKind, string strFilter)
		{
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = strFilter;
				sfd.InitialDirectory = GetUserInitialDirectory(Minono.g_strUserName);
				sfd.FileName = strKind.StartsWith("EXP") ? "Report" + strFilter.Substring(strFilter.LastIndexOf('.')) : "";
				if (sfd.ShowDialog() != DialogResult.OK)
					return "";
				UpdUserFolder(Path.GetDirectoryName(sfd.FileName));
				return sfd.FileName;
			}
		}

		/// <summary>The user's last folder (MINONO's UserFolder), else the program's folder.</summary>
		public static string GetUserInitialDirectory(string strUser)
		{
			SqlParameter[] arrParam = { new SqlParameter("@UserName", strUser) };
			object objFolder = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text,
				"SELECT " + (IsCitrixSession() ? "CitrixDrive" : "LocalDrive") + " + DefaultFolder FROM UserFolder WHERE UserName = @UserName", arrParam);
			string strFolder = objFolder == null ? "" : objFolder.ToString();
			return Directory.Exists(strFolder) ? strFolder : Minono.ApplicationPath;
		}

		/// <summary>Remembers the folder as the user's last one.</summary>
		public static void UpdUserFolder(string strFolder)
		{
			string strRoot = Path.GetPathRoot(strFolder) ?? "";
			SqlParameter[] arrParam = {
				new SqlParameter("@UserName", Minono.g_strUserName),
				new SqlParameter("@Drive", strRoot),
				new SqlParameter("@Folder", strFolder.Substring(strRoot.Length)) };
			string strDrive = IsCitrixSession() ? "CitrixDrive" : "LocalDrive";
			DataManager.ExecuteNonQuery(DataManager.DataBaseName.MINONO, CommandType.Text,
				"UPDATE UserFolder SET " + strDrive + " = @Drive, DefaultFolder = @Folder WHERE UserName = @UserName; " +
				"INSERT INTO UserFolder (UserName, " + strDrive + ", DefaultFolder) SELECT @UserName, @Drive, @Folder " +
				"WHERE NOT EXISTS (SELECT 1 FROM UserFolder WHERE UserName = @UserName)", arrParam);
		}

		#endregion

		#region Data

		public static int RowCount(DataTable dt)
		{
			return dt == null ? 0 : dt.Rows.Count;
		}

		public static int RowCount(DataSet ds)
		{
			return ds == null || ds.Tables.Count == 0 ? 0 : ds.Tables[0].Rows.Count;
		}

		/// <summary>New parameters with the same name, type, size and source column.</summary>
		public static SqlParameter[] CopySQLParameterFrom(SqlParameter[] arrParam)
		{
			return arrParam.Select(p => new SqlParameter(p.ParameterName, p.SqlDbType, p.Size, p.SourceColumn) { SourceVersion = p.SourceVersion }).ToArray();
		}

		/// <summary>0 for an empty text, otherwise its number.</summary>
		public static int IsEmptyZero(string strValue)
		{
			return string.IsNullOrWhiteSpace(strValue) ? 0 : int.Parse(strValue.Trim());
		}

		public static string[] RedimArrayString(string[] arr, int intLength)
		{
			Array.Resize(ref arr, intLength);
			return arr;
		}

		#endregion

		#region Exports

		public static void ExportToPDF(ReportDocument rpt, string strFile)
		{
			rpt.ExportToDisk(ExportFormatType.PortableDocFormat, strFile);
		}

		public static void ExportToWord(ReportDocument rpt, string strFile)
		{
			rpt.ExportToDisk(ExportFormatType.WordForWindows, strFile);
		}

		public static void ConvertDocumentToPDF(string strDocFile, string strPDFFile)
		{
			Word.Application app = new Word.Application();
			try
			{
				Word.Document doc = app.Documents.Open(strDocFile);
				doc.SaveAs2(strPDFFile, Word.WdSaveFormat.wdFormatPDF);
				doc.Close();
			}
			finally
			{
				app.Quit();
			}
		}

		/// <summary>The rows of a DataGrid (its current view when blnView) with title lines, as tab-separated text in a file the user picks.</summary>
		public static void ExportTableToExcel(DataGrid grd, ArrayList alTitles, bool blnView)
		{
			DataTable dt = grd.DataSource as DataTable ?? ((DataView)grd.DataSource).Table;
			string strFile = GetFileNameToExport("EXPXLS", "Excel Files|*.xls");
			if (strFile == "")
				return;
			StringBuilder sb = new StringBuilder();
			foreach (object objTitle in alTitles)
				sb.AppendLine(objTitle.ToString());
			DataTable dtRows = blnView ? dt.DefaultView.ToTable() : dt;
			sb.AppendLine(string.Join("\t", dtRows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
			foreach (DataRow dr in dtRows.Rows)
				sb.AppendLine(string.Join("\t", dr.ItemArray.Select(v => Convert.ToString(v).Replace("\t", " ").Replace("\r", " ").Replace("\n", " "))));
			File.WriteAllText(strFile, sb.ToString(), Encoding.UTF8);
		}

		#endregion
	}
}
