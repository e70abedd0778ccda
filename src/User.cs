using System;
using System.Data;
using System.Data.SqlClient;
using MINONO.Shared;

namespace MINONO.Shared
{
    ///<summary>
    /// User
    ///<para>Class that deals with users functionallity.</para>
    ///</summary>
    public class User
    {

        /// <summary>
        /// Builds the user's address from the UserName row: the user code, an "@", then
        /// EmailDomain. Returns an empty string when no row matches or no domain can be found.
        /// </summary>
        public static string GetEmailUser(string strUserCode)
        {
            string strEmailUser = "";
            DataSet dsTemp;
            DataSet dsEmailUser = DataManager.ExecuteDataset(CommandType.Text, "SELECT UserCode,Company,EmailDomain FROM MINONO..UserName WHERE Usercode='" +  SqlEscape(strUserCode) + "'");
            if (dsEmailUser != null && dsEmailUser.Tables.Count>0 && dsEmailUser.Tables[0].Rows.Count>0)
            {
                if (dsEmailUser.Tables[0].Rows[0]["EmailDomain"].ToString()!="")
                    strEmailUser = strUserCode + "@" + dsEmailUser.Tables[0].Rows[0]["EmailDomain"].ToString();
                else
                {
                    // When the user has no EmailDomain, the company's "COM" account supplies the
                    // domain. No "@" is added here, so the Domain value has to carry its own
                    // separator.
                    dsTemp = Tools.GetEmailAccount("COM", "", dsEmailUser.Tables[0].Rows[0]["Company"].ToString());
                    // Tables[0] is read without checking Tables.Count, so a DataSet with no tables
                    // throws here instead of returning an empty string.
                    if (dsTemp != null && dsTemp.Tables[0].Rows.Count>0)
                        strEmailUser = strUserCode + dsTemp.Tables[0].Rows[0]["Domain"].ToString();
                }
            }
            return strEmailUser;

        }

        /// <summary>
        /// True only when the user's row exists and its EmailDomain is non-empty. The company
        /// fallback used by GetEmailUser is not consulted, so a user can get an address from
        /// GetEmailUser yet return false here.
        /// </summary>
        public static bool HaveInternalEmail(string strUserCode)
        {
            bool blnHaveEmail = false;
            DataSet dsEmailUser = DataManager.ExecuteDataset(CommandType.Text, "SELECT UserCode,Company,EmailDomain FROM MINONO..UserName WHERE Usercode='" + SqlEscape(strUserCode) + "'");
            if (dsEmailUser != null && dsEmailUser.Tables.Count > 0 && dsEmailUser.Tables[0].Rows.Count > 0)
            {
                if (dsEmailUser.Tables[0].Rows[0]["EmailDomain"].ToString() != "")
                    blnHaveEmail = true;
                
            }
            return blnHaveEmail;

        }
                


        /// <summary>
        /// Returns a DataTable which contains all users for the given system code. (Eg. System code MINONO returns UD1 - UD3)
        /// </summary>
        /// <param name="strSystemCode">The system code to get the users from</param>
        /// <returns>DataTable of users</returns>
        public static DataTable GetUser(string strSystemCode)
        {
            // An empty user code with the Search option matches every code (LIKE '%'), with the
            // code and name of each user.
            return GetUser(strSystemCode, "", AppConstants.SearchOption.Search);
        }

        /// <summary>
        /// GetUser
        /// <para>Returns a DataTable which contains one matching user for the given system code. (Eg. System code MINONO and name UD1 returns UD1)</para>
        /// <param name="strSystemCode">The system code to get the user from</param>
        /// <param name="strUserCode">The user code. This can be a full user code, or just part of the user code / user name, in which case all matching users will be returned</param>
        /// <returns>DataTable containing the matching users, or a null DataTable on error</returns>
        /// </summary>
        public static DataTable GetUser(string strSystemCode, string strUserCode)
        {
            return GetUser(strSystemCode, strUserCode, AppConstants.SearchOption.Details);

        }

