// Stand-in for the framework's page action (Ixlelin.Framework.Web.UI): Process() sends the
// request's ZZEventArgs ("action,code") to the handler of that action.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Web.UI
{
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnDefault() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        /// <summary>
        /// "" and "RETRIEVE,code" go to OnRetrieve(code); ADDNEW, UPDATE, DELETE and DEFAULT to
        /// their handlers; any other "action,code" to OnUserDef.
        /// </summary>
        public virtual void Process()
        {
            string[] args = (ZZEventArgs ?? "").Split(new char[] { ',' }, 2);
            string cCode = args.Length > 1 ? args[1] : "";
            switch (args[0])
            {
                case "":
                case "RETRIEVE": OnRetrieve(cCode); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "DEFAULT": OnDefault(); break;
                default: OnUserDef(args[0], cCode); break;
            }
        }
    }
}
