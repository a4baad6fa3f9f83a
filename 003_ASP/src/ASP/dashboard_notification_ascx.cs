/*
 * Serves the email notification settings panel as a single literal block of markup and script. The
 * stored setting is one comma-separated string, SS_RejectEmailType, which LoadConfig reads and
 * SaveConfig writes through SiteUtility. The page script turns that string into three on/off
 * switches: a token such as "#WaitChat#" in the list means that notification is off, and its
 * absence means on. On save the script rebuilds the list from the switches, and the server stores
 * it as received.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Handlers;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_notification_ascx : global::SydeLioController {
        
        /// <summary>
        /// Set by the first instance constructed, after it has cached the string resource for the
        /// type.
        /// </summary>
        private static bool @__initialized;
        
        private static global::System.Object @__stringResource;
        
        /// <summary>
        /// Resolved once for the type; null when the tracing helper is unavailable, and then the
        /// literal is returned without trace data.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = @__PageInspector_LoadHelper("SetTraceData");
        
        private global::Account @user;
        
        private global::Customer @cust;
        
        private System.Collections.Generic.Dictionary<string, System.Web.UI.WebControls.CheckBox> @checkboxes = new System.Collections.Generic.Dictionary<string, System.Web.UI.WebControls.CheckBox>();
        
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(((global::System.EventArgs)(e)));
            this.Title = "Notification settings";
            // The account is loaded before its customer is read from it.
            this.user = global::SiteUtility.GetCurrentAccount(true);
            this.cust = this.user.Customer;
            // Registration exposes the methods marked SydeLioAjaxMethod to the page script's
            // SydeLioAjax("*", ...) calls. If this line is removed, LoadConfig and SaveConfig cannot
            // be reached from the browser.
            SydeLio.SydeLioAjax.Register(this);
        }
        
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public string LoadConfig() {
            global::ASP.dashboard_notification_ascx.ConfigParam @param = new global::ASP.dashboard_notification_ascx.ConfigParam();
            global::SiteUtility.LoadConfig(((object)(@param)));
            return @param.SS_RejectEmailType;
        }
        
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public void SaveConfig(string value) {
            global::SiteUtility.SaveConfig(((object)(new global::ASP.dashboard_notification_ascx.ConfigParam() { SS_RejectEmailType = value })));
        }
        
        /// <summary>
        /// Casts the context profile; a profile of any other type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            // In the script, the options map keeps every token from the loaded string and only the
            // three known names are overwritten on save. Other stored tokens therefore pass
            // through a save unchanged, and the tokens are joined in the order they were first
            // added to the map.
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<link rel=\"stylesheet\" href=\"../assets/css/plugins/jquery-switch/jquery.switch." +
                    "css\" />\r\n<script type=\"text/javascript\" src=\"../assets/js/plugins/jquery-switch" +
                    "/jquery.switch.js\"></script>\r\n\r\n\r\n<div class=\"panel panel-primary\">\r\n    <div class=\"" +
                    "panel-heading\">\r\n        <h3 class=\"panel-title\">Email Notifications</h3>\r\n    </div" +
                    ">\r\n    <div class=\"form-horizontal\">\r\n        <div class=\"panel-body\">\r\n            <di" +
                    "v class=\"form-group\">\r\n                <div class=\"col-sm-8\">\r\n                    <p" +
                    ">\r\n                        In addition to these alerts, when necessary, we may send" +
                    " you communications about\r\n\t\t\tyour account.\r\n                    </p>\r\n            " +
                    "    </div>\r\n            </div>\r\n\r\n\r\n\t\t\t<div class=\"form-group\">\r\n                <label cla" +
                    "ss=\"col-sm-2 control-label\">\r\n                    Request Chat\r\n                </l" +
                    "abel>\r\n                <div class=\"col-sm-4\">\r\n                    <div class=\"sw" +
                    "itch_options\">\r\n                        <span class=\"switch_enable\">ON </span>\r\n      " +
                    "                  <span class=\"switch_disable\">OFF </span>\r\n                        " +
                    "<input id=\"config_WaitChat\" type=\"hidden\" class=\"switch_val\" value=\"on\" />\r\n               " +
                    "     </div>\r\n                </div>\r\n            </div>\r\n\r\n\t\t\t<div class=\"form-group\"" +
                    ">\r\n                <label class=\"col-sm-2 control-label\">\r\n                    Missed" +
                    " Chat\r\n                </label>\r\n                <div class=\"col-sm-4\">\r\n          " +
                    "          <div class=\"switch_options\">\r\n                        <span class=\"switch_" +
                    "enable\">ON </span>\r\n                        <span class=\"switch_disable\">OFF </span>" +
                    "\r\n                        <input id=\"config_MissChat\" type=\"hidden\" class=\"switch_val\" value=\"on\"" +
                    " />\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n\t\t\t<div cla" +
                    "ss=\"form-group\">\r\n                <label class=\"col-sm-2 control-label\">\r\n                  " +
                    "  Offline Message\r\n                </label>\r\n                <div class=\"col-sm-4\">\r\n  " +
                    "                  <div class=\"switch_options\">\r\n                        <span class" +
                    "=\"switch_enable\">ON </span>\r\n                        <span class=\"switch_disable\">OF" +
                    "F </span>\r\n                        <input id=\"config_Feedback\" type=\"hidden\" class=\"switch_val\"" +
                    " value=\"on\" />\r\n                    </div>\r\n                </div>\r\n            </div>\r" +
                    "\n\r\n\r\n            <div class=\"form-group\">\r\n                <div class=\"col-sm-offset-" +
                    "2 col-sm-10\">\r\n\t\t\t\t\r\n                    <button id=\"config_submit\" class=\"btn btn-pr" +
                    "imary\" onclick=\"config_submit_click();return false;\">Save</button>\r\n  \r\n             " +
                    "   </div>\r\n            </div>\r\n            \r\n        </div>\r\n    </div>\r\n    \r\n</div" +
                    ">\r\n\r\n<script type=\"text/javascript\">\r\n\r\nvar types=[\"WaitChat\",\"MissChat\",\"Feedback\"]" +
                    "\r\n\r\n\r\nfunction set_radio_value(name,value)\r\n{\r\n\t//var tags=document.getElementsByNa" +
                    "me(name);\r\n\t//for(var i=0;i<tags.length;i++)\r\n\t//\tif(tags[i].value==value)\r\n\t//\t\tta" +
                    "gs[i].checked=true;\r\n\tvar tag = document.getElementById(\"config_\" + name);\r\n\ttag.val" +
                    "ue = value;\r\n}\r\nfunction get_radio_value(name)\r\n{\r\n\t//var tags=document.getElementsB" +
                    "yName(name);\r\n\t//for(var i=0;i<tags.length;i++)\r\n\t//\tif(tags[i].checked)\r\n\t//\t\treturn " +
                    "tags[i].value;\r\n\t//return null;\r\n\tvar tag = document.getElementById(\"config_\" + name" +
                    ");\r\n\treturn tag.value;\r\n}\r\n\r\n\r\nvar param;\r\nvar options;\r\n\r\nfunction handle_load_con" +
                    "fig(call)\r\n{\r\n\tif(call.Error)\r\n\t{\r\n\t\talert(call.Error.message);\r\n\t\t//init switch" +
                    "\r\n\t\t$(\".switch_options\").switchButton({ \"valueModel\": \"on-off\" });\r\n\r\n\t\treturn true" +
                    ";\r\n\t}\r\n\t\r\n\tparam=call.ReturnValue||\"\";\r\n\t\r\n\toptions={};\r\n\tvar arr=param.split(" +
                    "\',\');\r\n\tfor(var i=0;i<arr.length;i++)\r\n\t{\r\n\t\tvar item=arr[i];\r\n\t\tif(item)\r\n\t\t\t" +
                    "options[item]=\"checked\";\r\n\t}\r\n\t\r\n\tfor(var i=0;i<types.length;i++)\r\n\t{\r\n\t\tvar" +
                    " type=types[i];\r\n\t\tif(options[\"#\"+type+\"#\"]==\"checked\")\r\n\t\t{\r\n\t\t\tset_radio_valu" +
                    "e(type,\"off\");\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\tset_radio_value(type,\"on\");\r\n\t\t}\r\n\t}\r" +
                    "\n\t//init switch\r\n\t$(\".switch_options\").switchButton({ \"valueModel\": \"on-off\" });\r\n}" +
                    "\r\n\r\nfunction load_config()\r\n{\r\n\tSydeLioAjax(\"*\",\"LoadConfig\",handle_load_config);" +
                    "\r\n}\r\n\r\nsetTimeout(load_config,1);\r\n\r\n\r\n\r\nfunction config_submit_click()\r\n{" +
                    "\r\n\tsetTimeout(saveconfig,1);\r\n}\r\nfunction saveconfig()\r\n{\r\n\tfor(var i=0;i<type" +
                    "s.length;i++)\r\n\t{\r\n\t\tvar type=types[i];\r\n\t\tif(get_radio_value(type)==\"off\")\r\n\t\t" +
                    "{\r\n\t\t\toptions[\"#\"+type+\"#\"]=\"checked\";\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\toptions[\"#\"+type" +
                    "+\"#\"]=null;\r\n\t\t}\r\n\t}\r\n\t\r\n\tvar arr=[];\r\n\tfor(var p in options)\r\n\t{\r\n\t\tif(o" +
                    "ptions[p]==\"checked\")\r\n\t\t\tarr.push(p);\r\n\t}\r\n\tparam = arr.join(\",\");\r\n\r\n\tSydeLioAjax(" +
                    "\"*\",\"SaveConfig\",handlesaveconfig,param);\r\n\t\r\n\tdocument.getElementById(\"config_subm" +
                    "it\").disabled=true;\r\n}\r\nfunction handlesaveconfig(call)\r\n{\r\n\tdocument.getElementById" +
                    "(\"config_submit\").disabled=false;\r\n\t\r\n\tif(call.Error)\r\n\t{\r\n\t\talert(call.Error." +
                    "message);\r\n\t\treturn true;\r\n\t}\r\n\t\r\n\talert(\"Your settings have been saved succes" +
                    "sfully\");\r\n}\r\n\r\n</script>\r\n\r\n");
            object[] __PageInspectorTraceParameters;
            // Trace data is attached only when the helper method was found; otherwise the literal
            // is returned without it.
            if (__PageInspector_SetTraceDataMethod != null)
            {
				__PageInspectorTraceParameters = new object[5];
				__PageInspectorTraceParameters[0] = @__ctrl;
				__PageInspectorTraceParameters[2] = 890;
				__PageInspectorTraceParameters[3] = 4856;
				__PageInspectorTraceParameters[4] = true;
				__PageInspector_SetTraceDataMethod.Invoke(null, __PageInspectorTraceParameters);
			}
return @__ctrl;
        }
        
        /// <summary>
        /// Looks up the helper type by name with throwOnError false, so an absent type yields null.
        /// It returns the named public method or null.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_LoadHelper(System.String helperName) {
            global::System.Type traceHelperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.Visual" +
                    "Studio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyTok" +
                    "en=b03f5f7f11d50a3a", false, false);
            if ((traceHelperType != null)) {
                return traceHelperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the trace-data method with a prepared array only when it was found.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(dashboard_notification_ascx @__ctrl) {
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the base at the cached resource from offset 0 before the literal is built and
            // added.
            base.SetStringResourcePointer(dashboard_notification_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_notification_ascx() {
            ((global::System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/dashboard/notification.ascx";
            // Only the first instance reads the resource into the shared static field.
            if ((dashboard_notification_ascx.@__initialized == false)) {
                dashboard_notification_ascx.@__stringResource = this.ReadStringResource();
                dashboard_notification_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Carries the single SS_RejectEmailType field that LoadConfig reads and SaveConfig writes.
        /// </summary>
        [Serializable]
        public class ConfigParam
        {
            public string SS_RejectEmailType;
        }
    }
}
