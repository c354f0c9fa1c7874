// Stand-in for the framework's utilities (Ixlelin.Framework.Util): conversions, request values,
// Base64 keys, event arguments, rows of values, the grid's row set and the trace.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        /// <summary>Null, or a value whose text is empty.</summary>
        public static bool IsNullOrEmpty(object objValue)
        {
            return objValue == null || objValue.ToString() == "";
        }
    }

    public class LogisticException : Exception
    {
        public LogisticException(string Name, string Logistic, string Refx)
            : base(Name + " " + Logistic + " " + Refx)
        {
            this.Name = Name;
            this.Logistic = Logistic;
            this.Refx = Refx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    public class XEventArgs
    {
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
        public int Top { get; set; }
        public Dictionary<string, string> Data = new Dictionary<string, string>();
    }

    /// <summary>
    /// One row of named values; an absent name reads as "". Its text is a query string.
    /// </summary>
    public class VContexts
    {
        Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string getValue(string cKey)
        {
            string cValue;
            return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
        }

        public int getInteger(string cKey)
        {
            int iValue;
            int.TryParse(getValue(cKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue);
            return iValue;
        }

        public bool getBoolean(string cKey) { return new XConvert().ToBoolean(getValue(cKey)); }

        internal void setValue(string cKey, object objValue)
        {
            _Values[cKey] = Convert.ToString(objValue, CultureInfo.InvariantCulture);
        }

        internal static VContexts FromRow(DataRow objRow)
        {
            VContexts objContexts = new VContexts();
            foreach (DataColumn objColumn in objRow.Table.Columns)
                objContexts.setValue(objColumn.ColumnName, objRow[objColumn]);
            return objContexts;
        }

        public override string ToString()
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in _Values)
                pairs.Add(HttpUtility.UrlEncode(pair.Key) + "=" + HttpUtility.UrlEncode(pair.Value));
            return string.Join("&", pairs);
        }

        internal static VContexts Parse(string cText)
        {
            VContexts objContexts = new VContexts();
            var objPairs = HttpUtility.ParseQueryString(cText);
            foreach (string cKey in objPairs.AllKeys)
                if (cKey != null) objContexts.setValue(cKey, objPairs[cKey]);
            return objContexts;
        }
    }

    public class XConvert : BLogic
    {
        public string ToString(object objValue)
        {
            return objValue == null ? "" : Convert.ToString(objValue, CultureInfo.InvariantCulture);
        }

        /// <summary>True for "True" (as a ticked check box posts it), "1", "YES" and "Y".</summary>
        public bool ToBoolean(string cValue)
        {
            cValue = (cValue ?? "").Trim().ToUpperInvariant();
            return cValue == "TRUE" || cValue == "1" || cValue == "YES" || cValue == "Y";
        }

        /// <summary>"" for a date never set.</summary>
        public string ToDateTimeString(DateTime dtValue)
        {
            return dtValue == DateTime.MinValue ? "" : dtValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        internal static string Base64Decoder(string cText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(cText));
        }

        /// <summary>The request's value of that name, "" when absent.</summary>
        public static string XRequest(string cName)
        {
            HttpContext objContext = HttpContext.Current;
            return objContext == null ? "" : objContext.Request[cName] ?? "";
        }

        /// <summary>
        /// The database file: the environment variable ZZDbName, else the appSetting ZZDbName of
        /// web.config; a relative path is taken from the site's folder.
        /// </summary>
        public static string DbName()
        {
            string cName = Environment.GetEnvironmentVariable("ZZDbName");
            if (string.IsNullOrEmpty(cName)) cName = ConfigurationManager.AppSettings["ZZDbName"];
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cName);
        }
    }

    /// <summary>
    /// Splits "k=v|k=v": pieces at Separator, each Base64-decoded when DecodeBase64, then at Separatorb.
    /// </summary>
    public class Spliter
    {
        string _Text;
        Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string cText) { _Text = cText ?? ""; }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            _Values.Clear();
            foreach (string cPiece in _Text.Split(Separator))
            {
                if (cPiece == "") continue;
                string[] pair = (DecodeBase64 ? ZZGeneral.Base64Decoder(cPiece) : cPiece).Split(new char[] { Separatorb }, 2);
                _Values[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }
        }

        public string this[string cKey]
        {
            get { string cValue; return _Values.TryGetValue(cKey, out cValue) ? cValue : ""; }
        }
    }

    /// <summary>
    /// The rows of a query as a DataTable, with the key of each row in column PK_DATA.
    /// </summary>
    public class Wxf : DataTable
    {
        DataRow _Row;

        public void XDeclareStart() { Clear(); Columns.Clear(); }
        public void XDeclare(AttributeMapping objMapping) { Columns.Add(objMapping.Name, typeof(object)); }
        public void XDeclareFinal() { Columns.Add("PK_DATA", typeof(string)); }
        public void AddNew() { _Row = NewRow(); }
        public object this[string cName] { set { _Row[cName] = value ?? DBNull.Value; } }
        public string PK_DATA { set { _Row["PK_DATA"] = value; } }
        public void Update() { Rows.Add(_Row); }
    }

    /// <summary>Writes to the standard error, which the web server keeps in its log.</summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + ": " + cText);
        }

        public static void Error(string cFile, Exception ex)
        {
            Console.Error.WriteLine(cFile + ": " + ex);
        }
    }
}
