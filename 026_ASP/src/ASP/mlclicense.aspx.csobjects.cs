/*
 * Renders an HTML license status page from two query parameters. The first, license, switches to
 * the free-plan view when it is free or trial. The second, expires, is a DateTime tick count.
 * OnLoad parses these into _expires, isfree and the fractional day count _dayleft, and the render
 * methods then choose blocks of markup from them. __Render__control1 writes the outer document and
 * renders the head and form children by index. __Renderform1 fills the form with either the free
 * message or a table of license details, then a button label and content shown only after expiry.
 */
namespace ASP {
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class mlclicense_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private global::System.DateTime _expires;
        
        private global::System.TimeSpan _timeleft;
        
        /// <summary>
        /// Holds the fractional days until _expires, negative once that time has passed. It drives
        /// both the displayed count and the expired-only checks.
        /// </summary>
        private double _dayleft;
        
        /// <summary>
        /// Stays false unless license is free or trial.
        /// </summary>
        private bool isfree;
        
        protected override void OnLoad(global::System.EventArgs e) {
            base.OnLoad(e);
            // NoCache means the days-remaining figure is recomputed on each visit instead of being
            // served from a cache.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            string license = Request.QueryString["license"];
            // long.Parse throws if expires is missing or not a whole number, so the page fails
            // without it. A tick count outside DateTime's range throws as well.
            _expires = new System.DateTime(long.Parse(Request.QueryString["expires"]));
            if ( !string.IsNullOrEmpty(license) ) {
                // The comparison is lower-cased, so Free or TRIAL also count. Any other value, or
                // none, leaves isfree false.
                switch ( license.ToLower() ) {
                    case "free":
                    case "trial":   isfree = true;
                                    break;
                }
            }
            // Uses the server's local clock. For example, an expiry 2.5 days ahead gives _dayleft
            // 2.5, and one 0.3 days past gives -0.3.
            _timeleft = _expires - System.DateTime.Now;
            _dayleft = _timeleft.TotalDays;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mlclicense_aspx() {
            this.AppRelativeVirtualPath = "~/mlclicense.aspx";
            if ((global::ASP.mlclicense_aspx.@__initialized == false)) {
                global::ASP.mlclicense_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/mlclicense.aspx";
                global::ASP.mlclicense_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mlclicense_aspx.@__initialized = true;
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
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // X-UA-Compatible set to IE=edge asks Internet Explorer to use its newest rendering
            // mode.
            @__ctrl.Content = "IE=edge";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("SydeLio License"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Appends a stored block of static text from the string resource after the meta and
            // title.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(2992, 3015, true));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            // The form's content comes from __Renderform1 rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Renderform1));
            return @__ctrl;
        }
        
        private void @__Renderform1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            #line default
            #line hidden
            // Writes stored static markup from the string resource ahead of the status section.
            this.WriteUTF8ResourceString(@__w, 6007, 675, true);
            // Free and trial licenses get a stored message block instead of the details table.
            if (isfree) {
                #line default
                #line hidden
                this.WriteUTF8ResourceString(@__w, 6682, 293, true);
            }
            else {
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t<table style=\"margin-top: 3px\">\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t" +
                        "<td colspan=\"2\">");
                #line 45 "\\mlclicense.aspx"
                // The license dialog HTML is written as is, inside the table's first cell.
                @__w.Write(MainsiteUtility.GetLicenseDialogHTML(this.Context));
                #line default
                #line hidden
                @__w.Write("</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t" +
                        "<td>Expiration Date:</td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t");
                #line 50 "\\mlclicense.aspx"
                // Written in yyyy-MM-dd form, taken from the parsed expires value.
                @__w.Write(_expires.ToString("yyyy-MM-dd"));
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t" +
                        "<td>Days Remaining:</td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t");
                #line 55 "\\mlclicense.aspx"
                // Floor rounds down, so 2.5 shows as 2 and -0.3 shows as -1. A license that
                // expires later today shows 0.
                @__w.Write(System.Math.Floor(_dayleft));
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t\t\t\tdays</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t\t");
            }
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 6975, 323, true);
            // Picks the button label from the same isfree flag as the section above.
            if (isfree) {
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t\t\t\tUpgrade to a Paid Plan\r\n\t\t\t\t        ");
            }
            else {
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t\t\t\tExtend License\r\n\t\t\t\t        ");
            }
            #line default
            #line hidden
            @__w.Write(" \r\n\t\t\t\t\t\t</a>\r\n\t\t\t\t\t\t");
            #line 95 "\\mlclicense.aspx"
            // True only once expiry has passed; a _dayleft of 0.4 does not count.
            if (_dayleft < 0) {
                #line default
                #line hidden
                @__w.Write("\r\n\t\t\t\t\t\t<div id=\"sass_option\" style=\"display: none\">\r\n\t\t\t\t\t\t\t" +
                        "<input type=\"checkbox\" id=\"checkbox_noautoshow\" /><label\r\n\t\t\t\t\t\t\t\t" +
                        "for=\"checkbox_noautoshow\">Do not show this dialog again.</label>\r\n\t\t\t\t\t\t" +
                        "</div>\r\n\t\t\t\t\t\t");
            }
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t</table>\r\n\t\t</div>\r\n\t");

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.mlclicense_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            #line default
            #line hidden
            // Controls[0] is the head and Controls[1] is the form, matching the order they were
            // added in __BuildControlTree. Changing that order changes what appears where.
            parameterContainer.Controls[0].RenderControl(@__w);
            #line default
            #line hidden
            @__w.Write("\r\n<body style=\"\">\r\n\t");
            #line default
            #line hidden
            parameterContainer.Controls[1].RenderControl(@__w);
            #line default
            #line hidden
            @__w.Write("\r\n</body>\r\n");
            #line 160 "\\mlclicense.aspx"
            // An expired license also gets an extra stored block after the body.
            if (_dayleft < 0) {
                #line default
                #line hidden
                this.WriteUTF8ResourceString(@__w, 7298, 469, true);
            }
            #line default
            #line hidden
            @__w.Write("\r\n</html>\r\n");
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Relies on the constructor having already loaded the static resource that the
            // WriteUTF8ResourceString calls read from.
            this.SetStringResourcePointer(global::ASP.mlclicense_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mlclicense_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1728328030;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
