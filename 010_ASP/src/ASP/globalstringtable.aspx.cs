/*
 * Serves a JavaScript file that declares __cc_stringtable, an array of [culture, name, value]
 * triples read from a DataTable of strings. The page's control tree is a hidden html element, so
 * the response contains only the script text. OnInit sets a JavaScript content type, installs gzip
 * for the response and makes it publicly cacheable for one day. The array text is built once per
 * application domain, stored in a static field under a lock and then reused by every later
 * request.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public class globalstringtable_aspx : global::System.Web.UI.Page
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            // Because the element is hidden, the RenderChildren call in Render writes none of its
            // markup, but the page still gets a head control in its tree.
            HtmlGenericControl html = new HtmlGenericControl("html");
            html.Visible = false;
            html.Controls.Add(new LiteralControl("\r\n\t"));
            html.Controls.Add(new HtmlHead("head"));
            html.Controls.Add(new LiteralControl("\r\n"));
            Controls.Add(html);
        }

        protected override void OnInit(System.EventArgs args)
        {
            base.OnInit(args);

            Response.ContentType = "text/javascript";
            SydeLio.ChatWebUtility.InstallGzipForResponse();

            // Public cacheability with an expiry one day ahead lets browsers and proxies reuse the
            // script.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
            Response.Cache.SetExpires(System.DateTime.Now.AddDays(1));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
            writer.Write("\r\n");
            writer.Write("\r\n\r\nvar __cc_stringtable=[");
            writer.Write(OutputStringTable());
            writer.Write("];\r\n\r\n\r\n\r\n");
        }

        /// <summary>
        /// This field is shared by all requests; null means the text has not been built yet.
        /// </summary>
        static string _tablecode = null;
        private string OutputStringTable()
        {
            // The first check avoids the lock once the text exists, and the second check inside
            // the lock stops a second thread from building it again.
            if (_tablecode != null)
                return _tablecode;

            lock (GetType())
            {
                if (_tablecode != null)
                    return _tablecode;

                StringBuilder sb = new StringBuilder();

                DataTable table = SydeLioPortal.GetStringTable();

                DataColumn cid = table.Columns["culture"];
                DataColumn cname = table.Columns["name"];
                DataColumn cvalue = table.Columns["value"];

                // culture, name, value
                int count = -1;
                // Rows whose upper-cased name starts with "CS_" or "SS_" are left out, and names
                // are written in upper case.
                foreach (DataRow row in table.Rows)
                {
                    string name = row[cname].ToString().ToUpper();
                    if (name.StartsWith("CS_") || name.StartsWith("SS_"))
                        continue;

                    // Because count starts at -1, the first kept row brings it to 0 and gets no
                    // leading comma; for example, two kept rows produce "[..],[..]".
                    count++;
                    if (count > 0) sb.Append(",");

                    sb.Append("[");
                    // Each field is written as an encoded JScript string literal.
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(row[cid].ToString()));
                    sb.Append(",");
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(name));
                    sb.Append(",");
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(row[cvalue].ToString()));
                    sb.Append("]");
                }

                // The field is assigned only after the whole text is built.
                _tablecode = sb.ToString();
            }

            return _tablecode;
        }
    }
}
