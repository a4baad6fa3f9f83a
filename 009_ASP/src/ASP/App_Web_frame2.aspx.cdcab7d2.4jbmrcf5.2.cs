/*
 * Serves livechat2/frame2.aspx as a JavaScript response instead of HTML. The page's content type
 * is text/javascript, and a render delegate writes a fixed script fragment followed by variable
 * assignments filled in on the server. OnInit must run before rendering, because it sets the chat
 * type, the portal and the session place name that the render step reads. GetDialogCss builds a
 * CSS block whose placeholders are resolved through GetPortalProperty, so query-string and cookie
 * values can override the portal's stored properties. The HTML element tree kept on the page is
 * hidden, and the delegate does not write it.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// livechat2_frame2_aspx 的类。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_frame2_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// headc 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        /// <summary>
        /// htmlc 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        /// <summary>
        /// Set by the first constructed instance, so the string resource and file dependencies
        /// beside it are read once and shared by every later instance of the page.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's UTF-8 text resource. FrameworkInitialize points the page at it so the
        /// render delegate can write chunks of it.
        /// </summary>
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Comes from ChatWebUtility.InitUniqueId in OnInit and is used to form placename.
        /// </summary>
        private string uniqueid;
        
        /// <summary>
        /// "SupportSession:" followed by uniqueid; it is written to the script as the placename
        /// variable.
        /// </summary>
        private string placename;
        
        private string visitorname;
        
        /// <summary>
        /// Emitted into the script as the currentemail variable through EncodeJScriptString.
        /// </summary>
        private string currentemail;
        
        private global::SydeLioPortal @_portal;
        
        /// <summary>
        /// "inpage" unless ChatType is in the query string. GetDialogCss picks its property prefix
        /// from this value, so any other value, including an empty ChatType=, selects the "Message"
        /// properties.
        /// </summary>
        private string chattype;

        /// <summary>
        /// Returns the first non-empty value from three places: the query string under name, the
        /// query string under "CC" plus name, then a URL-decoded cookie named "CC" plus name. For
        /// "Mode" it tries ?Mode=, then ?CCMode=, then the CCMode cookie. It returns null only when
        /// that cookie is absent; a cookie that exists is returned decoded even if empty.
        /// </summary>
        public string GerQueryStringOrCookie(string name) {
            string value=Request.QueryString[name];
            if(!string.IsNullOrEmpty(value))
            {
                return value;
            }
            // The plain name is never tried as a cookie name; from here on, both the second query
            // lookup and the cookie use the prefixed name.
            name="CC"+name;
            value=Request.QueryString[name];
            if(!string.IsNullOrEmpty(value))
            {
                return value;
            }
            System.Web.HttpCookie cookie=Request.Cookies[name];
            if(cookie==null)
            {
                return null;
            }
            return System.Web.HttpUtility.UrlDecode(cookie.Value);
        }
        

        /// <summary>
        /// Request values win over the portal: a non-empty query-string or cookie value is returned
        /// as is, and only otherwise is the portal asked. _portal must already be set, so this
        /// works only after OnInit.
        /// </summary>
        public string GetPortalProperty(string name) {
            string value=GerQueryStringOrCookie(name);
            if(!string.IsNullOrEmpty(value))
            {
                return value;
            }
            return _portal.GetProperty(name);
        }

        protected override void OnInit(global::System.EventArgs args) {
            base.OnInit(args);
            // The script embeds per-session values, so the response is marked as not cacheable.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            
            chattype = Request.QueryString["ChatType"];
            // Only a missing ChatType gets the default; an empty value is kept and later counts as
            // not inpage.
            if (chattype == null) {
                chattype = "inpage";
            }
            // These assignments must come before rendering, which reads _portal through
            // GetDialogCss and writes placename; placename depends on uniqueid, so that line must
            // follow.
            _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            this.uniqueid = SydeLio.ChatWebUtility.InitUniqueId();
            this.placename = "SupportSession:" + uniqueid;
        }

        

        /// <summary>
        /// Returns the CSS text below with each [Name] placeholder replaced by the property prefix
        /// plus Name. The prefix is "InlineChat" for inpage chats and "Message" otherwise, so
        /// [CustomerNameStyle] in an inpage chat reads InlineChatCustomerNameStyle.
        /// </summary>
        private string GetDialogCss() {
            string prefix = chattype == "inpage" ? "InlineChat" : "Message";
            string text = @"

	.CustomerName
	{
		[CustomerNameStyle]
	}
	.CustomerMessage .MessageText
	{
		[CustomerTextStyle]
	}

	.OperatorName
	{
		[OperatorNameStyle]
	}
	.OperatorMessage .MessageText
	{
		[OperatorTextStyle]
	}
	
	.CustomerMessage .Timestamp , .OperatorMessage .Timestamp
	{
		display:[TimestampVisible];
		[TimestampStyle]
	}
	
	.SystemMessage , .Connection , .VarSupportMessage
	{
		[SystemTextStyle]
	}

	";

            // Each bracketed token without whitespace counts as a placeholder, and the evaluator
            // below returns its replacement.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\[(\S+)\]");
            text=regex.Replace(text, delegate(System.Text.RegularExpressions.Match m) {
                string name = m.Groups[1].Value;
                string value = GetPortalProperty(prefix+name);
                // TimestampVisible feeds the display property, so it maps to a keyword instead of
                // a style list: "0" gives none, and anything else, including a missing value,
                // gives inline.
                if (name == "TimestampVisible"){
                    if (value=="0")
                    {
                        return "none";
                    }
                    return "inline";
                }
                // A missing property removes the placeholder and leaves an empty rule body.
                if (string.IsNullOrEmpty(value)) {
                    return "";
                }
                // Each semicolon-separated declaration is trimmed and gets !important unless it
                // already ends with it, ignoring case, so portal styles take precedence. For
                // example, "color:red; font-size:12px" becomes
                // "color:red!important;font-size:12px!important".
                string[] items = value.Split(';');
                for(int i=0;i<items.Length;i++)
                {
                    string style = items[i].Trim();
                    if (!style.EndsWith("!important", System.StringComparison.OrdinalIgnoreCase)) {
                        style = style + "!important";
                    }
                    items[i] = style;
                }
                return string.Join(";", items);
            });
            return text;
        }
        /// <summary>
        /// Written to the script as the literal true or false; nothing on this page changes it from
        /// true.
        /// </summary>
        bool promptwait = true;
        
        /// <summary>
        /// Records the page's virtual path. On first construction only, it also reads the string
        /// resource and the file dependency list into the static fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_frame2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/frame2.aspx";
            if ((global::ASP.livechat2_frame2_aspx.@__initialized == false)) {
                global::ASP.livechat2_frame2_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/frame2.aspx";
                global::ASP.livechat2_frame2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_frame2_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds; this gives the request a very large limit.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed view of the context's profile; the cast throws if the configured profile is of
        /// another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance; the cast throws if the application object is not
        /// global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the head control, stores it in headc and sets its ID. The tracing call does
        /// nothing unless the tracing helper type was found.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2574, 39, false});
            return @__ctrl;
        }

        /// <summary>
        /// Looks up the tracing helper type by its assembly-qualified name without throwing. When
        /// that assembly cannot be loaded it returns null, and every tracing wrapper below becomes
        /// a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type t = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false);

            if (t != null) {
                return t.GetMethod(helperName);
            }

            return null;
        }

        /// <summary>
        /// Each wrapper invokes its static helper by reflection, and only when the lookup
        /// succeeded.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if (__PageInspector_BeginRenderTracingMethod != null) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }

        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if (__PageInspector_EndRenderTracingMethod != null) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// Builds the html element that holds headc. Visible is false, so this subtree stays in the
        /// control tree but is not rendered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc = @__ctrl;
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControlheadc();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2526, 94, false});
            return @__ctrl;
        }

        /// <summary>
        /// Sets the response type to text/javascript, adds the hidden html subtree and installs the
        /// render delegate. Once a render delegate is set, it renders the page's children, and this
        /// one writes only script text and none of the child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.livechat2_frame2_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlhtmlc();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the response body in a fixed order: a stored text chunk, the current culture,
        /// then one var assignment per server value. Values passed through EncodeJScriptString form
        /// the whole right-hand side of an assignment, so that call must produce a complete
        /// JavaScript literal.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 2503, 19, false});
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 2644, 421, true});
            // Writes a chunk of the string resource that FrameworkInitialize registered.
            this.WriteUTF8ResourceString(@__w, 677, 421, true);
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3065, 34, false});
             // The next literal starts with a closing quote, so the culture lands inside a quoted
             // string opened by the resource text.
             @__w.Write(SydeLio.ChatApi.CurrentCulture); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3099, 90, true});
            @__w.Write("\';\r\n\r\n\tvar HCCID=SydeLio.HCCID;\r\n\r\n\t//var showjoinleavemsg=true;\r\n\t\r\n\tvar LiveChatDialogCss=");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3189, 55, false});
             // The CSS is rebuilt on every request, so changes to portal properties or override
             // cookies show up at once.
             @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GetDialogCss())); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3244, 93, true});
            @__w.Write(";\r\n   \r\n\tvar cohome=SydeLio.SourceUrl;\r\n\r\n\tvar customerLicense=\'OnPremise\';\r\n\tvar currentemail=");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3337, 54, false});
             @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(currentemail)); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3391, 21, true});
            @__w.Write(";\r\n   \tvar placename=");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3412, 51, false});
             @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(placename)); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3463, 22, true});
            @__w.Write(";\r\n   \tvar promptwait=");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3485, 31, false});
             @__w.Write(promptwait?"true":"false"); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3516, 28, true});
            @__w.Write(";\r\n\r\n\t\r\n   \tvar action_mode=");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3544, 71, false});
             // Mode uses the same query-string and cookie lookup; when it is absent, the encoder
             // receives null.
             @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Mode"))); 
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3615, 159, true});
            // Fixed client settings that are not read from the portal.
            @__w.Write(";\r\n\r\n   \tvar CHATUI_DEBUG = false;\r\n\r\n   \tvar CHATUI_MAX_MESSAGE_ITEM_COUNT = 500;\r\n\r\n   \tvar TYPINGINTERNVAL = 2000;\r\n   \tvar TYPINGDISPLAYTIME = 6000\r\n\r\n   \t");
            @__PageInspector_EndRenderTracing(new object[] {@__w});
            @__PageInspector_BeginRenderTracing(new object[] {@__w, "/livechat2/frame2.aspx", 3774, 20, false});
            @__PageInspector_EndRenderTracing(new object[] {@__w});
        }

        /// <summary>
        /// The string resource pointer must be set before the tree is built and before rendering
        /// calls WriteUTF8ResourceString. The file dependency read in the constructor is registered
        /// afterwards.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_frame2_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_frame2_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1927947588;
        }
        
        /// <summary>
        /// Hands off to the base Page handling, which runs FrameworkInitialize, then OnInit, then
        /// rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// These static initializers resolve the three helpers once per type; each stays null when
        /// the helper type is unavailable.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    }
}

#pragma warning restore 1591
