// Stand-in for the framework's request state and services (Ixlelin.Framework): the status that
// the page posts back, the captions of ZZCAPTION, and a plain stand-in for the sign-in service.
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.UI;

namespace Ixlelin.Framework
{
    /// <summary>
    /// The page's status: what was set, else the request's value, else "". Render writes it back
    /// into the page, all but the event keys, which each post carries for itself.
    /// </summary>
    public class XStatus
    {
        static readonly string[] EVENT_KEYS = { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "IsPostBack" };
        HttpContext _Context;
        Dictionary<string, string> _Values = new Dictionary<string, string>();

        public void OnInit(HttpContext objHttpContext) { _Context = objHttpContext; }

        public string this[string cKey]
        {
            get
            {
                if (!_Values.ContainsKey(cKey)) _Values[cKey] = _Context.Request[cKey] ?? "";
                return _Values[cKey];
            }
            set { _Values[cKey] = value ?? ""; }
        }

        /// <summary>Hidden fields of the status, and IsPostBack so that the next post is one.</summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            foreach (KeyValuePair<string, string> pair in _Values)
                if (System.Array.IndexOf(EVENT_KEYS, pair.Key) < 0) Html.Hidden(objTextWriter, pair.Key, pair.Value);
            Html.Hidden(objTextWriter, "IsPostBack", "True");
        }
    }

    /// <summary>
    /// Plain stand-in for the sign-in service, which is not rebuilt: the live block is taken as
    /// the logon id, and no language is kept.
    /// </summary>
    public class XLiveManagement
    {
        static readonly XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance() { return _Instance; }

        public string DbName { get; set; }
        public string ZZLOGON_ID(string cZZLiveBlock) { return cZZLiveBlock ?? ""; }
        public string LOGON_LANG(string cZZLiveBlock) { return ""; }
    }

    public class ZZCaptions
    {
        Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; }

        public void LoadCaption()
        {
            StreamContext objContext = new StreamContext(DbName);
            foreach (DataRow objRow in objContext.Provider.Fill("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION", new object[0]).Rows)
                _Captions[objRow["UID_CODE"] + "|" + objRow["LABEL_ID"]] = objRow["CAPTION"].ToString();
            objContext.Close();
        }

        /// <summary>The label's caption, else the label itself.</summary>
        public string Caption(string cUID_CODE, string cLABEL_ID)
        {
            string cCaption;
            return _Captions.TryGetValue(cUID_CODE + "|" + cLABEL_ID, out cCaption) ? cCaption : cLABEL_ID;
        }
    }
}
