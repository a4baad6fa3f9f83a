/*
 * Emits a JavaScript file that defines two objects: __cc_strings for the culture named in the
 * query string and __en_strings for en-us. OnInit fixes the content type, installs gzip, loads
 * both string sets into fields and marks the response publicly cacheable for a day. The render
 * delegate set in __BuildControlTree later walks those sets and writes each key:value pair. The
 * html element placed in the tree is invisible, so only the script text reaches the client. A
 * second namespace holds FastObjectFactory, which has one creator method per page class.
 */
namespace ASP {
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class globalstrings_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Filled in OnInit from the requested culture and read only while rendering __cc_strings.
        /// </summary>
        private global::SydeLio.Strings strs;
        
        /// <summary>
        /// Always the en-us set, used for __en_strings.
        /// </summary>
        private global::SydeLio.Strings enstrs;
        
        protected override void OnInit(global::System.EventArgs args) {
            base.OnInit(args);
            // OnInit runs before rendering, so strs and enstrs are ready when __Render__control1
            // reads them.
            this.Response.ContentType = "text/javascript";
            global::SydeLio.ChatWebUtility.InstallGzipForResponse();
            // The culture comes straight from the query string and may be null. How GetStrings
            // handles that is left to ChatApi.
            this.strs = global::SydeLio.ChatApi.GetStrings(this.Context.Request.QueryString["culture"]);
            this.enstrs = global::SydeLio.ChatApi.GetStrings("en-us");
            this.Response.Cache.SetCacheability(global::System.Web.HttpCacheability.Public);
            // Expiry follows the server's local clock and is set to one day after this request.
            this.Response.Cache.SetExpires(global::System.DateTime.Now.AddDays(1));
        }
        
        /// <summary>
        /// The culture text is echoed after '//' inside a JavaScript line comment. CR, LF, U+2028
        /// and U+2029 all end a line in JavaScript, so removing them keeps the whole value inside
        /// the comment. For example, 'en-us\r\nx' becomes 'en-usx'. Null stays null, which the
        /// writer prints as nothing.
        /// </summary>
        private static string StripLineBreaks(string value) {
            if (value == null) return null;
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(value.Length);
            foreach (char c in value) {
                if (c != '\r' && c != '\n' && c != '\u2028' && c != '\u2029') sb.Append(c);
            }
            return sb.ToString();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public globalstrings_aspx() {
            this.AppRelativeVirtualPath = "~/globalstrings.aspx";
            if ((global::ASP.globalstrings_aspx.@__initialized == false)) {
                global::ASP.globalstrings_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/globalstrings.aspx";
                global::ASP.globalstrings_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.globalstrings_aspx.@__initialized = true;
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
            // Hidden, so rendering it in __Render__control1 outputs nothing for this html/head
            // pair.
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
        private void @__BuildControlTree(global::ASP.globalstrings_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Replaces normal child rendering with __Render__control1, which writes the script
            // text directly.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            #line default
            #line hidden
            // Controls[0] is the invisible html element added in __BuildControlTree, so this call
            // yields no output.
            parameterContainer.Controls[0].RenderControl(@__w);
        @__w.Write("\r\n");

        
        #line 4 "\\globalstrings.aspx"
@__w.Write("\r\n\r\n//");

#line default
#line hidden

        
        #line 13 "\\globalstrings.aspx"
// The query value is written with line breaks removed so that it cannot leave the comment opened
// just above.
@__w.Write(StripLineBreaks(this.Context.Request.QueryString["culture"]));

#line default
#line hidden
@__w.Write("\r\n\r\n");

        
        #line 15 "\\globalstrings.aspx"
@__w.Write("\r\n\r\nvar __cc_strings={\r\n\r\n");

        
        #line 22 "\\globalstrings.aspx"
 
// Each pair is followed by a comma, and the fixed "__end":"__end" entry after the loop closes the
// object without a trailing comma. For example, keys k1 and k2 give k1:v1, k2:v2, "__end":"__end".
// An empty collection leaves only __end.
System.Collections.Specialized.NameValueCollection values = strs.GetValues();
// If a key holds several values, values[key] returns them joined with commas as one string.
foreach(string key in values.Keys) {

#line default
#line hidden

        
        #line 25 "\\globalstrings.aspx"
// Both key and value go through EncodeJScriptString before being written as one member of the
// object literal.
@__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(key));

#line default
#line hidden
@__w.Write(":");

        
        #line 25 "\\globalstrings.aspx"
@__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(values[key]));

#line default
#line hidden
@__w.Write("\r\n,\r\n");

        
        #line 27 "\\globalstrings.aspx"
}

#line default
#line hidden
// The closing sentinel entry is written here, after every pair, and the English object opens right
// after it.
@__w.Write("\r\n\r\n\"__end\":\"__end\"\r\n};\r\n\r\n\r\nvar __en_strings={\r\n\r\n");

        
        #line 36 "\\globalstrings.aspx"
 
// Runs the same loop as above over the en-us set, producing __en_strings whatever culture was
// requested.
System.Collections.Specialized.NameValueCollection envalues = enstrs.GetValues();
foreach(string key in envalues.Keys) {

#line default
#line hidden

        
        #line 38 "\\globalstrings.aspx"
@__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(key));

#line default
#line hidden
@__w.Write(":");

        
        #line 38 "\\globalstrings.aspx"
@__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(envalues[key]));

#line default
#line hidden
@__w.Write("\r\n,\r\n");

        
        #line 41 "\\globalstrings.aspx"
}

#line default
#line hidden
// Closes __en_strings with its own __end sentinel.
@__w.Write("\r\n\r\n\"__end\":\"__end\"\r\n};\r\n\r\n\r\n\r\n");

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.globalstrings_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.globalstrings_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1637666950;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    
    /// <summary>
    /// Holds one static creator per page class, each returning a new instance through the class's
    /// parameterless constructor. The private constructor means the class itself is never
    /// instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_vo0cmqz1 {
        
