/*
 * Holds the session state of the desktop programs in public static fields and fills it once at
 * startup through Initialize. Initialize stores its arguments, the Windows user name and the
 * machine name. Unless a local database is used, it then reads configuration, system, user-default
 * and employee rows from the MINONO database and may log the mapped employee in through Tools.
 * Optional lookups sit in their own try blocks and leave a field unchanged when they fail. The
 * System query, the user query and the employee lookup can throw, and the outer catch turns that
 * into a false result. Other code, such as frmSetDefaultPrinter, reads these fields afterwards, so
 * Initialize must run before them.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace MINONO.Shared
{
    /// <summary>
    /// Static-only holder of session globals plus the startup routine that fills them.
    /// </summary>
    public class Minono
    {
        /// <summary>
        /// Callback signature that Initialize stores in _OpenForm.
        /// </summary>
        public delegate bool OpenForm(Form parent, string strFormName, string strParam);

        /// <summary>
        /// When concatenated into the SQL in Initialize, a value turns into its name, for example
        /// TMS and not 1, so the SystemCode columns are compared with enum names.
        /// </summary>
        public enum SystemCode
        {
            FALCOERP = 0,
            TMS = 1,
            FSM = 2,
            CRSSerial = 3,
            TCM = 4,
            IMPEXP = 5,
            LabelPrinter = 6
        }

        //DATA AREA
        public static string g_SYSCode = "";
        /// <summary>
        /// Has no initializer, so it stays null on the local-database path and when the CVEPLA
        /// lookup fails.
        /// </summary>
        public static string g_ApplicationLocPlant;
        public static string g_strCompanyCodeSelected = "";
        public static string g_strPlantNameSelected = "";
        public static string g_strPlantName = "";
        public static string g_strModuleSelected = "";
        public static string g_strLanguageSelected = "";
        public static string g_strSessionID = "";

        public static string g_strCompanyFCY;
        public static string g_strUserName = "";
        public static string g_strOriginalUserName = "";
        public static string g_strOriginalDefaultPrinter = "";
        public static SystemCode g_SystemCode;
        public static string g_strServerName;
        public static string g_strInitialCatalog;
        public static string g_strWSID;
        public static string g_strUID;
        public static string g_strPwd;
        public static string g_strComputerName;
        public static string g_InitialDirectory;
        public static string g_strServerDate;
        public static string g_strServerDateTime;
        public static string g_strServerUTCDateTime;
        public static string ApplicationPath;

        public static frmMDI g_objMDI;
        public static bool g_blnAccessByPlant;
        public static string g_strApplicationName;
        public static string g_strDefaultCompany;

        /// <summary>
        /// Each of these is set only when CONFIG has a row with the matching CvePar key, and
        /// otherwise keeps its current value, which starts empty.
        /// </summary>
        public static string g_strFALCOERPDB = "";        // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strFSMDB = "";             // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strPRODCATDB = "";        // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strTCMDB = "";             // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strHRMDB = "";             // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strCRSSerialDB = "";       // USER DEFINED AND NOT KEPT IN REGISTERY
        public static string g_strFALCODB = "";           // USER DEFINED AND NOT KEPT IN REGISTERY

        public static string g_strKey = "";
        public static string g_strWarehouseSelected = "";
        public static bool blnCheck;
        public static bool blnExit;

        public static string g_strSupervisor = "";
        public static string g_strSupervisorCom = "";
        public static string g_strDefaultLogGroup = "";
        public static string g_strDefaultLogUser = "";
        public static string g_strUserLoggedInStatus = "";
        public static string g_strUserType = "";
        public static bool g_blnF2 = true;
        public static bool blnLookUpSelected = false;

        public static bool g_blnHasSystemLevelAccess = false;

        // Wrong PINs of each employee ("company|employee") in this session; the third blocks the PIN.
        public static System.Collections.Generic.Dictionary<string, int> g_dicPinTries = new System.Collections.Generic.Dictionary<string, int>();

        public static string gstrSeletedRows;
        /// <summary>
        /// Set by Initialize from its OpenForm argument.
        /// </summary>
        public static Minono.OpenForm _OpenForm;

        /// <summary>
        /// Returns true when the user row was found in the database, or at once when blnLocalDB is
        /// true, and false when there is no System row, no UserName row for the current Windows
        /// user, or an exception escapes to the outer catch. Fields assigned before a failure keep
        /// their new values.
        /// </summary>
        public static bool Initialize(SystemCode SysCode,
            string strWSID,
            string strServer,
            string strInitialCatalog,
            string strUID,
            string strPwd,
            OpenForm OpenForm,
            bool blnLocalDB)
        {
            bool blnInitializeSuccess;
            string strQuery = "";
            try
            {
                _OpenForm = new Minono.OpenForm(OpenForm);
                g_SystemCode = SysCode;
                g_strWSID = strWSID;
                g_strServerName = strServer;
                g_strInitialCatalog = strInitialCatalog;
                g_strUID = strUID;
                g_strPwd = strPwd;
                // Both paths capture the working directory as it is at the time of the call.
                ApplicationPath = Environment.CurrentDirectory;
                g_InitialDirectory = Environment.CurrentDirectory;




                // Current Windows Logged User Name
                string aux = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                g_strUserName = aux.Substring(aux.IndexOf('\\') + 1).ToUpper();
                // Keeps the Windows-derived name apart from g_strUserName so the original can
                // still be read if the other changes.
                g_strOriginalUserName = g_strUserName;

                // computer name
                g_strComputerName = Environment.MachineName;

                // save default printer name before reseting
                g_strOriginalDefaultPrinter = Tools.GetDefaultPrinterName();

                // Stays at this text unless the user row is found, where it is reset to empty.
                g_strUserLoggedInStatus = "NOT LOGGED IN";

                // The local-database path runs no query at all and only fills the three date
                // fields from the local clock.
                if (blnLocalDB == false)
                {
                    // Fills the three server date fields through ref, so they hold server time and
                    // not local time.
                    Tools.GetServerDateTime(ref g_strServerDate, ref g_strServerDateTime, ref g_strServerUTCDateTime);

                    //En caso de que el usuario en turno pertenezca al sistema y tenga accesobysystem = y
                    //en el usercode a == especis todos los accesos tanto por empresa como por planta
                    strQuery = "SELECT COUNT(*) FROM MenuOptions WHERE SystemCode='" + g_SystemCode + "' AND AccessBy='S'";
                    try
                    {
                        // True when at least one MenuOptions row of this system has AccessBy 'S'.
                        // If the query or the parse fails, the field keeps its previous value,
                        // false on first use.
                        g_blnHasSystemLevelAccess = (int.Parse(DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).ToString()) > 0);
                    }
                    catch (Exception ex) { }

                    strQuery = "SELECT ValueParam FROM MINONO..CONFIG WHERE IdParam='SYSCODE'";
                    // On failure g_SYSCode keeps its previous value; it is used below as the
                    // fallback company for system-level users.
                    try { g_SYSCode = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).ToString(); }
                    catch (Exception ex) { }

                    strQuery = "SELECT ValueParam FROM MINONO..CONFIG WHERE IdParam='CVEPLA'";
                    try { g_ApplicationLocPlant = DataManager.ExecuteScalar(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).ToString(); }
                    catch (Exception ex) { }

                    // Get default databases for MINONO databases
                    strQuery = "SELECT CvePar, ValPar ValueParam FROM CONFIG WHERE CvePar like '%DB'";
                    try
                    {
                        DataSet dsetRet;
                        // Uses the ExecuteDataset overload without a database name, unlike the
                        // other queries here, and filters CONFIG on CvePar and not IdParam.
                        dsetRet = DataManager.ExecuteDataset(CommandType.Text, strQuery);
                        DataRow[] drows;
                        // Each Select takes only the first row with that exact key; a missing key
                        // leaves the matching field as it was.
                        drows = dsetRet.Tables[0].Select("CvePar = 'FALCOERPDB'");
                        if (drows.Length > 0)
                            g_strFALCOERPDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'FSMDB'");
                        if (drows.Length > 0)
                            g_strFSMDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'PRODCATDB'");
                        if (drows.Length > 0)
                            g_strPRODCATDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'TCMDB'");
                        if (drows.Length > 0)
                            g_strTCMDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'HRMDB'");
                        if (drows.Length > 0)
                            g_strHRMDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'CRSSerialDB'");
                        if (drows.Length > 0)
                            g_strCRSSerialDB = drows[0]["ValueParam"].ToString();
                        drows = dsetRet.Tables[0].Select("CvePar = 'FALCODB'");
                        if (drows.Length > 0)
                            g_strFALCODB = drows[0]["ValueParam"].ToString();
                    }
                    catch (Exception ex) { }

                    strQuery = " SELECT AccessByPlant,MDIcaption FROM System WHERE SystemCode='" + g_SystemCode + "'";
                    DataTable dt;
                    // Not wrapped in its own try, so a failure here reaches the outer catch and
                    // Initialize returns false.
                    dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // Only an exact "Y" turns plant-level access on; any other value,
                        // including null, gives false.
                        g_blnAccessByPlant = (dt.Rows[0]["AccessByPlant"].ToString() == "Y");

                        g_strApplicationName = dt.Rows[0]["MDIcaption"].ToString();

                        // Handle Default Company for SYS Admin
                        // Handle Login without preference setup

                        string strUserCode = g_strUserName.Replace("'", "''");
                        // Builds a single row of defaults for the user. The company falls back
                        // from UserDefaults, where an empty string counts as missing through
                        // NULLIF, to the first UserAccess row and then the first UserRoles row.
                        // Those two are limited to plants of the configured LOCATION and ordered
                        // by PlantCode. The plant follows the same chain without NULLIF, the
                        // module falls back to the lowest-Seq Module, the language to '_COM', and
                        // S_ID is the SQL Server session id (@@SPID).
                        strQuery = "SELECT ";
                        strQuery = strQuery + "ISNULL(U.Company,'') AS Company,";
                        strQuery = strQuery + " ISNULL(ISNULL(NULLIF(D.CompanyCode_Def, ''), ISNULL(A.Company, R.Company)),'') AS CompanyCode_Def, ISNULL(U.UserName,'') AS UserName, ISNULL(D.PlantCode_Def, ISNULL(A.PlantCode, R.PlantCode)) AS PlantCode_Def, ISNULL(CONVERT(VARCHAR(8), U.Emp), '') AS Emp, ISNULL(D.Module_Def, M.Module) AS Module_Def, ISNULL(D.Language_Def, '_COM') AS Language_Def, @@SPID AS S_ID, ISNULL(D.MDBDirectory, '') AS MDBDirectory, ISNULL(D.MDBFile, '') AS MDBFile,";
                        strQuery = strQuery + " ISNULL(U.Company,'') AS EmpCom, ISNULL(U.UserType, 'N') AS UserType";
                        // Emp -> employee code - if any mapped to the user in MINONO
                        // EmpCom -> Company code to which Emp belongs, if any
                        // UserType -> N normal employee, G general user, S Sys Admin
                        strQuery = strQuery + " FROM UserName U " +
                            " LEFT OUTER JOIN UserDefaults D ON D.SystemCode = U.SystemCode" +
                            " AND D.UserCode = U.UserCode" +
                            " LEFT OUTER JOIN (SELECT TOP 1 SystemCode, Module FROM Module WHERE SystemCode = '" + g_SystemCode + "' ORDER BY Seq) M ON M.SystemCode = U.SystemCode" +
                            " LEFT OUTER JOIN (SELECT TOP 1 SystemCode, UserCode, Company, PlantCode" +
                            " FROM UserAccess WHERE SystemCode = '" + g_SystemCode + "' AND UserCode = '" + strUserCode + "' AND PlantCode IN (SELECT A.AutPlant FROM MINONO.dbo.AutPlantsLocation A INNER JOIN MINONO..CONFIG C ON C.ValueParam = A.Location AND C.IDPARAM = 'LOCATION') ORDER BY PlantCode) A ON A.SystemCode = U.SystemCode" +
                            " AND A.UserCode = U.UserCode" +
                            " LEFT OUTER JOIN (SELECT TOP 1 SystemCode, UserCode, Company, PlantCode" +
                            " FROM UserRoles WHERE SystemCode = '" + g_SystemCode + "' AND UserCode = '" + strUserCode + "' AND PlantCode IN (SELECT A.AutPlant FROM MINONO.dbo.AutPlantsLocation A INNER JOIN MINONO..CONFIG C ON C.ValueParam = A.Location AND C.IDPARAM = 'LOCATION') ORDER BY PlantCode) R ON R.SystemCode = U.SystemCode" +
                            " AND R.UserCode = U.UserCode " +
                            "WHERE U.SystemCode = '" + g_SystemCode + "' " +
                            "AND U.UserCode='" + strUserCode + "' ";

                        dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            g_strDefaultCompany = dt.Rows[0]["Company"].ToString();
                            // An empty default company, including the case where every fallback
                            // was null, takes the first row returned by GetCompany; if that
                            // returns no rows, the field keeps its previous value.
                            if (dt.Rows[0]["CompanyCode_Def"].ToString() == "")
                            {
                                // get default company from COMMON.GetInfo.GetCompany

                                foreach (System.Data.DataRow dr in Shared.COMMON.GetInfo.GetCompany(Shared.COMMON.GetInfo.Option.GetF2, "").Rows)
                                {
                                    g_strCompanyCodeSelected = dr["Company"].ToString();
                                    break;
                                }
                            }
                            else
                            {
                                g_strCompanyCodeSelected = dt.Rows[0]["CompanyCode_Def"].ToString();
                            }

                            // Only system level users need pref company set, assign SYSCODE otherwise
                            g_strCompanyCodeSelected = (g_blnHasSystemLevelAccess && g_strCompanyCodeSelected == "") ? g_SYSCode : g_strCompanyCodeSelected;

                            g_strPlantNameSelected = dt.Rows[0]["PlantCode_Def"].ToString();
                            // Clears any values left from an earlier call before the row's values
                            // are applied.
                            g_strWarehouseSelected = "";
                            g_strSupervisor = "";
                            g_strSupervisorCom = "";
                            g_strDefaultLogGroup = "";
                            g_strDefaultLogUser = "";
                            g_strUserLoggedInStatus = "";
                            g_strModuleSelected = dt.Rows[0]["Module_Def"].ToString();
                            g_strLanguageSelected = dt.Rows[0]["Language_Def"].ToString(); //For Language 
                            g_strPlantName = g_strPlantNameSelected;  //var to store selected plant
                            g_strSessionID = dt.Rows[0]["S_ID"].ToString();

                            g_strUserType = dt.Rows[0]["UserType"].ToString();
                            // A general user (type G) has no supervisor code, so the employee
                            // login below is skipped for them.
                            if (g_strUserType != "G")
                                g_strSupervisor = dt.Rows[0]["Emp"].ToString();
                            else
                                g_strSupervisor = "";

                            g_strSupervisorCom = dt.Rows[0]["EmpCom"].ToString();

                            // Both the employee code and its company are needed to find the
                            // employee row.
                            if (g_strSupervisor != "" && g_strSupervisorCom != "")
                            {
                                // Quotes are doubled because the values are placed inside SQL
                                // string literals.
                                strQuery = "SELECT * FROM vw_TMS_Emp E WHERE E.CveCia = '" + g_strSupervisorCom.Replace("'", "''") + "'";
                                strQuery = strQuery + " AND Emp = '" + g_strSupervisor.Replace("'", "''") + "' ";

                                DataTable dtbl;
                                dtbl = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, strQuery).Tables[0];
                                if (dtbl.Rows.Count != 0)
                                {
                                    // The employee is logged in only when BlkPwd is not "Y" and
                                    // Pwd is not "9999"; otherwise nothing more happens here.
                                    if (dtbl.Rows[0]["BlkPwd"].ToString() != "Y" && dtbl.Rows[0]["Pwd"].ToString() != "9999")
                                    {
                                        if (g_strUserType != "G")
                                            Tools.LogInEmp(g_strSupervisor, g_strSupervisorCom);
                                    }
                                }
                                dtbl = null;
                            }

                            // Success does not depend on the employee lookup; a missing or blocked
                            // employee still gives true.
                            blnInitializeSuccess = true;
                        }
                        else
                        {
                            blnInitializeSuccess = false;
                        }
                    }
                    else
                    {
                        blnInitializeSuccess = false;
                    }
                }
                else
                {
                    // Initialized variable when local database used
                    g_strServerDate = DateTime.Now.ToString();
                    // These are local times formatted with the current culture, so their text can
                    // differ from the server-formatted values.
                    g_strServerDateTime = DateTime.Now.ToString();
                    g_strServerUTCDateTime = DateTime.UtcNow.ToString();
                    blnInitializeSuccess = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception not caught by the inner try blocks ends here and gives false.
                blnInitializeSuccess = false;
            }
            return blnInitializeSuccess;
        }

        public static bool Initialize(SystemCode SysCode,
            string strWSID,
            string strServer,
            string strInitialCatalog,
            string strUID,
            string strPwd,
            OpenForm OpenForm)
        {
            // Same as the full overload with blnLocalDB false, so the database path always runs.
            return Initialize(SysCode, strWSID, strServer, strInitialCatalog, strUID, strPwd, OpenForm, false);
        }
    }
}
