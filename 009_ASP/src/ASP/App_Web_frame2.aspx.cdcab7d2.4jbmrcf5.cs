/*
 * Answers a request for a support agent's photo by redirecting the browser to an image. OnInit
 * picks the target. With a uid in the query string it goes straight to GoUID. Otherwise it
 * searches the users of the portal's SupportAgent place, under a lock on the portal, for a
 * matching display name, and uses that user's PhotoUrl, their uploaded photo file, or the default.
 * GoUID maps an id to a PNG or GIF under the customer's customization folder, and ShowDefaultPhoto
 * supplies the fallback. Every path ends in Response.Redirect with endResponse true, so the markup
 * tree built later is not rendered.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// livechat2_findagentphoto_aspx 的类。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_findagentphoto_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Assigned only on the name-search path. On the uid path it stays null, which makes
        /// ShowDefaultPhoto use its fixed image.
        /// </summary>
        private global::SydeLioPortal @_portal;
        
        protected override void OnInit(global::System.EventArgs e) {
            string hccid = Request.QueryString["hccid"];
            string uid = Request.QueryString["uid"];
            if (!string.IsNullOrEmpty(uid)) {
                // Round-tripping through int normalizes the id before it becomes part of a file
                // path, so "007" becomes "7". A non-numeric value throws FormatException, and an
                // out-of-range value throws OverflowException.
                int uidint = int.Parse(uid);
                uid = uidint.ToString();
                // Passing null for ver makes GoUID use the file's last-write time as the version.
                GoUID(hccid, uid,null);
                return;
            }
            string name = Request.QueryString["name"];
            _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            // The user list is read under a lock on the shared portal object. A redirect inside
            // the block ends the request, and the lock is released as that exception leaves the
            // block.
            lock (_portal) {
                // The cast throws if the SupportAgent place is of another type; a missing place
                // gives the default photo.
                SydeLio.SupportAgentChannel channel=(SydeLio.SupportAgentChannel)_portal.GetPlace("SupportAgent");
                if(channel==null)
                {
                    ShowDefaultPhoto();
                    return;
                }
                foreach (SydeLio.ChatPlaceUser u in channel.GetAllUsers()) {
                    // An empty or absent name matches the first user enumerated; otherwise the
                    // display name must match, ignoring case. Only the first match is used: if it
                    // has neither PhotoUrl nor PhotoUploadVersion, the default is shown without
                    // trying other users.
                    if (string.IsNullOrEmpty(name) || string.Equals(u.DisplayName, name, System.StringComparison.OrdinalIgnoreCase)) {
                        string photourl = u.Info.GetPublicProperty("PhotoUrl");
                        if (!string.IsNullOrEmpty(photourl)) {
                            // An explicit PhotoUrl wins, and endResponse true stops the request
                            // here.
                            Response.Redirect(photourl,true);
                        }
                        string ver = u.Info.GetPublicProperty("PhotoUploadVersion");
                        if (string.IsNullOrEmpty(ver))
                        {
                            ShowDefaultPhoto();
                            return;
                        }
                        // The first five characters of the identity's UniqueId are dropped to form
                        // the file id, which throws if UniqueId is shorter than five. The upload
                        // version becomes the query string, so a new upload changes the URL.
                        GoUID(hccid, u.Identity.UniqueId.Remove(0, 5), ver);
                        return;
                    }
                }
            }
            ShowDefaultPhoto();
        }

        /// <summary>
        /// Builds /Customization/Customer/{hccid}/AgentPhoto_{uid} and checks that it resolves
        /// inside the Customization/Customer folder. It then redirects to the .png if present, else
        /// the .gif, else the default photo. For hccid "A1" and uid "7" with a PNG present, the
        /// target is ../Customization/Customer/A1/AgentPhoto_7.png?{ver}. A null hccid concatenates
        /// as empty and gives a double slash.
        /// </summary>
        private void GoUID(string hccid, string uid,string ver) {
            string relative = "/Customization/Customer/" + hccid + "/AgentPhoto_" + uid;
            string baseDir = System.IO.Path.GetFullPath(Server.MapPath("/Customization/Customer/"));
            // The trailing separator makes the prefix test match whole folder names, so a sibling
            // folder such as CustomerX does not count as inside Customer.
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) {
                baseDir += System.IO.Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves any .. segments that came from hccid or uid before the
            // comparison; a path that ends up outside the base folder gets the default photo.
            string path = System.IO.Path.GetFullPath(Server.MapPath(relative));
            if (!path.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase)) {
                ShowDefaultPhoto();
                return;
            }
            // PNG is checked first, so when both files exist the GIF is never used.
            if (System.IO.File.Exists(path + ".png")) {
                if (ver == null) {
                    // Without an upload version, the last-write time in ticks serves as the
                    // version, so replacing the file changes the URL.
                    ver = System.IO.File.GetLastWriteTime(path+".png").Ticks.ToString();
                }
                // Relative to the page's URL, the leading .. steps out of livechat2 to reach
                // Customization.
                Response.Redirect(".."+relative + ".png?"+ver, true);
            }
            if (System.IO.File.Exists(path + ".gif")) {
                if (ver == null) {
                    ver = System.IO.File.GetLastWriteTime(path+".gif").Ticks.ToString();
                }
                Response.Redirect(".."+relative + ".gif?" + ver, true);
            }
            // Reached only when neither image file exists.
            ShowDefaultPhoto();
        }
        /// <summary>
        /// Redirects to the portal's SupportAgentPhoto property when _portal is set and that value
        /// is non-empty. Otherwise it redirects to images/livechat.jpg, which resolves relative to
        /// the page's URL.
        /// </summary>
        private void ShowDefaultPhoto() {
            string relative = null;
            if(_portal!=null)
            {
                relative=_portal.GetProperty("SupportAgentPhoto");
            }
            if(string.IsNullOrEmpty(relative))
            {
                relative="images/livechat.jpg";
            }
            Response.Redirect(relative,true);
        }
        
        /// <summary>
        /// Loads the string resource and file dependency list into the static fields on first
        /// construction only, then sets the script timeout, which is in seconds, to a very large
        /// value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_findagentphoto_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/FindAgentPhoto.aspx";
            if ((global::ASP.livechat2_findagentphoto_aspx.@__initialized == false)) {
                global::ASP.livechat2_findagentphoto_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/FindAgentPhoto.aspx";
                global::ASP.livechat2_findagentphoto_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_findagentphoto_aspx.@__initialized = true;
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
        
        /// <summary>
        /// Doctype literal that opens the page markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control2() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 60, 127, true});
            return @__ctrl;
        }

        /// <summary>
        /// Returns null when the tracing assembly cannot be loaded, which makes
        /// __PageInspector_SetTraceData do nothing.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type t = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false);

            if (t != null) {
                return t.GetMethod(helperName);
            }

            return null;
        }

        private void __PageInspector_SetTraceData(object[] parameters) {
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control3() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2318, 49, true});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control6() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("Untitled Page");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2398, 13, true});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control6();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2391, 28, false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Head element whose only child is the title built by control5, with its text taken from
        /// control6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control5();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2367, 61, false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control7() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n<body>\r\n\t");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2428, 11, true});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control8() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\t\t<div>\r\n\t\t</div>\r\n\t");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2471, 22, true});
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates form1 and stores it in the field; the form contains only an empty div.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control8();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2439, 61, false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control9() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n");
            @__PageInspector_SetTraceData(new object[] {@__ctrl, null, 2500, 20, true});
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the doctype, the html opening tag, the head, the body opening tag, form1 and the
        /// closing tags in that order; the order in which they are added is the order of the
        /// output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.livechat2_findagentphoto_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl6);
        }
        
        /// <summary>
        /// Points the page at the string resource before building the tree, then registers the file
        /// dependency read in the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_findagentphoto_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_findagentphoto_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1513722427;
        }
        
        /// <summary>
        /// Runs the normal page lifecycle; the redirect in OnInit ends it before rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Resolved once when the type initializes; it is null when the tracing helper type is
        /// absent.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}

/// <summary>
/// Adds IRequiresSessionState to ChatAjaxHandler so ASP.NET loads read-write session state for
/// requests this handler serves; otherwise it behaves exactly like its base class.
/// </summary>
public class AjaxHandler : SydeLio.ChatAjaxHandler, System.Web.SessionState.IRequiresSessionState {
    public AjaxHandler() {
    }
}

#pragma warning restore 1591
