using System.Windows.Forms;

namespace MINONO.Shared.FALCOERP
{
	/// <summary>
	/// F2 lookups over the FALCOERP lists: the picked code goes into the calling form's active box
	/// and sets Minono.blnLookUpSelected.
	/// </summary>
	public class ShowLookUp
	{
		public static void ShowLookUpCompany(Form frmParent, string strCompany)
		{
			COMMON.ShowLookUp.Show(frmParent, GetInfo.GetCompany(GetInfo.Option.GetF2, strCompany), "Name");
		}

		public static void ShowLookUpPlant(Form frmParent, string strPlant)
		{
			ShowLookUpPlant(frmParent, strPlant, "");
		}

		public static void ShowLookUpPlant(Form frmParent, string strPlant, string strCompany)
		{
			COMMON.ShowLookUp.Show(frmParent, GetInfo.GetPlant(GetInfo.Option.GetF2, strPlant, strCompany), "Name");
		}

		public static void ShowLookUpWarehouse(Form frmParent, string strWarehouse)
		{
			COMMON.ShowLookUp.Show(frmParent, GetInfo.GetWarehouse(GetInfo.Option.GetF2, strWarehouse, GetInfo.WhsType.All), "Name");
		}
	}
}
