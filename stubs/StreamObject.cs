// Stand-in for the framework's entity layer (Dot.StreamObject): entities mapped by
// [AttributeMapping] to the tables of one SQLite database, read and written through StreamContext.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Dot.StreamObject.Providers;

namespace Dot.StreamObject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        /// <summary>The column's name in a query's rows.</summary>
        public string Name { get; set; }
    }

    public class EntityObject
    {
        /// <summary>True once the entity stands for a row of its table.</summary>
        public bool Verified { get; set; }
    }

    /// <summary>
    /// SQL text with the values of its @p0, @p1, ... parameters.
    /// </summary>
    public class SQLText
    {
        public string Text = "";
        public List<object> Values = new List<object>();
    }

    /// <summary>
    /// Terms ANDed; the sub-conditions from NewCondition() are ORed as one group.
    /// </summary>
    public class Condition
    {
        List<object[]> _Terms = new List<object[]>();
        List<Condition> _Conditions = new List<Condition>();

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Conditions.Add(objCondition);
            return objCondition;
        }

        public void Equals(string cColumn, object objValue) { Add(cColumn, " = ", objValue); }
        public void GreaterThan(string cColumn, object objValue) { Add(cColumn, " > ", objValue); }
        public void LessThan(string cColumn, object objValue) { Add(cColumn, " < ", objValue); }

        /// <summary>The column contains the text.</summary>
        public void Expression(string cColumn, string cText)
        {
            Add(cColumn, " LIKE ", SqliteProvider.Contains(cText));
        }

        internal void Add(string cColumn, string cOperator, object objValue)
        {
            _Terms.Add(new object[] { cColumn, cOperator, objValue });
        }

        internal string ToSQL(Func<string, string> column, List<object> values)
        {
            List<string> parts = new List<string>();
            foreach (object[] term in _Terms)
            {
                string cOperator = (string)term[1];
                parts.Add(column((string)term[0]) + cOperator + "@p" + values.Count
                    + (cOperator == " LIKE " ? SqliteProvider.LIKE_ESCAPE : ""));
                values.Add(term[2]);
            }
            List<string> ors = new List<string>();
            foreach (Condition objCondition in _Conditions)
            {
                string cSQL = objCondition.ToSQL(column, values);
                if (cSQL != "") ors.Add(cSQL);
            }
            if (ors.Count > 0) parts.Add("(" + string.Join(" OR ", ors) + ")");
            return parts.Count == 0 ? "" : "(" + string.Join(" AND ", parts) + ")";
        }
    }

    public class CriteriaRetrieve
    {
        internal Type EntityType;
        internal Condition Condition = new Condition();
        internal List<KeyValuePair<string, bool>> Orders = new List<KeyValuePair<string, bool>>();

        public CriteriaRetrieve(Type objType) { EntityType = objType; }

        /// <summary>At most this many rows; 0 for no limit.</summary>
        public int Top { get; set; }

        public Condition NewCondition() { return Condition.NewCondition(); }

        public void OrderBy(string cColumn, bool blnAscending)
        {
            Orders.Add(new KeyValuePair<string, bool>(cColumn, blnAscending));
        }
    }

    public class StreamContext
    {
        internal SqliteProvider Provider;

        public StreamContext(string DbName) { Provider = new SqliteProvider(DbName); }

        bool _Writeable;
        /// <summary>Setting it true begins a transaction.</summary>
        public bool Writeable
        {
            get { return _Writeable; }
            set { _Writeable = value; if (value) Provider.Begin(); }
        }

        public void Commit() { Provider.Commit(); }
        public void RollBack() { Provider.RollBack(); }
        public void Close() { Provider.Close(); }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            return Retrieve(objCriteria).ConvertAll(delegate(EntityObject e) { return (T)e; });
        }

        /// <summary>The first entity that the criteria find, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<EntityObject> entitys = Retrieve(objCriteria);
            return entitys.Count == 0 ? null : entitys[0];
        }

        /// <summary>Loads the row of the entity's key into it; Verified tells whether it was found.</summary>
        public void RetrieveEntity(EntityObject objEntity)
        {
            Mapping objMapping = new Mapping(this, objEntity.GetType());
            List<object> values = new List<object>();
            DataTable objTable = Provider.Fill(objMapping.Select + " WHERE " + objMapping.KeyWhere(objEntity, values), values);
            objEntity.Verified = objTable.Rows.Count > 0;
            if (objEntity.Verified) objMapping.Load(objEntity, objTable.Rows[0]);
        }

        /// <summary>Inserts a new entity, or updates the row of a Verified one.</summary>
        public void SaveChanges(EntityObject objEntity)
        {
            Mapping objMapping = new Mapping(this, objEntity.GetType());
            List<object> values = new List<object>();
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            List<string> parameters = new List<string>();
            foreach (KeyValuePair<PropertyInfo, string> pair in objMapping.Columns)
            {
                names.Add(Quote(pair.Value));
                parameters.Add("@p" + values.Count);
                columns.Add(Quote(pair.Value) + " = @p" + values.Count);
                values.Add(pair.Key.GetValue(objEntity, null));
            }
            if (objEntity.Verified)
            {
                Provider.Execute("UPDATE " + Quote(objMapping.Table) + " SET " + string.Join(", ", columns)
                    + " WHERE " + objMapping.KeyWhere(objEntity, values), values);
            }
            else
            {
                Provider.Execute("INSERT INTO " + Quote(objMapping.Table) + " (" + string.Join(", ", names)
                    + ") VALUES (" + string.Join(", ", parameters) + ")", values);
                objEntity.Verified = true;
            }
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            Mapping objMapping = new Mapping(this, objEntity.GetType());
            List<object> values = new List<object>();
            Provider.Execute("DELETE FROM " + Quote(objMapping.Table) + " WHERE " + objMapping.KeyWhere(objEntity, values), values);
            objEntity.Verified = false;
        }

        List<EntityObject> Retrieve(CriteriaRetrieve objCriteria)
        {
            Mapping objMapping = new Mapping(this, objCriteria.EntityType);
            List<object> values = new List<object>();
            string cSQL = objMapping.Select;
            string cWhere = objCriteria.Condition.ToSQL(objMapping.Column, values);
            if (cWhere != "") cSQL += " WHERE " + cWhere;
            List<string> orders = objCriteria.Orders.ConvertAll(delegate(KeyValuePair<string, bool> o)
                { return objMapping.Column(o.Key) + (o.Value ? " ASC" : " DESC"); });
            if (orders.Count > 0) cSQL += " ORDER BY " + string.Join(", ", orders);
            if (objCriteria.Top > 0) cSQL += " LIMIT " + objCriteria.Top;

            List<EntityObject> entitys = new List<EntityObject>();
            foreach (DataRow objRow in Provider.Fill(cSQL, values).Rows)
            {
                EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
                objMapping.Load(objEntity, objRow);
                objEntity.Verified = true;
                entitys.Add(objEntity);
            }
            return entitys;
        }

        internal static string Quote(string cName) { return "\"" + cName.Replace("\"", "\"\"") + "\""; }

        /// <summary>
        /// An entity type's table, its mapped properties, and the table's columns and key.
        /// </summary>
        class Mapping
        {
            public string Table;
            public List<KeyValuePair<PropertyInfo, string>> Columns = new List<KeyValuePair<PropertyInfo, string>>();
            List<string> _TableColumns = new List<string>();
            List<string> _Keys = new List<string>();

            public Mapping(StreamContext objContext, Type objType)
            {
                foreach (PropertyInfo objProperty in objType.GetProperties())
                {
                    AttributeMapping objAttribute = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
                    if (objAttribute == null) continue;
                    Table = objAttribute.TableName;
                    Columns.Add(new KeyValuePair<PropertyInfo, string>(objProperty, objAttribute.ColumnName));
                }
                foreach (DataRow objRow in objContext.Provider.Columns(Table).Rows)
                {
                    _TableColumns.Add(objRow["name"].ToString().ToUpperInvariant());
                    if (Convert.ToInt32(objRow["pk"]) > 0) _Keys.Add(objRow["name"].ToString());
                }
            }

            public string Select
            {
                get
                {
                    return "SELECT " + string.Join(", ", Columns.ConvertAll(delegate(KeyValuePair<PropertyInfo, string> c) { return Quote(c.Value); }))
                        + " FROM " + Quote(Table);
                }
            }

            /// <summary>
            /// A column of the table, as COLUMN or TABLE.COLUMN, quoted; anything else is refused.
            /// </summary>
            public string Column(string cColumn)
            {
                string cName = cColumn.StartsWith(Table + ".", StringComparison.OrdinalIgnoreCase) ? cColumn.Substring(Table.Length + 1) : cColumn;
                if (!_TableColumns.Contains(cName.ToUpperInvariant()))
                    throw new ArgumentException(cColumn + " is not a column of " + Table);
                return Quote(cName);
            }

            public string KeyWhere(EntityObject objEntity, List<object> values)
            {
                List<string> terms = new List<string>();
                foreach (string cKey in _Keys)
                {
                    PropertyInfo objProperty = Columns.Find(delegate(KeyValuePair<PropertyInfo, string> c)
                        { return string.Equals(c.Value, cKey, StringComparison.OrdinalIgnoreCase); }).Key;
                    terms.Add(Quote(cKey) + " = @p" + values.Count);
                    values.Add(objProperty.GetValue(objEntity, null));
                }
                return string.Join(" AND ", terms);
            }

            public void Load(EntityObject objEntity, DataRow objRow)
            {
                foreach (KeyValuePair<PropertyInfo, string> pair in Columns)
                    pair.Key.SetValue(objEntity, FromDb(objRow[pair.Value], pair.Key.PropertyType), null);
            }

            static object FromDb(object objValue, Type objType)
            {
                if (objType == typeof(string)) return objValue == DBNull.Value ? "" : Convert.ToString(objValue, CultureInfo.InvariantCulture);
                if (objValue == DBNull.Value) return objType == typeof(DateTime) ? DateTime.MinValue : Activator.CreateInstance(objType);
                if (objType == typeof(bool)) return Convert.ToInt64(objValue) != 0;
                return Convert.ChangeType(objValue, objType, CultureInfo.InvariantCulture);
            }
        }
    }

    public class QueryRows
    {
        StreamContext _Trans;
        DataTable _Rows;
        int _Index;

        public QueryRows(StreamContext Trans) { _Trans = Trans; }

        public SQLText CommandText { get; set; }
        /// <summary>At most this many rows; 0 for no limit.</summary>
        public int Top { get; set; }

        public void Open()
        {
            string cSQL = CommandText.Text;
            if (Top > 0) cSQL = "SELECT * FROM (" + cSQL + ") LIMIT " + Top;
            _Rows = _Trans.Provider.Fill(cSQL, CommandText.Values);
            _Index = 0;
        }

        public bool EOF { get { return _Index >= _Rows.Rows.Count; } }
        public object this[int i] { get { return _Rows.Rows[_Index][i]; } }
        public void MoveNext() { _Index++; }
        public void Close() { _Rows = null; }
    }
}
