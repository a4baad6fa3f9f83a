/*
 * Runs a web page that lets a chat participant upload a file and post it into a chat place as a
 * file message. OnInit first may redirect to carry an HCCID value over from the referring page. It
 * then checks the place and user named in the query string and loads the size and type limits,
 * which both the uploader control and the upload handler enforce. When the uploader raises
 * FileUploaded, the handler stores the file under a date-and-GUID name and sends a download link
 * through the user's first chat connection. Rendering then reports the result, and adds a browser
 * script when a send succeeded and the query asks for it.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web.UI.HtmlControls;


namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_dialogsendfile_aspx : global::SubsitePageBase, IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Head1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// Label_PictureUpload control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label_PictureUpload;
        
        /// <summary>
        /// uploader1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::CuteWebUI.Uploader uploader1;
        
        /// <summary>
        /// result control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label result;
        
        /// <summary>
        /// Form1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        
        /// <summary>
        /// Page state for one request. OnInit fills it from the query string and the chat system,
        /// the upload handler reads it, and the render methods read filesendok and
        /// setting_maxfilesize afterwards.
        /// </summary>
        protected bool isMessenger;
        
        protected string contactid;
        
        protected string placename;
        
        /// <summary>
        /// Raw MyGuid query value, parsed as a ChatGuid to find the caller's own user entry in the
        /// place.
        /// </summary>
        protected string myguid;
        
        protected SydeLio.ChatIdentity identity;
        
        protected SydeLio.ChatPortal portal;
        
        protected SydeLio.ChatPlace place;
        
        protected SydeLio.ChatPlaceUser contact;
        
        /// <summary>
        /// The place user whose ChatGuid matches MyGuid. OnInit redirects away unless it exists and
        /// matches the logon identity, so the upload handler can use it without a null check.
        /// </summary>
        protected SydeLio.ChatPlaceUser myself;
        
        /// <summary>
        /// Becomes true only after the file has been moved and the send step finished without an
        /// exception. The page render reads it to decide whether to emit the about:done script.
        /// </summary>
        protected bool filesendok;
        
        /// <summary>
        /// Carries an HCCID value from the referring page's query into this page's URL when the
        /// current request has none. It returns without doing anything if either the HCCID or
        /// CuteSupportQuery cookie exists, if the request already has a non-empty HCCID value, or
        /// if there is no referrer or the referrer has no HCCID.
        /// </summary>
        private void TryRedirect() {
            System.Web.HttpCookie hcc = Request.Cookies["HCCID"];
            if (hcc != null) return;
            hcc = Request.Cookies["CuteSupportQuery"];
            if (hcc != null) return;
            if ((Request["HCCID"] == null) || (Request["HCCID"] == "")) {
                System.Uri referrer = Request.UrlReferrer;
                if (referrer == null) {
                    return;
                }
                string s;
                int n1;
                int n2;
                int n3;
                string s2;
                // The query is upper-cased before searching, so "hccid=" also matches, and the
                // value that is carried over is upper-case too.
                s = referrer.Query.ToUpper();
                n1 = s.IndexOf("HCCID=");
                if (n1 < 0) {
                    return;
                }
                // When no '&' follows the value, n2 is set to the last index, so the length n2 -
                // n1 + 1 runs to the end of the string. Example: "?A=1&HCCID=XY" gives n1 = 5, n2
                // = 12, then n1 = 11 and Substring(11, 2) = "XY".
                n2 = s.IndexOf("&", n1);
                if (n2 < 0) {
                    n2 = s.Length - 1;
                }
                n1 = n1 + 6;
                s2 = s.Substring(n1, n2 - n1 + 1);
                // Rebuilds this page's path with HCCID first, followed by the current query
                // without its leading '?'. Response.Redirect ends the current request here.
                Response.Redirect(ShareUtility.GetUrl(Request).AbsolutePath + "?HCCID=" + s2 + "&" + ShareUtility.GetUrlQuery(Request).TrimStart(new char[] { '?' }));
            }
        }
        
        /// <summary>
        /// Maximum upload size in bytes. The initializer is only a starting value: OnInit replaces
        /// it with the chat system setting, and then derives the uploader's KB limit from it.
        /// </summary>
        protected long setting_maxfilesize = ((long)(1024000));
        
        /// <summary>
        /// Allowed extensions as one string split on ',' or '|'. CheckExt and the uploader's
        /// AllowedFileExtensions both read it.
        /// </summary>
        protected string setting_filetype = "";
        
        /// <summary>
        /// TryRedirect runs before base.OnInit, so a redirect happens before any other setup. Every
        /// validation failure inside the try becomes a redirect to uploadernotready.htm, and in
        /// that case the uploader is never configured or wired up.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            TryRedirect();
            base.OnInit(e);
            identity = SydeLio.ChatWebUtility.GetLogonIdentity();
            placename = Request.QueryString["PlaceName"];
            myguid = Request.QueryString["MyGuid"];
            portal = SydeLio.ChatSystem.Instance.GetCurrentPortal();
            try {
                // Checks the place before GetPlace, so an unknown PlaceName leads to the not-ready
                // page instead of a later error.
                if (!portal.IsPlaceStarted(placename)) {
                    throw new Exception("Invalid Place:" + placename);
                }
                place = portal.GetPlace(placename);
                myself = (place.FindItem(new SydeLio.ChatGuid(myguid)) as SydeLio.ChatPlaceUser);
                if (myself == null) {
                    throw new Exception("Invalid User");
                }
                // With no logon identity, only an anonymous place user is accepted. With a logon
                // identity, it must match myself.Identity under the != comparison. Either mismatch
                // is treated as an invalid user.
                if (identity == null) {
                    if (!myself.Identity.IsAnonymous) {
                        throw new Exception("Invalid User");
                    }
                }
                else {
                    if (identity != myself.Identity) {
                        throw new Exception("Invalid User");
                    }
                }
                setting_maxfilesize = SydeLio.ChatWebUtility.SupportSendFileSize;
                setting_filetype = SydeLio.ChatWebUtility.SupportSendFileType;
            }
             catch (System.Exception) {
                Response.Redirect("uploadernotready.htm");
                return;
            }
            // Clears the design-time "Label" text, so the result label stays empty unless the
            // upload handler sets it.
            result.Text = "";
            // The page object is new for each request, so the handler is attached once per
            // request. The uploader raises FileUploaded after OnInit has filled portal, place and
            // myself.
            uploader1.FileUploaded += new CuteWebUI.UploaderEventHandler(this.uploader1_FileUploaded);
            // Integer division rounds down: the default 1024000 bytes gives 1000 KB. A byte limit
            // below 1024 gives 0. Convert.ToInt32 throws OverflowException if the KB value exceeds
            // int.MaxValue.
            uploader1.ValidateOption.MaxSizeKB = Convert.ToInt32(setting_maxfilesize / 1024);
            uploader1.ValidateOption.AllowedFileExtensions = setting_filetype;
            uploader1.InsertText = "[[UI_SendFile]]";
        }
        
        /// <summary>
        /// Returns true when ext equals one of the configured entries, ignoring case. Entries are
        /// split on ',' and '|', and only dots are trimmed from them. Example: "jpg,png|.gif"
        /// matches "GIF" through the third entry. An empty setting yields one empty entry, so only
        /// an empty extension matches.
        /// </summary>
        private bool CheckExt(string ext) {
            foreach (String s in setting_filetype.Split(",|".ToCharArray())) {
                if (String.Compare(ext, s.Trim(new char[] {
                                '.'}), true) == 0) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Checks the file's extension and size again on the server. It then stores the file under
        /// a generated name, builds a download URL that carries the original name, and posts a file
        /// message. Every outcome is reported through result.Text, and filesendok is set only on
        /// full success.
        /// </summary>
        private void uploader1_FileUploaded(object sender, CuteWebUI.UploaderEventArgs args) {
            string extension;
            // Path.GetExtension returns the extension with its dot, or an empty string when there
            // is none. The dot is trimmed here so the value compares directly with the CheckExt
            // entries.
            extension = Path.GetExtension(args.FileName);
            extension = extension.Trim(new char[] {
                            '.'});
            if ((CheckExt(extension) == false)) {
                result.Text = "[[FileformatNotsupported]]: " + HttpUtility.HtmlEncode(extension);
                return;
            }
            // Compares bytes with bytes. The uploader's KB limit is rounded down, so this check is
            // the exact limit.
            if (args.FileSize > setting_maxfilesize) {
                result.Text = "[[MaxFileSizeMustBeLessThan]] " + SydeLio.ChatWebUtility.FormatSize(setting_maxfilesize) + ".";
                return;
            }
            // Only the file name part is kept from the client-supplied name. It appears in the
            // download URL and in the chat message, but is never used as the storage path.
            string filename = System.IO.Path.GetFileName(args.FileName);
            string mime = global::SubsiteUtility.GetMimeType(filename);
            if (mime == null) {
                mime = "application/octet-stream";
            }
            // The stored name is "~/SydeLioSendFiles/" + date in yyyy-MM-dd format + "-" + a new
            // GUID + ".licx". Because of the GUID, two uploads with the same file name never
            // collide on disk.
            string datestr = DateTime.Now.ToString("yyyy-MM-dd");
            string guidstr = Guid.NewGuid().ToString();
            string pathstr = ("~/SydeLioSendFiles/" + (datestr + ("-" + (guidstr + ".licx"))));
            pathstr = SydeLio.ChatWebUtility.ProcessWebPath(Context, null, pathstr);
            // The link carries the date and GUID that identify the stored file, plus the
            // URL-encoded original name and the MIME type. DownloadFile.ashx reads these query
            // values to find and serve the file.
            string urlstr = base.ResolveUrl((@"DownloadFile.ashx/" + (filename + ("?date=" + (datestr + ("&guid=" + (guidstr + ("&filename=" + (HttpUtility.UrlEncode(filename) + ("&mime=" + mime))))))))));
            string filepathname = Server.MapPath(pathstr);
            string directoryname = Path.GetDirectoryName(filepathname);
            try {
                // Locking on the shared portal object means directory creation, the move and the
                // send step from concurrent uploads in the same portal run one at a time.
                lock (portal) {
                    if (!(Directory.Exists(directoryname))) {
                        Directory.CreateDirectory(directoryname);
                    }
                    args.MoveTo(filepathname);
                    // The break limits sending to the first connection returned. If the user has
                    // no connections, the loop body never runs: the file is stored and success is
                    // still reported, but no message is sent.
                    foreach(SydeLio.ChatConnection conn in myself.GetConnections()) {
                        place.SendFileMessage(conn, contact, filename, args.FileSize, urlstr, mime);
                        break;
                    }
                }
            }
            catch (System.Exception ex) {
                result.Text = "Failed ! " + HttpUtility.HtmlEncode(ex.Message);
                result.ToolTip = ex.ToString();
                return;
            }
            result.Text = "[[UI_Send_UploadSuccessfully]]";
            filesendok = true;
        }
        
        /// <summary>
        /// Typed access to the request's profile and application objects. Each property casts the
        /// untyped Context value to the site's concrete type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The page title's text, "[[UI_SendFile]]", the same placeholder text that OnInit gives
        /// the uploader's InsertText.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control3() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("[[UI_SendFile]]");
            // Passes the control and fixed values to the tracing helper. The call does nothing
            // when the helper could not be loaded.
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5182,
                15,
                true});
            return @__ctrl;
        }
        
        /// <summary>
        /// Looks up the tracing helper type by name with throwOnError false. When that type cannot
        /// be loaded it returns null, so the three static MethodInfo fields stay null and every
        /// trace wrapper below does nothing.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.WebTools.BrowserLink.Runtime.WebForms.TraceHelpers, Microsoft.WebTools.Brow" +
                    "serLink.Tracing, Version=16.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
                    "a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// The three wrappers invoke the matching static helper method with the given arguments
        /// only when that method was found. Otherwise they are no-ops, so page rendering never
        /// depends on the helper.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((__PageInspector_BeginRenderTracingMethod != null)) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((__PageInspector_EndRenderTracingMethod != null)) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5175,
                30,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "icon");
            @__ctrl.Href = "images/Icons/file.ico";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "image/x-icon");
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5208,
                68,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "shortcut icon");
            @__ctrl.Href = "images/Icons/file.ico";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "image/x-icon");
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5279,
                77,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control6() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\t<style type=\"text/css\">\r\n\t\tbody\r\n\t\t{\r\n\t\t\tmargin: 0px;\r\n\t\t\tpad" +
                    "ding: 0px;\r\n\t\t\toverflow:hidden;\r\n\t\t\tbackground-color: #ffffff;\r\n\t\t}\r\n\t\tbody,tabl" +
                    "e\r\n\t\t{\r\n\t\t\tcursor:default;\r\n\t\t}\r\n\t\tbody, table, select\r\n\t\t{\r\n\t\t\tfont-family:" +
                    " \'Helvetica Neue\', Helvetica, Arial, sans-serif;\r\n\t\t\tfont-size:12px;\r\n\t\t}\r\n\t\t.br" +
                    "eak-word\r\n\t\t{\r\n\t\t\tfont-family: \'Helvetica Neue\', Helvetica, Arial, sans-serif;\r\n" +
                    "\t\t\tfont-size:13px;;\r\n\t\t\tcolor:#666;\r\n\t\t}\r\n\t\ta, a:visited, a:link\r\n\t\t{\r\n\t\t\tcolor" +
                    ": #0000ff;\r\n\t\t\ttext-decoration: underline;\r\n\t\t}\r\n\t\ta:hover\r\n\t\t{\r\n\t\t\tcolor: #" +
                    "FF3300;\r\n\t\t\ttext-decoration: underline;\r\n\t\t}\r\n\t\t.dialogPageHeader\r\n\t\t{\r\n\t\t\tmarg" +
                    "in: 0px;\r\n\t\t\tborder-bottom: #CFD6E0 1px solid;\r\n\t\t\tbackground-color: #f9fafa;\r\n\t" +
                    "\t}\r\n\t\t.dialogPageButtons\r\n\t\t{\r\n\t\t\tborder-top: #CFD6E0 1px solid;\r\n\t\t\tmargin: " +
                    "0px;\r\n\t\t\tpadding-top:10px;\r\n\t\t\tbackground-color: #f9fafa;\r\n\t\t}\r\n\t\tbutton.green\r\n " +
                    "       {\r\n\t        background-color: #FFEE99;\r\n\t        border: 1px solid #2C5115;" +
                    "\r\n\t        border-top: 1px solid #3B6E22;\r\n\t        border-left: 1px solid #3B6E2" +
                    "2;\r\n\t        background: #67A54B url(/images/green-bg.png) repeat-x 0 0;\r\n\t        " +
                    "color: #fff;\r\n\t        padding: 2px 15px 3px 15px;\r\n\t        font-size: 13px;\r\n" +
                    "\t        font-family: Verdana, Arial, Helvetica, sans-serif;\r\n\t        font-weight" +
                    ":normal;\r\n            line-height:130%;\r\n            cursor:pointer;\r\n        }\r\n\t" +
                    "</style>\r\n");
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5356,
                1351,
                true});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl2;
            @__ctrl2 = this.__BuildControl__control4();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3;
            @__ctrl3 = this.__BuildControl__control5();
            System.Web.UI.IParserAccessor @__parser2 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser2.AddParsedSubObject(@__ctrl3);
            System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = this.__BuildControl__control6();
            System.Web.UI.IParserAccessor @__parser3 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser3.AddParsedSubObject(@__ctrl4);
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                5140,
                1574,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlLabel_PictureUpload() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.Label_PictureUpload = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label_PictureUpload";
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                7534,
                63,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::CuteWebUI.Uploader __BuildControluploader1() {
            global::CuteWebUI.Uploader @__ctrl;
            @__ctrl = new global::CuteWebUI.Uploader();
            this.uploader1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "uploader1";
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                7603,
                50,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control7() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("Label");
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                7753,
                5,
                true});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlresult() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.result = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "result";
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.__BuildControl__control7();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                7715,
                55,
                false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            @__ctrl.Method = "post";
            global::System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.__BuildControlLabel_PictureUpload();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::CuteWebUI.Uploader @__ctrl2;
            @__ctrl2 = this.__BuildControluploader1();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.__BuildControlresult();
            System.Web.UI.IParserAccessor @__parser2 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser2.AddParsedSubObject(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderForm1));
            __PageInspector_SetTraceData(new object[] {
                @__ctrl,
                null,
                6725,
                46,
                false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form's markup around its three child controls. The first 677 characters come
        /// from the shared string resource set in FrameworkInitialize, and the maximum size text is
        /// computed from the same setting_maxfilesize the handler enforces.
        /// </summary>
        private void __RenderForm1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                6771,
                677,
                true});
            this.WriteUTF8ResourceString(__w, 0, 677, true);
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7448,
                53,
                false});
            // Uses the value OnInit loaded, so the displayed limit matches the one that is
            // enforced.
            __w.Write(SydeLio.ChatWebUtility.FormatSize(setting_maxfilesize));
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7501,
                33,
                true});
            __w.Write("\r\n\t\t\t\t</legend>\r\n\t\t\t\t<br />\r\n\t\t\t\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            parameterContainer.Controls[0].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7597,
                6,
                true});
            __w.Write("\r\n\t\t\t\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            parameterContainer.Controls[1].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7653,
                62,
                true});
            __w.Write("\r\n\t\t\t</fieldset>\r\n\t\t\t<br />\r\n\t\t\t<div class=\"break-word\">\r\n\t\t\t\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            parameterContainer.Controls[2].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7770,
                24,
                true});
            __w.Write("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7794,
                7,
                false});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(livechat2_dialogsendfile_aspx __ctrl) {
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.__BuildControlHead1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControlForm1();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl2);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__control1));
        }
        
        /// <summary>
        /// Writes the document wrapper around the head and form, the breakword script reference,
        /// and the optional about:done script.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                4968,
                172,
                true});
            __w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                    "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/19" +
                    "99/xhtml\">\r\n");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            parameterContainer.Controls[0].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                6714,
                11,
                true});
            __w.Write("\r\n<body>\r\n\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            parameterContainer.Controls[1].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7801,
                56,
                true});
            __w.Write("\r\n\r\n\t<script src=\"script/breakword.js\">\r\n\t</script>\r\n\r\n\t");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                7857,
                70,
                false});
            // The about:done script is emitted only after a successful send in this request and
            // only when the query has aboutdone=true. Inside the script, navigation happens only
            // when the user agent string contains "Chrome".
            if (filesendok && Request.QueryString["aboutdone"]==("true")) {
                __PageInspector_EndRenderTracing(new object[] {
                    __w});
                __PageInspector_BeginRenderTracing(new object[] {
                    __w,
                    "/livechat2/DialogSendFile.aspx",
                    7927,
                    110,
                    true});
                __w.Write("\r\n\t<script>\r\n\t\tif (/Chrome/.test(navigator.userAgent)) {\r\n\t\t\tlocation.href = \"about" +
                        ":done\";\r\n\t\t}\r\n\t</script>\r\n\t");
                __PageInspector_EndRenderTracing(new object[] {
                    __w});
                __PageInspector_BeginRenderTracing(new object[] {
                    __w,
                    "/livechat2/DialogSendFile.aspx",
                    8037,
                    6,
                    false});
            }
            __PageInspector_EndRenderTracing(new object[] {
                __w});
            __PageInspector_BeginRenderTracing(new object[] {
                __w,
                "/livechat2/DialogSendFile.aspx",
                8043,
                24,
                true});
            __w.Write("\r\n\r\n\r\n</body>\r\n</html>\r\n");
            __PageInspector_EndRenderTracing(new object[] {
                __w});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1874172913;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Shared by every instance of the page. The constructor fills the string resource and file
        /// dependencies once, when __initialized is still false.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        /// <summary>
        /// These initializers run once when the type is initialized. They load the three tracing
        /// methods, which are null if the helper type is absent.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_dialogsendfile_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/livechat2/DialogSendFile.aspx";
            if ((global::ASP.livechat2_dialogsendfile_aspx.__initialized == false)) {
                global::ASP.livechat2_dialogsendfile_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/DialogSendFile.aspx";
                global::ASP.livechat2_dialogsendfile_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_dialogsendfile_aspx.__initialized = true;
            }
            // ScriptTimeout is in seconds, so this value gives an upload request a very long time
            // to run before it is stopped.
            this.Server.ScriptTimeout = 30000000;
        }
    }
}
