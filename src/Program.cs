using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace MINONO.Shared
{
	/// <summary>
	/// The start: signs the Windows user in with the settings of App.config and opens the main
	/// window. An optional first argument names another system code (FSM, ...).
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			string strSystem = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["systemCode"];
			Minono.SystemCode sysCode = (Minono.SystemCode)Enum.Parse(typeof(Minono.SystemCode), strSystem, true);
			if (!Minono.Initialize(sysCode, Environment.MachineName, ConfigurationManager.AppSettings["server"],
				ConfigurationManager.AppSettings["initialCatalog"], ConfigurationManager.AppSettings["uid"],
				ConfigurationManager.AppSettings["pwd"], OpenForm))
			{
				MessageBox.Show("User " + Minono.g_strUserName + " could not be signed in to " + sysCode + ".", sysCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			Application.Run(new frmMDI(Minono.g_strModuleSelected, true));
		}

		/// <summary>
		/// The host's part of the menu: creates the form named by the menu option (with its Param when
		/// the form takes one), as a child of the main window.
		/// </summary>
		public static bool OpenForm(Form parent, string strFormName, string strParam)
		{
			Type type = Assembly.GetExecutingAssembly().GetType(strFormName);
			if (type == null || !typeof(Form).IsAssignableFrom(type))
				return false;
			bool blnWithParam = !string.IsNullOrEmpty(strParam) && type.GetConstructor(new[] { typeof(string) }) != null;
			Form frm = (Form)(blnWithParam ? Activator.CreateInstance(type, strParam) : Activator.CreateInstance(type));
			frm.MdiParent = parent;
			frm.Show();
			return true;
		}
	}
}
