/*
 * Wraps one shared SQLiteHelper to run parameterized SQL that saves, updates, deletes and looks up
 * records by title, and that counts or clears a named table. The static constructor builds the
 * helper from the application's base directory before any method can run. Each method fetches its
 * SQL text and parameter names from the same string lookup, then passes them to the helper. Table
 * names cannot be bound as parameters, so the table methods quote them through QuoteIdentifier
 * instead.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace MaterialSkin.SQLite
{
	public static class SQLiteMethod
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static SQLiteMethod()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			// The database path is the base directory with a looked-up relative name appended
			// directly, with no separator added.
			string text = AppDomain.CurrentDomain.BaseDirectory + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(9430);
			// The helper is created once per AppDomain. If this throws, the type initializer fails
			// and every later call to this class raises TypeInitializationException.
			SQLiteMethod.sqlhelper = new SQLiteHelper(text, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(9594));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int CheckTitle(string title)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15178);
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15272), title)
			};
			// A null scalar converts to 0 here, while a DBNull result would throw
			// InvalidCastException.
			return Convert.ToInt32(SQLiteMethod.sqlhelper.ExecuteScalar(sql, parameterValues));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Save(int id, int type, string title, string content, string savetime)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15288);
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15500), id),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15510), type),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15524), title),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15540), content),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15560), savetime)
			};
			// Returns whatever count the helper reports for the statement.
			return SQLiteMethod.sqlhelper.ExecuteNonQuery(sql, parameterValues);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int UrlSave(int rowid, int id, string cdnurl, string savetime)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15582);
			// The id and savetime parameter names use the same lookup keys as in Save, so both SQL
			// texts must use matching placeholder names.
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15500), id),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15734), cdnurl),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15560), savetime)
			};
			return SQLiteMethod.sqlhelper.ExecuteNonQuery(sql, parameterValues);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Delete(string title)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15752);
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15272), title)
			};
			return SQLiteMethod.sqlhelper.ExecuteNonQuery(sql, parameterValues);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Update(string title, string content)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15828);
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15524), title),
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15540), content)
			};
			return SQLiteMethod.sqlhelper.ExecuteNonQuery(sql, parameterValues);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteTable(string tablename)
		{
			// An identifier cannot be a bound parameter, so the table name is concatenated after
			// quoting.
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15964) + SQLiteMethod.QuoteIdentifier(tablename);
			SQLiteMethod.sqlhelper.ExecuteNonQuery(sql, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Count(string tablename)
		{
			// Uses the same quoting as DeleteTable. The scalar result goes through
			// Convert.ToInt32, so the statement must return a single numeric value.
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15992) + SQLiteMethod.QuoteIdentifier(tablename);
			return Convert.ToInt32(SQLiteMethod.sqlhelper.ExecuteScalar(sql, null));
		}

		private static string QuoteIdentifier(string name)
		{
			// Doubles any embedded quote and wraps the result in quotes, so a"b becomes "a""b". A
			// null name is treated as empty.
			return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ArrayList Display()
		{
			ArrayList arrayList = new ArrayList();
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(9620);
			SQLiteParameter[] parameterValues = new SQLiteParameter[0];
			// The using block disposes the reader after the loop finishes.
			using (SQLiteDataReader sqliteDataReader = SQLiteMethod.sqlhelper.ExecuteReader(sql, parameterValues))
			if (sqliteDataReader.HasRows)
			{
				while (sqliteDataReader.Read())
				{
					// Only the first column of each row is collected.
					arrayList.Add(sqliteDataReader.GetString(0));
				}
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string select(string title)
		{
			string sql = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(9722);
			SQLiteParameter[] parameterValues = new SQLiteParameter[]
			{
				new SQLiteParameter(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15272), title)
			};
			using (SQLiteDataReader sqliteDataReader = SQLiteMethod.sqlhelper.ExecuteReader(sql, parameterValues))
			if (sqliteDataReader.HasRows)
			{
				while (sqliteDataReader.Read())
				{
					// Returns the second column of the first row only. Returning inside the using
					// block still disposes the reader.
					return sqliteDataReader[1].ToString();
				}
			}
			// When no row matches, the result is an empty string rather than null.
			return "";
		}

		private static SQLiteHelper sqlhelper;
	}
}
