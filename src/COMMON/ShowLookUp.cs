using System.Data;
using System.Windows.Forms;

namespace MINONO.Shared.COMMON
{
	/// <summary>
	/// F2 lookups over the MINONO lists: the picked code goes into the calling form's active box
	/// and sets Minono.blnLookUpSelected.
	/// </summary>
	public class ShowLookUp
	{
		public static void ShowLookUpCompany(Form frmParent, string strCompany)
		{
			Show(frmParent, GetInfo.GetCompany(GetInfo.Option.GetF2, strCompany), "Name");
		}

		public static void ShowLookUpDocumentTypes(Form frmParent, string strCode)
		{
			Show(frmParent, DocumentTypes.GetInfo(AppConstants.SearchOption.F2, strCode), "Description");
		}

		internal static void Show(Form frmParent, DataTable dtList, string strFieldToFind)
		{
			Minono.blnLookUpSelected = false;
			if (dtList == null)
				return;
			frmLookUpGridView lookUp = new frmLookUpGridView(frmParent);
			lookUp.blnViewFilter = true;
			lookUp.FieldToFind = strFieldToFind;
			lookUp.ShowGridData(dtList);
			lookUp.ShowDialog();
		}
	}
}
