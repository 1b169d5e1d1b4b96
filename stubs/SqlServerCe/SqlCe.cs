// System.Data.SqlServerCe: a small working replacement for SQL Server Compact, which is a native
// Windows engine. It holds only the members the site calls and hands each on to Mono.Data.Sqlite,
// so the database is an SQLite file and the SQL is run by SQLite.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection : IDisposable
	{
		internal SqliteConnection mp_oConnection;

		public SqlCeConnection(string sConnectionString)
		{
			mp_oConnection = new SqliteConnection(sConnectionString);
		}
		public void Open()
		{
			mp_oConnection.Open();
		}
		public void Close()
		{
			mp_oConnection.Close();
		}
		public void Dispose()
		{
			mp_oConnection.Dispose();
		}
	}

	public class SqlCeCommand
	{
		SqliteCommand mp_oCommand;

		public SqlCeCommand(string sCommandText, SqlCeConnection oConnection)
		{
			mp_oCommand = new SqliteCommand(sCommandText, oConnection.mp_oConnection);
		}
		public SqlCeDataReader ExecuteReader()
		{
			return new SqlCeDataReader(mp_oCommand.ExecuteReader());
		}
	}

	public class SqlCeDataReader
	{
		SqliteDataReader mp_oReader;

		internal SqlCeDataReader(SqliteDataReader oReader)
		{
			mp_oReader = oReader;
		}
		/// <summary>The column's value as SQLite's declared type gives it (INT as Int32, REAL as
		/// Single, BIT as Boolean, DATETIME as DateTime), and DBNull for NULL.</summary>
		public object this[string sName]
		{
			get { return mp_oReader[sName]; }
		}
		public bool Read()
		{
			return mp_oReader.Read();
		}
		public void Close()
		{
			mp_oReader.Close();
		}
	}
}
