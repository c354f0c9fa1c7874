// Stand-in for the framework's database provider (Dot.StreamObject.Providers): runs SQL on the
// SQLite file of the database setting through Mono.Data.Sqlite. Values always go as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Dot.StreamObject.Providers
{
    public class SqliteProvider
    {
        SqliteConnection _Connection;
        SqliteTransaction _Transaction;

        public SqliteProvider(string DbName)
        {
            _Connection = new SqliteConnection("Data Source=" + DbName + ";Default Timeout=30");
        }

        public void Begin()
        {
            Open();
            _Transaction = _Connection.BeginTransaction();
        }

        public void Commit()
        {
            if (_Transaction != null) _Transaction.Commit();
            _Transaction = null;
        }

        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
        }

        public void Close()
        {
            RollBack();
            _Connection.Close();
        }

        /// <summary>
        /// The rows of a query; values bind to @p0, @p1, ... in their order. Outside a transaction
        /// the connection is closed again, so a reader holds no lock.
        /// </summary>
        public DataTable Fill(string cSQL, IList<object> values)
        {
            DataTable objTable = new DataTable();
            Run(cSQL, values, delegate(SqliteCommand objCommand)
            {
                using (SqliteDataReader objReader = objCommand.ExecuteReader())
                {
                    for (int i = 0; i < objReader.FieldCount; i++)
                        objTable.Columns.Add(objReader.GetName(i), typeof(object));
                    while (objReader.Read())
                    {
                        object[] row = new object[objReader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = objReader.GetValue(i);
                        objTable.Rows.Add(row);
                    }
                }
            });
            return objTable;
        }

        public void Execute(string cSQL, IList<object> values)
        {
            Run(cSQL, values, delegate(SqliteCommand objCommand) { objCommand.ExecuteNonQuery(); });
        }

        /// <summary>
        /// The table's columns (PRAGMA table_info: name, pk, ...); a table that isn't there has none.
        /// </summary>
        public DataTable Columns(string cTable)
        {
            return Fill("PRAGMA table_info(\"" + cTable.Replace("\"", "\"\"") + "\")", new object[0]);
        }

        /// <summary>
        /// A LIKE pattern that matches text containing cText, with % _ and \ taken literally.
        /// </summary>
        public static string Contains(string cText)
        {
            return "%" + cText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
        }

        public const string LIKE_ESCAPE = " ESCAPE '\\'";

        /// <summary>
        /// A value as SQLite stores it: bool as int, a DateTime never set as NULL.
        /// </summary>
        public static object ToDb(object objValue)
        {
            if (objValue is bool) return (bool)objValue ? 1 : 0;
            if (objValue is DateTime)
            {
                DateTime dt = (DateTime)objValue;
                if (dt == DateTime.MinValue) return DBNull.Value;
                return dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return objValue ?? DBNull.Value;
        }

        void Run(string cSQL, IList<object> values, Action<SqliteCommand> work)
        {
            bool blnOpened = Open();
            try
            {
                using (SqliteCommand objCommand = new SqliteCommand(cSQL, _Connection, _Transaction))
                {
                    for (int i = 0; i < values.Count; i++)
                        objCommand.Parameters.AddWithValue("@p" + i, ToDb(values[i]));
                    work(objCommand);
                }
            }
            finally
            {
                if (blnOpened && _Transaction == null) _Connection.Close();
            }
        }

        bool Open()
        {
            if (_Connection.State == ConnectionState.Open) return false;
            _Connection.Open();
            return true;
        }
    }
}
