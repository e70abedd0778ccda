/*
 * Detects whether a database record changed since the caller last read it, and keeps per-user
 * record locks. Change checks compare three dates: the one the caller kept, the newest one in
 * dbo.UTCDates_View for the record, and the UTCDate column of the record's own table. A mismatch
 * yields a StatusRecord value and a message box for the user. Locking goes either through a
 * caller-held LocksManager or through direct reads and writes on dbo.TableLocksMX1. The direct
 * writes share the static connection and transaction fields, which are opened before and committed
 * after each insert or delete.
 */
namespace MINONO.Shared
{
    using System;
    using System.Data;
    using System.Windows;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    public class ConcurrencyControl
    {
        /// <summary>
        /// Shared by LockRecord and UnLockRecord: DataManager.OpenConnection fills these and Commit
        /// finishes them, so each write runs inside its own open-execute-commit sequence.
        /// </summary>
        static SqlTransaction sqtTrans					= null;
        static SqlConnection cnnSQL						= null;
        /// <summary>
        /// Joins the view to its own per-(TableName, fieldIdValue) maximum, so each record yields
        /// only its newest UTCDate row, with a null CVEPLA reported as 'MX1'. Callers append a
        /// WHERE on A.tableName and A.fieldIdValue, and the trailing space keeps that concatenation
        /// valid.
        /// </summary>
        static string STRQUERY_UTCDATES					= "SELECT IsNull(A.CVEPLA,'MX1') CVEPLA,B.UTCDate "               +
                                                              "FROM dbo.UTCDates_View A " +
                                                              "INNER JOIN " +
                                                              " (SELECT tableName, fieldIdValue,MAX(UTCDate) UTCDate "        +
                                                              "FROM UTCDates_View " +
                                                              "GROUP BY TableName,fieldIdValue) B " +
                                                              "ON A.TableName=B.TableName " +
                                                              "AND A.fieldIdValue=B.FieldIdValue " +
                                                              "AND A.UTCDate=B.UTCDate ";

        /// <summary>
        /// Result of the change checks: unchanged, changed but not yet carried across by
        /// replication, or changed and already replicated.
        /// </summary>
        public enum StatusRecord
        {
            mNotChanged						= 0,
            mChangedNotReplicated			= 1,
            mChangedAndReplicated			= 2
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null and concatenates as an empty string.
        /// </summary>
        static string EscapeSqlValue(string strValue)
        {
            return strValue == null ? null : strValue.Replace("'","''");
        }

        /// <summary>
        /// Unlike EscapeSqlValue, this trims the value, removes single quotes entirely and adds the
        /// surrounding quotes itself, e.g. " O'Neil " becomes 'ONeil'. Null becomes ''.
        /// </summary>
        private static string ToSqlLiteral(string strValue)
        {
            return "'" + (strValue == null ? "" : strValue.Trim().Replace("'","")) + "'";
        }

        public static bool ReplicationEnabled()
        {
            string strPlant						= "";
            return ReplicationEnabled(out strPlant);
        }

        /// <summary>
        /// Opens and closes a connection to MX1, then CN1, then IN1, stopping at the first one that
        /// fails. It returns true with strPlant empty when all three open. Otherwise it returns
        /// false with strPlant set to the code of the first unreachable plant.
        /// </summary>
        public static bool ReplicationEnabled(out string strPlant)
        {
            // This local hides the static cnnSQL field, so the probe never touches the connection
            // used by the lock writes. One object is reused because a closed SqlConnection accepts
            // a new ConnectionString.
            SqlConnection cnnSQL			= new SqlConnection();
            bool blnOnLine					= true;
            strPlant						= "";
            try
            {
                cnnSQL.ConnectionString		= DataManager.GetConnectionStringMX1();
                cnnSQL.Open();
                cnnSQL.Close();
                blnOnLine					= true;
            }
            catch (System.Exception)
            {
                blnOnLine					= false;
                strPlant					= "MX1";
            }

            // Each later probe runs only while every earlier one succeeded, so strPlant names
            // exactly one plant.
            if(blnOnLine)
            {
                try
                {
                    cnnSQL.ConnectionString		= DataManager.GetConnectionStringCN1();
                    cnnSQL.Open();
                    cnnSQL.Close();
                    blnOnLine				= true;
                }
                catch
                {
                    blnOnLine				= false;
                    strPlant				= "CN1";
                }
            }

            if(blnOnLine)
            {
                try
                {
                    cnnSQL.ConnectionString		= DataManager.GetConnectionStringIN1();
                    cnnSQL.Open();
                    cnnSQL.Close();
                    blnOnLine				= true;
                }
                catch (System.Exception)
                {
                    blnOnLine				= false;
                    strPlant				= "IN1";
                }
            }
            return blnOnLine;
        }

        /// <summary>
        /// Returns the newest view date for strTable and strIdValue. When no row matches, or the
        /// query or the date conversion throws, it returns DateTime.Today, which is local midnight
        /// and not a UTC instant.
        /// </summary>
        public static DateTime GetUTCDate(string strTable,string strIdValue,string strIdField,bool blnFieldIsComposite)
        {
            DateTime utcDate					= System.DateTime.MinValue;
            try
            {
                // Single quotes are stripped from the id value, not doubled, so an id such as 7'A
                // is looked up as 7A.
                string strSQLString				= STRQUERY_UTCDATES +
                    " WHERE A.tableName='" + EscapeSqlValue(strTable) + "' AND A.fieldIdValue='" + strIdValue.Replace("'","") + "' ";
                DataSet dtsData					= DataManager.ExecuteDataset(CommandType.Text,strSQLString);

                if(Tools.RowCount(dtsData) > 0)
                    utcDate						= Convert.ToDateTime(dtsData.Tables[0].Rows[0]["UTCDate"].ToString());
                else utcDate					= System.DateTime.Today;
            }
            catch{utcDate						= System.DateTime.Today;}
            return utcDate;
        }

        /// <summary>
        /// Checks the header (parent) record of strRelatedTbl rather than the record itself. It
        /// first requires every plant to be reachable, then reads the parent table, key fields and
        /// display name from TableRelations. It then compares the header table's UTCDate with the
        /// newest view date and with strOriginalUTCDate. Exceptions are swallowed, so the result is
        /// whatever Status held when the failure occurred. That is mNotChanged unless a comparison
        /// had already set it.
        /// </summary>
        public static StatusRecord HeaderHasChanged(string strRelatedTbl,string strFieldValue,string strOriginalUTCDate)
        {
            StatusRecord Status					= StatusRecord.mNotChanged;
            string strQuery;
            string strTmpList					= "";
            string strHeaderTbl					= "";
            string strUTCDateTbl				= "";
            string strPlant						= "";
            string strFieldsList				= "";
            string strHeader					= "";

            bool blnDependsonHeader				= false;
            DataSet dsData;
            DataRow drwData;
            List<string> lstFields				= null;

            try
            {
                if(ConcurrencyControl.ReplicationEnabled())
                {
                    // Only the first TableRelations row is used when several match.
                    strQuery						= "SELECT ParentTable,FieldRelated,IsComposite,Header FROM TableRelations WHERE RelatedTable='" + EscapeSqlValue(strRelatedTbl) + "'";
                    dsData							= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                    if(dsData != null && dsData.Tables.Count>0 && dsData.Tables[0].Rows.Count>0)
                    {
                        blnDependsonHeader			= true;
                        drwData						= dsData.Tables[0].Rows[0];
                        strHeaderTbl				= drwData["ParentTable"].ToString();
                        strHeader					= drwData["Header"].ToString();
                        lstFields					= new List<string>();
                        // Only the exact value "Y" marks a composite key; its field names are
                        // split on commas and are not trimmed.
                        if(drwData["IsComposite"].ToString() == "Y")
                        {
                            foreach(string strField in drwData["FieldRelated"].ToString().Split(','))
                                lstFields.Add(strField);
                        }
                        else
                            lstFields.Add(drwData["FieldRelated"].ToString());
                    }
                    else blnDependsonHeader			= false;

                    if(blnDependsonHeader)
                    {
                        strUTCDateTbl				= "";
                        strFieldsList				= "";
                        // Joins the key fields with +','+ so that SQL compares one comma-joined
                        // string. For example, fields Plant and Folio give
                        // Plant+','+Folio='MX1,45', which matches a strFieldValue passed in as
                        // "MX1,45".
                        foreach(string strfield in lstFields)
                            strFieldsList			+= strFieldsList == ""?strfield:"+','+" + strfield;
                        strQuery					= "SELECT UTCDate FROM " + strHeaderTbl +
                                                      " WHERE " + strFieldsList + "=" + ToSqlLiteral(strFieldValue);

                        dsData						= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                        if(dsData != null && dsData.Tables.Count>0 && dsData.Tables[0].Rows.Count>0)
                        {
                            drwData					= dsData.Tables[0].Rows[0];
                            strUTCDateTbl			= drwData["UTCDate"].ToString();
							
                            // An empty UTCDate, either a NULL column or no header row at all,
                            // leaves Status at mNotChanged.
                            if(strUTCDateTbl != "")
                            {
                                strQuery			= STRQUERY_UTCDATES + " WHERE A.tableName='" + EscapeSqlValue(strHeaderTbl) + "' AND A.fieldIdValue='" + strFieldValue.Replace("'","") + "'";
                                dsData				= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                                if(dsData != null && dsData.Tables.Count>0 && dsData.Tables[0].Rows.Count>0)
                                {
                                    drwData			= dsData.Tables[0].Rows[0];

                                    strTmpList		= System.DateTime.Parse(drwData["UTCDate"].ToString()).ToString("mm/dd/yyyy HH:MM");
                                    strPlant		= drwData["CvePla"].ToString();
                                    // Both dates go through the same DateTime.Parse and format
                                    // pattern before comparison. If the view's newest date differs
                                    // from the header table's date, the other plant's edit has not
                                    // arrived yet. Otherwise, if the header's date differs from
                                    // the one the caller started with, the edit is already present
                                    // locally and the result is mChangedAndReplicated.
                                    if(System.DateTime.Parse(strUTCDateTbl).ToString("mm/dd/yyyy HH:MM") != strTmpList)
                                    {
                                        Status		= StatusRecord.mChangedNotReplicated;
                                        System.Windows.Forms.MessageBox.Show("The " + strHeader + " was modified in " + strPlant + " but hasn't been replicated.","FALCOERP",
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    }
                                    else if (System.DateTime.Parse(strOriginalUTCDate).ToString("mm/dd/yyyy HH:MM") != System.DateTime.Parse(strUTCDateTbl).ToString("mm/dd/yyyy HH:MM"))
                                        Status		= StatusRecord.mChangedAndReplicated;
                                }							
                            }
                        }
                    }
                }
                else
                {
                    // With any plant unreachable, the record is treated as not safely modifiable
                    // and the user is told so.
                    Status			= StatusRecord.mChangedNotReplicated;
                    System.Windows.Forms.MessageBox.Show("There is no comunication between plants. The Record can't be modified at this time. Please, try later.","FALCOERP",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
            catch (System.Exception) {}
            return Status;
        }

        /// <summary>
        /// Decides in two stages. First, the newest view date is compared with strOrigUTCDate; no
        /// view row, or equal dates, means mNotChanged. Second, when they differ, the record's own
        /// UTCDate is read to see whether the change has reached this table. For composite keys,
        /// strIdField and strIdValue are parallel comma lists.
        /// </summary>
        public static StatusRecord RecordHasChanged(string strTable,string strIdValue,string strIdField,bool blnFieldIsComposite,string strOrigUTCDate)
        {
            DataSet dsData;
            bool blnChanged			= false;
            bool blnChangedReplica	= false;
            // Starts pessimistic so that any exception caught below reports the record as changed
            // and not replicated.
            StatusRecord Status		= StatusRecord.mChangedNotReplicated;
            string strUTCDate		= "";
            string strPlant			= "";
            string strUTCDateTbl		= "";
            string strMessage		= "";
            string strQuery			= "";
            // Minutes the user is asked to wait; it stays 15 if the server time query returns no
            // row.
            int intMinRemain		= 15;

            try
            {				
                strQuery				= STRQUERY_UTCDATES +
                    " WHERE A.tableName='" + EscapeSqlValue(strTable) + "' AND A.fieldIdValue='" + strIdValue.Replace("'","") + "'";
                dsData					= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                if(Tools.RowCount(dsData) > 0)
                {
                    strUTCDate			= Convert.ToDateTime(dsData.Tables[0].Rows[0]["UTCDate"].ToString()).ToString();
                    strPlant			= dsData.Tables[0].Rows[0]["CvePla"].ToString();
                    try
                    {
                        // Both sides are normalized through Convert.ToDateTime().ToString(), so
                        // format differences in the caller's string do not count as a change. An
                        // unparseable original date counts as changed.
                        blnChanged		= Convert.ToDateTime(strOrigUTCDate).ToString() != strUTCDate;
                    }
                    catch
                    {
                        blnChanged		= true;
                    }
                }

                if(blnChanged)
                {
                    // The short name "TO" is stored in the view, but the physical table read here
                    // is TradeOrd.
                    if(strTable=="TO") strTable	= "TradeOrd";
                    strQuery				= "SELECT UTCDate FROM " + strTable + " WHERE ";
                    if(!blnFieldIsComposite)
                        strQuery			+= strIdField + "=" + ToSqlLiteral(strIdValue);
                    else
                    {
                        string strCondition	= "";
                        // Fields and values are paired by index. A value list shorter than the
                        // field list throws IndexOutOfRangeException, which the outer catch turns
                        // into mChangedNotReplicated.
                        string[] arrFields	= strIdField.Split(',');
                        string[] arrValues	= strIdValue.Split(',');
                        // The 1=1 seed lets every pair be appended with a leading AND. For
                        // example, "Plant,Folio" and "MX1,45" give 1=1 AND Plant='MX1' AND
                        // Folio='45'.
                        strCondition		= "1=1";
                        for(int i=0;i<arrFields.Length;i++)
                            strCondition	+= " AND " + arrFields[i]+ "=" + ToSqlLiteral(arrValues[i]);

                        strQuery			+= strCondition;
                    }

                    dsData					= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                    if(Tools.RowCount(dsData) > 0)
                    {
                        strUTCDateTbl		= Convert.ToDateTime(dsData.Tables[0].Rows[0]["UTCDate"].ToString()).ToString();
                        // The change counts as replicated when the table's date equals the view's
                        // newest date. A missing table row is also treated as replicated.
                        blnChangedReplica	= strUTCDate != strUTCDateTbl?false:true;
                    }
                    else blnChangedReplica	= true;

                    if(blnChangedReplica) Status	= StatusRecord.mChangedAndReplicated;
                    else
                    {
                        Status				= StatusRecord.mChangedNotReplicated;
                        // The server's GETUTCDATE is used, not the client clock, so the wait is
                        // measured on the same clock that stamps UTCDate.
                        strQuery			= "SELECT GETUTCDATE() CurrentUTC";
                        dsData				= DataManager.ExecuteDataset(CommandType.Text,strQuery);
                        if(Tools.RowCount(dsData) > 0)
                        {
                            DateTime UTCNow	= System.DateTime.Parse(dsData.Tables[0].Rows[0][0].ToString());
                            DateTime UTCDate	= System.DateTime.Parse(strUTCDate);
                            TimeSpan span	= UTCNow.Subtract(UTCDate);
                            // The view date plus 15 minutes gives the wait, with elapsed time
                            // rounded up to whole minutes. Example: view date 10:00:00 and server
                            // time 10:06:30 give 6.5 minutes, rounded to 7, so 8 minutes remain.
                            intMinRemain	= 15 - (int)System.Math.Ceiling(span.TotalMinutes);
                        }
                        // A negative remainder means more than 15 minutes have passed without
                        // replication, so the user is sent to IT instead of being told to wait.
                        if(intMinRemain >= 0)
                            strMessage		= "The record was modified in " + strPlant + " but hasn't been replicated, please, wait around " + intMinRemain.ToString() + " min and try again.";
                        else strMessage		= "There is a problem with the replication process. Contact IT Department.";
                        UserMsgBox.ShowMsgStop(strMessage);
                    }
                }
                else Status				= StatusRecord.mNotChanged;					
            }
            catch(System.Exception)
            {
                Status					= StatusRecord.mChangedNotReplicated;
            }
            return Status;
        }

        /// <summary>
        /// Forwards with no timeout and an empty message.
        /// </summary>
        public static bool CheckLocking(ref LocksManager lockMngr, string strTableName, string strFieldIdName,
                                        string strFieldIdValue,string strIsComposite, string strUserLock, 
                                        string strNodeLock, string strModule, bool blnNoAditionalCondition, string strTypeId)
        {
            return CheckLocking(ref lockMngr, strTableName, strFieldIdName, strFieldIdValue, strIsComposite,
                                strUserLock, strNodeLock, strModule, 0, "", blnNoAditionalCondition, strTypeId);
        }
        
        /// <summary>
        /// Forwards with no timeout, an empty message and blnNoAditionalCondition false.
        /// </summary>
        public static bool CheckLocking(ref LocksManager lockMngr, string strTableName, string strFieldIdName,
                                        string strFieldIdValue,string strIsComposite, string strUserLock, 
                                        string strNodeLock, string strModule, string strTypeId)
        {
            return CheckLocking(ref lockMngr, strTableName, strFieldIdName, strFieldIdValue, strIsComposite,
                                strUserLock, strNodeLock, strModule, 0, "", false, strTypeId);
        }

        /// <summary>
        /// Returns true when the record is locked and the user has been shown the lock message.
        /// Otherwise it locks the record through lockMngr and returns false. lockMngr is passed by
        /// ref so that a manager created here stays with the caller for later calls and for
        /// UnLockRecord or ReleaseLocks.
        /// </summary>
        public static bool CheckLocking(ref LocksManager lockMngr, string strTableName, string strFieldIdName,
                                        string strFieldIdValue,string strIsComposite, string strUserLock, 
                                        string strNodeLock, string strModule, int intTimeOut, string strMessage, bool blnNoAditionalCondition, string strTypeId)
        {
            bool blnIsLocked						= false;

            if(lockMngr == null)
                lockMngr							= new LocksManager(Minono.g_SystemCode,strTableName, strFieldIdName, strFieldIdValue,strIsComposite, strUserLock, strNodeLock, strModule,intTimeOut,strMessage,blnNoAditionalCondition,strTypeId);
            else
            {
                // A reused manager always takes the new id value. Field name and composite flag
                // change only when the table changes, so for the same table the earlier field
                // settings are kept.
                lockMngr.FieldIdValue				= strFieldIdValue;
                if(lockMngr.TableName != strTableName)
                {
                    lockMngr.TableName				= strTableName;
                    lockMngr.FieldIdName			= strFieldIdName;
                    lockMngr.IdIsComp				= strIsComposite;
                }
            }

            // The message is cleared after display so the next check on this manager does not show
            // a stale text.
            if(lockMngr.IsLocked)
            {
                blnIsLocked							= true;
                UserMsgBox.ShowMsgStop(lockMngr.Message);
                lockMngr.Message					= "";
            }
            else
            {
                lockMngr.LockRecord();
                blnIsLocked							= false;
            }

            return blnIsLocked;
        }

        /// <summary>
        /// Releases the manager's lock, then returns the record's newest view date as read by
        /// GetUTCDate after the release. A null manager returns DateTime.Today.
        /// </summary>
        public static DateTime UnLockRecord(LocksManager locksMngr, bool blnEnforce, string strLocksTable)
        {
            DateTime UTCDate;

            if(locksMngr != null)
            {
                locksMngr.UnLockRecord(blnEnforce, strLocksTable);

                UTCDate							= ConcurrencyControl.GetUTCDate(locksMngr.TableName, 
                    locksMngr.FieldIdValue, locksMngr.FieldIdName, 
                    locksMngr.IdIsComp =="Y");
            }
            else UTCDate							= System.DateTime.Today;
            
            return UTCDate;
        }

        /// <summary>
        /// Returns true when another user or another computer holds a lock on the record. A lock
        /// held by the same user on the same computer does not block, and the lock is then taken or
        /// kept through LockRecord.
        /// </summary>
        public static bool CheckLocking(string strTable, string strIdValue, string strIdName, 
                                        string strUsr, string strComputer, string strModule)
        {
            bool blnBlocked					= false;
            string strSQLString				= "";
            DataSet dsData;

            strSQLString					= "SELECT A.Location,A.userLock,A.nodeLock,A.dateLock,dbo.fn_ElapsedTime(A.dateLock,GETUTCDATE()) AS elapsed " + 
                "  FROM dbo.TableLocks_View A WHERE A.tableName = '" + EscapeSqlValue(strTable) + "' AND A.fieldIdValue = '" + EscapeSqlValue(strIdValue) + "' ";
            dsData							= DataManager.ExecuteDataset(CommandType.Text,strSQLString);
            if(Tools.RowCount(dsData) > 0)
            {
                // Only the first lock row is compared; both user and node must match for the lock
                // to count as the caller's own.
                if(strUsr != dsData.Tables[0].Rows[0]["userLock"].ToString() || strComputer != dsData.Tables[0].Rows[0]["nodeLock"].ToString())
                {
                    blnBlocked				= true;
                }
            }
            if(!blnBlocked)  //Este objeto no esta bloqueado actualmente, por lo que bloqueo el registro para el usuario en cuestion
            {
                LockRecord(strTable, strIdValue, strIdName, strUsr, strComputer, strModule);
            }
            return blnBlocked;
        }

        /// <summary>
        /// Inserts a lock row into dbo.TableLocksMX1 only when this user and computer do not
        /// already hold one for the record, so repeated calls add no duplicates. The row is written
        /// with idIsComp 'N' and an empty module.
        /// </summary>
        public static void LockRecord(string strTable, string strIdValue, string strIdName, string strUsr, string strComputer, string strModule)
        {
            string		strSQLString						= "";
            string		strTableLck							= "dbo.TableLocksMX1";
            DataSet		dsData;

            strSQLString = "SELECT *  FROM  " + strTableLck + "  WHERE  tableName = '" + EscapeSqlValue(strTable) + "'  AND fieldIdValue = '" + EscapeSqlValue(strIdValue) + "' AND userLock='" + EscapeSqlValue(strUsr) + "' AND nodeLock='" + EscapeSqlValue(strComputer) + "'";		
            dsData = DataManager.ExecuteDataset(CommandType.Text,strSQLString);
            if(Tools.RowCount(dsData) == 0)
            {
                DataManager.OpenConnection(ref cnnSQL, ref sqtTrans);
                strSQLString	= "INSERT INTO  " + strTableLck + " (tableName,fieldIdName,fieldIdValue,idIsComp,userLock,nodeLock,module) " +
                    " Values ('" + EscapeSqlValue(strTable) + "','" + EscapeSqlValue(strIdName) + "','" + EscapeSqlValue(strIdValue) + "','N','" + EscapeSqlValue(strUsr) + "','" + EscapeSqlValue(strComputer) + "','') ";
                DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTrans, CommandType.Text, strSQLString);		
                DataManager.Commit (ref cnnSQL, ref sqtTrans);						
            }	
        }

        /// <summary>
        /// Deletes only the lock row owned by this user and computer. Locks held by others are left
        /// alone, and nothing is opened when no such row exists.
        /// </summary>
        public static void UnLockRecord(string strTable, string strIdValue, string strIdName, string strUsr, string strComputer, string strModule)
        {
            string		strSQLString						= "";
            string		strTableLck							= "dbo.TableLocksMX1";	
            DataSet		dsData;

            strSQLString = "SELECT *  FROM  " + strTableLck + "  WHERE  tableName = '" + EscapeSqlValue(strTable) + "'  AND fieldIdValue = '" + EscapeSqlValue(strIdValue) + "' AND userLock='" + EscapeSqlValue(strUsr) + "' AND nodeLock='" + EscapeSqlValue(strComputer) + "' "; 
            dsData = DataManager.ExecuteDataset(CommandType.Text,strSQLString);
            if(Tools.RowCount(dsData) > 0)
            {
                DataManager.OpenConnection(ref cnnSQL, ref sqtTrans);
                strSQLString = "DELETE FROM  " + strTableLck + "  WHERE  tableName = '" + EscapeSqlValue(strTable) + "'  AND fieldIdValue = '" + EscapeSqlValue(strIdValue) + "' AND userLock='" + EscapeSqlValue(strUsr) + "' AND nodeLock='" + EscapeSqlValue(strComputer) + "' ";
                DataManager.ExecuteNonQueryWithTrans(ref cnnSQL, ref sqtTrans, CommandType.Text, strSQLString);		
                DataManager.Commit (ref cnnSQL, ref sqtTrans);							
            }
        }

        /// <summary>
        /// Unlocks each non-null manager with blnEnforce false and an empty lock-table name, then
        /// empties the list so the same locks are not released a second time.
        /// </summary>
        public static void ReleaseLocks(List<LocksManager> lckLocks)
        {
            if(lckLocks != null)
            {
                foreach(LocksManager lckLock in lckLocks)
                {
                    if(lckLock != null)
                        UnLockRecord(lckLock,false,"");
                }
                lckLocks.Clear();
            }
        }
    }
}
