/*
 * Builds SQL text for employee, user and company lookups, runs it on the MINONO database through
 * DataManager.ExecuteDataset and returns the first result table. Each lookup has short overloads
 * that fill in defaults and call one full version. In that version, Option picks between a full
 * column set with exact code matching (GetInfo) and a shorter set (GetF2). The user and company
 * queries read the shared Minono.g_SystemCode, and the company query also reads g_strUserName.
 * When an exception is thrown, the error is shown through Tools.ShowErrorMessage and the method
 * returns null.
 */
using System;
using System.Data;

namespace MINONO.Shared.COMMON
{
	public class GetInfo
	{
		public GetInfo(){
		}
		/// <summary>
		/// GetF2 returns fewer columns and, in GetUsers and GetCompany, matches the code as a
		/// prefix with LIKE; GetInfo returns all columns and matches exactly.
		/// </summary>
		public enum Option
		{
			GetInfo = 0,
			GetF2 = 1
		}

		/// <summary>
		/// Doubles each single quote so the value can sit between quotes in the SQL text, so O'Neil
		/// becomes O''Neil; null becomes an empty string rather than throwing.
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		
		/// <summary>
		/// Get Employee Information for the given company
		/// </summary>
		/// <param name="strCompanyCode">Company code</param>
		/// <param name="strEmpNumber">Employee number</param>
		public static DataTable GetEmployee(string strCompanyCode, string strEmpNumber)
		{
			return GetEmployee(GetInfo.Option.GetInfo, strCompanyCode, strEmpNumber);
		}
		/// <summary>
		/// Get Employee Information for the given company
		/// </summary>
		/// <param name="opt">GetInfo/GetF2</param>
		/// <param name="strCompanyCode">Company code</param>
		/// <param name="strEmpNumber">Employee number</param>
		public static DataTable GetEmployee(GetInfo.Option opt, string strCompanyCode, string strEmpNumber)
		{
			try
			{
				DataTable dt;
				string strSQL;
			
				// GetF2 leaves out BlkPwd and Pwd; both options match company and employee
				// exactly.
				if (opt == GetInfo.Option.GetF2)
				{
					strSQL = "SELECT E.Nombre AS EmpName";
				}
				else
				{
					strSQL = "SELECT E.Nombre AS EmpName, E.BlkPwd, E.Pwd";
				}
				strSQL	+=		" FROM vw_TMS_Emp E";
				strSQL	+=		" WHERE E.CveCia = '" + SqlQuote(strCompanyCode) + "'";
				strSQL	+=		" AND  E.Emp = '" + SqlQuote(strEmpNumber) + "'  ";
			
				// When nothing matches, a table with zero rows comes back, so callers must check
				// Rows.Count; null only means an exception was caught.
				dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0];
				return dt;
			}
			catch(Exception e)
			{
				Tools.ShowErrorMessage("GetData",e.Message,"GetUsers","GetData.cs");
				return null;
			}
		}
	
