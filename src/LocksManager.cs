/*
 * Records, checks and releases edit locks on single records so that two users or nodes do not
 * change the same record at once. The locks are kept in lock tables, one for each location. A
 * caller sets the table name, key value, user and node. It then reads IsLocked or
 * IsLockedByCurrentUser, which query the union of all location lock tables. It calls LockRecord to
 * insert its own row and UnLockRecord to delete that row. A check that finds an expired lock
 * removes it at once, and the owner and remaining-time fields it fills feed Message and the early
 * exit in LockRecord.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using static MINONO.Shared.Minono;

namespace MINONO.Shared
{
 public class LocksManager
 {
    private  SystemCode mSystemCode;
     public SystemCode SystemCode
     {
         get
         {
             return mSystemCode;
         }
          set
          {
              mSystemCode=value;
          }
     }
    //Attributes
    private string mTableName="";
    private string mFieldIdName="";
    private string mFieldIdValue="";
    /// <summary>
    /// Passed to the insert as a one-character value.
    /// </summary>
    private string mIdIsComp="";
    private string mUserLock="";
    private string mNodeLock="";
    private bool mIsLocked=false;
    private bool mIsLockedByCurrentUser=false;
    private DateTime mDateLock=DateTime.Today;
    private string mLockedByUser="";
    private string mLockedByNode="";
    private string mLockedAt="";
    private string mMessage="";
    private string mModule="";
    private int mTimeOut=0;
    private string mLocation="";
    /// <summary>
    /// Name of this location's own lock table; inserts, the duplicate check in LockRecord and
    /// non-enforced deletes all use it.
    /// </summary>
    private string mLocksTable="";
    /// <summary>
    /// Holds the time left until the lock expires, as text such as "9 Hours 30 Minutes", written by
    /// CheckIfIsLocked; it is not the time already elapsed.
    /// </summary>
    private string mTimeElapsed="";
    private string mTypeId="";
    /// <summary>
    /// When true, any lock row found counts as locked, whoever owns it.
    /// </summary>
    private bool mNoAditionalCondition=false;


   //Constructors
   public LocksManager()
   {
    }

    /// <summary>
    /// A timeout of zero or less becomes 720 minutes. mLocksTable is always empty here, so the
    /// table name is always "TableLocks" followed by the location code. The parameterless
    /// constructor skips this step and leaves Location and LocksTable empty until they are set
    /// through their properties.
    /// </summary>
    public LocksManager(SystemCode gSystemCode,string strTableName,string strFieldIdName,string strFieldIdValue,string strIsComposite,string strUserLock,
        string strNodeLock,string strModule,int intTimeOut,string strMessage,bool blnNoAditionalCondition,string strTypeId)
    {
        mSystemCode = gSystemCode;
     mTableName=strTableName;
     mFieldIdName=strFieldIdName;
     mFieldIdValue=strFieldIdValue;
     mIdIsComp=strIsComposite;
     mUserLock=strUserLock;
     mNodeLock=strNodeLock;
     mModule=strModule;
     mMessage=strMessage;          
     mTimeOut=intTimeOut>0?intTimeOut:720;    
     mNoAditionalCondition=blnNoAditionalCondition;
     mTypeId = strTypeId;
     if(mLocksTable=="")
     {
             mLocation=Tools.GetSystemCode();                             
             mLocksTable="TableLocks"+mLocation;          
     }   
    }
    
    //Properties 

 public string TableName
 {
  get
  {
   return mTableName;
  }
  set
  {
   mTableName=value;
  }
 }
 public string FieldIdName
 {
  get
  {
   return mFieldIdName;
  }
  set
  {
   mFieldIdName=value;
  }
 }
    public string FieldIdValue
    {
        get
        {
            return mFieldIdValue;
        }
        set
        {
            mFieldIdValue = value;
        }
    }  
 public string IdIsComp
 {
  get
  {
   return mIdIsComp;
  }
  set
  {
   mIdIsComp=value;
  }
 }
 public string UserLock
 {
  get
  {
   return mUserLock;
  }
  set
  {
   mUserLock=value;
  }
 }
 public string NodeLock
 {
  get
  {
   return mNodeLock;
  }
  set
  {
   mNodeLock=value;
  }
 }
    /// <summary>
    /// Each read runs a database query. The result is cached in mIsLocked, which LockRecord reads
    /// for its early exit. Throws when the table name, key field or key value is empty.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            if (mTableName == "" || mFieldIdName == "" || mFieldIdValue=="")
            {
                mIsLocked = false;
                throw (new Exception("Incomplete data"));                
            }
            bool blnOk = true;
            if (blnOk)
            {                
                mIsLocked = CheckIfIsLocked(false);
            }
            return mIsLocked;
        }        
    }   
    /// <summary>
    /// Same check, but true only when the lock row belongs to this UserLock and NodeLock; it does
    /// not update mIsLocked.
    /// </summary>
    public bool IsLockedByCurrentUser
    {
        get
        {
            if (mTableName == "" || mFieldIdName == "" || mFieldIdValue == "")
            {
                mIsLockedByCurrentUser = false;
                throw (new Exception("Incomplete data"));
            }
            bool blnOk = true;
            if (blnOk)
            {                
                  mIsLockedByCurrentUser=CheckIfIsLocked(true);
            }
            return mIsLockedByCurrentUser;
        }

    }  
 public DateTime DateLock
 {
  get
  {
   return this.mDateLock;
  }
 }
     public string LockedByUser
        {
        get
        {
         return mLockedByUser;
        }
        }
 public string LockedByNode
 {
  get
  {
   return mLockedByNode;
  }
 }
 public string LockedAt
 {
  get
  {
   return mLockedAt;
  }
 }    
 /// <summary>
 /// Built only while empty, from the table's prefix, the key value, the owner found by the last
 /// check and the remaining time. Once built or set, the text is kept, so later checks do not
 /// refresh it.
 /// </summary>
 public string Message
 {
  get
  {
   if(mMessage=="")
   {     
        mMessage=GetTablePrefix();
        // Adds a separating space only when a prefix was found.
        mMessage+=mMessage!=""?" ":"";
        mMessage+=mFieldIdValue+" is being modified by "+mLockedByUser +" from "+mLockedByNode+". It will be released automatically in "+mTimeElapsed+" or when "+mLockedByUser+" save the changes.";
   }
   return mMessage;
  }
  set
  {
   mMessage=value;
  }
 }
 public string Module
 {
  get
  {    
   return mModule;
  }
  set
  {
   mModule=value;
  }
 }
 public int TimeOut
 {
  get{return mTimeOut;}
  set{mTimeOut=value;}
 }
 public string Location
 {
  get{return mLocation;}
  set{mLocation=value;}
 }
 public string LocksTable
 {
  get{return mLocksTable;}
  set{mLocksTable=value;}
 }
    public string TimeElapsed
    {
        get
        {
            return mTimeElapsed;
        }
    }
    public bool NoAditionalCondition
    {
        get
        {
            return mNoAditionalCondition;
        }
        set
        {
            mNoAditionalCondition=value;
        }
    }
    public string TypeId
    {
        get
        {
            return mTypeId;
        }
        set
        {
            mTypeId = value;
        }
    }  
   #region Private methodS
    /// <summary>
    /// Looks up the display prefix for the table under the current system code and returns an empty
    /// string when no row comes back. Single quotes in the table name are doubled before it goes
    /// into the SQL text.
    /// </summary>
    private string GetTablePrefix()
    {
        DataSet ds;
        string prefix="";
        string sqlCalendarPrefix = "SELECT Prefix FROM TablePrefix WHERE TableName='" + (mTableName ?? "").Replace("'", "''") + "' AND SystemCode='" + mSystemCode + "'";

        ds = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text, sqlCalendarPrefix);

        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            prefix = ds.Tables[0].Rows[0]["Prefix"].ToString();
        }
      
        return prefix;
    }
    /// <summary>
    /// Reads the first matching lock row from the union of the three location tables. Each row is
    /// tagged with its location, so an expired lock can be removed from the table that holds it.
    /// The owner fields are filled whenever a row is found, even when the result is false. With
    /// blnCurrentUser true the result means owned by this user and node; otherwise it means owned
    /// by someone else.
    /// </summary>
    private bool CheckIfIsLocked(bool blnCurrentUser)
    {
        DataSet ds;
        DataRow dr;
        SqlParameter[] param={new SqlParameter("@TblName",SqlDbType.NVarChar,30),new SqlParameter("@FldVal",SqlDbType.NVarChar,200)};
        string strSQL, strLocksTable;
        string strElapsed;
        int intHours, intMinutes, intTimeElapsed,intHoursToExpires,intMinutesToExpires;
        bool blnLocked=false;
        strSQL = "SELECT A.Location,A.userLock,A.nodeLock,A.dateLock,dbo.fn_ElapsedTime(A.dateLock,GETUTCDATE()) AS elapsed FROM (SELECT 'MX1' Location,* FROM TableLocksMX1 UNION SELECT 'CN1' Location,* FROM TableLocksCN1 UNION SELECT 'IN1' Location,* FROM TableLocksIN1) A WHERE A.tableName=@TblName AND A.fieldIdValue=@FldVal"; 
        param[0].Value=mTableName;
        param[1].Value=mFieldIdValue;         
        try
        {              
            ds=DataManager.ExecuteDataset(CommandType.Text,strSQL,param);
            if (ds != null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];                     
                mLockedByUser = dr["userLock"].ToString();
                mLockedByNode= dr["nodeLock"].ToString();
                mLockedAt = dr["dateLock"].ToString();
                strLocksTable = "TableLocks" + dr["Location"].ToString();
                strElapsed = dr["elapsed"].ToString();
                if (!mNoAditionalCondition)
                {
                    if (blnCurrentUser)
                        blnLocked = (mUserLock == mLockedByUser && mNodeLock == mLockedByNode);
                    else
                        blnLocked = (mUserLock != mLockedByUser || mNodeLock != mLockedByNode);
                }
                else
                    blnLocked = true;                    
                if (blnLocked)
                {                    
                    // elapsed is parsed as hours, a colon, then minutes, so "2:30" gives 150
                    // minutes. Text without a colon makes Substring throw, which reaches the
                    // caller as the wrapped error below.
                    intHours = Int32.Parse(strElapsed.Substring(0, strElapsed.IndexOf(":")));
                    intMinutes = Int32.Parse(strElapsed.Substring(strElapsed.IndexOf(":") + 1));
                    intTimeElapsed = intMinutes + intHours * 60;
                    // A lock older than TimeOut is dropped: it is force-deleted from its own
                    // location's table and reported as not locked.
                    if (intTimeElapsed > mTimeOut)
                    {                        
                        UnLockRecord(true, strLocksTable);
                        blnLocked = false;
                    }
                    else
                    {
                        // With the default 720 and 150 minutes elapsed, 570 remain, which gives 9
                        // hours and 30 minutes.
                        intMinutesToExpires = mTimeOut - intTimeElapsed;                        
                        if (intMinutesToExpires > 0)
                        {                            
                            intHoursToExpires = intMinutesToExpires / 60;
                            intMinutesToExpires = intMinutesToExpires - (intHoursToExpires * 60);
                            mTimeElapsed = intHoursToExpires.ToString() + " Hours " + intMinutesToExpires.ToString() + " Minutes";                            
                        }
                        else
                        {
                            // Reached when the elapsed minutes equal TimeOut exactly.
                            mTimeElapsed = "0 Hours 0 Minutes";
                        }
                    }
                }
            }
            else
                blnLocked=false; 
        }
        catch(Exception err)
        {
            blnLocked=true;
            // Any query or parsing failure is rethrown wrapped, so the caller gets an exception
            // instead of a result.
            throw (new Exception("Error while checking locking",err));
        }
        return blnLocked;
    }
    #endregion
    #region Public methods    
    /// <summary>
    /// Takes the lock for this user and node in this location's table. It returns without writing
    /// when the last IsLocked read left mIsLocked true and the owner it found is this user and
    /// node, or when this location's table already holds a matching row. Otherwise it inserts a row
    /// and records this user and node as the owner.
    /// </summary>
    public void LockRecord()
    {
        DataSet ds;
        SqlParameter[] param={new SqlParameter("@tableName",SqlDbType.NVarChar,30),
                  new SqlParameter("@fieldIdName",SqlDbType.NVarChar,100),
                  new SqlParameter("@fieldIdValue",SqlDbType.NVarChar,200),
                  new SqlParameter("@idIsComp",SqlDbType.Char,1),
                  new SqlParameter("@userLock",SqlDbType.NVarChar,100),
                  new SqlParameter("@nodeLock",SqlDbType.NVarChar,200),
                  new SqlParameter("@module",SqlDbType.NVarChar,300),
                              new SqlParameter("@TypeId",SqlDbType.NVarChar,30)};
        SqlParameter[] paramSelect={new SqlParameter("@tableName",SqlDbType.NVarChar,30),
                  new SqlParameter("@fieldIdValue",SqlDbType.NVarChar,200),
                  new SqlParameter("@userLock",SqlDbType.NVarChar,100),
                  new SqlParameter("@nodeLock",SqlDbType.NVarChar,200)};
        
        string strSQL="";

        if(mUserLock==mLockedByUser && mNodeLock==mLockedByNode && mIsLocked)
            return;
        strSQL="SELECT * FROM "+mLocksTable+" WHERE tableName=@tableName AND fieldIdValue=@fieldIdValue AND userLock=@userLock AND nodeLock=@nodeLock";
        paramSelect[0].Value=mTableName;
        paramSelect[1].Value=mFieldIdValue;
        paramSelect[2].Value=mUserLock;
        paramSelect[3].Value=mNodeLock;
        ds=DataManager.ExecuteDataset(CommandType.Text,strSQL,paramSelect);
        // Only a row by the same user and node is detected here; a lock held by someone else has
        // to be found through IsLocked before calling.
        if(ds!=null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
            return;

        strSQL="INSERT INTO "+mLocksTable+"(tableName,fieldIdName,fieldIdValue,idIsComp,userLock,nodeLock,module,TypeId) VALUES(@tableName,@fieldIdName,@fieldIdValue,@idIsComp,@userLock,@nodeLock,@module,@TypeId)";        
        param[0].Value=mTableName;    
        param[1].Value= mFieldIdName;    
     param[2].Value=mFieldIdValue;    
     param[3].Value=mIdIsComp;    
     param[4].Value=mUserLock;    
     param[5].Value=mNodeLock;    
        param[6].Value = mModule;
        param[7].Value = mTypeId;
           
        try
        {
            DataManager.ExecuteNonQuery(CommandType.Text, strSQL, param);
            mLockedByUser=mUserLock;    
            mLockedByNode=mNodeLock;        
        }
        catch(Exception err)
        {
            throw(new Exception("Error during locking",err));
        }
    }
 /// <summary>
 /// Deletes the lock row for this record. An empty strLocksTable means this location's table.
 /// Without blnEnforce only a row owned by this user and node is deleted; with it, the row is
 /// deleted whoever owns it.
 /// </summary>
 public void UnLockRecord(bool blnEnforce,string strLocksTable) //enforce needs to be true when Table lock is in other server
 {
        SqlParameter[] param={new SqlParameter("@tableName",SqlDbType.NVarChar,30),                  
                  new SqlParameter("@fieldIdValue",SqlDbType.NVarChar,200),
                  new SqlParameter("@userLock",SqlDbType.NVarChar,100),
                  new SqlParameter("@nodeLock",SqlDbType.NVarChar,200)};
        string strSQL,strSQLLocation,strSQLEnforced="";
        strLocksTable = strLocksTable == "" ? mLocksTable : strLocksTable;

        // Returns without doing anything when the record is not fully identified.
        if (mTableName == "" || mFieldIdName == "" || mFieldIdValue=="")
            return;        
        if (!blnEnforce)
            strSQL="DELETE FROM "+strLocksTable+" WHERE tableName=@tableName AND fieldIdValue=@fieldIdValue AND userLock=@userLock AND nodeLock=@nodeLock";
        else
        { 
            strSQL = "DELETE FROM " + strLocksTable + " WHERE tableName=@tableName AND fieldIdValue=@fieldIdValue";
            strSQLEnforced = "UPDATE " + strLocksTable + " SET Deleted='Y' WHERE tableName=@tableName AND fieldIdValue=@fieldIdValue";
        }

        param[0].Value=mTableName;                      
     param[1].Value= mFieldIdValue;     
     param[2].Value= mUserLock;                 
     param[3].Value= mNodeLock;                 
     // The first three characters of the owner's node pick the location's lock database; shorter
     // node names are used whole.
     strSQLLocation=mLockedByNode.Length>=3?mLockedByNode.Substring(0,3):mLockedByNode;     
        try 
        { 
         // When enforcing and the owner is at another location, the delete runs against that
         // location's lock database, and the row in strLocksTable on the default connection is
         // then marked Deleted='Y'. A code matching no case skips the delete but still runs the
         // update.
         if(blnEnforce && strSQLLocation!=mLocation) 
         { 
                switch (strSQLLocation)
            { 
                    case "MX1":
                        DataManager.ExecuteNonQuery(DataManager.DataBaseName.LOCKSMX1, CommandType.Text, strSQL, param);
                        break;
                    case "CN1":
                        DataManager.ExecuteNonQuery(DataManager.DataBaseName.LOCKSCN1, CommandType.Text, strSQL, param);
                        break;
                    case "IN1":
                        DataManager.ExecuteNonQuery(DataManager.DataBaseName.LOCKSIN1, CommandType.Text, strSQL, param); 
                        break;                        
                }
                DataManager.ExecuteNonQuery(CommandType.Text, strSQLEnforced, param); 
         } 
         else 
            DataManager.ExecuteNonQuery(CommandType.Text, strSQL, param); 
        }
        catch (Exception)
        {
            // Failures are shown to the user and swallowed, so callers such as CheckIfIsLocked
            // carry on as if the unlock succeeded.
            MessageBox.Show("There was an error during the unlocking process. Inform IT Department.", "FALCOERP", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return; //if there is an error while unlocking just continue               

        }
 }
 #endregion
 }
}
