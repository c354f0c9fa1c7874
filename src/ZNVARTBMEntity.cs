/*
 * Holds one row of the ZNVARTBM table in memory. Each public property reads and writes its own
 * private field and carries an AttributeMapping that names the table and the column, which is all
 * the entity layer is given to tie the property to the row. The fields start at "", false, 0 or
 * DateTime.MinValue, so a new instance holds no null until a caller sets one.
 */
#region IXLELIN_TMPLATE_USING

using System;
using Dot.StreamObject;
#endregion

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of ZNVARTBM, the named configuration variables. LOGON_ID and ROLE_CODE are left to
    /// the table's defaults.
    /// </summary>
    public class ZNVARTBMEntity : EntityObject
    {
        #region IXLELIN_ADD_ENTITY_MAPPING

        /// <summary>
        /// All fifteen mappings name the table ZNVARTBM and a column spelled the same as the
        /// property.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "VART_CODE")]
        public string VART_CODE
        {
            get {return _VART_CODE;}
            // The setters store what they are given with no trimming, null check or length check,
            // so null replaces the "" default and a code longer than 30 characters is left for the
            // database to refuse.
            set {_VART_CODE = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "VART_VALUE")]
        public string VART_VALUE
        {
            get {return _VART_VALUE;}
            set {_VART_VALUE = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "VART_NAME01")]
        public string VART_NAME01
        {
            get {return _VART_NAME01;}
            set {_VART_NAME01 = value;}
        }

        /// <summary>
        /// A bool over an int column (see its field), so turning the stored int into true or false
        /// is up to the entity layer, not this class.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ACTIVE_BIT")]
        public bool ACTIVE_BIT
        {
            get {return _ACTIVE_BIT;}
            set {_ACTIVE_BIT = value;}
        }

        /// <summary>
        /// This class never fills ZADD_DATE, ZADD_USER, ZCHG_DATE or ZCHG_USER itself; unless a
        /// caller sets them, the dates stay DateTime.MinValue and the users stay "". Being a
        /// non-nullable DateTime, an unset date is tested against MinValue, not null.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            get {return _ZADD_DATE;}
            set {_ZADD_DATE = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get {return _ZADD_USER;}
            set {_ZADD_USER = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            get {return _ZCHG_DATE;}
            set {_ZCHG_DATE = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get {return _ZCHG_USER;}
            set {_ZCHG_USER = value;}
        }

        /// <summary>
        /// The six security codes are separate string columns of the same size, varchar(20); no
        /// list or index ties them together, so each is read and set by its own name.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get {return _ZSECURITY_CODE1;}
            set {_ZSECURITY_CODE1 = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get {return _ZSECURITY_CODE2;}
            set {_ZSECURITY_CODE2 = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get {return _ZSECURITY_CODE3;}
            set {_ZSECURITY_CODE3 = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get {return _ZSECURITY_CODE4;}
            set {_ZSECURITY_CODE4 = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get {return _ZSECURITY_CODE5;}
            set {_ZSECURITY_CODE5 = value;}
        }

        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get {return _ZSECURITY_CODE6;}
            set {_ZSECURITY_CODE6 = value;}
        }

        /// <summary>
        /// The only int property of the row; it stays 0 when never set.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get {return _ZSECURITY_RIGHT;}
            set {_ZSECURITY_RIGHT = value;}
        }

        /// <summary>
        /// The commented column sizes are the limits enforced by the database. A date never set
        /// is DateTime.MinValue and is stored as NULL.
        /// </summary>
        private string _VART_CODE = "";    //varchar(30)
        private string _VART_VALUE = "";    //varchar(200)
        private string _VART_NAME01 = "";    //varchar(20)
        private bool _ACTIVE_BIT = false;    //int
        private DateTime _ZADD_DATE = DateTime.MinValue;    //datetime
        private string _ZADD_USER = "";    //varchar(20)
        private DateTime _ZCHG_DATE = DateTime.MinValue;    //datetime
        private string _ZCHG_USER = "";    //varchar(20)
        private string _ZSECURITY_CODE1 = "";    //varchar(20)
        private string _ZSECURITY_CODE2 = "";    //varchar(20)
        private string _ZSECURITY_CODE3 = "";    //varchar(20)
        private string _ZSECURITY_CODE4 = "";    //varchar(20)
        private string _ZSECURITY_CODE5 = "";    //varchar(20)
        private string _ZSECURITY_CODE6 = "";    //varchar(20)
        private int _ZSECURITY_RIGHT = 0;    //int

        #endregion
    }
}
