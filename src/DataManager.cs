/*
 * Static helpers wrap SqlClient so callers pick a target database by enum member, open connections
 * and transactions, run commands, and get back a row count, a DataSet or a single value. Overloads
 * that take a DataBaseName rebuild the shared static strConnectionString only when the member
 * differs from dbLastDBName. They then open a new SqlConnection on that string and pass it to a
 * connection overload, which runs PrepareCommand and closes the connection when it finishes.
 * Transaction overloads leave the connection open, and the caller ends the work with Commit or
 * Rollback, both of which close it. Stored-procedure overloads fetch a parameter set and copy the
 * caller's values into it by position. strConnectionString and dbLastDBName are static, so every
 * caller in the process shares the last database chosen.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MINONO.Shared
{
    /// <summary>
    /// The DataManager class implements a light access layer to make common data
    /// access tasks easier.  Specifically, this class
    /// allows the developer to:
    /// - open connections and transactions against the configured databases
    /// - simply create and assign SqlParameter parameters
    /// - assign parameter values to a stored procedure command without needing to explicitly set the 
    ///   value of each parameter
    /// 
    /// To execute the following command using the DataManager:
    ///     UPDATE Products SET UnitsInStock=UnitsInStock - 1 WHERE ProductID=95 AND UnitsInStock > 0
    ///     
    ///     DataManager.ExecuteNonQuery(DataBaseName.Current,CommandType.Text,updateSql);
    /// </summary>
    /// 
    public abstract class DataManager
    {
        //Database Configuration Settings
        private static DataBaseName dbLastDBName = DataBaseName.None;
        //ConnectionString Variable

        public static string strConnectionString = "";
        /// <summary>
        /// These three strings are filled only by the matching ReadDatabaseConfigSettingMX1, CN1
        /// and IN1 methods and returned by the GetConnectionString methods. The command helpers
        /// here always use strConnectionString instead.
        /// </summary>
        public static string strConnectionStringMX1 = "";
        public static string strConnectionStringCN1 = "";
        public static string strConnectionStringIN1 = "";
        /// <summary>
        /// strServerName, strDatabaseName and strPassword are assigned by the MX1, CN1 and IN1
        /// readers below.
        /// </summary>
        public static string strServerName = "";
        public static string strDatabaseName = "";
        public static string strUserName = "";
        public static string strPassword = "";

        /// <summary>
        /// Current builds on the global initial catalog. LOCKSMX1, LOCKSCN1 and LOCKSIN1 keep that
        /// catalog but take the server from an app setting. Every other member resolves its own
        /// catalog name. None is the starting value of dbLastDBName, so the first call with any
        /// other member builds a string; a call with None while dbLastDBName is still None skips
        /// the build.
        /// </summary>
        public enum DataBaseName
        {
            Current,
            TCM,
            TMS,
            FSM,
            FALCOERP,
            CRSSerial,
            MINONO,
            ATTEND,
            LOCKSMX1,
            LOCKSCN1,
            LOCKSIN1,
            PRODCAT,
            MASTER,
            None
        }

        private enum SqlConnectionOwnership
        {
            /// <summary>Connection is owned and managed by DataManager</summary>
            Internal,
            /// <summary>Connection is owned and managed by the caller</summary>
            External
        }


        #region private utility methods & constructors

        /// <summary>
        /// Adds each parameter to the command in array order. The array must not be null, because
        /// foreach would throw; PrepareCommand checks for that before calling here.
        /// </summary>
        private static void AttachParameters(SqlCommand command, SqlParameter[] commandParameters)
        {
            foreach (SqlParameter p in commandParameters)
            {
                //check for derived output value with no value assigned
                if (p.Direction == ParameterDirection.InputOutput && p.Value == null)
                {
                    // SqlClient treats a parameter whose Value is C# null as not supplied, so an
                    // InputOutput parameter left unset is sent as SQL NULL instead.
                    p.Value = DBNull.Value;
                }

                command.Parameters.Add(p);
            }
        }

        /// <summary>
        /// This method assigns the given parameter values to an array of SqlParameters
        /// </summary>
        /// <param name="commandParameters">Array of SqlParameters to be assigned values</param>
        /// <param name="parameterValues">The SqlParameters used to hold the stored procedure's parameter values</param>
        private static void AssignParameterValues(SqlParameter[] commandParameters, SqlParameter[] parameterValues)
        {
            // When both arrays are null there is nothing to copy, and the target parameters keep
            // whatever values they had.
            if ((commandParameters == null) && (parameterValues == null))
            {
                //Do nothing if we get no data
                return;
            }
            else if (commandParameters.Length != parameterValues.Length)
            {
                // Values are matched by position, not by name, so the two arrays must be exactly
                // the same length.
                throw new ArgumentException("Parameter count does not match Parameter Value count.");
            }
            else
            {
                // Only Value is copied; the target's name, type and direction stay as they are.
                // For example, targets {@Id, @Qty} and sources carrying 95 and 1 give @Id=95 and
                // @Qty=1, whatever names the source parameters have.
                for (int i = 0, j = commandParameters.Length - 1; i <= j; i++)
                {
                    // Set the sqlparameter objects with the new values
                    commandParameters[i].Value = parameterValues[i].Value;
                }
            }
        }

        /// <summary>
        /// Puts a command into a runnable state. It opens the connection only if it is not already
        /// Open, binds the text and type, attaches the transaction if one is given, and attaches
        /// the parameters. Every execute helper in the class goes through here.
        /// </summary>
        private static void PrepareCommand(
            SqlCommand command,
            SqlConnection connection,
            SqlTransaction transaction,
            CommandType commandType,
            string commandText,
            SqlParameter[] commandParameters)
        {
            //open the connection if required
            if (connection.State != ConnectionState.Open)
                connection.Open();

            //Setup the command
            command.Connection = connection;
            command.CommandText = commandText;

            // SqlClient refuses to run a command on a connection with a pending local transaction
            // unless the command carries that transaction. The transaction overloads pass theirs
            // in here, and null leaves the property unset.
            if ((transaction != null))
                command.Transaction = transaction;

            command.CommandType = commandType;

            // Null means a call without parameters; passing it on would make the foreach in
            // AttachParameters throw.
            if (commandParameters != null)
                AttachParameters(command, commandParameters);

            return;
        }

        #endregion private utility methods & constructors

        //This Function get the Real Database Name from Storing Desired Names in config table by its integral name
        public static string GetRealDatabaseNameFromConfig(DataBaseName DBName)
        {
            string strKEYPARM = "";
            string strActualDB = "";
            // The lookup key is the enum member name followed by DB, so FSM becomes FSMDB.
            strKEYPARM = DBName.ToString() + "DB";
            try
            {
                // The key is matched against CvePar in the Config table and the ValPar of the
                // first row is returned. The query goes through the Current database. If another
                // database was built last, the nested ExecuteDataset rebuilds the Current string
                // first, and ReadDatabaseConfigSetting overwrites it again once this returns.
                strActualDB = ExecuteScalar(CommandType.Text, "SELECT ValPar FROM Config WHERE CvePar=@CvePar",
                    new SqlParameter[] { new SqlParameter("@CvePar", strKEYPARM) }).ToString();
            }
            catch (Exception exp)
            {
                // A missing row makes ExecuteScalar return null, and ToString then throws. So a
                // missing key gives an empty string, just as a failed query does.
                strActualDB = "";
            }
            return strActualDB;
        }

        //Function to Open Connection to Database
        public static void OpenConnection(ref SqlConnection Connection)
        {
            // Uses DataBaseName.Current.
            OpenConnection(DataBaseName.Current, ref Connection);
        }

        /// <summary>
        /// Rebuilds strConnectionString only when DBName differs from the database built last. The
        /// new connection is handed back through the ref parameter already open, and the caller
        /// must close it. On failure, the one known SqlClient message becomes Database Connection
        /// Failed; any other error is rethrown as a plain Exception carrying only its message.
        /// </summary>
        public static void OpenConnection(DataBaseName DBName, ref SqlConnection Connection)
        {
            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);
            try
            {
                Connection = new SqlConnection(strConnectionString);
                Connection.Open();
            }
            catch (Exception Ex)
            {
                // This is an exact, case-sensitive string match, so any other wording of a
                // connection error takes the else branch.
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
        }

        public static void OpenConnection(ref SqlConnection Connection, ref SqlTransaction SQLTrans)
        {
            // Uses DataBaseName.Current.
            OpenConnection(DataBaseName.Current, ref Connection, ref SQLTrans);
        }

        /// <summary>
        /// Opens a connection like the overload above and starts a ReadUncommitted transaction on
        /// it, so reads in this transaction can see rows that other sessions have not committed
        /// yet. The caller must finish with Commit or Rollback, which also close the connection.
        /// </summary>
        public static void OpenConnection(DataBaseName DBName, ref SqlConnection Connection, ref SqlTransaction SQLTrans)
        {
            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);
            try
            {
                Connection = new SqlConnection(strConnectionString);
                Connection.Open();
                SQLTrans = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
        }
        /// <summary>
        /// Opens the connection and starts a ReadUncommitted transaction in the same way as the
        /// three-argument overload.
        /// </summary>
        public static void OpenConnection(DataBaseName DBName, ref SqlConnection Connection, ref SqlTransaction SQLTrans, ref string TransName)
        {
            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);
            try
            {
                Connection = new SqlConnection(strConnectionString);
                Connection.Open();
                SQLTrans = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Servoer does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
        }
        public static int ExecuteNonQueryWithTrans(ref SqlConnection SQLCon, ref SqlTransaction SQlTrans, CommandType commandType, string commandText)
        {
            // Passes null for the parameters. The ref connection and transaction are handed on
            // unchanged, and the overload does not replace them.
            return ExecuteNonQueryWithTrans(SQLCon, SQlTrans, commandType, commandText, (SqlParameter[])null);
        }

        /// <summary>
        /// Commits first and only then closes the connection. If Commit throws, Close is not
        /// reached and the error is rethrown as a plain Exception.
        /// </summary>
        public static void Commit(ref SqlConnection SQLConnection, ref SqlTransaction SQLTrans)
        {
            try
            {
                SQLTrans.Commit();
                SQLConnection.Close();
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Rolls back first and only then closes the connection. A failure in either step skips the
        /// rest of the block and is rethrown as a plain Exception.
        /// </summary>
        public static void Rollback(ref SqlConnection SQLConnection, ref SqlTransaction SQLTrans)
        {
            try
            {
                SQLTrans.Rollback();
                SQLConnection.Close();
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Same as Rollback above, except that an error other than the known connection message
        /// throws strExceptionMsg. The caller's own error text surfaces instead of the rollback
        /// error's text.
        /// </summary>
        public static void Rollback(string strExceptionMsg, ref SqlConnection SQLConnection, ref SqlTransaction SQLTrans)
        {
            try
            {
                SQLTrans.Rollback();
                SQLConnection.Close();
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(strExceptionMsg);
            }
        }
        public static int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            // The overloads without a connection or a transaction all end in the
            // DBName-and-parameters version, with Current and null parameters as the defaults.
            return ExecuteNonQuery(DataBaseName.Current, commandType, commandText, (SqlParameter[])null);
        }

        public static int ExecuteNonQuery(CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            return ExecuteNonQuery(DataBaseName.Current, commandType, commandText, commandParameters);
        }

        public static int ExecuteNonQuery(DataBaseName DBName, CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(DBName, commandType, commandText, (SqlParameter[])null);
        }

        public static int ExecuteNonQuery(DataBaseName DBName, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            // The connection opened here is closed by the connection overload below, whether the
            // command succeeds or throws.
            SqlConnection SQLConnection;

            // The rebuild is skipped when DBName matches the database built last, so the string is
            // reused for repeated calls to the same database.
            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);

            // A failure to open is reported here, before any command exists; the closing done by
            // the connection overload covers only failures after this point.
            try
            {
                SQLConnection = new SqlConnection(strConnectionString);
                SQLConnection.Open();
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
            // Ownership of the open connection passes to the overload below.
            return ExecuteNonQuery(SQLConnection, commandType, commandText, commandParameters);
        }

        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText)
        {
           return ExecuteNonQuery(connection, commandType, commandText, (SqlParameter[])null);
        }

        /// <summary>
        /// Closes the connection it is given, on success and on failure. A caller that needs the
        /// connection to stay open should use the transaction overloads instead. CommandTimeout is
        /// in seconds, so 900 allows fifteen minutes.
        /// </summary>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();
            command.CommandTimeout = 900;
            try
            {
                int retval;
                // With no transaction attached, the command runs on its own. It will be rejected
                // if the connection already has a pending local transaction.
                SqlTransaction transaction = null;
                PrepareCommand(command, connection, transaction, commandType, commandText, commandParameters);
                retval = command.ExecuteNonQuery();
                // A SqlParameter can belong to only one parameter collection at a time. Clearing
                // it here lets the caller attach the same array to another command.
                command.Parameters.Clear();
                connection.Close();
                return retval;
            }
            catch (Exception ex)
            {
                connection.Close();
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction with a 220-second timeout and leaves the connection
        /// open on success and on failure. After an error, the caller is expected to call Rollback,
        /// which also closes the connection.
        /// </summary>
        public static int ExecuteNonQueryWithTrans(SqlConnection connection, SqlTransaction SQLTrans, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();
            try
            {
                PrepareCommand(command, connection, SQLTrans, commandType, commandText, commandParameters);
                command.Transaction = SQLTrans;
                command.CommandTimeout = 220;
                int retval = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return retval;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw ex;
            }
        }

        /// <summary>
        /// With values given, the procedure's parameter set is fetched from SqlHelperParameterCache
        /// by connection string and procedure name, the values are copied in by position, and the
        /// procedure runs. With none, it runs without parameters. Both paths close the connection.
        /// </summary>
        public static int ExecuteNonQuery(SqlConnection connection, string spName, params SqlParameter[] parameterValues)
        {
            if ((parameterValues != null) && (parameterValues.Length > 0))
            {
                // The values must match the procedure's parameters in count and order, or
                // AssignParameterValues throws ArgumentException.
                SqlParameter[] commandParameters = SqlHelperParameterCache.GetSpParameterSet(connection.ConnectionString, spName);
                AssignParameterValues(commandParameters, parameterValues);
                return ExecuteNonQuery(connection, CommandType.StoredProcedure, spName, commandParameters);
            }
            else
            {
                return ExecuteNonQuery(connection, CommandType.StoredProcedure, spName);
            }
        }

        /// <summary>
        /// Execute a SqlCommand (that returns no resultset) against the specified SqlTransaction.
        /// </summary>
        /// <param name="transaction">A valid SqlTransaction</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <returns>An int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText)
        {
            // Because the null is typed as SqlParameter[], the params overload receives a null
            // array rather than an array holding one null, and PrepareCommand then attaches
            // nothing.
            SqlParameter[] commandParameters = null;
            return ExecuteNonQuery(transaction, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Runs on the transaction's own connection and does not close it, so the caller can run
        /// more commands before Commit or Rollback.
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();

            try
            {
                PrepareCommand(command, transaction.Connection, transaction, commandType, commandText, commandParameters);
                int retval = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return retval;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Same lookup and positional copy as the connection version, but the command runs inside
        /// the transaction and the connection stays open.
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction transaction, string spName, params SqlParameter[] parameterValues)
        {
            if ((parameterValues != null) && (parameterValues.Length > 0))
            {
                SqlParameter[] commandParameters = SqlHelperParameterCache.GetSpParameterSet(transaction.Connection.ConnectionString, spName);
                AssignParameterValues(commandParameters, parameterValues);
                return ExecuteNonQuery(transaction, CommandType.StoredProcedure, spName, commandParameters);
            }
            else
            {
                return ExecuteNonQuery(transaction, CommandType.StoredProcedure, spName);
            }
        }

        #region WithOutTran

        /// <summary>
        /// These overloads without a connection fill in Current and null parameters, then end in
        /// the DBName-and-parameters version.
        /// </summary>
        public static DataSet ExecuteDataset(CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteDataset(DataBaseName.Current, commandType, commandText, commandParameters);
        }

        public static DataSet ExecuteDataset(CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            return ExecuteDataset(DataBaseName.Current, commandType, commandText, commandParameters);
        }

        public static DataSet ExecuteDataset(DataBaseName DBName, CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteDataset(DBName, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Opens a new connection in the same way as the ExecuteNonQuery counterpart; the overload
        /// it calls closes it.
        /// </summary>
        public static DataSet ExecuteDataset(DataBaseName DBName, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlConnection SQLConnection;

            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);

            try
            {
                SQLConnection = new SqlConnection(strConnectionString);
                SQLConnection.Open();
            }
            catch (Exception Ex)
            {
                if (Ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(Ex.Message);
            }
            return ExecuteDataset(SQLConnection, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// May rebuild strConnectionString, but the command runs on the connection that was passed
        /// in. The rebuilt string therefore affects only later calls.
        /// </summary>
        public static DataSet ExecuteDataset(DataBaseName DBName, SqlConnection connection, CommandType commandType, string commandText)
        {
            if (DBName != dbLastDBName)
                ReadDatabaseConfigSetting(DBName);
            SqlParameter[] commandParameters = null;
            return ExecuteDataset(connection, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// The connection is already open when the adapter fills, so Fill leaves it open, and it is
        /// closed explicitly afterwards. A batch that returns several result sets gives one table
        /// per set, in order.
        /// </summary>
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();
            command.CommandTimeout = 900;
            DataSet ds = new DataSet();
            try
            {
                SqlTransaction transaction = null;
                PrepareCommand(command, connection, transaction, commandType, commandText, commandParameters);
                SqlDataAdapter da = new SqlDataAdapter(command);
                da.Fill(ds);
                command.Parameters.Clear();
                // The caller's connection is closed after the fill, or when it fails.
                connection.Close();
                return ds;
            }
            catch (Exception ex)
            {
                connection.Close();
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(ex.Message);
            }


        }

        /// <summary>
        /// Only the path without values goes through the DBName overload and so may rebuild
        /// strConnectionString. The path with values uses the connection's own string to fetch the
        /// parameter set.
        /// </summary>
        public static DataSet ExecuteDataset(DataBaseName DBName, SqlConnection connection, string spName, params SqlParameter[] parameterValues)
        {

            if ((parameterValues != null) && (parameterValues.Length > 0))
            {
                SqlParameter[] commandParameters = SqlHelperParameterCache.GetSpParameterSet(connection.ConnectionString, spName);
                AssignParameterValues(commandParameters, parameterValues);

                return ExecuteDataset(connection, CommandType.StoredProcedure, spName, commandParameters);
            }
            else
            {
                return ExecuteDataset(DBName, connection, CommandType.StoredProcedure, spName);
            }
        }

        #endregion WithOutTran

        #region WithTran

        public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteDataset(transaction, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Fills through the transaction's connection with a 900-second timeout and leaves that
        /// connection open.
        /// </summary>
        public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();
            command.CommandTimeout = 900;
            DataSet ds = new DataSet();
            try
            {
                PrepareCommand(command, transaction.Connection, transaction, commandType, commandText, commandParameters);
                SqlDataAdapter da = new SqlDataAdapter(command);
                ds = new DataSet();
                da.Fill(ds);
                command.Parameters.Clear();
                // The transaction's connection stays open, so the caller can go on and then Commit
                // or Rollback, which close it.
                return ds;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Fetches the parameter set with the transaction connection's string, copies the values by
        /// position and fills inside the transaction.
        /// </summary>
        public static DataSet ExecuteDataset(SqlTransaction transaction, string spName, params SqlParameter[] parameterValues)
        {
            if ((parameterValues != null) && (parameterValues.Length > 0))
            {
                SqlParameter[] commandParameters = SqlHelperParameterCache.GetSpParameterSet(transaction.Connection.ConnectionString, spName);
                AssignParameterValues(commandParameters, parameterValues);

                return ExecuteDataset(transaction, CommandType.StoredProcedure, spName, commandParameters);
            }
            else
            {
                return ExecuteDataset(transaction, CommandType.StoredProcedure, spName);
            }
        }

        public static DataSet ExecuteDatasetWithTrans(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteDatasetWithTrans(connection, transaction, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Uses the given connection and transaction and sets no CommandTimeout, so SqlCommand's
        /// default of 30 seconds applies. The connection stays open for Commit or Rollback.
        /// </summary>
        public static DataSet ExecuteDatasetWithTrans(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand();
            DataSet ds = new DataSet();
            try
            {
                PrepareCommand(command, connection, transaction, commandType, commandText, commandParameters);
                SqlDataAdapter da = new SqlDataAdapter(command);
                da.Fill(ds);
                command.Parameters.Clear();
                return ds;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Server does not exist or access denied.")
                {
                    throw new Exception("Database Connection Failed");
                }
                else
                    throw new Exception(ex.Message);
            }
        }
        #endregion WithTran

        /// <summary>
        /// Defaults to Current and no parameters.
        /// </summary>
        public static object ExecuteScalar(CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteScalar(DataBaseName.Current, commandType, commandText, commandParameters);
        }
        public static object ExecuteScalar(DataBaseName DBName, CommandType commandType, string commandText)
        {
            SqlParameter[] commandParameters = null;
            return ExecuteScalar(DBName, commandType, commandText, commandParameters);
        }
        public static object ExecuteScalar(CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            return ExecuteScalar(DataBaseName.Current, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Loads the whole result through ExecuteDataset and returns the first column of the first
        /// row of the first table. For example, SELECT COUNT(*) FROM Products gives one table with
        /// one row, and the boxed count is returned. With no table or no row it returns null; a
        /// NULL cell comes back as DBNull.Value, not null.
        /// </summary>
        public static object ExecuteScalar(DataBaseName DBName, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            object retVal = null;
            DataSet ds = ExecuteDataset(DBName, commandType, commandText, commandParameters);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    retVal = ds.Tables[0].Rows[0][0];
            }
            ds = null;
            return retVal;
        }

        /// <summary>
        /// Same first-cell rule as ExecuteScalar, but it runs inside the caller's transaction
        /// without parameters and leaves the connection open.
        /// </summary>
        public static object ExecuteScalarWithTrans(SqlConnection connection, SqlTransaction SQLTrans, CommandType commandType, string commandText)
        {
            object retVal = null;
            DataSet ds = ExecuteDatasetWithTrans(connection, SQLTrans, commandType, commandText);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    retVal = ds.Tables[0].Rows[0][0];
            }
            ds = null;
            return retVal;
        }

        /// <summary>
        /// Builds the connection string for the given database from the global application settings.
        /// The actual database name is taken from the global settings, else from the config table,
        /// else the enum name itself is used.
        /// </summary>
        /// <param name="DBName"></param>
        public static void ReadDatabaseConfigSetting(DataBaseName DBName)
        {
            // Stays empty unless a global setting, the Config table or the enum name supplies a
            // catalog.
            string realDatabase = "";
            try
            {
                //This part is used for Hardcoding settings for MX1, CN1, and IN1
                if (DBName == DataBaseName.Current)
                {
                    strConnectionString = "application name = " + Minono.g_SystemCode + "; connection lifetime = 900;"
                  + "data source = " + Minono.g_strWSID + "; server = " + Minono.g_strServerName + "; initial catalog = " + Minono.g_strInitialCatalog
                  + "; persist security info = False; user id = " + Minono.g_strUID + "; pwd = " + Minono.g_strPwd + ";"
                  + "workstation id = " + Minono.g_strUserName + "; max pool size = 200; min pool size = 10; pooling = yes; packet size = 4096; Enlist = false;";
                }
                else if (DBName == DataBaseName.LOCKSMX1)
                {
                    // The three LOCKS members share the Current catalog and credentials and differ
                    // only in the server, read from the serverMX1, serverCN1 or serverIN1 app
                    // setting. A missing key returns null, which concatenates as an empty server
                    // value.
                    strConnectionString = "application name = " + Minono.g_SystemCode + "; connection lifetime = 900;"
                   + "data source = " + Minono.g_strWSID + "; server = " + System.Configuration.ConfigurationManager.AppSettings.Get("serverMX1") + "; initial catalog = " + Minono.g_strInitialCatalog
                   + "; persist security info = False; user id = " + Minono.g_strUID + "; pwd = " + Minono.g_strPwd + ";"
                   + "workstation id = " + Minono.g_strUserName + "; max pool size = 200; min pool size = 10; pooling = yes; packet size = 4096; Enlist = false;";

                }
                else if (DBName == DataBaseName.LOCKSCN1)
                {
                    strConnectionString = "application name = " + Minono.g_SystemCode + "; connection lifetime = 900;"
                   + "data source = " + Minono.g_strWSID + "; server = " + System.Configuration.ConfigurationManager.AppSettings.Get("serverCN1") + "; initial catalog = " + Minono.g_strInitialCatalog
                   + "; persist security info = False; user id = " + Minono.g_strUID + "; pwd = " + Minono.g_strPwd + ";"
                   + "workstation id = " + Minono.g_strUserName + "; max pool size = 200; min pool size = 10; pooling = yes; packet size = 4096; Enlist = false;";

                }
                else if (DBName == DataBaseName.LOCKSIN1)
                {
                    strConnectionString = "application name = " + Minono.g_SystemCode + "; connection lifetime = 900;"
                  + "data source = " + Minono.g_strWSID + "; server = " + System.Configuration.ConfigurationManager.AppSettings.Get("serverIN1") + "; initial catalog = " + Minono.g_strInitialCatalog
                  + "; persist security info = False; user id = " + Minono.g_strUID + "; pwd = " + Minono.g_strPwd + ";"
                  + "workstation id = " + Minono.g_strUserName + "; max pool size = 200; min pool size = 10; pooling = yes; packet size = 4096; Enlist = false;";

                }
                else
                {
                    //Use DBName in config table instead of using configuration settings from resource file
                    if (DBName == DataBaseName.FALCOERP) {
                        // Each named member takes its catalog from its global field only when that
                        // field is non-empty. Otherwise realDatabase stays empty and the fallback
                        // below runs.
                        if (Minono.g_strFALCOERPDB != "")
                            realDatabase = Minono.g_strFALCOERPDB;
                    }
                    else if (DBName == DataBaseName.FSM) {
                        if (Minono.g_strFSMDB != "")
                            realDatabase = Minono.g_strFSMDB;
                    }
                    else if (DBName == DataBaseName.PRODCAT) {
                        if (Minono.g_strPRODCATDB != "")
                            realDatabase = Minono.g_strPRODCATDB;
                    }
                    else if (DBName == DataBaseName.TCM) {
                        if (Minono.g_strTCMDB != "")
                            realDatabase = Minono.g_strTCMDB;
                    }
                    else if (DBName == DataBaseName.TMS) {
                        // TMS reads its catalog from g_strHRMDB.
                        if (Minono.g_strHRMDB != "")
                            realDatabase = Minono.g_strHRMDB;
                    }
                    else if (DBName == DataBaseName.CRSSerial) {
                        if (Minono.g_strCRSSerialDB != "")
                            realDatabase = Minono.g_strCRSSerialDB;
                    }
                    else if (DBName == DataBaseName.MINONO)
                    {
                        // The MINONO member takes its database name from g_strFALCODB.
                        if (Minono.g_strFALCODB != "")
                            realDatabase = Minono.g_strFALCODB;
                    }

                    // ATTEND, MASTER and None have no global field, so they always reach this
                    // fallback. For example, FSM with an empty g_strFSMDB and no FSMDB row in
                    // Config ends up using FSM itself as the catalog.
                    if (realDatabase == "")
                    {
                        // This nested query runs against the Current database and can overwrite
                        // strConnectionString and dbLastDBName. Both are set again below for
                        // DBName.
                        realDatabase = GetRealDatabaseNameFromConfig(DBName);
                        if (realDatabase == "")
                            realDatabase = DBName.ToString();
                    }

                    // Same server and credentials as Current; only the initial catalog differs.
                    strConnectionString = "application name = " + Minono.g_SystemCode + "; connection lifetime = 900;"
                   + "data source = " + Minono.g_strWSID + "; server = " + Minono.g_strServerName + "; initial catalog = " + realDatabase
                   + "; persist security info = False; user id = " + Minono.g_strUID + "; pwd = " + Minono.g_strPwd + ";"
                   + "workstation id = " + Minono.g_strUserName + "; max pool size = 200; min pool size = 10; pooling = yes; packet size = 4096; Enlist = false;";
                }
                // Every successful build records DBName as the last database. A failure throws
                // before this line, so dbLastDBName keeps its old value and the next call tries
                // to build again.
                dbLastDBName = DBName;
            }
            catch
            {
                // Any failure is replaced by this generic message, and the original exception is
                // not attached.
                throw new Exception("Error in reading Database Connection Settings");
            }
        }


        /// <summary>
        /// The parameter hides the static field of the same name. The test connection is closed
        /// again once it opens.
        /// </summary>
        public static bool TestConnectionToDB(string strConnectionString)
        {
            // Returns true only if Open succeeds; any exception from building or opening the
            // connection gives false. Nothing is rethrown.
            bool blnRetVal = true;
            try
            {
                SqlConnection SQLConnection = new SqlConnection(strConnectionString);
                SQLConnection.Open();
                SQLConnection.Close();
            }
            catch
            {
                blnRetVal = false;
            }
            return blnRetVal;
        }

        public static string GetConnectionStringMX1()
        {
            // The string is rebuilt from the settings on every call rather than cached.
            ReadDatabaseConfigSettingMX1();
            return strConnectionStringMX1;
        }

        public static string GetConnectionStringCN1()
        {
            // Rebuilds the CN1 string from the settings on every call.
            ReadDatabaseConfigSettingCN1();
            return strConnectionStringCN1;
        }

        public static string GetConnectionStringIN1()
        {
            // Rebuilds the IN1 string from the settings on every call.
            ReadDatabaseConfigSettingIN1();
            return strConnectionStringIN1;
        }

        /// <summary>
        /// Builds the MX1 string from app settings alone, without the global fields, and uses the
        /// serverMX1 value for both data source and server.
        /// </summary>
        public static void ReadDatabaseConfigSettingMX1()
        {
            try
            {
                string idString = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                string wsid = idString.Substring(idString.IndexOf('\\') + 1);

                strConnectionStringMX1 = "application name=FALCOERPMIG;connection lifetime=900;data source=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverMX1") + ";server=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverMX1") + ";initial catalog="
                    + System.Configuration.ConfigurationManager.AppSettings.Get("initialCatalog") + ";persist security info=False;user id="
                    + System.Configuration.ConfigurationManager.AppSettings.Get("uid") + ";pwd=" + System.Configuration.ConfigurationManager.AppSettings.Get("pwd")
                    + ";workstation id=" + wsid + ";max pool size=200;min pool size=10;pooling=yes;packet size=4096;Enlist=false;";

                strServerName = System.Configuration.ConfigurationManager.AppSettings.Get("serverCN1");
                // strDatabaseName gets the fixed text rather than the initialCatalog setting.
                strDatabaseName = "FALCOERPMIG";
                idString = System.Configuration.ConfigurationManager.AppSettings.Get("uid");
                strPassword = System.Configuration.ConfigurationManager.AppSettings.Get("pwd");
            }
            catch
            {
                throw new Exception("Error in reading Database Connection Settings");
            }
        }
        /// <summary>
        /// Same pattern as the MX1 reader, using the serverCN1 setting for data source and server.
        /// </summary>
        public static void ReadDatabaseConfigSettingCN1()
        {
            try
            {
                string idString = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                string wsid = idString.Substring(idString.IndexOf('\\') + 1);

                strConnectionStringCN1 = "application name=FALCOERPMIG;connection lifetime=900;data source=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverCN1") + ";server=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverCN1") + ";initial catalog="
                    + System.Configuration.ConfigurationManager.AppSettings.Get("initialCatalog")
                    + ";persist security info=False;user id=" + System.Configuration.ConfigurationManager.AppSettings.Get("uid")
                    + ";pwd=" + System.Configuration.ConfigurationManager.AppSettings.Get("pwd")
                    + ";workstation id=" + wsid + ";max pool size=200;min pool size=10;pooling=yes;packet size=4096;Enlist=false;";

                strServerName = System.Configuration.ConfigurationManager.AppSettings.Get("serverCN1");
                strDatabaseName = "FALCOERPMIG";
                idString = System.Configuration.ConfigurationManager.AppSettings.Get("uid");
                strPassword = System.Configuration.ConfigurationManager.AppSettings.Get("pwd");
            }
            catch
            {
                throw new Exception("Error in reading Database Connection Settings");
            }
        }

        /// <summary>
        /// Same pattern as the MX1 reader, using the serverIN1 setting for data source and server.
        /// </summary>
        public static void ReadDatabaseConfigSettingIN1()
        {
            try
            {
                string idString = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                // The workstation id is taken from the Windows account name in the same way as in
                // the MX1 reader.
                string wsid = idString.Substring(idString.IndexOf('\\') + 1);

                strConnectionStringIN1 = "application name=FALCOERPMIG;connection lifetime=900;data source=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverIN1") + ";server=" + System.Configuration.ConfigurationManager.AppSettings.Get("serverIN1") + ";initial catalog="
                    + System.Configuration.ConfigurationManager.AppSettings.Get("initialCatalog")
                    + ";persist security info=False;user id=" + System.Configuration.ConfigurationManager.AppSettings.Get("uid")
                    + ";pwd=" + System.Configuration.ConfigurationManager.AppSettings.Get("pwd")
                    + ";workstation id=" + wsid + ";max pool size=200;min pool size=10;pooling=yes;packet size=4096;Enlist=false;";

                strServerName = System.Configuration.ConfigurationManager.AppSettings.Get("serverIN1");
                strDatabaseName = "FALCOERPMIG";
                idString = System.Configuration.ConfigurationManager.AppSettings.Get("uid");
                strPassword = System.Configuration.ConfigurationManager.AppSettings.Get("pwd");
            }
            catch
            {
                // Any failure while reading the settings surfaces only as this generic message.
                throw new Exception("Error in reading Database Connection Settings");
            }
        }
    }
}
