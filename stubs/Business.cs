// Stand-in for the framework's business layer (Ixlelin.Framework.Business): rights, data
// security, settings, defaults and the stored queries, read from the framework's tables
// (stubs/schema.sql) on the SQLite database.
using System;
using System.Collections.Generic;
using System.Data;
using Dot.StreamObject;
using Dot.StreamObject.Providers;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }

        /// <summary>The rows of a query on Trans; values bind to @p0, @p1, ...</summary>
        protected DataRowCollection Rows(string cSQL, params object[] values)
        {
            return Trans.Provider.Fill(cSQL, values).Rows;
        }
    }

    public class ZZDocsPermission : BLogic
    {
        /// <summary>True when ZZDOCSRIGHT gives the logon that right on the screen.</summary>
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return Rows("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
        }
    }

    public class ZZDataPermission : BLogic
    {
        public string TABLE_NAME { get; set; }
        /// <summary>SECURITY_CODE1..6 and SECURITY_RIGHT of the logon on the table.</summary>
        public VContexts ACCESS_AUTH { get; private set; }

        public void DataAccessRight()
        {
            DataRowCollection rows = Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5,"
                + " SECURITY_CODE6, SECURITY_RIGHT FROM ZZDATAAUTH WHERE TABLE_NAME = @p0 AND LOGON_ID = @p1", TABLE_NAME, ZZLOGON_ID);
            ACCESS_AUTH = rows.Count > 0 ? VContexts.FromRow(rows[0]) : new VContexts();
        }

        /// <summary>Keeps the rows whose ZSECURITY_RIGHT is not above the logon's SECURITY_RIGHT.</summary>
        public void AccessCondition(Condition objCondition)
        {
            objCondition.Add("ZSECURITY_RIGHT", " <= ", ACCESS_AUTH.getInteger("SECURITY_RIGHT"));
        }

        public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }
        public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
    }

    public class ZZSetting : BLogic
    {
        /// <summary>ZZSETTING's YES or NO for the code, else the default.</summary>
        public bool getBoolean(string cSETTING_CODE, string cDefault)
        {
            DataRowCollection rows = Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
            return new XConvert().ToBoolean(rows.Count > 0 ? rows[0][0].ToString() : cDefault);
        }
    }

    public class ZZDefault : BLogic
    {
        public string UID_CODE { get; set; }

        /// <summary>ZZDEFAULT's value for the screen's column, else the value given.</summary>
        public string getDefault(string cCOLUMN_NAME, string cValue)
        {
            DataRowCollection rows = Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cCOLUMN_NAME);
            return rows.Count > 0 ? rows[0][0].ToString() : cValue;
        }

        public bool getDefault(string cCOLUMN_NAME, bool blnValue)
        {
            return new XConvert().ToBoolean(getDefault(cCOLUMN_NAME, blnValue.ToString()));
        }
    }

    /// <summary>Key numbering; the screen only hands it the transaction.</summary>
    public class ZZHDKeyLib : BLogic
    {
    }

    public class ZZCOLUMN : BLogic
    {
        public bool PK_COLUMN_BIT { get; private set; }

        /// <summary>Reads whether the column is part of the table's primary key.</summary>
        public void getDefault(string cTABLE_NAME, string cCOLUMN_NAME)
        {
            PK_COLUMN_BIT = false;
            foreach (DataRow objRow in Trans.Provider.Columns(cTABLE_NAME).Rows)
                if (string.Equals(objRow["name"].ToString(), cCOLUMN_NAME, StringComparison.OrdinalIgnoreCase))
                    PK_COLUMN_BIT = Convert.ToInt32(objRow["pk"]) > 0;
        }
    }

    public class ZZSQLStatement : BLogic
    {
        public string UID_CODE { get; set; }
        /// <summary>At most this many rows; 0 for no limit.</summary>
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        /// <summary>Reads the query of that code from ZZUSQL into oZZQLite.</summary>
        public void Process(string cUSQL_CODE)
        {
            DataRowCollection rows = Rows("SELECT SELECT_LIST, FROM_LIST, ORDER_BY FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
            if (rows.Count == 0) throw new LogisticException(cUSQL_CODE, "DataNotFd", "ZZUSQL");
            oZZQLite = new ZZQLite(rows[0]["SELECT_LIST"].ToString(), rows[0]["FROM_LIST"].ToString(),
                rows[0]["ORDER_BY"].ToString(), Restrict);
        }
    }

    /// <summary>
    /// A stored query: its columns (TABLE.COLUMN, comma-separated) and FROM list, with where
    /// clauses added on its own columns only.
    /// </summary>
    public class ZZQLite
    {
        string _From;
        string _OrderBy;
        int _Restrict;
        List<string> _Where = new List<string>();
        List<object> _Values = new List<object>();

        public ZZQLite(string cSelectList, string cFrom, string cOrderBy, int iRestrict)
        {
            _From = cFrom;
            _OrderBy = cOrderBy;
            _Restrict = iRestrict;
            AttributeMappings = new List<AttributeMapping>();
            foreach (string cColumn in cSelectList.Split(','))
            {
                string[] parts = cColumn.Trim().Split('.');
                AttributeMappings.Add(new AttributeMapping { TableName = parts[0], ColumnName = parts[1], Name = parts[1] });
            }
        }

        public List<AttributeMapping> AttributeMappings { get; private set; }
        public SQLText SQLStatement { get; private set; }

        /// <summary>
        /// Keeps the rows whose column (cPrefix + the column's name, or TABLE.COLUMN) contains the
        /// value; nothing when the column or value is empty.
        /// </summary>
        public void AddXWhereClause(string cPrefix, string cColumn, string cValue)
        {
            if (Util.Util.IsNullOrEmpty(cColumn) || Util.Util.IsNullOrEmpty(cValue)) return;
            string cName = (cPrefix ?? "") + cColumn;
            AttributeMapping objMapping = AttributeMappings.Find(delegate(AttributeMapping m)
            {
                return string.Equals(m.Name, cName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(m.TableName + "." + m.ColumnName, cName, StringComparison.OrdinalIgnoreCase);
            });
            if (objMapping == null) throw new ArgumentException(cName + " is not a column of the query");
            _Where.Add(objMapping.TableName + "." + objMapping.ColumnName + " LIKE @p" + _Values.Count + SqliteProvider.LIKE_ESCAPE);
            _Values.Add(SqliteProvider.Contains(cValue));
        }

        public void Make()
        {
            string cSQL = "SELECT " + string.Join(", ", AttributeMappings.ConvertAll(delegate(AttributeMapping m) { return m.TableName + "." + m.ColumnName; }))
                + " FROM " + _From;
            if (_Where.Count > 0) cSQL += " WHERE " + string.Join(" AND ", _Where);
            if (_OrderBy != "") cSQL += " ORDER BY " + _OrderBy;
            if (_Restrict > 0) cSQL += " LIMIT " + _Restrict;
            SQLStatement = new SQLText { Text = cSQL, Values = new List<object>(_Values) };
        }
    }
}
