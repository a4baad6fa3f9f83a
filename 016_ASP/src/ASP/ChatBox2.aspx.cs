/*
 * Serves the chat box as a JavaScript response. Each request takes a template index from the query
 * string or the portal's properties, reads script/box.js from disk, and writes that script
 * followed by a small init function that passes the index to the box template initializer. OnInit
 * fetches the portal, which OnPreRender needs through GetSetting. OnPreRender then fills tindex
 * and boxscriptcode, which the render delegate set up in FrameworkInitialize writes out. The file
 * dependency list is computed once per type and kept in static fields. The tracing calls do
 * nothing when their helper type cannot be loaded.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.IO;
    using SydeLio;
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_chatbox2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        protected System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl htmlc;

        /// <summary>
        /// Static flag that lets only the first constructed instance compute the dependency list;
        /// later instances reuse it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list built once in the constructor and attached to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

	/// <summary>
	/// Set in OnInit; GetSetting reads properties from it, so it must not be used before OnInit has
	/// run.
	/// </summary>
	private SydeLioPortal _portal;

	/// <summary>
	/// Template number written into the emitted script; filled in OnPreRender and 1 when the
	/// setting is missing or not an integer.
	/// </summary>
	int tindex;
	/// <summary>
	/// Full text of box.js, written verbatim before the init function.
	/// </summary>
	string boxscriptcode;

	protected override void OnInit(EventArgs e)
	{
	    base.OnInit(e);	    
	    // Done during init so the portal is ready by the time OnPreRender reads settings.
	    _portal=SydeLioSystem.Instance.GetOrCreatePortal();
	}

        /// <summary>
        /// Returns the query string value when it is non-empty and the portal property otherwise.
        /// For example, ?BoxTemplate=3 gives "3", while ?BoxTemplate= with no value falls back to
        /// the portal.
        /// </summary>
        public string GetSetting(string name)
        {
            string setting=Request.QueryString[name];
            if(!String.IsNullOrEmpty(setting))
                return setting;
            return _portal.GetProperty(name);
	}

	protected override void OnPreRender(EventArgs args)
	{
	    base.OnPreRender(args);
	    // TryParse fails on null or on text such as "abc", and the index then becomes 1. A value
	    // such as "-2" parses and is kept.
	    if(!Int32.TryParse(GetSetting("BoxTemplate"),out tindex))
	    	tindex=1;
	    string filename="box.js";
	    // MapPath resolves the path against the current request's directory. The file is read
	    // again on every request, and a missing file makes ReadAllText throw, which fails the
	    // request.
	    boxscriptcode=File.ReadAllText(Server.MapPath("script/"+filename));
	}
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_chatbox2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/ChatBox2.aspx";
            // Only the first instance builds the dependency array; afterwards the static copy is
            // shared.
            if ((global::ASP.livechat2_chatbox2_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/ChatBox2.aspx";
                global::ASP.livechat2_chatbox2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_chatbox2_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed view of the context profile; the cast fails if the profile is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance, cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlheadc() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            // Position data for the tracing helper; it has no effect when that helper is absent.
            object[] _parameters=new object[5]{@__ctrl,null,857,39,false};
            __PageInspector_SetTraceData(_parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Looks up the tracing helper type by its assembly-qualified name with throwOnError false.
        /// When the assembly cannot be loaded this returns null, so all three method fields stay
        /// null and every tracing call is skipped.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.WebTools.BrowserLink.Runtime.WebForms.TraceHelpers, Microsoft.WebTools.BrowserLink.Tracing, Version=16.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
    		else {
		    return null;
	    }
	}
	
        /// <summary>
        /// Invokes the static helper with a null target only when it was found.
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
		/// Static initializers resolve each helper once per type, not per request.
		/// </summary>
		private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
                
		private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
                
		private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlhtmlc() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc = @__ctrl;
            // Hidden so that the markup wrapper adds nothing to the script output.
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControlheadc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
	    object[] _parameters=new object[5]{@__ctrl,null,809,94,false};
            __PageInspector_SetTraceData(_parameters);
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.livechat2_chatbox2_aspx __ctrl) {
            // The response is sent as script, so a browser can load this page through a script
            // tag.
            __ctrl.ContentType = "text/javascript";
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlhtmlc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            // From here on the delegate renders the page's children, so the output is only what
            // __Render__control1 writes.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes box.js, then defines BoxTemplateInit and calls it at once. That function reads
        /// BoxTemplateDiv and returns if the div is missing or already flagged, so running the
        /// script twice initializes the div only once. It then embeds tindex as a number literal
        /// and calls SydeLio_BoxTemplate_Init with it. With tindex=2 the script contains "var
        /// tindex=2;".
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",786,19,false});
            __PageInspector_EndRenderTracing(new object[1]{__w});
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",928,18,false});
            // The only script emitted before the init call, so anything the init function needs
            // from this response must come from box.js.
            __w.Write(boxscriptcode);
            __PageInspector_EndRenderTracing(new object[1]{__w});
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",946,225,true});
            __w.Write("\r\n\r\n   \tSydeLio.BoxTemplateInit=function()\r\n   \t{\r\n   \t\tvar div=SydeLio.BoxTemplateDiv;\r\n   \t\tif(!div||div.BoxTemplateInit)\r\n   \t\t\treturn;\r\n\r\n   \t\tdiv.BoxTemplateInit=true;\r\n   \t\t\r\n   \t\t//div.style.display='';\r\n\r\n   \t\tvar tindex=");
            __PageInspector_EndRenderTracing(new object[1]{__w});
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",1171,12,false});
            // Written as an int, so only digits and an optional minus sign reach the script.
            __w.Write(tindex);
            __PageInspector_EndRenderTracing(new object[1]{__w});
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",1183,98,true});
            __w.Write(";\r\n   \t\t\r\n   \t\tSydeLio_BoxTemplate_Init(tindex,div);\r\n   \t}\r\n\t\r\n   \tSydeLio.BoxTemplateInit();\r\n\r\n   \t");
            __PageInspector_EndRenderTracing(new object[1]{__w});
            __PageInspector_BeginRenderTracing(new object[5]{__w,"/livechat2/ChatBox2.aspx",1281,20,false});
            __PageInspector_EndRenderTracing(new object[1]{__w});
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Builds the control tree before attaching the shared file dependencies.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_chatbox2_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -670891131;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

    }
}