        private FastObjectFactory_app_web_vo0cmqz1() {
        }
        
        private static object Create_ASP_mlcnovisitor_aspx() {
            return new ASP.mlcnovisitor_aspx();
        }
        
        private static object Create_ASP_chatnoscript_aspx() {
            return new ASP.chatnoscript_aspx();
        }
        
        private static object Create_ASP_compileall_aspx() {
            return new ASP.compileall_aspx();
        }
        
        private static object Create_ASP_globalstrings_aspx() {
            return new ASP.globalstrings_aspx();
        }
        
        private static object Create_ASP_chatbox_aspx() {
            return new ASP.chatbox_aspx();
        }
        
        private static object Create_ASP_chatbutton_aspx() {
            return new ASP.chatbutton_aspx();
        }
        
        private static object Create_ASP_chatinline_aspx() {
            return new ASP.chatinline_aspx();
        }
        
        private static object Create_ASP_chatwidget_aspx() {
            return new ASP.chatwidget_aspx();
        }
        
        private static object Create_ASP_mlclicense_aspx() {
            return new ASP.mlclicense_aspx();
        }
        
        private static object Create_ASP_logout_aspx() {
            return new ASP.logout_aspx();
        }
        
        private static object Create_ASP_chatapi_aspx() {
            return new ASP.chatapi_aspx();
        }
        
        private static object Create_ASP_chatlink_aspx() {
            return new ASP.chatlink_aspx();
        }
        
        private static object Create_ASP_globalstringtable_aspx() {
            return new ASP.globalstringtable_aspx();
        }
        
        private static object Create_ASP_mlcempty_aspx() {
            return new ASP.mlcempty_aspx();
        }
        
        private static object Create_ASP_login_aspx() {
            return new ASP.login_aspx();
        }
    }
}
