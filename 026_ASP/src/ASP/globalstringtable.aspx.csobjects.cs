/*
 * Emits a JavaScript file that assigns __cc_stringtable an array of [culture, name, value] triples
 * taken from the portal's string table. Names that start with CS_ or SS_ are skipped. OnInit sets
 * the script content type, gzip and one-day public caching. The render delegate writes the array
 * brackets around the text from OutputStringTable. That text is built once under a lock and kept
 * in a static field, so every later request, from any instance, reuses it.
 */
namespace ASP {
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class globalstringtable_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;

        /// <summary>
        /// Holds the cached array body shared by all instances. It is null until the first
        /// OutputStringTable call finishes, and nothing in this class resets it, so later string
        /// table changes are not picked up while the type stays loaded.
        /// </summary>
        private static string _tablecode;

        protected override void OnInit(global::System.EventArgs args) {
            base.OnInit(args);
            this.Response.ContentType = "text/javascript";
            global::SydeLio.ChatWebUtility.InstallGzipForResponse();
            this.Response.Cache.SetCacheability(global::System.Web.HttpCacheability.Public);
            this.Response.Cache.SetExpires(global::System.DateTime.Now.AddDays(1));
        }

        private string OutputStringTable () {
            // Unlocked fast path: once the table is built, it is returned without taking the lock.
            if ( _tablecode != null ) return _tablecode;
            // Locking on the page's Type object lets one thread build the table while others wait.
            // The second null check stops a waiting thread from building it again.
            lock ( this.GetType() ) {
                if ( _tablecode != null ) return _tablecode;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.Data.DataTable strtable = SydeLioPortal.GetStringTable();
                System.Data.DataColumn colCulture = strtable.Columns["culture"];
                System.Data.DataColumn colName = strtable.Columns["name"];
                System.Data.DataColumn colValue = strtable.Columns["value"];
                int j = -1;
                foreach(System.Data.DataRow row in strtable.Rows) {
                    // Names are upper-cased before the prefix test and written upper-cased, so
                    // 'cs_x' is skipped like 'CS_X' and 'hello' goes out as 'HELLO'. A DBNull
                    // field becomes an empty string through ToString.
                    string sname = row[colName].ToString().ToUpper();
                    if ( sname.StartsWith("CS_") || sname.StartsWith("SS_") ) continue;
                    // j counts emitted rows, not scanned ones, so a skipped first row leaves no
                    // leading comma. For example, rows HELLO, CS_X and BYE give the HELLO triple,
                    // a comma, then the BYE triple.
                    j++;
                    if (j>0) sb.Append(",");
                    sb.Append("[");
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(row[colCulture].ToString()));
                    sb.Append(",");
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(sname));
                    sb.Append(",");
                    sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(row[colValue].ToString()));
                    sb.Append("]");
                }
                // Assigned only after the whole string is built, so an unlocked reader never sees
                // a partial table. If an exception is thrown above, the field stays null and the
                // next call tries again.
                _tablecode = sb.ToString();
            }
            return _tablecode;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public globalstringtable_aspx() {
            this.AppRelativeVirtualPath = "~/globalstringtable.aspx";
            if ((global::ASP.globalstringtable_aspx.@__initialized == false)) {
                global::ASP.globalstringtable_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/globalstringtable.aspx";
                global::ASP.globalstringtable_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.globalstringtable_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            // Hidden, so Controls[0] contributes no output when the render delegate calls it.
            @__ctrl.Visible = false;
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.globalstringtable_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            #line default
            #line hidden
            parameterContainer.Controls[0].RenderControl(@__w);
        @__w.Write("\r\n");

        
        #line 6 "\\globalstringtable.aspx"
@__w.Write("\r\n\r\nvar __cc_stringtable=[");

#line default
#line hidden

        
        #line 27 "\\globalstringtable.aspx"
// The cached text is written between '[' and '];', so a table with no kept rows yields an empty
// array.
@__w.Write( OutputStringTable() );

#line default
#line hidden
@__w.Write("];\r\n\r\n\r\n\r\n");

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.globalstringtable_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.globalstringtable_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1939265411;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