        /// <summary>
        /// GetUser
        /// <para>Returns a DataTable which contains one matching user for the given system code. (Eg. System code MINONO and name UD1 returns UD1)</para>
        /// <param name="strSystemCode">The system code to get the user from</param>
        /// <param name="strUserCode">The user code. This can be a full user code, or just part of the user code / user name, in which case all matching users will be returned</param>
        /// <param name="srchOpt">Returns only the user code for the 'Search' option. Returns full details for the 'Details' option.</param>
        /// <returns>DataTable containing the matching users, or a null DataTable on error</returns>
        /// </summary>
        public static DataTable GetUser(string strSystemCode, string strUserCode, AppConstants.SearchOption srchOpt)
        {
            DataTable dtblUser = null;
            string sqlStatement = "";
            string sqlWhere;

            //Build select part of sqlStatement
            sqlStatement = "SELECT U.UserCode Code,U.UserName [Name]";
            // Details means an exact code match plus extra columns. Any other option means a
            // prefix LIKE match on the code that returns only Code and Name.
            if (srchOpt == AppConstants.SearchOption.Details)
            {
                //We want extra fields
                sqlStatement += ",U.Company,U.Location,U.LastModifiedDate,U.LastModifiedUser,U.DeptCode,U.UserType,U.Emp,U.SubType,U.EmailDomain";
                //Exact match required
                sqlWhere = " AND U.UserCode='" + SqlEscape(strUserCode) + "'";
            }
            else
            {
                //No extra info required, so like match as per the MINONO 1.5 code  
                sqlWhere = " AND U.UserCode LIKE '" + SqlEscape(strUserCode) + "%'";
            }

            //Build main SQL statement
            sqlStatement += " FROM UserName U WHERE U.SystemCode='" + SqlEscape(strSystemCode) + "' " + sqlWhere;          
            sqlStatement += " ORDER BY U.UserCode,U.UserName";

            // Any failure, including an ExecuteDataset result with no tables, ends in a null
            // return. Callers must check for null rather than for an empty table.
            try
            {
                dtblUser = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, sqlStatement).Tables[0];
            }
            catch (Exception ex)
            {
                dtblUser = null;
            }
            return dtblUser;
        }


