using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace MINONO.Shared
{
	/// <summary>
	/// The parameters of stored procedures, discovered from the server once per connection string
	/// and procedure, then handed out as copies.
	/// </summary>
	public sealed class SqlHelperParameterCache
	{
		private static readonly Hashtable htParameters = Hashtable.Synchronized(new Hashtable());

		private SqlHelperParameterCache() { }

		public static SqlParameter[] GetSpParameterSet(string strConnectionString, string strSpName)
		{
			string strKey = strConnectionString + ":" + strSpName;
			SqlParameter[] arrCached = (SqlParameter[])htParameters[strKey];
			if (arrCached == null)
			{
				// An open connection hands out its connection string without the password; the
				// program's connections all sign in with the same one.
				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(strConnectionString);
				if (csb.Password == "")
					csb.Password = Minono.g_strPwd;
				using (SqlConnection cnn = new SqlConnection(csb.ConnectionString))
				using (SqlCommand cmd = new SqlCommand(strSpName, cnn) { CommandType = CommandType.StoredProcedure })
				{
					cnn.Open();
					SqlCommandBuilder.DeriveParameters(cmd);
					arrCached = cmd.Parameters.Cast<SqlParameter>().Where(p => p.Direction != ParameterDirection.ReturnValue).ToArray();
					cmd.Parameters.Clear();
				}
				htParameters[strKey] = arrCached;
			}
			return arrCached.Select(p => (SqlParameter)((System.ICloneable)p).Clone()).ToArray();
		}
	}
}
