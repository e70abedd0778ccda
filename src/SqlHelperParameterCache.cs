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
				using (SqlConnection cnn = new SqlConnection(strConnectionString))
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
