using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>
    /// A new database from the two SQL files for each test, named by the setting ZZDbName.
    /// </summary>
    public static class Db
    {
        public static string Create()
        {
            string cFile = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("ZZDbName", cFile);
            string cBase = AppDomain.CurrentDomain.BaseDirectory;
            Exec(File.ReadAllText(Path.Combine(cBase, "schema.sql")) + File.ReadAllText(Path.Combine(cBase, "UID02153A.sql")));
            return cFile;
        }

        /// <summary>Variables A, B and C, and D that ADMIN's security right does not reach.</summary>
        public static void Variables()
        {
            Exec("INSERT INTO ZNVARTBM (VART_CODE, VART_VALUE, VART_NAME01, ACTIVE_BIT, ZSECURITY_RIGHT) VALUES"
                + " ('A', '1', 'alpha', 1, 0), ('B', '2', 'beta', 0, 50), ('C', '3', 'gamma', 1, 0), ('D', '4', 'delta', 1, 90)");
        }

        public static void Exec(string cSQL)
        {
            Run(cSQL, objCommand => objCommand.ExecuteNonQuery());
        }

        public static object Scalar(string cSQL)
        {
            return Run(cSQL, objCommand => objCommand.ExecuteScalar());
        }

        static T Run<T>(string cSQL, Func<SqliteCommand, T> work)
        {
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Environment.GetEnvironmentVariable("ZZDbName")))
            {
                objConnection.Open();
                return work(new SqliteCommand(cSQL, objConnection));
            }
        }
    }

    /// <summary>
    /// Drives the page as a browser does: a request through the start handler, then the form's
    /// fields posted with a button's formaction.
    /// </summary>
    public class Browser
    {
        public string Html = "";

        public Browser Open(string cQuery)
        {
            StringWriter objWriter = new StringWriter();
            HttpContext objContext = new HttpContext(new HttpRequest("UID02153A.aspx", "http://127.0.0.1/UID02153A.aspx", cQuery), new HttpResponse(objWriter));
            HttpContext.Current = objContext;
            try { new UID02153AHandler().ProcessRequest(objContext); }
            finally { HttpContext.Current = null; }
            objContext.Response.Flush();
            Html = objWriter.ToString();
            return this;
        }

        /// <summary>
        /// Posts the form with the button that cButton (a pattern from the button's caption on)
        /// finds; typed gives name, value pairs that the user typed (a null value unticks).
        /// </summary>
        public Browser Click(string cButton, params string[] typed)
        {
            Match objButton = Regex.Match(Html, "formaction=\"\\?([^\"]*)\"( disabled)?>" + cButton);
            Assert.True(objButton.Success && objButton.Groups[2].Value == "", cButton);
            StringBuilder objQuery = new StringBuilder(HttpUtility.HtmlDecode(objButton.Groups[1].Value));
            System.Collections.Generic.Dictionary<string, string> fields = new System.Collections.Generic.Dictionary<string, string>();
            foreach (Match objInput in Regex.Matches(Html, "<input type=\"(\\w+)\" name=\"([^\"]*)\" value=\"([^\"]*)\"([^>]*)>"))
                if (objInput.Groups[1].Value != "checkbox" || objInput.Groups[4].Value.Contains("checked"))
                    fields[HttpUtility.HtmlDecode(objInput.Groups[2].Value)] = HttpUtility.HtmlDecode(objInput.Groups[3].Value);
            foreach (Match objSelect in Regex.Matches(Html, "<select name=\"([^\"]*)\">(.*?)</select>"))
            {
                Match objOption = Regex.Match(objSelect.Groups[2].Value, "<option value=\"([^\"]*)\" selected>");
                if (!objOption.Success) objOption = Regex.Match(objSelect.Groups[2].Value, "<option value=\"([^\"]*)\"");
                fields[objSelect.Groups[1].Value] = HttpUtility.HtmlDecode(objOption.Groups[1].Value);
            }
            for (int i = 0; i < typed.Length; i += 2)
            {
                if (typed[i + 1] == null) fields.Remove(typed[i]);
                else fields[typed[i]] = typed[i + 1];
            }
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in fields)
                objQuery.Append("&" + HttpUtility.UrlEncode(pair.Key) + "=" + HttpUtility.UrlEncode(pair.Value));
            return Open(objQuery.ToString());
        }

        /// <summary>The value of the named input.</summary>
        public string Value(string cName)
        {
            Match objInput = Regex.Match(Html, "name=\"" + Regex.Escape(cName) + "\" value=\"([^\"]*)\"");
            Assert.True(objInput.Success, cName);
            return HttpUtility.HtmlDecode(objInput.Groups[1].Value);
        }
    }
}
