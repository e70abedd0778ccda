/*
 * Wraps DataManager so tests can run plain SQL text against a named database, read one value or a
 * count, and build parameters by name.
 */
using System.Data;
using System.Data.SqlClient;
using MINONO.Shared;

namespace Tests
{
	/// <summary>Reads and puts back rows through the program's own data layer.</summary>
	static class Db
	{
		public static object Scalar(DataManager.DataBaseName db, string sql, params SqlParameter[] args) =>
			DataManager.ExecuteScalar(db, CommandType.Text, sql, args);

		/// <summary>
		/// Convert.ToInt32 turns a null scalar into 0 and throws on DBNull.
		/// </summary>
		public static int Count(DataManager.DataBaseName db, string sql) => System.Convert.ToInt32(Scalar(db, sql));

		public static void Exec(DataManager.DataBaseName db, string sql, params SqlParameter[] args) =>
			DataManager.ExecuteNonQuery(db, CommandType.Text, sql, args);

		public static SqlParameter P(string name, object value) => new SqlParameter(name, value);
	}
}
