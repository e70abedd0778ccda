/*
 * Reads and saves document-type records through stored procedures, and keeps per-module detail
 * rows and their file-system routes in step with them. The static Search and GetInfo calls, and
 * GetDetails on an instance built from a code, return tables, or empty results when the call
 * fails. Saving needs an instance built from header parameters plus a list of detail tables. Save
 * opens one connection and transaction and writes the header. SaveDetails then pushes the first
 * detail table's changes and registers folders and routes, using that same connection and
 * transaction. Save commits only when every step reports success and rolls back otherwise.
 */
#region Using Directives

using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using MINONO.Shared;

#endregion

namespace MINONO.Shared
{
    /// <summary>
    /// Data access for document types.
    /// </summary>
    public class DocumentTypes
    {
        /// <summary>
        /// Header parameters passed as they are to DocumentTypes_Save; Save refuses to run when
        /// this is null or empty.
        /// </summary>
        private SqlParameter[] sqpData;
        private string strErrorMsg;
        private Exception excErrorObj;
        private string strValidateMsg;
        private string strSuccessMsg;
        /// <summary>
        /// Code used by GetDetails; it stays empty unless the string constructor sets it, and an
        /// empty code makes GetDetails return an empty DataSet.
        /// </summary>
        private string strCode = "";
        /// <summary>
        /// Connection and transaction opened by Save and shared with SaveDetails, so every command
        /// there joins the same transaction; both are null until Save opens them.
        /// </summary>
        private SqlConnection cnnConnObj = null;
        private SqlTransaction trnTransObj = null;
        /// <summary>
        /// Detail tables from the constructor; Save passes only the first one to SaveDetails.
        /// </summary>
        List<DataTable> lstDetails;

