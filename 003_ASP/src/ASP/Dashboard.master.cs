/*
 * Builds the dashboard master page in code instead of parsing markup. FrameworkInitialize
 * assembles the whole control tree: literal HTML, a head holding meta, stylesheet and script tags,
 * a form, and the HeadContent, MainContent and FootContent placeholders that receive the content
 * page's templates. OnInit sends anyone without a username to the login page, turns off response
 * caching and loads the side menu through a static cache shared by every request. When the form
 * renders, a render delegate writes the side menu's left HTML around the main content, and footer
 * script fills an agent table in the browser.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    public partial class dashboard_dashboard_master : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Static, so one cache instance serves every request and every instance of this master
        /// page.
        /// </summary>
        static SideMenuCache _sidemenucache = new SideMenuCache();
        /// <summary>
        /// Set in OnInit and read in RenderForm, so OnInit has to run before the form renders.
        /// </summary>
        SideMenuControl sidemenu;

        /// <summary>
        /// Empty or null means no signed-in user, and OnInit redirects in that case.
        /// </summary>
        private string _username;

        /// <summary>
        /// Registering the placeholder names lets content pages map their Content controls onto
        /// this master.
        /// </summary>
        public dashboard_dashboard_master()
        {
            AppRelativeVirtualPath = "~/dashboard/Dashboard.master";
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
            ContentPlaceHolders.Add("footcontent");
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _username = MainsiteUtility.GetCurrentUsername(Context);
            if (string.IsNullOrEmpty(_username))
            {
                // The escaped RawUrl stays a single query value: "/dashboard/a.aspx?id=5" is sent
                // as "%2Fdashboard%2Fa.aspx%3Fid%3D5". Passing true ends the response, so nothing
                // after this line runs.
                Response.Redirect("/login.aspx?ReturnUrl=" + Uri.EscapeDataString(Request.RawUrl), true);
                return;
            }

            // Keeps browsers and proxies from storing pages rendered for a signed-in user.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

            // Server.MapPath resolves the relative name against the directory of the requested
            // page.
            sidemenu = _sidemenucache.Load(Context, Server.MapPath("Dashboard.xml"));
        }

        /// <summary>
        /// The control tree is built here, so it already exists when OnInit runs.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // Each AddParsedSubObject call appends a child, so the order of these calls is the
            // order in which the page renders.
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            parser.AddParsedSubObject(BuildHead());
            parser.AddParsedSubObject(new LiteralControl("\r\n<body style=\"margin: 0; padding: 0; height: 100%;\">\r\n\t"));
            parser.AddParsedSubObject(BuildForm());
            // This script needs the jQuery plugins loaded in the head and the CustomerService
            // global. LoginName, DisplayName and Email pass through $("<i>").text().html(), which
            // HTML-encodes them before they go into the table. IsAdmin picks "Administrator" or
            // "Normal". An error result leaves the table empty.
            parser.AddParsedSubObject(new LiteralControl("\r\n\t\r\n\t<script>\r\n\r\n\t\t$(\".social-sidebar\").socialSidebar();\r\n\t\t$('.main').panels();\r\n\t\t$(\".main a[href='#']\").click(function (e) {\r\n\t\t\te.preventDefault()\r\n\t\t});\r\n\r\n\r\n\t\t$(document).on('click', '.navbar-super .navbar-super-fw', function (e) {\r\n\t\t\te.stopPropagation()\r\n\t\t});\r\n\r\n\r\n\t\tvar CustomerService2 = CustomerService;\r\n\r\n\t\tCustomerService2.GetAgentsAsync(function (call) {\r\n\t\t\tif (call.Error) {\r\n\t\t\t\t//alert(\"Failed to load data, please try again. details : \" + call.Error.message);\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tvar arr = call.ReturnValue;\r\n\t\t\t$(\"#megamenu_table\").append(\"<thead><tr><th>Login Name</th><th>Display Name</th><th>Email</th><th>Role</th></tr></thead>\");\r\n\t\t\tvar str = \"\";\r\n\t\t\tfor (var i = 0; i < arr.length; i++) {\r\n\t\t\t\tstr += \"<tr><td>\" + $(\"<i>\").text(arr[i][\"LoginName\"]).html() + \"</td><td>\" + $(\"<i>\").text(arr[i][\"DisplayName\"]).html() +\r\n\t\t\t\t\t\"</td><td>\" + $(\"<i>\").text(arr[i][\"Email\"]).html() + \"</td><td>\" + (arr[i][\"IsAdmin\"] ? \"Administrator\" : \"Normal\") + \"</td></tr>\";\r\n\t\t\t}\r\n\t\t\t$(\"#megamenu_table\").append(\"<tbody>\" + str + \"</tbody>\");\r\n\t\t});\r\n\r\n\r\n\t\tfunction selectText(containerid) {\r\n\t\t\tif (typeof (containerid) != \"string\") {\r\n\t\t\t\tcontainerid.select();\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tif (document.selection) {\r\n\t\t\t\tvar range = document.body.createTextRange();\r\n\t\t\t\trange.moveToElementText(document.getElementById(containerid));\r\n\t\t\t\trange.select();\r\n\t\t\t} else if (window.getSelection) {\r\n\t\t\t\tvar range = document.createRange();\r\n\t\t\t\trange.selectNode(document.getElementById(containerid));\r\n\t\t\t\twindow.getSelection().addRange(range);\r\n\t\t\t}\r\n\t\t}\r\n\t</script>\r\n\r\n\t<script src=\"../assets/js/plugins/flot/jquery.flot.js\"></script>\r\n\t<script src=\"../assets/js/plugins/flot/jquery.flot.selection.js\"></script>\r\n\t<script src=\"../assets/js/plugins/jquery.sparkline/jquery.sparkline.min.js\"></script>\r\n\r\n\t"));
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n\t"));
            // FootContent comes after the plugin scripts, so footer script from a content page can
            // use them.
            __Template_FootContent = GetTemplate("FootContent");
            // With no footer template, the placeholder holds only the "\r\n\t" whitespace.
            FootContent = BuildPlaceHolder("FootContent", __Template_FootContent, "\r\n\t");
            parser.AddParsedSubObject(FootContent);
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n\r\n</body>\r\n\r\n\r\n</html>\r\n"));
        }

        /// <summary>
        /// Stylesheet links come before the script literals, and HeadContent is added last, so
        /// anything a content page puts in its head follows all of these.
        /// </summary>
        private HtmlHead BuildHead()
        {
            HtmlHead head = new HtmlHead("head");
            IParserAccessor parser = head;

            HtmlMeta contentType = new HtmlMeta();
            contentType.HttpEquiv = "Content-Type";
            contentType.Content = "text/html; charset=utf-8";
            parser.AddParsedSubObject(contentType);

            // An empty title element gives the page a title control that the page can fill.
            parser.AddParsedSubObject(new HtmlTitle());

            HtmlMeta viewport = new HtmlMeta();
            viewport.Name = "viewport";
            viewport.Content = "width=device-width, initial-scale=1.0";
            parser.AddParsedSubObject(viewport);

            HtmlMeta compatible = new HtmlMeta();
            compatible.HttpEquiv = "X-UA-Compatible";
            compatible.Content = "IE=edge";
            parser.AddParsedSubObject(compatible);

            parser.AddParsedSubObject(BuildLink("shortcut icon", "/webconsole/sydelio.ico"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/social.core.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/social.admin.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/glyphicons_free/glyphicons.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/glyphicons_pro/glyphicons.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/glyphicons_pro/glyphicons.halflings.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/font-awesome/font-awesome.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/css/themes/admin/facebook.css"));
            parser.AddParsedSubObject(BuildLink("stylesheet", "../assets/js/plugins/pnotify/pnotify.custom.min.css"));

            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n\r\n\t<script src=\"../assets/js/jquery/jquery.min.js\"></script>\r\n\t<script src=\"../assets/js/plugins/bootstrap/bootstrap.min.js\"></script>\r\n\t<script src=\"../assets/js/plugins/bootstrap-hover-dropdown/bootstrap-hover-dropdown.min.js\"></script>\r\n\t<script src=\"../assets/js/plugins/jquery.slimscroll/jquery.slimscroll.min.js\"></script>\r\n\t<script src=\"../assets/js/sidebar.js\"></script>\r\n\t<script src=\"../assets/js/panels.js\"></script>\r\n\t<script src=\"../assets/js/plugins/pnotify/pnotify.custom.min.js\"></script>\r\n\r\n\t"));

            parser.AddParsedSubObject(BuildLink("stylesheet", "/jscss/dashboard.css"));

            // Dashboard.ashx?var=CustomerService is the only script here whose query names
            // CustomerService, the global that the footer script calls.
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n\t<script type=\"text/javascript\" src=\"/jscss/dashboard.js\"></script>\r\n\r\n\t<script type=\"text/javascript\" src=\"/jscss/SydeLioAjaxService.js\"></script>\r\n\r\n\r\n\t<script type=\"text/javascript\" src=\"Dashboard.ashx?var=CustomerService\"></script>\r\n\r\n\r\n\t<style>\r\n\t\t.divider {\r\n\t\t\tmargin: 8px 0px;\r\n\t\t}\r\n\r\n\t\t.wraper .main {\r\n\t\t\tmargin-top: 40px;\r\n\t\t}\r\n\r\n\t\t@media screen and (max-width: 480px) {\r\n\t\t\t.wraper .main {\r\n\t\t\t\tmargin-top: 80px;\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\t.social-sidebar .fa {\r\n\t\t\twidth: 20px;\r\n\t\t}\r\n\r\n\t\t.table-noborder {\r\n\t\t\tborder: 0px solid #dddddd;\r\n\t\t}\r\n\r\n\t\t.table-noborder > thead > tr > th,\r\n\t\t.table-noborder > tbody > tr > th,\r\n\t\t.table-noborder > tfoot > tr > th,\r\n\t\t.table-noborder > thead > tr > td,\r\n\t\t.table-noborder > tbody > tr > td,\r\n\t\t.table-noborder > tfoot > tr > td {\r\n\t\t\tborder: 0px solid #dddddd;\r\n\t\t}\r\n\t</style>\r\n\r\n\t"));

            // Coming after the built-in style block, content-page head markup can override those
            // rules.
            __Template_HeadContent = GetTemplate("HeadContent");
            HeadContent = BuildPlaceHolder("HeadContent", __Template_HeadContent, "\r\n\t");
            parser.AddParsedSubObject(HeadContent);
            return head;
        }

        /// <summary>
        /// MainContent is the form's only parsed child, and RenderForm relies on that when it
        /// renders Controls[0].
        /// </summary>
        private HtmlForm BuildForm()
        {
            HtmlForm form = new HtmlForm();
            form1 = form;
            form.ID = "form1";
            __Template_MainContent = GetTemplate("MainContent");
            MainContent = BuildPlaceHolder("MainContent", __Template_MainContent, null);
            ((IParserAccessor)form).AddParsedSubObject(MainContent);
            // The delegate replaces the form's default child rendering; HtmlForm still writes the
            // form tag itself.
            form.SetRenderMethodDelegate(RenderForm);
            return form;
        }

        private void RenderForm(HtmlTextWriter writer, Control container)
        {
            // LeftHTML has to open the three wrappers that the closing div tags below close, or
            // the page structure breaks.
            writer.Write(sidemenu.LeftHTML);
            // Renders the MainContent placeholder, with any content-page markup, between the side
            // menu and the closing tags.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\r\n\t");
        }

        private static HtmlLink BuildLink(string rel, string href)
        {
            HtmlLink link = new HtmlLink();
            link.Attributes["rel"] = rel;
            link.Href = href;
            return link;
        }

        /// <summary>
        /// Returns null when no content templates were supplied or none has this name, so
        /// BuildPlaceHolder falls back to its default text.
        /// </summary>
        private ITemplate GetTemplate(string name)
        {
            if (ContentTemplates == null)
                return null;
            return (ITemplate)ContentTemplates[name];
        }

        /// <summary>
        /// A template is instantiated into the holder. Otherwise defaultText is added as a literal,
        /// and a null defaultText, as MainContent passes, leaves the holder empty.
        /// </summary>
        private ContentPlaceHolder BuildPlaceHolder(string id, ITemplate template, string defaultText)
        {
            ContentPlaceHolder holder = new ContentPlaceHolder();
            holder.ID = id;
            if (template != null)
                InstantiateInContentPlaceHolder(holder, template);
            else if (defaultText != null)
                ((IParserAccessor)holder).AddParsedSubObject(new LiteralControl(defaultText));
            return holder;
        }
    }
}