		/// <summary>
		/// Get User Information in the given System
		/// </summary>
		/// <param name="strUser">User code</param>
		public static DataTable GetUsers(string strUser)
		{
			return GetUsers(GetInfo.Option.GetInfo,strUser);
		}
		/// <summary>
		/// Get User Information in the given System
		/// </summary>
		/// <param name="opt">GetInfo/GetF2</param>
		/// <param name="strUser">User code</param>
		public static DataTable GetUsers(GetInfo.Option opt, string strUser)
		{
			return GetUsers(opt, strUser, false);
		}
		/// <summary>
		/// Get User Information in the given System
		/// </summary>
		/// <param name="opt">GetInfo/GetF2</param>
		/// <param name="strUser">User code</param>
		/// <param name="bOnlyReportTo">Only users marked as report-to</param>
		public static DataTable GetUsers(GetInfo.Option opt, string strUser, bool bOnlyReportTo)
		{
			try
			{
				DataTable dt;
				string strSQL;
				
				strSQL	=	"SELECT U.UserCode AS [User], U.UserName AS Name," +
					" [Type] = CASE U.UserType WHEN 'G' THEN 'GENERIC' WHEN 'S' THEN 'SYSMGR' ELSE 'NORMAL' END";
				// These columns use the aliases E, F and D, so they must stay under the same
				// condition as the joins below.
				if (opt != GetInfo.Option.GetF2)
				{
					// When U.Emp is null or 0, Emp comes from F, the employee row found through
					// the user code instead of the employee number.
					strSQL	+=	", U.Company, U.Location, U.ReplicationStatus, U.LastModifiedDate, U.LastModifiedUser, U.DeptCode, ISNULL(U.UserType, 'N') AS UserType," +
						" CASE WHEN ISNULL(U.Emp,0)= 0 THEN F.Emp ELSE U.Emp END Emp, E.Nombre AS EmpName, F.Nombre AS EmpNameAux, U.DeptCode," +
						" D.Description AS DeptName, U.IsReportTo, E.UserCodeTMS, E.EmailTMS";
				}
				strSQL	+=	" FROM UserName U";
				if (opt != GetInfo.Option.GetF2)
				{
					strSQL	+=	" LEFT OUTER JOIN vw_TMS_Emp E ON U.Emp = E.Emp AND U.Company = E.CveCia";
					strSQL	+=	" LEFT OUTER JOIN FALCOERP..Department D ON D.CompanyCode = U.Company AND D.DeptCode = U.DeptCode";
					// F joins the same view a second time, matching on UserCodeTMS instead of Emp,
					// and feeds the Emp fallback and EmpNameAux.
					strSQL	+=	" LEFT OUTER JOIN vw_TMS_Emp F ON F.UserCodeTMS = U.UserCode AND U.Company = F.CveCia";
				}
				// Only users of the current Minono.g_SystemCode are returned.
				strSQL	+=	" WHERE U.SystemCode = '" + SqlQuote(Minono.g_SystemCode.ToString()) + "'";
			
				// With GetF2, strUser "AB" becomes LIKE 'AB%', so AB and ABC both match; otherwise
				// only AB matches.
				if (opt == GetInfo.Option.GetF2)
					strSQL	+=	" AND  U.UserCode like '" + SqlQuote(strUser) + "%'  ";
				else
				{
					strSQL	+=	" AND  U.UserCode = '" + SqlQuote(strUser) + "'  ";
				}
			
				// This filter is added after the user condition, so it narrows both exact and
				// prefix matches.
				if (bOnlyReportTo)
					strSQL += " AND U.IsReportTo = 'Y'";

				dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0];
				return dt;
			}
			catch(Exception e)
			{
				Tools.ShowErrorMessage("GetData",e.Message,"GetUsers","GetData.cs");
				return null;
			}
		}
		
		/// <summary>
		/// Get Company Information in the given System
		/// </summary>
		/// <param name="strCompany">Company code</param>
		public static DataTable GetCompany(string strCompany)
		{
			return GetCompany(GetInfo.Option.GetInfo, strCompany, false);
		}

		public static DataTable GetCompany(GetInfo.Option optOption, string strCompany)
		{
			return GetCompany(optOption, strCompany, false);
		}
		
		public static DataTable GetCompany(GetInfo.Option optOption, string strCompany, bool bOnlyForCurrentUser)
		{
			DataTable dt = null;
			string strSQL = "";

			try 
			{
				strSQL = "SELECT S.CompanyCode Company, ISNULL(C.[Name], S.CompanyCode) AS [Name]";
			
				// AllowedForUser is 'Y' only when the GetUserCompanys join T found a row for this
				// company.
				if (optOption != GetInfo.Option.GetF2) strSQL = strSQL + ", CASE WHEN T.Company IS NULL THEN 'N' ELSE 'Y' END AS AllowedForUser, C.CountryCode, C.IsActive";
				strSQL = strSQL + " FROM SystemCompany S LEFT OUTER JOIN FALCOERP..Company C";
				// IsActive is tested in the ON clause, not in WHERE. An inactive company therefore
				// stays in the result with null C columns, and its Name falls back to the company
				// code.
				strSQL = strSQL + " ON S.CompanyCode = C.CompanyCode AND ISNULL(C.IsActive, '') <> 'N'";
				// The inner join drops every company that GetUserCompanys does not return. It also
				// drops companies with no active C row, because C.CompanyCode is null for them.
				// The left join keeps all companies and uses T only for AllowedForUser.
				if (bOnlyForCurrentUser)
					strSQL = strSQL + " INNER JOIN dbo.GetUserCompanys('" + SqlQuote(Minono.g_SystemCode.ToString()) + "', '" + SqlQuote(Minono.g_strUserName) + "') T ON T.Company = C.CompanyCode";
				else
					strSQL = strSQL + " LEFT OUTER JOIN dbo.GetUserCompanys('" + SqlQuote(Minono.g_SystemCode.ToString()) + "', '" + SqlQuote(Minono.g_strUserName) + "') T ON T.Company = C.CompanyCode";
				strSQL = strSQL + " WHERE S.SystemCode = '" + SqlQuote(Minono.g_SystemCode.ToString()) + "'";

				if (optOption == GetInfo.Option.GetF2)
					strSQL = strSQL + " AND S.CompanyCode LIKE '" + SqlQuote(strCompany) + "%'";
				else
					strSQL = strSQL + " AND S.CompanyCode = '" + SqlQuote(strCompany) + "'";

				// A null AllowSelect counts as 'Y', so only rows explicitly set to another value
				// are excluded.
				strSQL = strSQL + " AND ISNULL(S.AllowSelect,'Y')='Y'";
				strSQL = strSQL + " ORDER BY Name ";

				dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strSQL).Tables[0];
				return dt;
			}
			catch(Exception e)
			{
				// The error is shown, and callers get null, as dt is still null.
				Tools.ShowErrorMessage("GetData",e.Message,"GetCompany","GetData.cs");
				return dt;
			}
		}
	}
}
