/*
 * Builds parameterised SQL lookups on the FALCOERP data and returns DataTables for code searches
 * (F2) and detail reads. Most lookups are overload chains that fill in defaults and end in one
 * method. That method assembles the SELECT text in pieces, adds each SqlParameter alongside the
 * clause that uses it, and runs it through DataManager.ExecuteDataset, keeping the first table.
 * Several queries read shared static state from Minono: the selected company, the user name, the
 * system code and the FALCOERP database name. Failure handling differs per method: some show a
 * message, some silently return null or an empty table, and some let the exception reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MINONO.Shared;
using MINONO.Shared.FALCOERP;
using System.Data.SqlClient;


namespace MINONO.Shared.FALCOERP
{
    /// <summary>
    /// Option picks how a code is matched. GetF2 matches by prefix (code + '%'), GetInfo matches
    /// the exact code, and GetCombo changes the output shape only in GetCommodity. Elsewhere
    /// GetCombo behaves like GetInfo.
    /// </summary>
    public class GetInfo
    {
        // ***************************************************************************************
        // * Departmentos
        // ***************************************************************************************
        public enum Option { GetInfo, GetF2, GetCombo };

        #region ** Get Department
        /**************************************************************/
        /**************************************************************/
        public static DataTable GetDept(string strDept)
        {
            // Forwards with ascending order. Through the overload at 87, the company is the one
            // currently selected in the session.
            return GetDept(strDept, false);
        }
        public static DataTable GetDept(string strDept, string strCompany)
        {
            return GetDept(strDept, strCompany, false);
        }
        public static DataTable GetDept(string strDept, bool bitDesc)
        {
            // The company is read from Minono.g_strCompanyCodeSelected at call time, so the result
            // follows whichever company the session has selected at that moment.
            return GetDept(strDept, Minono.g_strCompanyCodeSelected, bitDesc);
        }
        public static DataTable GetDept(string strDept, string strCompany, bool bitDesc)
        {
            return GetDept(Option.GetInfo, strDept, strCompany, bitDesc);
        }
        public static DataTable GetDept(Option opt, string strDept, string strCompany)
        {
            return GetDept(opt, strDept, strCompany, false);
        }
        public static DataTable GetDept(Option opt, string strDept, string strCompany, bool bitDesc)
        {
            // The company filter is always applied, and a null company is sent as an empty string.
            // An empty department code adds no department filter, so it returns every department
            // of the company. A null code is not equal to "", so it adds @Dept as an empty string:
            // the exact form then matches only an empty code, while the F2 form matches all.
            DataTable dtRes = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "SELECT D.DeptCode AS Dept,D.Description FROM Department D " +
                "WHERE CompanyCode=@Company";
            lstParam.Add(new SqlParameter("@Company", strCompany ?? ""));

            if (strDept != "")
            {
                lstParam.Add(new SqlParameter("@Dept", strDept ?? ""));
                if (opt == Option.GetF2)
                    strSQL += " AND D.DeptCode LIKE @Dept + '%'";
                else
                    strSQL += " AND D.DeptCode = @Dept";
            }

            // bitDesc only reverses the sort on DeptCode; the filters stay the same.
            if (bitDesc)
                strSQL += " ORDER BY D.DeptCode DESC";
            else
                strSQL += " ORDER BY D.DeptCode";

            // Only the execution is guarded. A failure is reported through Tools.ShowErrorMessage
            // and the method returns null.
            try
            {

                dtRes = DataManager.ExecuteDataset(
                    DataManager.DataBaseName.FALCOERP,
                    CommandType.Text,
                    strSQL,
                    lstParam.ToArray()).Tables[0];

            }
            catch (Exception err)
            {
                dtRes = null;
                Tools.ShowErrorMessage("GetData", err.Message, "GetDept", "GetData.cs");
            }
            return dtRes;
        }
        #endregion

        public static DataTable GetERPDept(string pCompany, string pPlant)
        {
            // An empty department code means the method returns every department that passes the
            // company or plant conditions.
            return GetERPDept(pCompany, pPlant, "");
        }

        public static DataTable GetERPDept(string pCompany, string pPlant, string pDept)
        {
            DataTable dtConsumptionForecasting = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            string WhereCompany = "";
            string OrderBy = "";
            // Both query forms leave out departments with an empty company code. A department
            // code, when given, must match exactly.
            if (pDept != "")
            {
                strSQL = "SELECT D.DeptCode AS Dept,D.Description FROM Department D "
                    + "WHERE d.CompanyCode <> '' AND D.DeptCode = @Dept";
                lstParam.Add(new SqlParameter("@Dept", pDept ?? ""));
            }
            else
            {
                strSQL = "SELECT D.DeptCode AS Dept,D.Description FROM Department D "
                    + "WHERE d.CompanyCode <> '' ";

            }
            // WhereCompany holds one condition only. When both company and plant are given, the
            // plant branch replaces the company clause. For company "01" and plant "P1", rows are
            // filtered by the company that owns warehouse P1, not by "01". If P1 is not in
            // Warehouse, the subquery yields NULL and no rows come back.
            if (pCompany != "")
            {
                WhereCompany = " AND D.CompanyCode = @Company";
                lstParam.Add(new SqlParameter("@Company", pCompany ?? ""));
            }
            if (pPlant != "")
            {
                WhereCompany = " AND d.CompanyCode = (SELECT Companycode " +
                               "fROM FALCOERP..Warehouse " +
                               "WHERE Warehousecode = @Plant )";
                lstParam.Add(new SqlParameter("@Plant", pPlant ?? ""));
            }

            OrderBy = " ORDER By D.DeptCode";

            // The pieces are joined with spaces because WhereCompany and OrderBy both begin their
            // own clauses after the base WHERE.
            strSQL = strSQL + " " + WhereCompany + " " + OrderBy;
            try
            {
                dtConsumptionForecasting = DataManager.ExecuteDataset(
                    DataManager.DataBaseName.FALCOERP, CommandType.Text,
                    strSQL, lstParam.ToArray()).Tables[0];
            }
            catch (Exception e)
            {
                // On failure the full exception text is shown, and the null table from the start
                // of the method is returned.
                UserMsgBox.ShowMsgError(e.ToString());
            }
            return dtConsumptionForecasting;
        }
        /**************************************************************/
        /****  Get Company                                         ****/
        /**************************************************************/
        public static DataTable GetCompany(string strCompany)
        {
            // Defaults are exact match, active companies only, all companies rather than only the
            // user's, and no FSM restriction.
            return GetCompany(Option.GetInfo, strCompany, false);
        }
        public static DataTable GetCompany(Option optOption, string strCompany)
        {
            return GetCompany(optOption, strCompany, false);
        }
        public static DataTable GetCompany(Option optOption, string strCompany, bool bIncludeInactive)
        {
            return GetCompany(optOption, strCompany, bIncludeInactive, false);
        }

        public static DataTable GetCompany(Option optOption, string strCompany, bool bIncludeInactive, bool bOnlyForCurrentUser)
        {
            return GetCompany(optOption, strCompany, bIncludeInactive, bOnlyForCurrentUser, false);
        }
        /// <summary>
        /// Always returns one row per company that passes the filters, ordered by Name. Any failure
        /// returns null without a message, because dtCompany is assigned only by the query call.
        /// </summary>
        public static DataTable GetCompany(Option optOption, string strCompany, bool bIncludeInactive, bool bOnlyForCurrentUser, bool bOnlyForFSM)
        {
            DataTable dtCompany = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            try
            {

                strSQL = "SELECT C.CompanyCode Company, Name";

                // F2 results carry only the code and name. Detail results also carry
                // AllowedForUser, which is 'Y' when the user-company function returned the company
                // and 'N' otherwise, along with CountryCode and IsActive.
                if (optOption != Option.GetF2)
                    strSQL += ", CASE WHEN T.Company IS NULL THEN 'N' ELSE 'Y' END AS AllowedForUser, C.CountryCode, C.IsActive";

                strSQL += " FROM Company C";

                // The inner join keeps only companies that GetUserCompanys returns for this system
                // and user. The left join keeps all companies and records the match in
                // AllowedForUser instead.
                if (bOnlyForCurrentUser)
                {
                    strSQL += " INNER JOIN MINONO.dbo.GetUserCompanys(@SystemCode, @UserName) T ON T.Company = C.CompanyCode";
                }
                else
                {
                    strSQL += " LEFT OUTER JOIN MINONO.dbo.GetUserCompanys(@SystemCode, @UserName) T ON T.Company = C.CompanyCode";
                }
                // Both join forms reference @SystemCode and @UserName, so these two parameters are
                // added on every path.
                lstParam.Add(new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()));
                lstParam.Add(new SqlParameter("@UserName", Minono.g_strUserName ?? ""));


                if (optOption == Option.GetF2)
                    strSQL += " WHERE C.CompanyCode LIKE @Company + '%'";
                else
                    strSQL += " WHERE C.CompanyCode = @Company";
                lstParam.Add(new SqlParameter("@Company", strCompany ?? ""));

                // Unless inactive companies are requested, a NULL IsActive counts as 'N' and the
                // row is dropped.
                if (!bIncludeInactive)
                    strSQL += " AND ISNULL(C.IsActive, 'N') = 'Y'";

                // The FSM filter treats a NULL IsShownFSM the same way and keeps only rows flagged
                // 'Y'.
                if (bOnlyForFSM)
                    strSQL += " AND ISNULL(C.IsShownFSM, 'N') = 'Y' ";

                strSQL += " ORDER BY Name ";

                dtCompany = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL, lstParam.ToArray()).Tables[0];
                return dtCompany;
            }
            catch
            {
                return dtCompany;
            }
        }
        /**************************************************************/
        /****  Get Plant Warehouse
        /**************************************************************/
        public enum WhsType { All, Plant, Whs, WhsAndPlant, OSP, NoOSP };

        /// <summary>
        /// Every shorter overload ends in the full method with bOnlyForCurrentUser set to true.
        /// Callers therefore always get only the warehouses the current user may see, active ones
        /// unless told otherwise, and with no company filter unless one is passed.
        /// </summary>
        public static DataTable GetWarehouse(string strWhs)
        {
            return GetWarehouse(Option.GetInfo, strWhs, WhsType.All, false);
        }
        public static DataTable GetWarehouse(string strWhs, bool bIncludeInactive)
        {
            return GetWarehouse(Option.GetInfo, strWhs, WhsType.All, bIncludeInactive);
        }

        public static DataTable GetWarehouse(string strWhs, bool bIncludeInactive, bool blnOnlyAuthorized)
        {
            return GetWarehouse(Option.GetInfo, strWhs, WhsType.All, bIncludeInactive, blnOnlyAuthorized);
        }

        public static DataTable GetWarehouse(string strWhs, WhsType optType)
        {
            return GetWarehouse(Option.GetInfo, strWhs, optType, false);
        }
        public static DataTable GetWarehouse(Option optOption, string strWhs, WhsType optType)
        {
            return GetWarehouse(optOption, strWhs, optType, false);
        }

        public static DataTable GetWarehouse(Option optOption, string strWhs, WhsType optType, bool bIncludeInactive)
        {
            return GetWarehouse(optOption, strWhs, "", optType, bIncludeInactive);
        }


        public static DataTable GetWarehouse(Option optOption, string strWhs, WhsType optType, bool bIncludeInactive, bool blnOnlyAuthorized)
        {
            return GetWarehouse(optOption, strWhs, "", optType, bIncludeInactive, blnOnlyAuthorized, true);
        }

        public static DataTable GetWarehouse(Option optOption, string strWhs, string strCompany, WhsType optType)
        {
            return GetWarehouse(optOption, strWhs, strCompany, optType, false);
        }
        public static DataTable GetWarehouse(Option optOption, string strWhs, string strCompany, WhsType optType, bool bIncludeInactive)
        {
            return GetWarehouse(optOption, strWhs, strCompany, optType, bIncludeInactive, false, true);
        }
        /// <summary>
        /// The query is built in a fixed order: select list, optional authorization and user joins,
        /// code match, then company, active and type conditions, and finally ORDER BY Name. Any
        /// failure returns null silently.
        /// </summary>
        public static DataTable GetWarehouse(Option optOption, string strWhs, string strCompany, WhsType optType, bool bIncludeInactive, bool blnOnlyAuthorized, bool bOnlyForCurrentUser)
        {
            DataTable dtSAVENDOR = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            try
            {

                // In F2 mode with WhsType.Plant the code column is named Plant; in every other
                // case it is named Warehouse. Callers that read the column by name depend on this
                // choice.
                if (optOption == Option.GetF2)
                {
                    if (optType == WhsType.Plant)
                        strSQL = "SELECT W.WarehouseCode Plant, ";
                    else
                        strSQL = "SELECT W.WarehouseCode Warehouse, ";
                }
                else
                    strSQL = "SELECT W.WarehouseCode Warehouse, ";

                strSQL += "Name";
                // Detail results add the IsPlant, CompanyCode, IsMinonoWhs and IsOSP flag columns.
                // F2 results keep just the code and Name.
                if (optOption != Option.GetF2)
                    strSQL += ", IsPlant, CompanyCode, IsMinonoWhs, IsOSP";

                strSQL += " FROM Warehouse W";

                // This join keeps only warehouses listed in AutPlantsLocation as type 'PLA' for
                // the location stored in the CONFIG row 'LOCATION'.
                if (blnOnlyAuthorized)
                    strSQL += " INNER JOIN MINONO.dbo.AutPlantsLocation A " +
                                  " ON W.WarehouseCode = A.AutPlant " +
                                  " AND A.Location = (SELECT ValuePAram FROM MINONO.dbo.CONFIG WHERE IdParam ='LOCATION')" +
                                  " AND A.AutType = 'PLA'  ";


                // The user parameters are added only here, because only this join refers to them.
                if (bOnlyForCurrentUser)
                {
                    strSQL += " INNER JOIN MINONO.dbo.GetUserPlants(@SystemCode, @UserName) T ON T.Plant = W.WarehouseCode";
                    lstParam.Add(new SqlParameter("@SystemCode", Minono.g_SystemCode.ToString()));
                    lstParam.Add(new SqlParameter("@UserName", Minono.g_strUserName ?? ""));
                }


                if (optOption == Option.GetF2)
                    strSQL += " WHERE W.WarehouseCode LIKE @Whs + '%'";
                else
                    strSQL += " WHERE W.WarehouseCode = @Whs";
                lstParam.Add(new SqlParameter("@Whs", strWhs ?? ""));

                // A null company is not equal to "", so it adds the condition with an empty
                // company code.
                if (strCompany != "")
                {
                    strSQL += " AND CompanyCode = @Company";
                    lstParam.Add(new SqlParameter("@Company", strCompany ?? ""));
                }

                if (!bIncludeInactive)
                    strSQL += " AND ISNULL(IsActive, 'N') = 'Y'";

                // WhsType.All adds no type condition. NoOSP compares with <>, so rows whose IsOSP
                // is NULL fail that test in SQL and are left out as well.
                switch (optType)
                {
                    case WhsType.Plant:
                        strSQL += " AND IsPlant = 'Y'";
                        break;
                    case WhsType.Whs:
                        strSQL += " AND IsMinonoWhs = 'Y'";
                        break;
                    case WhsType.WhsAndPlant:
                        strSQL += " AND (IsPlant = 'Y' OR IsMinonoWhs = 'Y')";
                        break;
                    case WhsType.OSP:
                        strSQL += " AND IsOSP = 'Y'";
                        break;
                    case WhsType.NoOSP:
                        strSQL += " AND IsOSP <> 'Y'";
                        break;
                }



                strSQL += " ORDER BY Name ";

                dtSAVENDOR = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL, lstParam.ToArray()).Tables[0];
                return dtSAVENDOR;
            }
            catch
            {
                return dtSAVENDOR;
            }
        }

        /// ***************************************************************************************
        /// * Get Plant (wrapper of GetWarehouse)
        /// ***************************************************************************************                
        public static DataTable GetPlant(Option optOption, string strWhs, string strCompany)
        {
            return GetWarehouse(optOption, strWhs, strCompany, WhsType.Plant);
        }
        public static DataTable GetPlant(Option optOption, string strWhs)
        {
            // An empty company adds no company condition, so plants of all companies are searched.
            return GetPlant(optOption, strWhs, "");
        }

        /**************************************************************/
        /****  Get Country                                         ****/
        /**************************************************************/
        public static DataTable GetCountry(string strCountry)
        {
            return GetCountry(Option.GetInfo, strCountry);
        }
        /// <summary>
        /// Returns the country code as Country along with Name, ordered by name, using an exact or
        /// prefix match. Any failure returns null without a message.
        /// </summary>
        public static DataTable GetCountry(Option optOption, string strCountry)
        {
            DataTable dtSAVENDOR = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            try
            {
                strSQL = "SELECT C.CountryCode Country, Name";

                strSQL += " FROM Country C";

                if (optOption == Option.GetF2)
                    strSQL += " WHERE C.CountryCode LIKE @Country + '%'";
                else
                    strSQL += " WHERE C.CountryCode = @Country";
                lstParam.Add(new SqlParameter("@Country", strCountry ?? ""));

                strSQL += " ORDER BY Name ";

                dtSAVENDOR = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL, lstParam.ToArray()).Tables[0];
                return dtSAVENDOR;
            }
            catch
            {
                return dtSAVENDOR;
            }
        }

        public static DataTable GetWeek(string strPeriod)
        {
            // Forwards the code as an exact match.
            return GetWeek(Option.GetInfo, strPeriod);
        }
        /**************************************************************/
        /****  Get Week for Code Search
        /**************************************************************/
        public static DataTable GetWeek(Option optOption, string strWeek)
        {
            DataTable dtSAVENDOR = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            try
            {
                strSQL = "SELECT WeekCode Code, StartDate, EndDate";

                strSQL += " FROM WeekSetup";

                if (optOption == Option.GetF2)
                    strSQL += " WHERE WeekCode LIKE @Week + '%'";
                else
                    strSQL += " WHERE WeekCode = @Week";
                lstParam.Add(new SqlParameter("@Week", strWeek ?? ""));

                strSQL += " ORDER BY WeekCode ";

                dtSAVENDOR = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL, lstParam.ToArray()).Tables[0];
                return dtSAVENDOR;
            }
            catch
            {
                return dtSAVENDOR;
            }
        }

        /***************************************************************************************
         * Get Period                                                                    *
         **************************************************************************************/
        public static DataTable GetPeriod(string strPeriod)
        {
            return GetPeriod(Option.GetInfo, strPeriod);
        }
        /**************************************************************/
        /****  Get Period
        /**************************************************************/
        public static DataTable GetPeriod(Option optOption, string strPeriod)
        {
            DataTable dtSAVENDOR = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            try
            {
                strSQL = "SELECT PeriodCode Code, StartDate, EndDate";

                strSQL += " FROM PeriodCodes";

                strSQL += " WHERE CompanyCode = @Company";
                lstParam.Add(new SqlParameter("@Company", Minono.g_strCompanyCodeSelected ?? ""));

                if (optOption == Option.GetF2)
                    strSQL += " AND PeriodCode LIKE @Period + '%'";
                else
                    strSQL += " AND PeriodCode = @Period";
                lstParam.Add(new SqlParameter("@Period", strPeriod ?? ""));

                strSQL += " ORDER BY PeriodCode ";

                dtSAVENDOR = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL, lstParam.ToArray()).Tables[0];
                return dtSAVENDOR;
            }
            catch
            {
                return dtSAVENDOR;
            }
        }

        /***************************************************************************************
        * Comodities                                                                      *
        ***************************************************************************************/
        /**************************************************************/
        /**************************************************************/
        public static DataTable GetCommodity(Option optOption)
        {
            return GetCommodity(optOption, "");
        }
        /**************************************************************/
        /**************************************************************/
        public static DataTable GetCommodity(Option optOption, string strCommodityCode)
        {
            return GetCommodity(optOption, strCommodityCode, "");
        }
        /**************************************************************/
        /**************************************************************/
        public static DataTable GetCommodity(Option optOption, string strCommodityCode, string strDummy)
        {
            DataTable dtResult = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string sqlQry = "";
            string sqlSelect = "";
            string sqlWhere = "";
            string sqlOrderBy = "";

            try
            {


                // A non-empty strDummy puts an extra row in front through UNION, with an empty
                // code and strDummy as its description. For example, "None" gives the row ('',
                // 'None'). Result column names come from this first SELECT, so with a dummy row
                // the F2 code column is named CommodityCode instead of Code.
                if (strDummy != "")
                {
                    sqlQry = "SELECT '' CommodityCode," + "@Dummy Description UNION ";
                    lstParam.Add(new SqlParameter("@Dummy", strDummy ?? ""));
                }

                sqlQry = sqlQry + "SELECT ";
                sqlWhere = "WHERE A.CommodityCode<>''";
                //Query for Search Data

                if (optOption == Option.GetF2)
                {
                    sqlSelect = "LTRIM(RTRIM(A.CommodityCode)) Code,A.Description";
                    sqlWhere = sqlWhere + " AND A.CommodityCode LIKE @Commodity + '%'";
                }
                else if (optOption == Option.GetCombo)
                {
                    sqlSelect = "LTRIM(RTRIM(A.CommodityCode)) CommodityCode,LTRIM(RTRIM(A.CommodityCode))+' - ' + LTRIM(RTRIM(A.Description)) Description";
                    sqlWhere = sqlWhere + " AND A.CommodityCode LIKE @Commodity + '%'";
                }
                else
                {
                    sqlSelect = "LTRIM(RTRIM(A.CommodityCode)) CommodityCode,A.Description";
                    sqlWhere = sqlWhere + " AND A.CommodityCode LIKE @Commodity + '%'";
                }
                lstParam.Add(new SqlParameter("@Commodity", strCommodityCode ?? ""));

                sqlOrderBy = "ORDER BY CommodityCode";

                // ORDER BY comes after the last SELECT, so with a dummy row it sorts the combined
                // UNION result.
                sqlQry = sqlQry + sqlSelect + " FROM Commodity A " + sqlWhere + " " + sqlOrderBy;

                dtResult = DataManager.ExecuteDataset(
                                                DataManager.DataBaseName.FALCOERP,
                                                CommandType.Text, sqlQry, lstParam.ToArray()).Tables[0];
            }
            catch (Exception)
            {

                // Any failure returns null without a message.
                dtResult = null;

            }

            return dtResult;

        }

        /********************************************************************************/
        /*  Get Vendors
        /********************************************************************************/
        public static DataTable GetVendor(string strVendorCode, string strCategory, AppConstants.SearchOption Opt)
        {
            // The result starts as an empty DataTable, so a failed query shows the error and still
            // returns an empty table rather than null.
            DataTable dtVendor = new DataTable();
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string sqlQry = "";
            string sqlSelect = "A.VendorCode As [Code], isnull(A.Name,'') As [Name]";
            string sqlWhere = "";
            string sqlOrderBy = "ORDER BY  A.VendorCode";
            // DISTINCT collapses the repeated rows the VendorImpLoc join produces when a vendor
            // has several matching rows there.
            sqlQry = "SELECT DISTINCT";

            // An empty vendor code adds no vendor condition and returns every vendor in the
            // category as Code and Name. With a code, only F2 (prefix) and Details (exact, all
            // columns of both tables) add a condition.
            if (strVendorCode != "")
            {
                lstParam.Add(new SqlParameter("@Vendor", strVendorCode ?? ""));
                if (Opt == AppConstants.SearchOption.F2)
                {
                    sqlSelect = "A.VendorCode As [Code], isnull(A.Name,'') As [Name]";
                    sqlWhere = " AND A.VendorCode LIKE @Vendor + '%'";
                }
                else if (Opt == AppConstants.SearchOption.Details)
                {
                    sqlSelect = "*";
                    sqlWhere = "AND A.VendorCode = @Vendor";
                }
            }
            // Table names are qualified with the database name in Minono.g_strFALCOERPDB, and the
            // call uses the ExecuteDataset overload without a DataBaseName. A NULL category counts
            // as 'RM', so such vendors match only when strCategory is "RM".
            sqlQry = sqlQry + " "
                    + sqlSelect
                    + " FROM " + Minono.g_strFALCOERPDB
                    + "..POVendor A INNER JOIN " + Minono.g_strFALCOERPDB
                    + "..VendorImpLoc B ON  A.VendorCode = B.Vendor "
                    + "WHERE  isnull(B.Category,'RM') = @Category " + sqlWhere + " " + sqlOrderBy;
            lstParam.Add(new SqlParameter("@Category", strCategory ?? ""));

            try
            {
                dtVendor = DataManager.ExecuteDataset(CommandType.Text, sqlQry, lstParam.ToArray()).Tables[0];
            }
            catch (Exception err)
            {
                UserMsgBox.ShowMsgError(err.ToString());
            }
            return dtVendor;
        }
        /********************************************************************************/
        /* Get Supplier with specific plant
         ********************************************************************************/
        public static DataTable GetPlantBySC(string strVendorCode, string strPlant, AppConstants.SearchOption Opt)
        {
            // Lists warehouses linked to vendors through VendorImpLoc rows whose category is
            // 'SUB'; a NULL category never matches. There is no DISTINCT, so a warehouse appears
            // once per matching VendorImpLoc row. Nothing catches failures, so exceptions reach
            // the caller.
            DataTable dtSAWAREHOUSE = new DataTable();
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string sqlQry = "";
            string sqlSelect = "WarehouseCode As [Code], Name As [Name]";
            string sqlWhere = "";
            string sqlOrderBy = "";

            sqlQry = "SELECT ";

            // Details matches the vendor and plant exactly, and F2 matches them by prefix. Empty
            // values add no condition, and any other search option adds no filters at all.
            if (Opt == AppConstants.SearchOption.Details)
            {
                if (strVendorCode != "")
                {
                    sqlWhere = sqlWhere + " AND B.Vendor = @Vendor";
                    lstParam.Add(new SqlParameter("@Vendor", strVendorCode ?? ""));
                }
                if (strPlant != "")
                {
                    sqlWhere = sqlWhere + " AND WarehouseCode = @Plant";
                    lstParam.Add(new SqlParameter("@Plant", strPlant ?? ""));
                }
            }
            else if (Opt == AppConstants.SearchOption.F2)
            {
                if (strVendorCode != "")
                {
                    sqlWhere = sqlWhere + " AND B.Vendor LIKE @Vendor + '%'";
                    lstParam.Add(new SqlParameter("@Vendor", strVendorCode ?? ""));
                }
                if (strPlant != "")
                {
                    sqlWhere = sqlWhere + " AND WarehouseCode LIKE @Plant + '%'";
                    lstParam.Add(new SqlParameter("@Plant", strPlant ?? ""));
                }
            }
            sqlOrderBy = "ORDER By WarehouseCode";
            sqlQry = sqlQry + " "
                     + sqlSelect
                     + " FROM " + Minono.g_strFALCOERPDB
                     + "..Warehouse A INNER JOIN " + Minono.g_strFALCOERPDB
                     + "..VendorImpLoc B ON A.WarehouseCode = B.Plant " +
                     "WHERE ISNULL(B.Category,'') = 'SUB' " + sqlWhere + " "
                     + sqlOrderBy;

            dtSAWAREHOUSE = DataManager.ExecuteDataset(CommandType.Text,
                            sqlQry, lstParam.ToArray()).Tables[0];
            return dtSAWAREHOUSE;
        }


        /********************************************************************************/
        /*  NDI050-01 Get Machine
        /********************************************************************************/
        public static DataTable GetMAQPLA(string pCvePla, string pCveMaq)
        {
            // Forwards with an empty status, which leaves the status unfiltered.
            return GetMAQPLA(pCvePla, pCveMaq, "");
        }
        /********************************************************************************/
        /*  NDI050-01 Get Machine with Status 
        /********************************************************************************/
        public static DataTable GetMAQPLA(string pCvePla, string pCveMaq, string pstrSta)
        {
            DataTable dtCompMaq = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            // Returns every column of the matching CostCenterDetails row plus QtySub. QtySub
            // counts the rows in the same plant whose MainCC is this cost center. If two rows in
            // plant P1 name M1 as MainCC, QtySub for M1 is 2.
            strSQL = "SELECT A.*, "
                   + "(SELECT count(*) FROM CostCenterDetails WHERE MainCC = A.CostCenterCode AND PlantCode = A.PlantCode) "
                   + " QtySub "
                   + " FROM CostCenterDetails A WHERE A.PlantCode = @Plant "
                   + "AND A.CostCenterCode = @CostCenter";
            lstParam.Add(new SqlParameter("@Plant", pCvePla ?? ""));
            lstParam.Add(new SqlParameter("@CostCenter", pCveMaq ?? ""));

            if (pstrSta != "")
            {
                strSQL = strSQL + " AND A.Status = @Status";
                lstParam.Add(new SqlParameter("@Status", pstrSta ?? ""));
            }

            // The query is not guarded, so database errors propagate to the caller.
            dtCompMaq = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,
                            CommandType.Text,
                            strSQL, lstParam.ToArray()).Tables[0];
            return dtCompMaq;
        }
        /********************************************************************************/
        /* NDI040-01 Get Machine
        /********************************************************************************/
        public static DataTable GetCostCenter(string pCveMaq, string pCvePla, string pType, AppConstants.SearchOption srchOpt)
        {
            DataTable dtCompMaq = null;
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string strSQL = "";
            string sqlSelect = "";
            string sqlWhere = "";
            string sqlOrderBy = "";
            string sqlInner = "";

            // The join to CostCenterDetails is added only when a plant or type filter needs it.
            // Without those filters, only CostCenter is read.
            if ((pCvePla != "") || (pType != ""))
            {
                sqlInner = " INNER JOIN CostCenterDetails ON CostCenter.CostCenterCode = CostCenterDetails.CostCenterCode ";
                if (pCvePla != "")
                {
                    sqlWhere = sqlWhere + " AND CostCenterDetails.PlantCode = @Plant";
                    lstParam.Add(new SqlParameter("@Plant", pCvePla ?? ""));
                }
                if (pType != "")
                {
                    sqlWhere = sqlWhere + " AND CostCenterDetails.Type = @Type";
                    lstParam.Add(new SqlParameter("@Type", pType ?? ""));
                }
            }

            sqlSelect = "SELECT CostCenter.CostCenterCode As [ID], CostCenter.Description As [Description] " +
                        "FROM CostCenter " + sqlInner + "WHERE CostCenter.CostCenterCode <> ''";

            if (pCveMaq != "")
            {
                // The code condition is added only for F2 (prefix) and Details (exact). Any other
                // search option returns all cost centers that pass the other filters.
                if (srchOpt == AppConstants.SearchOption.F2)
                {
                    sqlWhere = sqlWhere + " AND CostCenter.CostCenterCode LIKE @CostCenter + '%'";
                    lstParam.Add(new SqlParameter("@CostCenter", pCveMaq ?? ""));
                }
                else if (srchOpt == AppConstants.SearchOption.Details)
                {
                    sqlWhere = sqlWhere + " AND CostCenter.CostCenterCode = @CostCenter";
                    lstParam.Add(new SqlParameter("@CostCenter", pCveMaq ?? ""));
                }
            }
            // GROUP BY is appended after the conditions. It folds the several detail rows the join
            // can produce into one row per cost center.
            sqlWhere += " GROUP BY CostCenter.CostCenterCode, CostCenter.Description";

            sqlOrderBy = " ORDER BY CostCenter.CostCenterCode";
            strSQL = sqlSelect + sqlWhere + sqlOrderBy;
            try
            {
                dtCompMaq = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,
                           CommandType.Text,
                           strSQL, lstParam.ToArray()).Tables[0];
            }
            catch (Exception err)
            {
                // On failure a stop message is shown and null is returned.
                UserMsgBox.ShowMsgStop(err.ToString());
            }
            return dtCompMaq;
        }

        /********************************************************************************/
        /*  NDI040-01 GetMTOICT
        /********************************************************************************/
        public static DataTable GetMTOICT(string strCveICT, AppConstants.SearchOption Opt)
        {
            // Starts from an empty table, and the empty catch keeps it. Any failure therefore
            // returns an empty table with no message.
            DataTable dtMaqTransOut = new DataTable();
            List<SqlParameter> lstParam = new List<SqlParameter>();
            string sqlQry = "";
            string sqlSelect = "IncoTermsCode As [Code], Description As [Description]";
            string sqlWhere = "";
            string sqlOrderBy = "";

            sqlQry = "SELECT ";

            // F2 with a code matches by prefix and returns Code and Description. Details with a
            // code matches exactly and returns all columns. An empty code returns every non-empty
            // incoterm.
            if (Opt == AppConstants.SearchOption.F2)
            {
                if (strCveICT != "")
                {
                    sqlWhere = " AND IncoTermsCode LIKE @IncoTerms + '%'";
                    sqlSelect = "IncoTermsCode As [Code], Description As [Description]";
                    lstParam.Add(new SqlParameter("@IncoTerms", strCveICT ?? ""));
                }
            }
            else if (Opt == AppConstants.SearchOption.Details)
            {
                if (strCveICT != "")
                {
                    sqlWhere = " AND IncoTermsCode = @IncoTerms";
                    sqlSelect = "*";
                    lstParam.Add(new SqlParameter("@IncoTerms", strCveICT ?? ""));
                }
            }
            sqlOrderBy = " ORDER BY IncoTermsCode";
            sqlQry = sqlQry + " "
                     + sqlSelect
                     + " FROM "
                     + Minono.g_strFALCOERPDB + "..IncoTerms WHERE IncoTermsCode <> '' "
                     + sqlWhere + " " + sqlOrderBy;
            try
            {
                dtMaqTransOut = DataManager.ExecuteDataset(
                                CommandType.Text, sqlQry, lstParam.ToArray()).Tables[0];
            }
            catch (Exception)
            {
            }
            return dtMaqTransOut;
        }

        /********************************************************************************/
        /*  NDI050-01 Get Descripcion of Customer
        /********************************************************************************/
        public static string GetNomCli(string pCveCLi)
        {
            DataTable dtCompMaq = null;
            string strSQL = "";
            string strNom = "";

            strSQL = "SELECT Name FROM Customer WHERE CustomerCode=@Customer";
            // Returns the Name of the first matching customer, or an empty string when none is
            // found. Exceptions are not caught here.
            dtCompMaq = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,
                            CommandType.Text,
                            strSQL,
                            new SqlParameter[] { new SqlParameter("@Customer", pCveCLi ?? "") }).Tables[0];
            if (dtCompMaq.Rows.Count > 0)
            {
                strNom = dtCompMaq.Rows[0]["Name"].ToString();
            }
            return strNom;
        }
        /// ***************************************************************************************
        /// * GetCustom Type                                                                     
        /// ***************************************************************************************
        public static string GetCType(string pPlant, string pFSNCC)
        {
            DataTable dtCustomType = null;
            string strSQL = "";
            string sCType = "";

            strSQL = "SELECT ImportType "
            + " FROM CustomClass "
            + " WHERE PlantCode = @Plant "
            + "AND CustomClassCode = @CustomClass";
            dtCustomType = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,
                            CommandType.Text,
                            strSQL,
                            new SqlParameter[] {
                                new SqlParameter("@Plant", pPlant ?? ""),
                                new SqlParameter("@CustomClass", pFSNCC ?? "") }).Tables[0];
            // Maps the stored ImportType code to a label: "I" becomes IMPORT, "L" becomes LOCAL
            // and "T" becomes TEMP IMPORT. Any other value, or no matching row, returns an empty
            // string.
            if (dtCustomType.Rows.Count > 0)
            {
                switch (dtCustomType.Rows[0]["ImportType"].ToString())
                {
                    case "I":
                        sCType = "IMPORT";
                        break;
                    case "L":
                        sCType = "LOCAL";
                        break;
                    case "T":
                        sCType = "TEMP IMPORT";
                        break;
                }
            }
            return sCType;
        }
        /// ***************************************************************************************
        /// * Get Description of Machine 
        /// ***************************************************************************************
        public static string GetDesMaq(string pCveMaq)
        {
            DataTable dtCompMaq = null;
            string strSQL = "";
            string strDES = "";

            strSQL = "SELECT Description FROM CostCenter "
                     + "WHERE  CostCenterCode=@CostCenter";
            // Returns the first matching description, or an empty string when the cost center is
            // not found. Exceptions reach the caller.
            dtCompMaq = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP,
                            CommandType.Text,
                            strSQL,
                            new SqlParameter[] { new SqlParameter("@CostCenter", pCveMaq ?? "") }).Tables[0];
            if (dtCompMaq.Rows.Count > 0)
            {
                strDES = dtCompMaq.Rows[0]["Description"].ToString();
            }
            return strDES;
        }


        /// ***************************************************************************************
        /// * Get Cost Center
        /// ***************************************************************************************
        public static DataTable GetCC(AppConstants.SearchOption srchOpt, string strPlantCode, string strCode)
        {
            DataTable dtResult = null;
            SqlParameter[] sqlParam = new SqlParameter[3];

            sqlParam[0] = new SqlParameter("@vchType", SqlDbType.VarChar, 11);
            sqlParam[1] = new SqlParameter("@vchPlant", SqlDbType.VarChar, 3);
            sqlParam[2] = new SqlParameter("@vchSearchText", SqlDbType.VarChar, 30);

            // The stored procedure GetCustomClass receives "F2Ext" for F2 and the enum name for
            // any other option, for example "Details". Plant and code are passed as given, with no
            // null-to-empty substitution. Any failure returns null silently.
            sqlParam[0].Value = (srchOpt == AppConstants.SearchOption.F2 ? "F2Ext" : srchOpt.ToString());
            sqlParam[1].Value = strPlantCode;
            sqlParam[2].Value = strCode;

            try
            {
                dtResult = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.StoredProcedure, "GetCustomClass", sqlParam).Tables[0];
            }
            catch (Exception) { }

            return dtResult;
        }


        /// ***************************************************************************************
        /// * Get Folio en Recepciones
        /// ***************************************************************************************
        public static DataTable GetFolioReceiving(AppConstants.SearchOption srchOpt, string strCode)
        {
            DataTable dtResult = null;
            SqlParameter[] sqlParam = new SqlParameter[2];

            sqlParam[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
            sqlParam[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 6);

            // The search type parameter receives the enum value itself. The procedure runs through
            // the ExecuteDataset overload without a DataBaseName. Any failure returns null without
            // a message.
            sqlParam[0].Value = srchOpt;
            sqlParam[1].Value = strCode;

            try
            {
                dtResult = DataManager.ExecuteDataset(CommandType.StoredProcedure, "FolioReceiving_Search", sqlParam).Tables[0];
            }
            catch (Exception) { }

            return dtResult;
        }

        public static DataTable GetFolioReceiving(string strCode)
        {
            // Forwards as a Details search.
            return GetFolioReceiving(AppConstants.SearchOption.Details, strCode);
        }






        public static DataTable GetSAT_Paises(AppConstants.SearchOption optOption, string pc_Pais)
        {
            DataTable dtResult = null;
            string strSQL = "";

            // Reads the SAT country catalogue as Code and Description, using a prefix or exact
            // match. There is no ORDER BY and no try, so row order is left to the database and
            // errors reach the caller.
            strSQL = "SELECT c_Pais AS Code, Description FROM SAT_Paises ";


            if (optOption == AppConstants.SearchOption.F2)
                strSQL += " WHERE c_Pais LIKE @Pais + '%'";
            else
                strSQL += " WHERE c_Pais = @Pais";

            dtResult = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL,
                new SqlParameter[] { new SqlParameter("@Pais", pc_Pais ?? "") }).Tables[0];
            return dtResult;
        }

        public static DataTable GetSAT_Estados(AppConstants.SearchOption optOption, string pc_Estado, string pc_Pais)
        {
            DataTable dtResult = null;
            string strSQL = "";

            // States are read from SAT_Estados and always filtered by country.
            strSQL = "SELECT c_Estado AS Code, Description FROM SAT_Estados WHERE c_Pais = @Pais";


            // Both codes become parameters, with null turned into an empty string. With F2 the
            // state code is a prefix, but it is still limited to the given country.
            if (optOption == AppConstants.SearchOption.F2)
                strSQL += " AND c_Estado LIKE @Estado + '%'";
            else
                strSQL += " AND c_Estado = @Estado";

            dtResult = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL,
                new SqlParameter[] {
                    new SqlParameter("@Pais", pc_Pais ?? ""),
                    new SqlParameter("@Estado", pc_Estado ?? "") }).Tables[0];
            return dtResult;
        }

        public static DataTable GetSAT_Monedas(AppConstants.SearchOption optOption, string pc_Moneda)
        {
            DataTable dtResult = null;
            string strSQL = "";

            // Currency catalogue lookup: the same exact/prefix pattern, unsorted and unguarded.
            strSQL = "SELECT c_Moneda AS Code, Description FROM SAT_Monedas ";


            if (optOption == AppConstants.SearchOption.F2)
                strSQL += " WHERE c_Moneda LIKE @Moneda + '%'";
            else
                strSQL += " WHERE c_Moneda = @Moneda";

            dtResult = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL,
                new SqlParameter[] { new SqlParameter("@Moneda", pc_Moneda ?? "") }).Tables[0];
            return dtResult;
        }

        public static DataTable GetSAT_UnidadesMedida(AppConstants.SearchOption optOption, string pc_UnidadMedidaAduana)
        {
            DataTable dtResult = null;
            string strSQL = "";

            // Customs unit-of-measure lookup: the same exact/prefix pattern, unsorted and
            // unguarded.
            strSQL = "SELECT c_UnidadMedidaAduana AS Code, Description FROM SAT_UnidadesMedida ";


            if (optOption == AppConstants.SearchOption.F2)
                strSQL += " WHERE c_UnidadMedidaAduana LIKE @Unidad + '%'";
            else
                strSQL += " WHERE c_UnidadMedidaAduana = @Unidad";

            dtResult = DataManager.ExecuteDataset(DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQL,
                new SqlParameter[] { new SqlParameter("@Unidad", pc_UnidadMedidaAduana ?? "") }).Tables[0];
            return dtResult;
        }


    }
}