        /// <summary>
        /// Retrieves a list of users who have access to the specified program. Option search for a list of users as defined in AppConstants.
        /// </summary>
        /// <param name="strFormName">The program to search on.</param>
        /// <param name="strOpt">Either Buyerlist or ApprovalBuyerlist.</param>
        /// <returns>DataTable containing the list of users.</returns>
        public static DataTable GetAccessUsersList(string strFormName, string strOpt)
        {
            return GetAccessUsersList(strFormName, strOpt, "");
        }
        /// <summary>
        /// Retrieves a list of users who have access to the specified program. Option search for a list of users as defined in AppConstants.
        /// </summary>
        /// <param name="strFormName">The program to search on.</param>
        /// <param name="strOpt">Either Buyerlist or ApprovalBuyerlist.</param>
        /// <param name="strCompanyOrPlant">company or plant</param>
        /// <returns>DataTable containing the list of users.</returns>
        public static DataTable GetAccessUsersList(string strFormName, string strOpt, string strCompanyOrPlant)
        {
            return GetAccessUsersList(strFormName, strOpt, strCompanyOrPlant, "");
        }
        /// <summary>
        /// Retrieves a list of users who have access to the specified program. Option search for a list of users as defined in AppConstants.
        /// </summary>
        /// <param name="strFormName">The program to search on.</param>
        /// <param name="strOpt">Either Buyerlist or ApprovalBuyerlist.</param>
        /// <param name="strCompanyOrPlant">company or plant</param>
        /// <param name="strUserCode">User code to filter on.</param>
        /// <returns>DataTable containing the list of users.</returns>
        public static DataTable GetAccessUsersList(string strFormName, string strOpt, string strCompanyOrPlant, string strUserCode)
        {            
            DataTable dtblUsers = null;
            
            string sqlStatement = "";
            // Minono.g_SystemCode goes into the SQL without escaping. The function's fourth
            // argument is passed as an empty string when no company or plant is given.
            sqlStatement ="SELECT * FROM dbo.GetUserListOpt('" + Minono.g_SystemCode + "','" + SqlEscape(strFormName) + "','" + SqlEscape(strOpt) + "','" + SqlEscape(strCompanyOrPlant) + "')";

            // Only an empty string skips the filter. A null user code is not empty, so it appends
            // UserCode='' after SqlEscape returns null.
            if (strUserCode != "")
                sqlStatement += " WHERE UserCode='" + SqlEscape(strUserCode) + "'"; 
            

            try
            {
                dtblUsers = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, sqlStatement).Tables[0];
            }
            catch (Exception ex)
            {
                dtblUsers = null;
            }
            return dtblUsers;
        }


        /// <summary>
        /// Verifies whether the user has plant access to the program.
        /// </summary>
        /// <param name="strCompany">Company code.</param>
        /// <param name="strFormName">The program to check whether user has access to.</param>
        /// <returns>Whether the user has access to the program.</returns>
        public static bool CheckUserAccess(string strCompany, string strFormName)
        {
            return CheckUserAccess(strCompany, "", strFormName);
        }
        /// <summary>
        /// Verifies whether the user has plant access to the program.
        /// </summary>
        /// <param name="strCompany">Company code.</param>
        /// <param name="strPlantCode">Plant code.</param>
        /// <param name="strFormName">The program to check whether user has access to.</param>
        /// <returns>Whether the user has access to the program.</returns>
        public static bool CheckUserAccess(string strCompany, string strPlantCode, string strFormName)
        {
            return CheckUserAccess(strCompany, strPlantCode, strFormName, Minono.g_strUserName);
        }
        /// <summary>
        /// Verifies whether the user has plant access to the program.
        /// </summary>
        /// <param name="strCompany">Company code.</param>
        /// <param name="strPlantCode">Plant code.</param>
        /// <param name="strFormName">The program to check whether user has access to.</param>
        /// <param name="strUser">Username.</param>
        /// <returns>Whether the user has access to the program.</returns>
        public static bool CheckUserAccess(string strCompany, string strPlantCode, string strFormName, string strUser)
        {            
            bool blnReturn = false;
            string sqlStatement = "";
            // With a plant code the check is against the company-and-plant list. Without one, only
            // the company has to appear in the user's company list.
            if (strPlantCode != "")
            {
                sqlStatement = "SELECT COUNT(*) FROM [dbo].[GetCompPlantList]( '" + Minono.g_SystemCode + "', '" + SqlEscape(strUser) + "', '" + SqlEscape(strFormName) + "') WHERE Company = '" + SqlEscape(strCompany) +"' AND PlantCode = '" + SqlEscape(strPlantCode) + "'";
            }
            else
            {
                sqlStatement = "SELECT COUNT(*) FROM [dbo].[GetCompanyList]( '" + Minono.g_SystemCode + "', '" + SqlEscape(strUser) + "', '" + SqlEscape(strFormName) + "') WHERE Company = '" + SqlEscape(strCompany) + "'";
            }
            
            // Any count other than "0" grants access. A null scalar result throws on ToString
            // instead of returning false.
            blnReturn = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, sqlStatement).ToString() != "0" ? true : false;
            return blnReturn;
        }
        /// <summary>
        /// Verifies whether the user has plant access option to the program.
        /// </summary>
        /// <param name="strCompanyOrPlant">Company code or plant code.</param>
        /// <param name="strFormName">The program to check whether user has access to.</param>
        /// <param name="strOpt">Option to check.</param>
        /// <returns>Whether the user has access to the program.</returns>
        public static bool CheckUserAccessOpt(string strCompanyOrPlant, string strFormName, string strOpt)
        {
            return CheckUserAccessOpt(strCompanyOrPlant, strFormName, strOpt, Minono.g_strUserName);
        }
        /// <summary>
        /// Verifies whether the user has plant access option to the program.
        /// </summary>
        /// <param name="strCompanyOrPlant">Company code or plant code.</param>
        /// <param name="strFormName">The program to check whether user has access to.</param>
        /// <param name="strOpt">Option to check.</param>
        /// <param name="strUser">Username.</param>
        /// <returns>Whether the user has access to the program.</returns>
        public static bool CheckUserAccessOpt(string strCompanyOrPlant, string strFormName, string strOpt, string strUser)
        {
            bool blnReturn = false;
            string sqlStatement = "";
            sqlStatement = "SELECT COUNT(*) FROM [dbo].[GetPlantListOpt] ('" + Minono.g_SystemCode + "', '" + SqlEscape(strUser) + "', '" + SqlEscape(strFormName) + "', '" + SqlEscape(strOpt) + "' )  ";
            // An empty value, or the system code itself, counts the user's plants with no filter,
            // so access to any plant passes. Otherwise a row for the system code also grants
            // access alongside the given plant.
            if (strCompanyOrPlant != "" && strCompanyOrPlant != Minono.g_SYSCode)
                sqlStatement += "WHERE PlantCode='" + Minono.g_SYSCode + "' OR PlantCode = '" + SqlEscape(strCompanyOrPlant) + "' ";
            blnReturn = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, sqlStatement).ToString() != "0" ? true : false;
            return blnReturn;
        }

        /// <summary>
        /// Checks whether a role flag column is 'Y', across all users when pUser is empty.
        /// </summary>
        public static bool GetUsersRole(string pRole, string pUser)
        {
            return GetUsersRole(pRole, pUser, "");
        }

        /// <summary>
        /// strResp is accepted but never used in the query.
        /// </summary>
        public static bool GetUsersRole(string pRole, string pUser, string strResp)
        {
            DataTable dtblRole = null;
            string sqlWhere = "";
            string sqlStatement = "";
            if (pUser != "")
            {
                sqlWhere = sqlWhere + " AND UserCode = '" + SqlEscape(pUser) + "'";
            }
            // pRole is a column name inserted without escaping, so it must be one of the Users
            // table's flag columns. Any other text breaks the query.
            sqlStatement = "SELECT UserCode, UserName, Email FROM Users WHERE " + pRole + " = 'Y' " + sqlWhere;
            dtblRole = DataManager.ExecuteDataset(CommandType.Text, sqlStatement).Tables[0];
            bool blnReturn = dtblRole.Rows.Count>0 ? true : false;
            return blnReturn;
        }

        public static DataSet GetFSMInfo(string strUserCode)
        {
            DataSet dsFSMInfo = new DataSet();
            SqlParameter[] parameters = new SqlParameter[1];
            // The code is sent as a typed parameter sized to 15 characters, so a longer code may
            // be truncated by the provider.
            parameters[0] = new SqlParameter("@vchUserCode", SqlDbType.VarChar, 15);
            parameters[0].Value = strUserCode;

            dsFSMInfo = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.StoredProcedure, "User_GetFSMInfo", parameters);

            return dsFSMInfo;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a SQL string literal.
        /// </summary>
        private static string SqlEscape(string strValue)
        {
            return strValue == null ? null : strValue.Replace("'", "''");
        }


    }
}
