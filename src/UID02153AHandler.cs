using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The start: web.config maps UID02153A.aspx here. Each request gets its own page action,
    /// driven as the framework drives it: OnInit, Process, then Render into the response.
    /// </summary>
    public class UID02153AHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            UID02153AUI objAction = new UID02153AUI();
            objAction.OnInit(objHttpContext);
            objAction.Process();
            objHttpContext.Response.ContentType = "text/html";
            objAction.Render(new HtmlTextWriter(objHttpContext.Response.Output));
        }
    }
}
