/*
 * Holds one ZNVARTBM row for the UID02153A panel. Four properties are bound by AttributeMapping to
 * that table's columns, and the rest is unmapped state that travels with the row between view,
 * model and UI action. The UI action hands an instance to the model, then reads DATA_STATUS_CODE
 * and Exceptions on the returned instance. Those two values decide whether the returned instance
 * becomes the view's entity. Every string field starts empty, the flag starts false and
 * USECURITY_RIGHT starts at 50, so a new instance reads as a blank record.
 */
#region IXLELIN_TMPLATE_USING

using System.Collections.Generic;
using Dot.StreamObject;
using Dot.StreamObject.Providers;
using Ixlelin.Framework.Util;
#endregion

namespace Ixlelin.UserPanel
{
    public class UID02153AE : EntityObject
    {
        #region IXLELIN_ADD_ENTITY_MAPPING

        /// <summary>
        /// Only these four properties carry AttributeMapping, so only they are tied to ZNVARTBM
        /// columns; the fields further down are not bound to that table by any attribute here.
        /// </summary>
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "VART_CODE")]
        public string VART_CODE
        {
            get {return _VART_CODE;}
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
        
        [AttributeMapping(TableName = "ZNVARTBM", ColumnName = "ACTIVE_BIT")]
        public bool  ACTIVE_BIT
        {
            get {return _ACTIVE_BIT;}
            set {_ACTIVE_BIT = value;}
        }


        
        /// <summary>
        /// The trailing comments record column widths, but nothing in this class trims or checks
        /// lengths, so a longer value reaches the mapping layer unchanged.
        /// </summary>
        private string _VART_CODE = "";    //varchar(30)
        private string _VART_VALUE = "";    //varchar(200)
        private string _VART_NAME01 = "";    //varchar(20)
        //ACTIVE_BIT int
        private bool _ACTIVE_BIT= false;
        
        // Exceptions
        public List <LogisticException> Exceptions = new List<LogisticException>();

        #endregion

        #region IXLELIN_ADD_ENTITY_REDEFINE

        /// <summary>
        /// DATA_STATUS_CODE is what the UI action compares with "Verified" after a retrieve to
        /// decide whether to show the returned row.
        /// </summary>
        private string _DATA_ATVT_CODE = "";
        private string _DATA_STATUS_CODE = "";
        private string _ATVT_CODE = "";
        private string _P_DATA = "";
        private Wxf _Wxf = new Wxf();
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        private int _USECURITY_RIGHT = 50;

        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }


        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }


        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// Computed on every read from the current VART_CODE, with no backing field or setter. A
        /// code of A1 gives the Base64 form of the text VART_CODE=A1, and an empty code still
        /// yields the encoded prefix VART_CODE= on its own.
        /// </summary>
        public string PK_DATA
        {
            get 
            { 
                return ZZGeneral.Base64Encoder("VART_CODE=" + VART_CODE); 
            }
        }

        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// The add and change stamps are plain strings, and this class neither fills nor parses
        /// them.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";

        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }

        }

        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        #endregion
    }
}
