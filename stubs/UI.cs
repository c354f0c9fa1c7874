// Stand-in for the framework's page parts (Ixlelin.Framework.UI): one plain HTML form with the
// screen's controls, the quick lookup, the toolbar of ZZBTNS, the grid of the screen model's
// Search and the panel values that the page posts back. Field dependencies are drawn in the
// browser, which is not rebuilt.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    static class Html
    {
        public static string Attr(string cText) { return HttpUtility.HtmlAttributeEncode(cText ?? ""); }

        public static void Hidden(HtmlTextWriter w, string cName, string cValue)
        {
            w.WriteLine("<input type=\"hidden\" name=\"" + Attr(cName) + "\" value=\"" + Attr(cValue) + "\">");
        }

        /// <summary>A button that posts the form with ZZEventArgs, ZZEventStatus and ZZEventOpts.</summary>
        public static void Button(HtmlTextWriter w, string cCaption, string cEventArgs, string cEventStatus, string cEventOpts, bool blnEnabled)
        {
            string cQuery = "?ZZEventArgs=" + HttpUtility.UrlEncode(cEventArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(cEventStatus);
            if (cEventOpts != "") cQuery += "&ZZEventOpts=" + HttpUtility.UrlEncode(cEventOpts);
            w.WriteLine("<button type=\"submit\" formaction=\"" + Attr(cQuery) + "\"" + (blnEnabled ? "" : " disabled") + ">"
                + HttpUtility.HtmlEncode(cCaption) + "</button>");
        }

        /// <summary>A choice of the options (value, caption), cSelected chosen.</summary>
        public static void Select(HtmlTextWriter w, string cName, IEnumerable<KeyValuePair<string, string>> options, string cSelected)
        {
            w.Write("<select name=\"" + Attr(cName) + "\">");
            foreach (KeyValuePair<string, string> pair in options)
                w.Write("<option value=\"" + Attr(pair.Key) + "\"" + (pair.Key == cSelected ? " selected" : "") + ">" + HttpUtility.HtmlEncode(pair.Value) + "</option>");
            w.Write("</select>");
        }
    }

    /// <summary>A form control; its Text is what the page posts under its Name.</summary>
    public class AComponent
    {
        public string Name = "", Caption = "", Text = "", STATUS_CODE = "", OnBlurEvents = "";
        public int Length, Height, Decimal_Point, COLSPAN, ROWSPAN, Index;
        public bool Compulsory, NEW_LINE, NEW_CELL, LINE_REVEAL;

        protected virtual string InputType { get { return "text"; } }

        /// <summary>Editable when the view status is in STATUS_CODE, else read-only but posted.</summary>
        public virtual void Render(HtmlTextWriter w, string cVIEW_STATUS_CODE)
        {
            if (STATUS_CODE == "HIDDEN")
            {
                Html.Hidden(w, Name, Text);
                return;
            }
            bool blnEditable = cVIEW_STATUS_CODE != "" && Array.IndexOf(STATUS_CODE.Split(','), cVIEW_STATUS_CODE) >= 0;
            w.Write("<div><label>" + HttpUtility.HtmlEncode(Caption) + (Compulsory ? " *" : "") + "</label> ");
            RenderInput(w, blnEditable);
            w.WriteLine("</div>");
        }

        protected virtual void RenderInput(HtmlTextWriter w, bool blnEditable)
        {
            w.Write("<input type=\"" + InputType + "\" name=\"" + Html.Attr(Name) + "\" value=\"" + Html.Attr(Text) + "\""
                + (Length > 0 ? " size=\"" + Length + "\"" : "") + (blnEditable ? "" : " readonly") + ">");
        }
    }

    public class WebTextBox : AComponent { }
    public class WebHideBox : AComponent { }
    public class WebDateBox : AComponent { protected override string InputType { get { return "date"; } } }
    public class WebFloatBox : AComponent { protected override string InputType { get { return "number\" step=\"any"; } } }

    /// <summary>A ticked check box posts "True"; a read-only one posts its value in a hidden field.</summary>
    public class WebCheckBox : AComponent
    {
        protected override void RenderInput(HtmlTextWriter w, bool blnEditable)
        {
            string cChecked = new XConvert().ToBoolean(Text) ? " checked" : "";
            if (blnEditable)
            {
                w.Write("<input type=\"checkbox\" name=\"" + Html.Attr(Name) + "\" value=\"True\"" + cChecked + ">");
                return;
            }
            Html.Hidden(w, Name, Text);
            w.Write("<input type=\"checkbox\" disabled" + cChecked + ">");
        }
    }

    /// <summary>A caption and its text, shown only.</summary>
    public class WebCaption : AComponent
    {
        public override void Render(HtmlTextWriter w, string cVIEW_STATUS_CODE)
        {
            w.WriteLine("<div id=\"" + Html.Attr(Name) + "\">" + HttpUtility.HtmlEncode(Caption) + ": " + HttpUtility.HtmlEncode(Text) + "</div>");
        }
    }

    public class XForm
    {
        internal List<AComponent> Objects = new List<AComponent>();
        internal List<WebCaption> AuthObjects = new List<WebCaption>();

        public string UID_CODE { get; set; }
        public string DbName { get; set; }

        public void AddObject(AComponent objComponent) { Objects.Add(objComponent); }
        public void AuthObject(WebCaption objCaption) { AuthObjects.Add(objCaption); }
        public void AddXDepend(List<VContexts> depends) { }

        internal void Render(HtmlTextWriter w, string cVIEW_STATUS_CODE)
        {
            List<AComponent> objects = new List<AComponent>(Objects);
            objects.Sort(delegate(AComponent a, AComponent b) { return a.Index.CompareTo(b.Index); });
            foreach (AComponent objComponent in objects) objComponent.Render(w, cVIEW_STATUS_CODE);
            foreach (WebCaption objCaption in AuthObjects) objCaption.Render(w, cVIEW_STATUS_CODE);
        }
    }

    public class WebOption
    {
        internal List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        public string Name { get; set; }
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        /// <summary>The chosen value.</summary>
        public string Text { get; set; }

        public void Add(string cValue, string cCaption) { Options.Add(new KeyValuePair<string, string>(cValue, cCaption)); }
    }

    public class WebLookup : BLogic
    {
        internal const string NAME = "Txt_Quick_Lookup";

        public string Text { get; set; }
        public string UGET_CODE { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; }
    }

    /// <summary>Panel values by screen and key, posted back with the page.</summary>
    public class WebPanels
    {
        internal const string PREFIX = "ZZPanel|";
        internal Dictionary<string, string> Values = new Dictionary<string, string>();

        public string this[string cUID_CODE, string cKey]
        {
            get { string cValue; return Values.TryGetValue(cUID_CODE + "|" + cKey, out cValue) ? cValue : ""; }
            set { Values[cUID_CODE + "|" + cKey] = value ?? ""; }
        }

        public void setValue(string cUID_CODE, string cKey, VContexts objContexts) { this[cUID_CODE, cKey] = objContexts.ToString(); }
        public VContexts getVContexts(string cUID_CODE, string cKey) { return VContexts.Parse(this[cUID_CODE, cKey]); }
    }

    public class dbTab : BLogic
    {
        public string UID_CODE { get; set; }
        public WebPanels Panels { get; private set; }

        /// <summary>Panels holding the panel values that the page posted back.</summary>
        public void Create()
        {
            Panels = new WebPanels();
            HttpRequest objRequest = HttpContext.Current.Request;
            foreach (string cField in objRequest.Params.AllKeys)
                if (cField != null && cField.StartsWith(WebPanels.PREFIX) && !Panels.Values.ContainsKey(cField.Substring(WebPanels.PREFIX.Length)))
                    Panels.Values[cField.Substring(WebPanels.PREFIX.Length)] = objRequest[cField];
        }
    }

    public class WebBTNS : List<VContexts> { }

    /// <summary>The buttons of the sets in BTNS_CODE (separated by ';') from ZZBTNS.</summary>
    public class ZZBTNS : BLogic
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        /// <summary>CAPTION, EVENT_ARGS and EVENT_STATUS of each button; null when none.</summary>
        public WebBTNS BTNS { get; private set; }

        public void Process()
        {
            BTNS = null;
            foreach (string cSet in BTNS_CODE.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                foreach (DataRow objRow in Rows("SELECT CAPTION, EVENT_ARGS, EVENT_STATUS FROM ZZBTNS WHERE BTNS_CODE = @p0 ORDER BY ORDINAL", cSet))
                {
                    if (BTNS == null) BTNS = new WebBTNS();
                    BTNS.Add(VContexts.FromRow(objRow));
                }
        }
    }

    public class dbToolbar : BLogic
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string DATA_STATUS { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        public void Process()
        {
            ZZBTNS oBtn = new ZZBTNS();
            oBtn.BTNS_CODE = BTNS_CODE;
            oBtn.UID_CODE = UID_CODE;
            oBtn.Trans = Trans;
            oBtn.Process();
            XWebBTNS = oBtn.BTNS ?? new WebBTNS();
        }
    }

    public class XOption : BLogic
    {
        public string UID_CODE { get; set; }
    }

    /// <summary>Field dependencies; they are drawn in the browser, which is not rebuilt, so Depends stays empty.</summary>
    public class XDepend : BLogic
    {
        public string UID_CODE { get; set; }
        public List<VContexts> Depends { get; private set; }

        public void Process() { Depends = new List<VContexts>(); }
    }

    /// <summary>The user-defined fields of the screen.</summary>
    public class ZZCDF : BLogic
    {
        public string UID_CODE { get; set; }
        public List<VContexts> ZZCDFS { get; private set; }

        public void Process()
        {
            ZZCDFS = new List<VContexts>();
            foreach (DataRow objRow in Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE))
                ZZCDFS.Add(VContexts.FromRow(objRow));
        }
    }

    /// <summary>
    /// The grid: the rows that the screen's model (Ixlelin.UserPanel + UID_CODE + "M") gives from
    /// its Search, filtered by VIEW_STATUS's ColumnName1..3 / Value1..3, each with a button
    /// posting RETRIEVE,PICKUP and the row's PK_DATA.
    /// </summary>
    public class WebCellsPanel : BLogic
    {
        static readonly string[] LOOKUP_KEYS = { "ColumnName1", "Value1", "ColumnName2", "Value2", "ColumnName3", "Value3" };

        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public VContexts VIEW_STATUS { get; set; }

        public WebCellsPanel() { VIEW_STATUS = new VContexts(); }

        /// <summary>Takes the request's logon, and the lookup's posted pairs into VIEW_STATUS.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
            ZZLOGON_ID = XLiveManagement.getInstance().ZZLOGON_ID(ZZLiveBlock);
            foreach (string cKey in LOOKUP_KEYS)
            {
                string cPosted = objHttpContext.Request[Name + "_" + cKey];
                if (cPosted != null) VIEW_STATUS.setValue(cKey, cPosted);
            }
        }

        /// <summary>The rows of the model's Search, as UID_CODE's page action sets the model up.</summary>
        Wxf Search()
        {
            Type objType = null;
            foreach (Assembly objAssembly in AppDomain.CurrentDomain.GetAssemblies())
                objType = objType ?? objAssembly.GetType("Ixlelin.UserPanel." + UID_CODE + "M");
            BLogic objModel = (BLogic)Activator.CreateInstance(objType);
            objModel.Trans = Trans;
            objModel.ZZLiveBlock = ZZLiveBlock;
            objModel.ZZLOGON_ID = ZZLOGON_ID;
            objType.GetMethod("Initialize").Invoke(objModel, null);

            XEventArgs objEventArgs = new XEventArgs();
            objEventArgs.Top = PageSize;
            foreach (string cKey in LOOKUP_KEYS) objEventArgs.Data[cKey] = VIEW_STATUS.getValue(cKey);
            MethodInfo objSearch = objType.GetMethod("Search");
            object objEntity = objSearch.Invoke(objModel, new object[] { objEventArgs, Activator.CreateInstance(objSearch.GetParameters()[1].ParameterType) });
            return (Wxf)objEntity.GetType().GetProperty("Wxf").GetValue(objEntity, null);
        }

        internal void Render(HtmlTextWriter w)
        {
            if (!IsRender) return;
            Wxf objWxf = Search();
            List<KeyValuePair<string, string>> columns = new List<KeyValuePair<string, string>>();
            columns.Add(new KeyValuePair<string, string>("", ""));
            foreach (DataColumn objColumn in objWxf.Columns)
                if (objColumn.ColumnName != "PK_DATA") columns.Add(new KeyValuePair<string, string>(objColumn.ColumnName, objColumn.ColumnName));

            if (WxfLook_Up)
            {
                w.Write("<div class=\"wxflookup\">");
                for (int i = 1; i <= 3; i++)
                {
                    Html.Select(w, Name + "_ColumnName" + i, columns, VIEW_STATUS.getValue("ColumnName" + i));
                    w.Write("<input type=\"text\" name=\"" + Html.Attr(Name + "_Value" + i) + "\" value=\"" + Html.Attr(VIEW_STATUS.getValue("Value" + i)) + "\">");
                }
                Html.Button(w, "Search", "RETRIEVE", "VIEW", "", true);
                w.WriteLine("</div>");
            }
            w.Write("<table id=\"" + Html.Attr(Name) + "\"><tr><th></th>");
            for (int i = 1; i < columns.Count; i++) w.Write("<th>" + HttpUtility.HtmlEncode(columns[i].Value) + "</th>");
            w.WriteLine("</tr>");
            foreach (DataRow objRow in objWxf.Rows)
            {
                w.Write("<tr><td>");
                Html.Button(w, "Pick", "RETRIEVE,PICKUP", "VIEW", objRow["PK_DATA"].ToString(), true);
                w.Write("</td>");
                for (int i = 1; i < columns.Count; i++) w.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(objRow[columns[i].Key])) + "</td>");
                w.WriteLine("</tr>");
            }
            w.WriteLine("</table>");
        }
    }

    /// <summary>
    /// The page: one plain HTML form with the status and panels as hidden fields, a tab header,
    /// the lookup, the toolbar, the form's controls, the exceptions and the grid.
    /// </summary>
    public class Window : BLogic
    {
        HttpContext _Context;
        WebPanels _Panels = new WebPanels();
        WebLookup _Lookup;
        List<XForm> _Forms = new List<XForm>();
        List<WebCellsPanel> _WxfPanels = new List<WebCellsPanel>();
        WebBTNS _Toolbar = new WebBTNS();

        public string LOGON_LANG { get; set; }
        public string DbName { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Forms.Add(objForm); }
        public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanels.Add(objPanel); }
        public void AddToolBar(WebBTNS objBTNS) { _Toolbar = objBTNS; }

        /// <summary>Reads the posted values into the form's controls, the lookup and its option.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            _Context = objHttpContext;
            HttpRequest objRequest = objHttpContext.Request;
            foreach (XForm objForm in _Forms)
                foreach (AComponent objComponent in objForm.Objects)
                    objComponent.Text = objRequest[objComponent.Name] ?? "";
            if (_Lookup == null) return;
            _Lookup.Text = objRequest[WebLookup.NAME] ?? "";
            _Lookup.XWebOption.Text = objRequest[_Lookup.XWebOption.Name] ?? "";
        }

        public void Render(HtmlTextWriter w)
        {
            string cStatus = VIEW_STATUS_CODE ?? "";
            w.WriteLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(UID_CODE) + "</title></head><body>");
            w.WriteLine("<form method=\"post\" action=\"" + Html.Attr(_Context.Request.Path) + "\">");
            WindowsStatus.Render(w);
            foreach (KeyValuePair<string, string> pair in _Panels.Values) Html.Hidden(w, WebPanels.PREFIX + pair.Key, pair.Value);

            w.Write("<div class=\"tabs\">");
            Html.Button(w, UID_CODE, "RETRIEVE,ACTIVETAB", "VIEW", "", true);
            w.WriteLine("</div>");
            if (_Lookup != null)
            {
                w.Write("<div class=\"lookup\"><input type=\"text\" name=\"" + WebLookup.NAME + "\" value=\"" + Html.Attr(_Lookup.Text) + "\">");
                Html.Select(w, _Lookup.XWebOption.Name, _Lookup.XWebOption.Options, _Lookup.XWebOption.Text);
                Html.Button(w, "Lookup", "RETRIEVE,LOOKUP", "VIEW", "", true);
                w.WriteLine("</div>");
            }
            // A button without an event posts the event of the current view status (Save).
            w.Write("<div class=\"toolbar\">");
            foreach (VContexts objButton in _Toolbar)
            {
                string cEvent = objButton.getValue("EVENT_ARGS") == "" ? cStatus : objButton.getValue("EVENT_ARGS");
                Html.Button(w, objButton.getValue("CAPTION"), cEvent, objButton.getValue("EVENT_STATUS"), "", cEvent != "" && cEvent != "VIEW");
            }
            w.WriteLine("</div>");
            foreach (XForm objForm in _Forms) objForm.Render(w, cStatus);
            w.WriteLine("<ul class=\"exceptions\">");
            foreach (LogisticException objException in Exceptions)
                w.WriteLine("<li>" + HttpUtility.HtmlEncode(objException.Name + " " + objException.Logistic + " " + objException.Refx) + "</li>");
            w.WriteLine("</ul>");
            foreach (WebCellsPanel objPanel in _WxfPanels) objPanel.Render(w);
            w.WriteLine("</form></body></html>");
        }
    }
}
