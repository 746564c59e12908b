// Stand-in for csharp-sqlite (Community.CsharpSqlite.Sqlite3): the calls Prefs makes, handed on to SQLite through SQLitePCLRaw.
using SQLitePCL;

namespace Community.CsharpSqlite
{
	public static class Sqlite3
	{
		public const int SQLITE_OK = 0;
		public const int SQLITE_ROW = 100;
		const int SQLITE_MISUSE = 21;

		// A database connection.
		public class sqlite3
		{
			internal SQLitePCL.sqlite3 handle;
		}

		// A prepared statement.
		public class Vdbe
		{
			internal sqlite3_stmt stmt;
		}

		// Destructor for bound text; SQLite copies the text, so none is ever called.
		public delegate void dxDel(object p);

		static Sqlite3()
		{
			Batteries_V2.Init();
		}

		public static int sqlite3_open(string zFilename, out sqlite3 ppDb)
		{
			SQLitePCL.sqlite3 handle;
			int rc = raw.sqlite3_open(zFilename, out handle);
			ppDb = new sqlite3 { handle = handle };
			return rc;
		}

		/// <summary>
		/// The last three arguments are ignored, so the SQL runs with no per-row callback and no
		/// error text is returned, unlike SQLite's sqlite3_exec, which calls a given callback once
		/// for each result row.
		/// </summary>
		public static int sqlite3_exec(sqlite3 db, string zSql, int NoCallback, int NoArgs, int NoErrors)
		{
			if (db == null)
				return SQLITE_MISUSE;
			return raw.sqlite3_exec(db.handle, zSql);
		}

		// nBytes < 0 reads the whole text, otherwise its first nBytes characters.
		public static int sqlite3_prepare_v2(sqlite3 db, string zSql, int nBytes, ref Vdbe ppStmt, int dummy)
		{
			ppStmt = null;
			if (db == null)
				return SQLITE_MISUSE;
			sqlite3_stmt stmt;
			int rc = raw.sqlite3_prepare_v2(db.handle, Head(zSql, nBytes), out stmt);
			if (rc == SQLITE_OK)
				ppStmt = new Vdbe { stmt = stmt };
			return rc;
		}

		public static int sqlite3_bind_text(Vdbe pStmt, int i, string zData, int nData, dxDel xDel)
		{
			if (zData == null)
				return raw.sqlite3_bind_null(pStmt.stmt, i);
			return raw.sqlite3_bind_text(pStmt.stmt, i, Head(zData, nData));
		}

		public static int sqlite3_bind_double(Vdbe pStmt, int i, double rValue)
		{
			return raw.sqlite3_bind_double(pStmt.stmt, i, rValue);
		}

		public static int sqlite3_bind_int(Vdbe p, int i, int iValue)
		{
			return raw.sqlite3_bind_int(p.stmt, i, iValue);
		}

		public static int sqlite3_step(Vdbe pStmt)
		{
			return raw.sqlite3_step(pStmt.stmt);
		}

		public static int sqlite3_column_int(Vdbe pStmt, int i)
		{
			return raw.sqlite3_column_int(pStmt.stmt, i);
		}

		public static double sqlite3_column_double(Vdbe pStmt, int i)
		{
			return raw.sqlite3_column_double(pStmt.stmt, i);
		}

		public static string sqlite3_column_text(Vdbe pStmt, int N)
		{
			return raw.sqlite3_column_text(pStmt.stmt, N).utf8_to_string();
		}

		public static int sqlite3_finalize(Vdbe pStmt)
		{
			return raw.sqlite3_finalize(pStmt.stmt);
		}

		static string Head(string s, int n)
		{
			return n < 0 || n >= s.Length ? s : s.Substring(0, n);
		}
	}
}
