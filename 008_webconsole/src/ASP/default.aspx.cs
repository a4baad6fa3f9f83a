/*
 * Builds the agent console's start page. A signed-in agent gets a no-cache HTML shell; anyone else
 * is sent to the login page. The page-load handler resolves the current agent and portal before
 * rendering. The rendering methods then write the head (title, meta, icon, stylesheet) and an
 * inline script. That script seeds client-side variables: a clock offset from the server's time,
 * the site root, the cookie-saved online status and a Settings map filled from portal properties.
 * Control-building methods create the head controls in a fixed order, and their render delegates
 * rely on that order. Optional tracing hooks run only when a helper type can be loaded.
 */
using System;
using System.Web;
using System.Web.UI;

using SydeLio;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    /// <summary>
    /// webconsole_default_aspx 的摘要说明。
    /// </summary>
public class webconsole_default_aspx: 
        System.Web.UI.Page, 
        System.Web.SessionState.IRequiresSessionState, 
        System.Web.IHttpHandler {

    #region 用户自定义内容

	/// <summary>
	/// Agent for the current request; when it is null, the page-load handler redirects before the
	/// portal is read.
	/// </summary>
	SydeLioAgent agent;
	/// <summary>
	/// Portal resolved in the page-load handler and read by the head rendering for each settings
	/// key, so it must be set before rendering begins.
	/// </summary>
	SydeLioPortal _portal;

	/// <summary>
	/// Written as-is into the body element's subsiteurl attribute when the page body is rendered.
	/// </summary>
	string subsiteurl;
	string subsitehost;
	

    /// <summary>
    /// Runs before rendering, which is why the fields it sets can be used by the render delegates
    /// below.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        // The base handler runs first so the standard Load event is raised before this page's own
        // checks.
        base.OnLoad(e);

		// Marks the response as not cacheable, so a browser or proxy does not replay a page
		// holding one agent's settings and status.
		Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // The agent comes from a helper that reads the current request's context; a null result
        // means no agent is signed in.
        agent = SubsiteUtility.GetCurrentAgent();

				if(agent == null){
			// Passing true ends the response, so the portal lookup and the rendering that follows
			// are not reached for an anonymous request.
			Response.Redirect("login.aspx", true);
			return;
		}

        // Two casts are chained: the shared system instance to ChatSystem, then its current portal
        // to SydeLioPortal; either cast throws InvalidCastException if the runtime type does not
        // match.
        _portal = (SydeLioPortal)((SydeLio.ChatSystem)SydeLioSystem.Instance).GetCurrentPortal();
	}
	/// <summary>
	/// Portal property names copied into the client Settings object, in this order; the names are
	/// written into the script unencoded, so each must stay a plain identifier without quotes.
	/// </summary>
	static string [] settingkeys = new string[]{ 
		"InviteMessage",
		"IdlePolicyAwayEnabled",
		"IdlePolicyAwayTimeout",
		"IdlePolicyLockEnabled",
		"IdlePolicyLockTimeout",
		"IdlePolicyLogoutEnabled",
		"IdlePolicyLogoutTimeout",
		"IdlePolicyDisconnectEnabled",
		"IdlePolicyDisconnectTimeout",
		"UserKeyInfoPageFormat",
		"ProductKeyPageFormat",
		"SoundVisitor",
		"SoundVisitorVolume",
		"SoundRequest",
		"SoundRequestVolume",
		"SoundMessage",
		"SoundMessageVolume",
		"SoundJoin",
		"SoundJoinVolume",
		"SoundOperatingHours",
		"SoundOperatingHoursVolume"
	};


	// Getcookie Function
	public string GetCookie(string name) {
		// Looks up the request cookie by name; a missing cookie yields null, not an empty string.
		HttpCookie cookie=Request.Cookies[name];
		if(cookie==null){return null;}
		// Cookie values are stored URL-encoded, so decoding here gives the plain value used by the
		// script, for example "a%20b" becomes "a b".
		return HttpUtility.UrlDecode(cookie.Value);
		}
	

    #endregion


        [global::System.Diagnostics.DebuggerNonUserCode()]
        public webconsole_default_aspx() {
            // The first instance loads the string resource and file dependency list into static
            // fields; every later instance reuses them, because the initialized flag is set only
            // after both are stored.
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/webconsole/default.aspx";
            if ((global::ASP.webconsole_default_aspx.@__initialized == false)) {
                global::ASP.webconsole_default_aspx.@__stringResource = this.@ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/webconsole/default.aspx";
                global::ASP.webconsole_default_aspx.@__fileDependencies = this.@GetWrappedFileDependencies(dependencies);
                global::ASP.webconsole_default_aspx.@__initialized = true;
            }
            // The script timeout is counted in seconds, so this large value keeps long requests to
            // this page from being cut off by the server.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed view of the request's profile; the cast throws if the configured profile is of
        /// another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object, cast to the global_asax class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the literal text shown as the page title; it becomes the only child of the title
        /// control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control4() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("SydeLio Console");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1369;
            parameters[3] = 13;
            parameters[4] = true;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>Attempts to obtain the runtime helper method.</summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // Type.GetType with throwOnError set to false returns null when the tracing assembly
            // is not present, so tracing is simply skipped.
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false);
            
            // Graceful degradation when there is no trace interception.
            if(helperType == null)
                return null;
            
            // GetMethod returns null if the helper has no public method of that name, which the
            // wrapper methods also treat as "tracing off".
            return helperType.GetMethod(helperName);
        }
        
        /// <summary>
        /// Each tracing wrapper calls its static helper with a null target only when the lookup
        /// succeeded; otherwise it does nothing, so rendering never depends on tracing.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if(__PageInspector_SetTraceDataMethod != null)
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
        }
        
        private void @__PageInspector_BeginRenderTracing(object[] parameters) {
            if(__PageInspector_BeginRenderTracingMethod != null)
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
        }
        
        private void @__PageInspector_EndRenderTracing(object[] parameters) {
            if(__PageInspector_EndRenderTracingMethod != null)
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
        }
        
        /// <summary>
        /// Builds the title control and attaches the literal built by the method above as its
        /// parsed child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control4();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1362;
            parameters[3] = 28;
            parameters[4] = false;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the meta element that asks browsers to use their newest rendering mode through
        /// the X-UA-Compatible header value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            System.Web.UI.IAttributeAccessor @__attrAccessor = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attrAccessor.SetAttribute("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=edge,chrome=1";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1393;
            parameters[3] = 64;
            parameters[4] = false;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the link element for the site icon, with a path relative to the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            System.Web.UI.IAttributeAccessor @__attrAccessor = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attrAccessor.SetAttribute("rel", "shortcut icon");
            @__ctrl.Href = "sydelio.ico";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1460;
            parameters[3] = 45;
            parameters[4] = false;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the stylesheet link, also relative to this page's folder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            System.Web.UI.IAttributeAccessor @__attrAccessor = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attrAccessor.SetAttribute("rel", "Stylesheet");
            @__ctrl.Href = "style/style.css";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1508;
            parameters[3] = 48;
            parameters[4] = false;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head and adds title, meta, icon link and stylesheet link in that order, which
        /// fixes their indexes 0 to 3 in the head's Controls collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl4);
            // A custom render delegate replaces default child rendering so the inline script can
            // be written after the four children.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1338;
            parameters[3] = 21;
            parameters[4] = false;
            @__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head's children by index, then an inline script that seeds client variables;
        /// changing the child order in the builder would change the emitted markup.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            object[] parameters = new object[1];
            parameters[0] = @__w;
            this.@__PageInspector_EndRenderTracing(parameters);
            // These index lookups assume the four children added by the builder; removing one
            // would make index 3 throw.
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            parameterContainer.Controls[3].RenderControl(@__w);
            object[] parameters1 = new object[5];
            parameters1[0] = @__w;
            parameters1[1] = "/webconsole/default.aspx";
            parameters1[2] = 1556;
            parameters1[3] = 62;
            parameters1[4] = true;
            @__PageInspector_BeginRenderTracing(parameters1);
            // The client computes fixtimems as its own clock minus the server's; for example,
            // client time 5000 ms and server value 3000 ms give an offset of 2000 ms.
            @__w.Write("\r\n\r\n\t<script>\r\n\r\n\tvar fixtimems=new Date().getTime()-new Date(");
            object[] parameters2 = new object[1];
            parameters2[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters2);
            object[] parameters3 = new object[5];
            parameters3[0] = @__w;
            parameters3[1] = "/webconsole/default.aspx";
            parameters3[2] = 1618;
            parameters3[3] = 90;
            parameters3[4] = false;
            @__PageInspector_BeginRenderTracing(parameters3);
            // Server time is the current UTC time in milliseconds since 1970-01-01, formatted with
            // the invariant culture so the decimal point is always a dot in the script.
            @__w.Write(System.DateTime.Now.ToUniversalTime().Subtract(new System.DateTime(1970, 1, 1)).TotalMilliseconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            object[] parameters4 = new object[1];
            parameters4[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters4);
            object[] parameters5 = new object[5];
            parameters5[0] = @__w;
            parameters5[1] = "/webconsole/default.aspx";
            parameters5[2] = 1708;
            parameters5[3] = 188;
            parameters5[4] = true;
            @__PageInspector_BeginRenderTracing(parameters5);
            @__w.Write(").getTime();\t\r\n\t\r\n\tvar consoleversion=\"2.19\";\r\n\tvar MainSiteBase=location.href.split(\'/\');\r\n\tMainSiteBase.length=3;\r\n\tMainSiteBase=MainSiteBase.join(\'/\')+\'/\';\r\n\t\r\n\tvar initialonlinestatus=");
            object[] parameters6 = new object[1];
            parameters6[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters6);
            object[] parameters7 = new object[5];
            parameters7[0] = @__w;
            parameters7[1] = "/webconsole/default.aspx";
            parameters7[2] = 1896;
            parameters7[3] = 73;
            parameters7[4] = false;
            @__PageInspector_BeginRenderTracing(parameters7);
            // The saved online status is taken from the cookie and passed through the
            // script-string encoder before being written as the initialonlinestatus value.
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.GetCookie("onlinestatus")));
            object[] parameters8 = new object[1];
            parameters8[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters8);
            object[] parameters9 = new object[5];
            parameters9[0] = @__w;
            parameters9[1] = "/webconsole/default.aspx";
            parameters9[2] = 1969;
            parameters9[3] = 69;
            parameters9[4] = true;
            @__PageInspector_BeginRenderTracing(parameters9);
            // Settings starts as an empty object that the loop below fills, one assignment per
            // key.
            @__w.Write(";\t\r\n\r\n\tvar HCCID=\'0\'\r\n\tvar ActivedSiteList=true;\r\n\tvar Settings={}\r\n\t");
            object[] parameters10 = new object[1];
            parameters10[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters10);
            object[] parameters11 = new object[5];
            parameters11[0] = @__w;
            parameters11[1] = "/webconsole/default.aspx";
            parameters11[2] = 2038;
            parameters11[3] = 40;
            parameters11[4] = false;
            @__PageInspector_BeginRenderTracing(parameters11);
            string s;
            // For each key the script gets one line, Settings['key']=value; there are as many
            // lines as settingkeys entries, in array order.
            foreach(string tempLoopVar0 in settingkeys) {
                s = tempLoopVar0;
                object[] parameters12 = new object[1];
                parameters12[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters12);
                object[] parameters13 = new object[5];
                parameters13[0] = @__w;
                parameters13[1] = "/webconsole/default.aspx";
                parameters13[2] = 2078;
                parameters13[3] = 13;
                parameters13[4] = true;
                @__PageInspector_BeginRenderTracing(parameters13);
                @__w.Write("\r\n\tSettings[\'");
                object[] parameters14 = new object[1];
                parameters14[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters14);
                object[] parameters15 = new object[5];
                parameters15[0] = @__w;
                parameters15[1] = "/webconsole/default.aspx";
                parameters15[2] = 2091;
                parameters15[3] = 9;
                parameters15[4] = false;
                @__PageInspector_BeginRenderTracing(parameters15);
                @__w.Write(s);
                object[] parameters16 = new object[1];
                parameters16[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters16);
                object[] parameters17 = new object[5];
                parameters17[0] = @__w;
                parameters17[1] = "/webconsole/default.aspx";
                parameters17[2] = 2100;
                parameters17[3] = 3;
                parameters17[4] = true;
                @__PageInspector_BeginRenderTracing(parameters17);
                @__w.Write("\']=");
                object[] parameters18 = new object[1];
                parameters18[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters18);
                object[] parameters19 = new object[5];
                parameters19[0] = @__w;
                parameters19[1] = "/webconsole/default.aspx";
                parameters19[2] = 2103;
                parameters19[3] = 72;
                parameters19[4] = false;
                @__PageInspector_BeginRenderTracing(parameters19);
                // Each value is read from the portal by key and encoded as a script string, so
                // quotes in a stored value do not break the script.
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(((SydeLio.ChatPortal)_portal).GetProperty(s)));
                object[] parameters20 = new object[1];
                parameters20[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters20);
                object[] parameters21 = new object[5];
                parameters21[0] = @__w;
                parameters21[1] = "/webconsole/default.aspx";
                parameters21[2] = 2175;
                parameters21[3] = 4;
                parameters21[4] = true;
                @__PageInspector_BeginRenderTracing(parameters21);
                @__w.Write(";\r\n\t");
                object[] parameters22 = new object[1];
                parameters22[0] = @__w;
                @__PageInspector_EndRenderTracing(parameters22);
                object[] parameters23 = new object[5];
                parameters23[0] = @__w;
                parameters23[1] = "/webconsole/default.aspx";
                parameters23[2] = 2179;
                parameters23[3] = 6;
                parameters23[4] = false;
                @__PageInspector_BeginRenderTracing(parameters23);
            }
            object[] parameters24 = new object[1];
            parameters24[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters24);
            object[] parameters25 = new object[5];
            parameters25[0] = @__w;
            parameters25[1] = "/webconsole/default.aspx";
            parameters25[2] = 2185;
            parameters25[3] = 21;
            parameters25[4] = true;
            @__PageInspector_BeginRenderTracing(parameters25);
            // Closes the inline script once all settings have been written.
            @__w.Write("\r\n\r\n\t\r\n\t</script>\r\n\r\n");
            object[] parameters26 = new object[1];
            parameters26[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters26);
            object[] parameters27 = new object[5];
            parameters27[0] = @__w;
            parameters27[1] = "/webconsole/default.aspx";
            parameters27[2] = 2206;
            parameters27[3] = 7;
            parameters27[4] = false;
            @__PageInspector_BeginRenderTracing(parameters27);
        }
        
        /// <summary>
        /// Runs the culture setup, then attaches the head as the page's first child and sets the
        /// page's own render delegate, which renders that child by index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.webconsole_default_aspx @__ctrl) {
            this.@InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the doctype and html opening, renders the head, then opens the body with the
        /// subsiteurl attribute and writes the remaining markup from the stored string resource.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            object[] parameters = new object[5];
            parameters[0] = @__w;
            parameters[1] = "/webconsole/default.aspx";
            parameters[2] = 1309;
            parameters[3] = 29;
            parameters[4] = true;
            @__PageInspector_BeginRenderTracing(parameters);
            @__w.Write("\r\n\r\n<!doctype html>\r\n<html>\r\n");
            object[] parameters1 = new object[1];
            parameters1[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters1);
            // Index 0 is the head added by the tree builder, the page's only parsed child.
            parameterContainer.Controls[0].RenderControl(@__w);
            object[] parameters2 = new object[5];
            parameters2[0] = @__w;
            parameters2[1] = "/webconsole/default.aspx";
            parameters2[2] = 2213;
            parameters2[3] = 36;
            parameters2[4] = true;
            @__PageInspector_BeginRenderTracing(parameters2);
            // The body starts with the loading class and carries the subsite URL as an attribute.
            @__w.Write("\r\n<body class=\"loading\" subsiteurl=\"");
            object[] parameters3 = new object[1];
            parameters3[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters3);
            object[] parameters4 = new object[5];
            parameters4[0] = @__w;
            parameters4[1] = "/webconsole/default.aspx";
            parameters4[2] = 2249;
            parameters4[3] = 16;
            parameters4[4] = false;
            @__PageInspector_BeginRenderTracing(parameters4);
            @__w.Write(subsiteurl);
            object[] parameters5 = new object[1];
            parameters5[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters5);
            object[] parameters6 = new object[5];
            parameters6[0] = @__w;
            parameters6[1] = "/webconsole/default.aspx";
            parameters6[2] = 2265;
            parameters6[3] = 3997;
            parameters6[4] = true;
            @__PageInspector_BeginRenderTracing(parameters6);
            // The rest of the body comes from the UTF-8 string resource at the given offset and
            // length; the resource pointer must already be set in FrameworkInitialize or this
            // write has nothing to read.
            this.@WriteUTF8ResourceString(@__w, 2392, 3997, true);
            object[] parameters7 = new object[1];
            parameters7[0] = @__w;
            @__PageInspector_EndRenderTracing(parameters7);
        }
        
        /// <summary>
        /// Sets the string resource pointer before building the control tree, and adds the file
        /// dependencies after building it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the static resource loaded by the first constructor call, which
            // the body rendering reads later.
            base.SetStringResourcePointer(global::ASP.webconsole_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            AddWrappedFileDependencies(global::ASP.webconsole_default_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value that the page framework uses as this page type's hash code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -40703890;
        }
        
        /// <summary>
        /// Static flag shared by all instances, set after the resource and dependency fields are
        /// filled by the first constructor call.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Handles the request by passing straight to the base page, which runs the lifecycle:
        /// initialization, load, then the render delegates.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>Runtime helper method for setting trace data.</summary>
        private static readonly global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        
        /// <summary>Runtime helper method for start tracing render events.</summary>
        private static readonly global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        /// <summary>Runtime helper method for end tracing render events.</summary>
        private static readonly global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    }
}