        public static DataTable Search(Dictionary<string, string> dctData)
        {
            DataTable dtbResult = new DataTable();

            SqlParameter[] lsqpData = new SqlParameter[3];
            lsqpData[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
            lsqpData[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 6);
            lsqpData[2] = new SqlParameter("@vchDescription", SqlDbType.VarChar, 50);

            lsqpData[0].Value = AppConstants.SearchOption.Search.ToString();
            // Starts at 1 because index 0 is the fixed search type and is never read from the
            // dictionary.
            for (int i = 1; i < lsqpData.Length; i++)
            {
                if (dctData != null && dctData.ContainsKey(lsqpData[i].ParameterName))
                    lsqpData[i].Value = dctData[lsqpData[i].ParameterName];
            }

            try
            {
                dtbResult = DataManager.ExecuteDataset(CommandType.StoredProcedure, "DocumentTypes_Search", lsqpData).Tables[0];
            }
            catch (Exception excErrorObj)
            {
            }
            return dtbResult;
        }

        /// <summary>
        /// Shortcut that queries with an empty code.
        /// </summary>
        public static DataTable GetInfo(AppConstants.SearchOption srchOpt)
        {
            return GetInfo(srchOpt, "");
        }

        /// <summary>
        /// Runs DocumentTypes_Search with the caller's search option and code, returning the first
        /// result table, or an empty table if the call throws.
        /// </summary>
        public static DataTable GetInfo(AppConstants.SearchOption srchOpt, string strCode)
        {
            DataTable dtbResult = new DataTable();

            SqlParameter[] lsqpData = new SqlParameter[2];
            lsqpData[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
            lsqpData[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 6);

            lsqpData[0].Value = srchOpt;
            lsqpData[1].Value = strCode;

            try
            {
                dtbResult = DataManager.ExecuteDataset(CommandType.StoredProcedure, "DocumentTypes_Search", lsqpData).Tables[0];
            }
            catch (Exception excErrorObj)
            {
            }
            return dtbResult;
        }

        public DocumentTypes()
        {
            // Se especifica parámetro nulo para evitar ambigüedad con
            // constructor que recibe objeto clave primaria
            sqpData = null;
            strCode = "";
        }

        /// <summary>
        /// Used for saving: sqpParams becomes the header parameter array and pDetails the detail
        /// tables. Save reads index 0 of pDetails, so the list needs at least one entry.
        /// </summary>
        public DocumentTypes(SqlParameter[] sqpParams, List<DataTable> pDetails)
            : this()
        {
            sqpData = sqpParams;
            lstDetails = pDetails;
        }

        /// <summary>
        /// Used for reading details: only the code is set, so Save on this instance returns false
        /// because no header parameters exist.
        /// </summary>
        public DocumentTypes(string pstrCode)
            : this()
        {
            strCode = pstrCode;
        }

        /// <summary>
        /// Header parameters; replacing them between saves changes what DocumentTypes_Save
        /// receives.
        /// </summary>
        public SqlParameter[] Data
        {
            get { return sqpData; }
            set { sqpData = value; }
        }

        /// <summary>
        /// Holds an exception text or route error message from the last failed Save; a later
        /// successful Save does not clear it.
        /// </summary>
        public string ErrorMsg
        {
            get { return strErrorMsg; }
        }

        public Exception ErrorObj
        {
            get { return excErrorObj; }
        }

        public string ValidateMsg
        {
            get { return strValidateMsg; }
        }

        public string SuccessMsg
        {
            get { return strSuccessMsg; }
        }

        #region Private methods

        /// <summary>
        /// Pushes the pending changes of one detail table to the module-document table. If that
        /// works, it registers folders and route rows for added and modified rows, and route
        /// deletes for deleted rows. It must run after Save has opened cnnConnObj and trnTransObj,
        /// since every command uses them. It returns true for a null table and for a table with no
        /// changes. It returns false, with strErrorMsg set, when the adapter update or any route
        /// call fails.
        /// </summary>
        private bool SaveDetails(DataTable dtblDetails)
        {
            DataTable dtbCopy;
            bool blnSuccess = true;
            SqlDataAdapter sqdAdapter;
            SqlCommand sqlInsCommand, sqlUpdCommand, sqlDelCommand;
            // Local array that hides the header field of the same name; the header parameters are
            // not touched here.
            SqlParameter[] sqpData;
            string strInsert = "";
            string strUpdate = "";
            string strDelete = "";

            // The SQL text depends on the global system code. FSM uses ModuleDoctos with
            // Id-prefixed columns and FALCOERP uses ModuleDocs with its own column names, while
            // the parameter names stay the same for both.
            if (Minono.g_SystemCode == Minono.SystemCode.FSM)
            {
                strInsert = "INSERT INTO ModuleDoctos(IdModule,IdDocType,Description,IdSource,IdType) "
                    + " VALUES(@IdModule,@IdDocType,@Description,@IdSource,@IdType)";

                strUpdate = "UPDATE ModuleDoctos SET IdDocType = @IdDocType, Description=@Description,IdSource=@IdSource,"
                    + "IdType=@IdType WHERE IdModule=@IdModule AND IdDocType=@PrevIdDocType";

                strDelete = "DELETE ModuleDoctos WHERE IdModule=@IdModule AND IdDocType=@IdDocType";
            }
            else if (Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
            {
                strInsert = "INSERT INTO ModuleDocs(ModuleId,DocType,DocDesc,IdSource,IdType) VALUES(@IdModule,@IdDocType," +
                    "@Description,@IdSource,@IdType)";
                strUpdate = "UPDATE ModuleDocs SET DocType = @IdDocType, DocDesc=@Description,IdSource=@IdSource," +
                    "IdType=@IdType WHERE ModuleId=@IdModule AND DocType=@PrevIdDocType";
                strDelete = "DELETE ModuleDocs WHERE ModuleId=@IdModule AND DocType=@IdDocType";
            }
            if (dtblDetails != null)
            {
                sqdAdapter = new SqlDataAdapter();

                sqlInsCommand = new SqlCommand();
                sqlUpdCommand = new SqlCommand();
                sqlDelCommand = new SqlCommand();

                sqdAdapter.InsertCommand = sqlInsCommand;
                sqdAdapter.UpdateCommand = sqlUpdCommand;
                sqdAdapter.DeleteCommand = sqlDelCommand;

                // Each parameter is bound to a source column of the detail table, so the adapter
                // fills it from every changed row. PrevIdDocType carries the document type the row
                // had before editing, which the update uses to find the existing record when the
                // type itself changes.
                sqpData = new SqlParameter[] {
					new SqlParameter("@IdModule", SqlDbType.VarChar,6,"IdModule"),
					new SqlParameter("@IdDocType", SqlDbType.VarChar,6,"IdDocType"),
					new SqlParameter("@Description", SqlDbType.VarChar,30,"Description"),
                    new SqlParameter("@IdSource", SqlDbType.VarChar,9,"IdSource"),
                   new SqlParameter("@IdType", SqlDbType.VarChar,6,"IdType"),
			    new SqlParameter("@PrevIdDocType", SqlDbType.VarChar,6,"PrevIdDocType")
                            };

                sqlInsCommand.CommandText = strInsert;
                sqlInsCommand.Connection = cnnConnObj;
                sqlInsCommand.Transaction = trnTransObj;
                sqlInsCommand.Parameters.AddRange(sqpData);

                sqlUpdCommand.CommandText = strUpdate;
                sqlUpdCommand.Connection = cnnConnObj;
                sqlUpdCommand.Transaction = trnTransObj;
                // Update and delete get copies because a SqlParameter can belong to only one
                // command's parameter collection at a time.
                sqlUpdCommand.Parameters.AddRange(Tools.CopySQLParameterFrom(sqpData));

                sqlDelCommand.CommandText = strDelete;
                sqlDelCommand.Connection = cnnConnObj;
                sqlDelCommand.Transaction = trnTransObj;
                sqlDelCommand.Parameters.AddRange(Tools.CopySQLParameterFrom(sqpData));

                try
                {
                    // The adapter runs on a GetChanges copy, so dtblDetails itself keeps its
                    // Added, Modified and Deleted row states, which the route steps below rely on.
                    dtbCopy = dtblDetails.GetChanges();
                    if (dtbCopy != null)
                    {
                        // Runs the insert, update or delete command for each changed row according
                        // to its row state.
                        sqdAdapter.Update(dtbCopy);
                        blnSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    blnSuccess = false;
                    strErrorMsg = ex.ToString();
                }

                // ----------------------------------------- CONTINGENCIA

                //  ------------ CONSTRUCCION DE RUTAS EN SERVIDORES
                if (blnSuccess)
                {
                    // The three system codes run parallel to arrRUTFTP: the address at index i is
                    // saved with the code at index i.
                    String[] arrSystemCode = new String[3];
                    String[] arrRUTFTP = new String[3];
                    String strRUTLAN = "";
                    String strRUTFTP = "";


                    arrSystemCode[0] = "MX1";
                    arrSystemCode[1] = "CN1";
                    arrSystemCode[2] = "IN1";

                    DataTable sdtbRoutes = new DataTable();
                    DataRow[] drows, updatedrows;


                    // Select with an empty filter and sort and a row-state argument returns only
                    // rows in that state; ModifiedCurrent gives modified rows with their edited
                    // values.
                    drows = dtblDetails.Select("", "", DataViewRowState.Added);
                    updatedrows = dtblDetails.Select("", "", DataViewRowState.ModifiedCurrent);


                    foreach (DataRow drow in drows)
                    {
                        if (Minono.g_SystemCode == Minono.SystemCode.FSM)
                        {
                            // Example under FSM: IdModule AB and IdType T1 give a LAN path ending
                            // in \AB\T1 and a Src folder ending in \AB\T1\Src, with forward-slash
                            // web addresses built the same way for each of the three sites.
                            strRUTLAN = "s:\\ftproot\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString();
                            strRUTFTP = "s:\\ftproot\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString() + "\\Src";

                            arrRUTFTP[0] = "http://docs-mx.example/files/pdf/" + drow["IdModule"].ToString() + "/" + drow["IdType"].ToString();
                            arrRUTFTP[1] = "http://docs-cn.example/files/pdf/" + drow["IdModule"].ToString() + "/" + drow["IdType"].ToString();
                            arrRUTFTP[2] = "http://docs-in.example/files/pdf/" + drow["IdModule"].ToString() + "/" + drow["IdType"].ToString();
                        }
                        else if (Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
                        {
                            // generacion de ruta en Local Área Network
                            strRUTLAN = "s:\\ERPFiles\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString();
                            // The Src path is used only to create the folder; it is never sent to
                            // the database.
                            strRUTFTP = "s:\\ERPFiles\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString() + "\\Src";

                            arrRUTFTP[0] = "\\\\files-mx.example\\OFDIR\\ERPFiles\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString();
                            arrRUTFTP[1] = "\\\\files-cn.example\\OFDIR\\ERPFiles\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString();
                            arrRUTFTP[2] = "\\\\files-in.example\\OFDIR\\ERPFiles\\pdf\\" + drow["IdModule"].ToString() + "\\" + drow["IdType"].ToString();
                        }

                        // si no existe directorio especificado lo crea
                        if (!Tools.DirectoryExists(strRUTLAN))
                        {
                            // The Src folder is created only together with a missing LAN folder;
                            // if the LAN folder already exists, neither is created.
                            Tools.CreateDir(strRUTLAN);
                            Tools.CreateDir(strRUTFTP);
                        }

                        // Ciclo que verifica que no se dupliquen registros
                        // dentro de la BD por cada tipo de documento creado
                        for (int i = 0; i < arrSystemCode.Length; i++)
                        {
                            // The local array is rebuilt on each pass, so the search and save
                            // calls never share parameter objects.
                            sqpData = new SqlParameter[4];

                            sqpData[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
                            sqpData[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 6);
                            sqpData[2] = new SqlParameter("@vchType", SqlDbType.VarChar, 9);
                            sqpData[3] = new SqlParameter("@vchSystemCode", SqlDbType.VarChar, 3);

                            sqpData[0].Value = AppConstants.SearchOption.Search.ToString();
                            sqpData[1].Value = drow["IdModule"].ToString();
                            sqpData[2].Value = drow["IdType"].ToString();
                            sqpData[3].Value = arrSystemCode[i];

                            sdtbRoutes = DataManager.ExecuteDatasetWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "FileSystemRoutes_Search", sqpData).Tables[0];

                            // A route row is added only when none exists for this module, type and
                            // system code, so existing routes keep their stored paths.
                            if (sdtbRoutes.Rows.Count == 0)
                            {
                                sqpData = new SqlParameter[7];

                                sqpData[0] = new SqlParameter("@vchOperation", SqlDbType.VarChar, 100);
                                sqpData[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 6);
                                sqpData[2] = new SqlParameter("@vchType", SqlDbType.VarChar, 9);
                                sqpData[3] = new SqlParameter("@vchSystemCode", SqlDbType.VarChar, 3);
                                sqpData[4] = new SqlParameter("@vchDescription", SqlDbType.VarChar, 50);
                                sqpData[5] = new SqlParameter("@vchRUTLAN", SqlDbType.VarChar, 50);
                                sqpData[6] = new SqlParameter("@vchRUTFTP", SqlDbType.VarChar, 150);

                                // The Add form-mode name selects insertion in
                                // FileSystemRoutes_Save; the delete step below sends the Delete
                                // name to the same procedure.
                                sqpData[0].Value = AppConstants.FormMode.Add.ToString();
                                sqpData[1].Value = drow["IdModule"].ToString();
                                sqpData[2].Value = drow["IdType"].ToString();
                                sqpData[3].Value = arrSystemCode[i];
                                sqpData[4].Value = drow["Description"].ToString();
                                sqpData[5].Value = strRUTLAN;
                                sqpData[6].Value = arrRUTFTP[i];

                                // Control de excepciones durante guardado de registros
                                // de direccionamiento de rutas dentro de la contingencia
                                try
                                {
                                    DataManager.ExecuteNonQueryWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "FileSystemRoutes_Save", sqpData);
                                }
                                catch (Exception)
                                {
                                    strErrorMsg = "Error during Save Routes process. Contact IT department.";
                                    blnSuccess = false;
                                    // The break leaves only the site loop; the outer row loop
                                    // carries on, but blnSuccess stays false so the deletes are
                                    // skipped and Save rolls back.
                                    break;
                                }
                            }
                        }

                    }//  -- end foreach inserts

                    // Updated rows get their folders and paths for each system, as added rows do.
                    foreach (DataRow updroww in updatedrows)
                    {
                        // si se cambiaron datos diferentes en los detalles...
                        if (Minono.g_SystemCode == Minono.SystemCode.FSM)
                        {
                            // Modified rows use their current values, so a changed module or type
                            // gets a route set under the new pair, while routes under the old pair
                            // are left as they are.
                            strRUTLAN = "s:\\ftproot\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString();
                            strRUTFTP = "s:\\ftproot\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString() + "\\Src";

                            arrRUTFTP[0] = "http://docs-mx.example/files/pdf/" + updroww["IdModule"].ToString() + "/" + updroww["IdType"].ToString();
                            arrRUTFTP[1] = "http://docs-cn.example/files/pdf/" + updroww["IdModule"].ToString() + "/" + updroww["IdType"].ToString();
                            arrRUTFTP[2] = "http://docs-in.example/files/pdf/" + updroww["IdModule"].ToString() + "/" + updroww["IdType"].ToString();
                        }
                        else if (Minono.g_SystemCode == Minono.SystemCode.FALCOERP)
                        {
                            strRUTLAN = "s:\\ERPFiles\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString();
                            strRUTFTP = "s:\\ERPFiles\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString() + "\\Src";

                            arrRUTFTP[0] = "\\\\files-mx.example\\OFDIR\\ERPFiles\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString();
                            arrRUTFTP[1] = "\\\\files-cn.example\\OFDIR\\ERPFiles\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString();
                            arrRUTFTP[2] = "\\\\files-in.example\\OFDIR\\ERPFiles\\pdf\\" + updroww["IdModule"].ToString() + "\\" + updroww["IdType"].ToString();
                        }

                        // verificacion del directorio...
                        if (!Tools.DirectoryExists(strRUTLAN))
                        {
                            Tools.CreateDir(strRUTLAN);
                            Tools.CreateDir(strRUTFTP);
                        }

                        // Ciclo que verifica que no se dupliquen registros
                        // dentro de la BD por cada tipo de documento creado
                        for (int i = 0; i < arrSystemCode.Length; i++)
                        {
                            sqpData = new SqlParameter[4];

                            sqpData[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
                            sqpData[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 6);
                            sqpData[2] = new SqlParameter("@vchType", SqlDbType.VarChar, 9);
                            sqpData[3] = new SqlParameter("@vchSystemCode", SqlDbType.VarChar, 3);

                            sqpData[0].Value = AppConstants.SearchOption.Search.ToString();
                            sqpData[1].Value = updroww["IdModule"].ToString();
                            sqpData[2].Value = updroww["IdType"].ToString();
                            sqpData[3].Value = arrSystemCode[i];

                            sdtbRoutes = DataManager.ExecuteDatasetWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "FileSystemRoutes_Search", sqpData).Tables[0];

                            // Same rule as for added rows: existing routes for this module, type
                            // and system code are not rewritten.
                            if (sdtbRoutes.Rows.Count == 0)
                            {
                                sqpData = new SqlParameter[7];

                                sqpData[0] = new SqlParameter("@vchOperation", SqlDbType.VarChar, 100);
                                sqpData[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 6);
                                sqpData[2] = new SqlParameter("@vchType", SqlDbType.VarChar, 9);
                                sqpData[3] = new SqlParameter("@vchSystemCode", SqlDbType.VarChar, 3);
                                sqpData[4] = new SqlParameter("@vchDescription", SqlDbType.VarChar, 50);
                                sqpData[5] = new SqlParameter("@vchRUTLAN", SqlDbType.VarChar, 50);
                                sqpData[6] = new SqlParameter("@vchRUTFTP", SqlDbType.VarChar, 60);

                                sqpData[0].Value = AppConstants.FormMode.Add.ToString();
                                sqpData[1].Value = updroww["IdModule"].ToString();
                                sqpData[2].Value = updroww["IdType"].ToString();
                                sqpData[3].Value = arrSystemCode[i];
                                sqpData[4].Value = updroww["Description"].ToString();
                                sqpData[5].Value = strRUTLAN;
                                sqpData[6].Value = arrRUTFTP[i];

                                // Control de excepciones durante guardado de registros
                                // de direccionamiento de rutas dentro de la contingencia
                                try
                                {
                                    DataManager.ExecuteNonQueryWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "FileSystemRoutes_Save", sqpData);
                                }
                                catch (Exception)
                                {
                                    strErrorMsg = "Error during Save Routes process. Contact IT department.";
                                    blnSuccess = false;
                                    break;
                                }
                            }
                        }
                    }


                    // Deletes run only when the adapter update and every route save above
                    // succeeded.
                    if (blnSuccess) //  ----------------------- DELETES
                    {
                        // One parameter array is reused for all deleted rows; each pass overwrites
                        // the values before the call.
                        sqpData = new SqlParameter[3];

                        sqpData[0] = new SqlParameter("@vchOperation", SqlDbType.VarChar, 100);
                        sqpData[1] = new SqlParameter("@vchModule", SqlDbType.VarChar, 6);
                        sqpData[2] = new SqlParameter("@vchType", SqlDbType.VarChar, 9);

                        // Rows con estado Delete
                        foreach (DataRow dtwRow in dtblDetails.Rows)
                        {
                            if (dtwRow.RowState == DataRowState.Deleted)
                            {
                                sqpData[0].Value = AppConstants.FormMode.Delete.ToString();
                                // Deleted rows expose only their Original version, and reading the
                                // current version would throw. Values are trimmed before being
                                // sent.
                                sqpData[1].Value = dtwRow["IdModule", DataRowVersion.Original].ToString().Trim();
                                sqpData[2].Value = dtwRow["IdType", DataRowVersion.Original].ToString().Trim();

                                // Control de excepciones durante guardado de registros
                                // de direccionamiento de rutas dentro de la contingencia
                                try
                                {
                                    // Only the module and type are sent, with no system code.
                                    DataManager.ExecuteNonQueryWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "FileSystemRoutes_Save", sqpData);
                                }
                                catch (Exception excDelete)
                                {
                                    strErrorMsg = "Error during delete routes process. Contact IT department. (" + excDelete.Message + ")";
                                    blnSuccess = false;
                                    // Stops at the first failed delete; the false result makes
                                    // Save roll back the whole transaction, including the detail
                                    // table update.
                                    break;
                                }
                            }//  --- validacion row delete
                        }
                    }
                }//  -------------------------- end blnSuccess
            }//  --------------------------------- end dataset nulo
            // When dtblDetails is null, the initial true is returned without touching the
            // database.
            return blnSuccess;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs DocumentTypes_Get in Details mode for strCode and returns the whole DataSet, so
        /// callers can read every table it yields. Returns an empty DataSet when no code was given
        /// or when the call throws.
        /// </summary>
        public DataSet GetDetails()
        {
            DataSet dtsResult = new DataSet();
            SqlParameter[] sqpDetails = new SqlParameter[2];

            if (strCode != "")
            {
                sqpDetails[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
                sqpDetails[0].Value = AppConstants.SearchOption.Details;

                sqpDetails[1] = new SqlParameter("@vchCode", SqlDbType.VarChar, 6);
                sqpDetails[1].Value = strCode;
                try
                {
                    dtsResult = DataManager.ExecuteDataset(CommandType.StoredProcedure, "DocumentTypes_Get", sqpDetails);
                }
                catch (Exception excErrorObj)
                {
                    // Error recuperando información
                }
            }
            return dtsResult;
        }

        /// <summary>
        /// Saves the header and its details as one transaction. Returns false without opening a
        /// connection when no header parameters exist.
        /// </summary>
        public bool Save()
        {
            bool bolOK = true;
            if (sqpData != null && sqpData.Length > 0)
            {
                try
                {
                    // Opens the connection and begins the transaction; both fields are filled by
                    // reference and then used by SaveDetails.
                    DataManager.OpenConnection(ref cnnConnObj, ref trnTransObj);
                    // The header counts as saved only when the procedure reports at least one
                    // affected row. For example, a result of 0 makes bolOK false, skips the
                    // details and rolls back.
                    bolOK = (DataManager.ExecuteNonQueryWithTrans(cnnConnObj, trnTransObj, CommandType.StoredProcedure, "DocumentTypes_Save", sqpData) > 0);

                    if (bolOK)
                        bolOK = SaveDetails(lstDetails[0]);

                    if (bolOK)
                        DataManager.Commit(ref cnnConnObj, ref trnTransObj);
                    else DataManager.Rollback(ref cnnConnObj, ref trnTransObj);
                }
                catch (Exception excException)
                {
                    // Any exception, including one from opening the connection or reading
                    // lstDetails, rolls back and stores the exception in ErrorObj and its text in
                    // ErrorMsg.
                    DataManager.Rollback(ref cnnConnObj, ref trnTransObj);
                    bolOK = false;
                    excErrorObj = excException;
                    strErrorMsg = excException.ToString();
                }
            }
            else
                bolOK = false;
            return bolOK;
        }
        #endregion
    }
}
