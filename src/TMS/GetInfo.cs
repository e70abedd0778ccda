using System;
using System.Data;
using System.Data.SqlClient;

namespace MINONO.Shared.TMS
{
	/// <summary>
	/// Lookups in the TMS (human resources) database.
	/// </summary>
	public class GetInfo
	{
		/// <summary>
		/// The employees of a company whose code starts with strEmp, optionally of one department,
		/// as the employee lookups show them (Code, Name, Depto, Description).
		/// </summary>
		public static DataSet GetEmployeeHRMByCo(string strCompany, string strDepto, string strEmp)
		{
			SqlParameter[] arrParam = {
				new SqlParameter("@Company", strCompany ?? ""),
				new SqlParameter("@Depto", strDepto ?? ""),
				new SqlParameter("@Emp", strEmp ?? "") };
			try
			{
				return DataManager.ExecuteDataset(DataManager.DataBaseName.TMS, CommandType.Text,
					"SELECT E.Emp AS Code, E.Nombre AS Name, E.Depto, E.DeptoDesc AS Description FROM Empleado E " +
					"WHERE E.CveCia = @Company AND (@Depto = '' OR E.Depto = @Depto) AND E.Emp LIKE @Emp + '%' ORDER BY E.Emp", arrParam);
			}
			catch (Exception ex)
			{
				Tools.ShowErrorMessage("GetEmployeeHRMByCo", ex.Message, "GetEmployeeHRMByCo", "TMS.GetInfo");
				return null;
			}
		}
	}
}
