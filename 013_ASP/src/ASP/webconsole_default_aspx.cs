/*
 * Serves the console page at ~/webconsole/default.aspx. It builds a control tree whose only child
 * is a head element holding a title, a compatibility meta tag, an icon link and a stylesheet link.
 * A page-level render delegate writes the surrounding markup, and a head-level delegate writes an
 * inline script filled with server time, a cookie value and portal settings. The constructor loads
 * the string resource and file dependencies into static fields on its first run, and
 * FrameworkInitialize uses them to build each instance's tree. OnLoad runs before rendering: it
 * turns off caching, redirects to login.aspx when there is no current agent, and otherwise stores
 * the portal that the script's Settings values come from. Most build and render steps also pass
 * data to optional tracing helpers found by reflection, which do nothing when their type can't be
 * loaded.
 */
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
using System.Reflection;
using SydeLio;
namespace ASP
{
    /// <summary>
    /// Page handler for the console; IRequiresSessionState makes ASP.NET give it read and write
    /// access to session state on each request.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class webconsole_default_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor, so later instances reuse the static string
        /// resource and file dependencies instead of reading them again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds what ReadStringResource returned; FrameworkInitialize points each instance at it
        /// so WriteUTF8ResourceString can write the page's stored text blocks.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the .aspx file, which FrameworkInitialize adds to each
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// This is the helper method that sets the trace data in the helper
        /// assemblies using reflection
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // throwOnError is false, so a missing tracing assembly gives null here instead of an
            // exception, and every trace wrapper then becomes a no-op.
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                // GetMethod returns null when the helper has no public method of that name, which
                // the wrappers also treat as no tracing.
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// These are debugger helper method calls. When the debugger runs it will
        /// execute these methods to send information to the debugger.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            // Checks the cached MethodInfo so building and rendering work unchanged without the
            // helper; Invoke gets a null target because the method is called as a static one.
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// These are debugger helper method calls. When the debugger runs it will
        /// execute these methods to send information to the debugger.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            // Same null check as SetTraceData: without the helper, this call does nothing and
            // output is unaffected.
            if ((__PageInspector_BeginRenderTracingMethod != null)) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// These are debugger helper method calls. When the debugger runs it will
        /// execute these methods to send information to the debugger.
        /// </summary>
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            // Same null check: without the helper, this call does nothing.
            if ((__PageInspector_EndRenderTracingMethod != null)) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control4() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("SydeLio Console");
            // Trace record: slot 0 is the control, slot 1 stays null, and the other slots hold
            // fixed values passed straight to SetTraceData.
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1369;
            ps[3] = 13;
            ps[4] = true;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control3() {
            // The title's only child is the literal from __BuildControl__control4, so the title
            // text comes from that method.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control4();
            // AddParsedSubObject adds the literal as a child just as parsed markup content would
            // be added, so the title renders that text.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1362;
            ps[3] = 28;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // The meta tag's http-equiv attribute is set just above through IAttributeAccessor,
            // since it has no typed property here.
            @__ctrl.Content = "IE=edge,chrome=1";
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1393;
            ps[3] = 64;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control6() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "shortcut icon");
            // The href is relative, so the browser resolves the icon against the URL the console
            // page was requested under.
            @__ctrl.Href = "sydelio.ico";
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1460;
            ps[3] = 45;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control7() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "Stylesheet");
            // Relative stylesheet path, resolved like the icon link against the page's URL.
            @__ctrl.Href = "style/style.css";
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1508;
            ps[3] = 48;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2() {
            // Children are added in the order title, meta, icon link, stylesheet link, and
            // __Render__control2 renders Controls[0] to Controls[3] by index, so the two methods
            // must change together.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl2;
            __ctrl2 = this.__BuildControl__control5();
            @__parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl3;
            __ctrl3 = this.__BuildControl__control6();
            @__parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl4;
            __ctrl4 = this.__BuildControl__control7();
            @__parser.AddParsedSubObject(__ctrl4);
            // The delegate replaces the head's child rendering; removing or reordering a child
            // without editing __Render__control2 renders the wrong control or throws
            // ArgumentOutOfRangeException.
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control2));
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 1338;
            ps[3] = 21;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Render method for the control header
        /// </summary>
        private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Begin and End tracing calls alternate around each Write; they only report to the
            // tracing helper and don't change the output.
            object[] ps = new object[1];
            ps[0] = __w;
            __PageInspector_EndRenderTracing(ps);
            // Indexes match the add order in __BuildControl__control2: title, meta, icon,
            // stylesheet.
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            object[] ps1 = new object[5];
            ps1[0] = __w;
            ps1[1] = "/webconsole/default.aspx";
            ps1[2] = 1556;
            ps1[3] = 62;
            ps1[4] = true;
            __PageInspector_BeginRenderTracing(ps1);
            // Starts the script; fixtimems becomes the client's current time minus the server time
            // written next, the clock offset in milliseconds.
            __w.Write("\r\n\r\n\t<script>\r\n\r\n\tvar fixtimems=new Date().getTime()-new Date(");
            object[] ps2 = new object[1];
            ps2[0] = __w;
            __PageInspector_EndRenderTracing(ps2);
            object[] ps3 = new object[5];
            ps3[0] = __w;
            ps3[1] = "/webconsole/default.aspx";
            ps3[2] = 1618;
            ps3[3] = 90;
            ps3[4] = false;
            __PageInspector_BeginRenderTracing(ps3);
            // Milliseconds since the Unix epoch in UTC, formatted with the invariant culture so
            // any decimal separator is a dot; a moment 1.5 seconds after the epoch is written as
            // 1500, making the script read new Date(1500).
            __w.Write((DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            object[] ps4 = new object[1];
            ps4[0] = __w;
            __PageInspector_EndRenderTracing(ps4);
            object[] ps5 = new object[5];
            ps5[0] = __w;
            ps5[1] = "/webconsole/default.aspx";
            ps5[2] = 1708;
            ps5[3] = 188;
            ps5[4] = true;
            __PageInspector_BeginRenderTracing(ps5);
            __w.Write(").getTime();\t\r\n\t\r\n\tvar consoleversion=\"2.19\";\r\n\tvar MainSiteBase=location.href.split(\'/" +
                    "\');\r\n\tMainSiteBase.length=3;\r\n\tMainSiteBase=MainSiteBase.join(\'/\')+\'/\';\r\n\t\r\n\tvar init" +
                    "ialonlinestatus=");
            object[] ps6 = new object[1];
            ps6[0] = __w;
            __PageInspector_EndRenderTracing(ps6);
            object[] ps7 = new object[5];
            ps7[0] = __w;
            ps7[1] = "/webconsole/default.aspx";
            ps7[2] = 1896;
            ps7[3] = 73;
            ps7[4] = false;
            __PageInspector_BeginRenderTracing(ps7);
            // GetCookie URL-decodes the onlinestatus cookie, and EncodeJScriptString turns it into
            // the script value of initialonlinestatus; a missing cookie reaches the encoder as
            // null.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GetCookie("onlinestatus")));
            object[] ps8 = new object[1];
            ps8[0] = __w;
            __PageInspector_EndRenderTracing(ps8);
            object[] ps9 = new object[5];
            ps9[0] = __w;
            ps9[1] = "/webconsole/default.aspx";
            ps9[2] = 1969;
            ps9[3] = 69;
            ps9[4] = true;
            __PageInspector_BeginRenderTracing(ps9);
            // Sets fixed script values and creates the empty Settings object that the loop below
            // fills.
            __w.Write(";\t\r\n\r\n\tvar HCCID=\'0\'\r\n\tvar ActivedSiteList=true;\r\n\tvar Settings={}\r\n\t");
            object[] ps10 = new object[1];
            ps10[0] = __w;
            __PageInspector_EndRenderTracing(ps10);
            object[] ps11 = new object[5];
            ps11[0] = __w;
            ps11[1] = "/webconsole/default.aspx";
            ps11[2] = 2038;
            ps11[3] = 40;
            ps11[4] = false;
            __PageInspector_BeginRenderTracing(ps11);
            // Writes Settings['name']= and the encoded portal property for each name in
            // settingkeys; _portal must already be set by OnLoad. Keys are written unencoded, so a
            // key must not contain a quote or backslash.
            foreach (string key in settingkeys) {
                object[] ps12 = new object[1];
                ps12[0] = __w;
                __PageInspector_EndRenderTracing(ps12);
                object[] ps13 = new object[5];
                ps13[0] = __w;
                ps13[1] = "/webconsole/default.aspx";
                ps13[2] = 2078;
                ps13[3] = 13;
                ps13[4] = true;
                __PageInspector_BeginRenderTracing(ps13);
                __w.Write("\r\n\tSettings[\'");
                object[] ps14 = new object[1];
                ps14[0] = __w;
                __PageInspector_EndRenderTracing(ps14);
                object[] ps15 = new object[5];
                ps15[0] = __w;
                ps15[1] = "/webconsole/default.aspx";
                ps15[2] = 2091;
                ps15[3] = 9;
                ps15[4] = false;
                __PageInspector_BeginRenderTracing(ps15);
                __w.Write(key);
                object[] ps16 = new object[1];
                ps16[0] = __w;
                __PageInspector_EndRenderTracing(ps16);
                object[] ps17 = new object[5];
                ps17[0] = __w;
                ps17[1] = "/webconsole/default.aspx";
                ps17[2] = 2100;
                ps17[3] = 3;
                ps17[4] = true;
                __PageInspector_BeginRenderTracing(ps17);
                __w.Write("\']=");
                object[] ps18 = new object[1];
                ps18[0] = __w;
                __PageInspector_EndRenderTracing(ps18);
                object[] ps19 = new object[5];
                ps19[0] = __w;
                ps19[1] = "/webconsole/default.aspx";
                ps19[2] = 2103;
                ps19[3] = 72;
                ps19[4] = false;
                __PageInspector_BeginRenderTracing(ps19);
                // GetProperty runs once per key on each render, so a changed portal setting shows
                // up on the next page load.
                __w.Write(ChatWebUtility.EncodeJScriptString(_portal.GetProperty(key)));
                object[] ps20 = new object[1];
                ps20[0] = __w;
                __PageInspector_EndRenderTracing(ps20);
                object[] ps21 = new object[5];
                ps21[0] = __w;
                ps21[1] = "/webconsole/default.aspx";
                ps21[2] = 2175;
                ps21[3] = 4;
                ps21[4] = true;
                __PageInspector_BeginRenderTracing(ps21);
                __w.Write(";\r\n\t");
                object[] ps22 = new object[1];
                ps22[0] = __w;
                __PageInspector_EndRenderTracing(ps22);
                object[] ps23 = new object[5];
                ps23[0] = __w;
                ps23[1] = "/webconsole/default.aspx";
                ps23[2] = 2179;
                ps23[3] = 6;
                ps23[4] = false;
                __PageInspector_BeginRenderTracing(ps23);
            }
            {
                object[] ps24 = new object[1];
                ps24[0] = __w;
                __PageInspector_EndRenderTracing(ps24);
                {
                    object[] ps25 = new object[5];
                    ps25[0] = __w;
                    ps25[1] = "/webconsole/default.aspx";
                    ps25[2] = 2185;
                    ps25[3] = 21;
                    ps25[4] = true;
                    __PageInspector_BeginRenderTracing(ps25);
                    // Closes the script; the head's closing tag is written by the HtmlHead itself
                    // after this delegate returns.
                    __w.Write("\r\n\r\n\t\r\n\t</script>\r\n\r\n");
                    {
                        object[] ps26 = new object[1];
                        ps26[0] = __w;
                        __PageInspector_EndRenderTracing(ps26);
                        {
                            object[] ps27 = new object[5];
                            ps27[0] = __w;
                            ps27[1] = "/webconsole/default.aspx";
                            ps27[2] = 2206;
                            ps27[3] = 7;
                            ps27[4] = false;
                            __PageInspector_BeginRenderTracing(ps27);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\default.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(webconsole_default_aspx __ctrl) {
            // InitializeCulture runs first so culture settings apply before any control is
            // created; the head becomes the page's only child, and the page's render delegate
            // writes all other markup around it.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Render method for the control tree for the .aspx page.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Writes the doctype and opening html tag, renders the head, writes the opening body
            // tag with its subsiteurl attribute, then a stored text block from the string
            // resource.
            object[] ps = new object[5];
            ps[0] = __w;
            ps[1] = "/webconsole/default.aspx";
            ps[2] = 1309;
            ps[3] = 29;
            ps[4] = true;
            __PageInspector_BeginRenderTracing(ps);
            __w.Write("\r\n\r\n<!doctype html>\r\n<html>\r\n");
            object[] ps1 = new object[1];
            ps1[0] = __w;
            __PageInspector_EndRenderTracing(ps1);
            // Controls[0] is the HtmlHead added in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            object[] ps2 = new object[5];
            ps2[0] = __w;
            ps2[1] = "/webconsole/default.aspx";
            ps2[2] = 2213;
            ps2[3] = 36;
            ps2[4] = true;
            __PageInspector_BeginRenderTracing(ps2);
            __w.Write("\r\n<body class=\"loading\" subsiteurl=\"");
            object[] ps3 = new object[1];
            ps3[0] = __w;
            __PageInspector_EndRenderTracing(ps3);
            object[] ps4 = new object[5];
            ps4[0] = __w;
            ps4[1] = "/webconsole/default.aspx";
            ps4[2] = 2249;
            ps4[3] = 16;
            ps4[4] = false;
            __PageInspector_BeginRenderTracing(ps4);
            __w.Write(subsiteurl);
            object[] ps5 = new object[1];
            ps5[0] = __w;
            __PageInspector_EndRenderTracing(ps5);
            object[] ps6 = new object[5];
            ps6[0] = __w;
            ps6[1] = "/webconsole/default.aspx";
            ps6[2] = 2265;
            ps6[3] = 3997;
            ps6[4] = true;
            __PageInspector_BeginRenderTracing(ps6);
            // Reads from the string resource that FrameworkInitialize attached, so
            // SetStringResourcePointer must have run before rendering.
            this.WriteUTF8ResourceString(@__w, 1716, 3997, true);
            object[] ps7 = new object[1];
            ps7[0] = __w;
            __PageInspector_EndRenderTracing(ps7);
        }
        
        /// <summary>
        /// FrameworkInitialize method. This method is emitted instead of a
        /// constructor to minimize the static constructor size per page class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters: the resource pointer is set before the tree that renders from it, and
            // both static fields used here were filled by the constructor, which runs earlier.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant, so the value is identical for every instance and request.
            return -40703890;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to Page.ProcessRequest, which runs FrameworkInitialize, OnLoad and
            // rendering in that order.
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// This is the constructor that was emitted because this page contains
        /// HTML and server-side controls that required tree construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public webconsole_default_aspx() {
            // The static fields are loaded only while __initialized is false; every instance sets
            // its virtual path and Server.ScriptTimeout, which ASP.NET counts in seconds.
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/webconsole/default.aspx";
            if ((global::ASP.webconsole_default_aspx.__initialized == false)) {
                global::ASP.webconsole_default_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = @"~/webconsole/default.aspx";
                global::ASP.webconsole_default_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.webconsole_default_aspx.__initialized = true;
            }
            Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                // Casts the context's profile; a null profile gives null, and a profile of another
                // type throws InvalidCastException.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // Same cast rule as Profile: null stays null, another application type throws
                // InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Class static constructor method used to initialize static objects
        /// when the class is loaded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        static webconsole_default_aspx() {
            // Starts the one-time initialization flag at false before any instance is created.
            global::ASP.webconsole_default_aspx.@__initialized = false;
        }

        /// <summary>
        /// Set in OnLoad; when it is null the request is redirected to the login page.
        /// </summary>
        private SydeLioAgent agent;
        /// <summary>
        /// Current portal from OnLoad; the head's render delegate reads one property from it for
        /// each setting key.
        /// </summary>
        private SydeLioPortal _portal;

        /// <summary>
        /// subsiteurl is written into the body tag's subsiteurl attribute by __Render__control1.
        /// </summary>
        private string subsiteurl, subsitehost;
        /// <summary>
        /// Runs before rendering, so both fields read by the render delegates are set here or the
        /// request has already been redirected.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // NoCache keeps caches from reusing this response, which embeds the current server
            // time and the request's cookie value.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);

            agent = SubsiteUtility.GetCurrentAgent();

            if (agent == null) {
                // Redirect with endResponse true ends the response, so without an agent neither
                // _portal is set nor the page rendered.
                Response.Redirect("login.aspx", true);
                return;
            }
            // The cast to SydeLioPortal throws InvalidCastException when the current portal is of
            // another type.
            _portal = ((SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal());

        }



        public  string GetCookie(string name) {

            // Returns the cookie's URL-decoded value, e.g. a%2Cb becomes a,b, or null when the
            // request has no cookie of that name, since HttpUtility.UrlDecode returns null for
            // null.
            return HttpUtility.UrlDecode(Request.Cookies[name] != null ? Request.Cookies[name].Value : null);

        }


        /// <summary>
        /// The three helper fields are resolved once by static initializers and stay null when the
        /// tracing type isn't available.
        /// </summary>
        private static MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        private static MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

        private static MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");


        /// <summary>
        /// Portal property names copied into the client's Settings object in this order; a name
        /// added here is sent to the browser on every page load.
        /// </summary>
        private static string[] settingkeys = new string[] { 
			"InviteMessage", 
			 
			"IdlePolicyAwayEnabled" ,
			"IdlePolicyAwayTimeout" ,
			"IdlePolicyLockEnabled" ,
			"IdlePolicyLockTimeout" ,

			"IdlePolicyLogoutEnabled" ,
			"IdlePolicyLogoutTimeout" ,
			
			"IdlePolicyDisconnectEnabled" ,
			"IdlePolicyDisconnectTimeout" ,


            "UserKeyInfoPageFormat" ,
            "ProductKeyPageFormat" ,

			 
			"SoundVisitor" ,
			"SoundVisitorVolume" ,

			"SoundRequest" ,
			"SoundRequestVolume" ,

			"SoundMessage" ,
			"SoundMessageVolume" ,

			"SoundJoin" ,
			"SoundJoinVolume" ,

			"SoundOperatingHours" ,
			"SoundOperatingHoursVolume"
		
		};

    }
}
