/*
 * Serves a chat dialog page where a user in a running chat place uploads one file and sends it to
 * the place as a file message. OnInit first may redirect to carry an HCCID value from the
 * referrer, then checks that the place is started and that the MyGuid user belongs to the
 * logged-on identity, and finally configures the uploader and hooks uploader1_FileUploaded. The
 * upload handler checks extension and size, moves the file under a date-and-GUID name, and sends a
 * download link through the sender's first connection while holding a lock on the portal. The
 * result label and the filesendok flag set by the handler decide what RenderForm and RenderPage
 * write back.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Hosting;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;

    
    [CompilerGlobalScopeAttribute()]
    public class livechat2_dialogsendfile_aspx : SubsitePageBase, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line hidden
        
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        
        protected System.Web.UI.WebControls.Label Label_PictureUpload;
        
        protected CuteWebUI.Uploader uploader1;
        
        protected System.Web.UI.WebControls.Label result;
        
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        private static bool @__initialized;

        /// <summary>
        /// Set once by the constructor and shared by all instances; FrameworkInitialize hands it to
        /// the base page so RenderForm can write resource bytes from it.
        /// </summary>
        private static object @__stringResource;

        private static object @__fileDependencies;
        
        protected bool isMessenger;
        
        protected string contactid;

        protected string placename;

        protected string myguid;

        protected SydeLio.ChatIdentity identity;

        protected SydeLio.ChatPortal portal;

        protected SydeLio.ChatPlace place;

        protected SydeLio.ChatPlaceUser contact;

        protected SydeLio.ChatPlaceUser myself;

        /// <summary>
        /// Set only after a successful send; RenderPage reads it to decide whether to emit the
        /// Chrome about:done script.
        /// </summary>
        protected bool filesendok;

        /// <summary>
        /// Returns without acting when an HCCID or CuteSupportQuery cookie exists, or when the
        /// request already carries an HCCID value; otherwise it copies HCCID from the referrer's
        /// query into a redirect to this same page.
        /// </summary>
        private void TryRedirect()
        {
            HttpCookie hcc = base.Request.Cookies["HCCID"];

            if (hcc != null)
            {
                return;
            }

            hcc = base.Request.Cookies["CuteSupportQuery"];

            if (hcc != null)
            {
                return;
            }

            if (base.Request["HCCID"] == null || base.Request["HCCID"] == "")
            {
                Uri referrer = base.Request.UrlReferrer;

                if (referrer == null)
                {
                    return;
                }

                // The whole query is uppercased, so both the key search and the copied value are
                // uppercase.
                string q = referrer.Query.ToUpper();

                int p = q.IndexOf("HCCID=");

                if (p < 0)
                {
                    return;
                }

                int e;

                e = q.IndexOf("&", p);

                if (e < 0)
                {
                    // With no '&' after the key, e points at the last character so the substring
                    // runs to the end. Example: query "?a=1&hccid=xy" becomes "?A=1&HCCID=XY", p
                    // is 5, e is 12, p moves to 11, and Substring(11, 2) yields "XY".
                    e = q.Length - 1;
                }

                p += 6;

                string val = q.Substring(p, e - p + 1);
                // The new URL puts HCCID first and then appends the current query without its
                // leading '?'.
                base.Response.Redirect(ShareUtility.GetUrl(base.Request).AbsolutePath + "?HCCID=" + val + "&" + ShareUtility.GetUrlQuery(base.Request).TrimStart(new char[] { '?' }));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit, so a redirect happens before any place or user lookup.
            TryRedirect();
            base.OnInit(e);
            this.identity = SydeLio.ChatWebUtility.GetLogonIdentity();

            this.placename = base.Request.QueryString["PlaceName"];
            this.myguid = base.Request.QueryString["MyGuid"];
            this.portal = SydeLio.ChatSystem.Instance.GetCurrentPortal();

            // Every check below throws on failure, and the catch sends the browser to
            // uploadernotready.htm; the uploader is then never configured or hooked to the
            // handler.
            try
            {
                if (!this.portal.IsPlaceStarted(this.placename))
                {
                    throw new Exception("Invalid Place:" + this.placename);
                }

                this.place = this.portal.GetPlace(this.placename);

                // MyGuid must name an item in the place that is a chat user; any other item type
                // gives null through the as-cast.
                this.myself = this.place.FindItem(new SydeLio.ChatGuid(this.myguid)) as SydeLio.ChatPlaceUser;

                if (this.myself == null)
                {
                    throw new Exception("Invalid User");
                }

                // With no logged-on identity only an anonymous user is accepted; otherwise the
                // logged-on identity must match the user's identity.
                if (this.identity == null)
                {
                    if (!this.myself.Identity.IsAnonymous)
                    {
                        throw new Exception("Invalid User");
                    }
                }
                else
                {
                    if (this.identity != this.myself.Identity)
                    {
                        throw new Exception("Invalid User");
                    }
                }

                setting_maxfilesize = SydeLio.ChatWebUtility.SupportSendFileSize;
                setting_filetype = SydeLio.ChatWebUtility.SupportSendFileType;

                setting_maxfilesize = 1024 * 1024 * 20;
            }
            catch (Exception)
            {
                Response.Redirect("uploadernotready.htm");

                return;
            }

            this.result.Text = "";

            this.uploader1.FileUploaded += new CuteWebUI.UploaderEventHandler(this.uploader1_FileUploaded);
            // The limit is stored in bytes but the uploader takes kilobytes; with the 20 MB value
            // set above this gives 20480.
            this.uploader1.ValidateOption.MaxSizeKB = Convert.ToInt32(this.setting_maxfilesize / 1024);
            this.uploader1.ValidateOption.AllowedFileExtensions = this.setting_filetype;

            // Bracketed tokens like this one appear throughout the page text instead of literal
            // wording.
            uploader1.InsertText = "[[UI_SendFile]]";
        }

        /// <summary>
        /// Returns true when ext matches, ignoring case, any entry of setting_filetype split on ','
        /// or '|' with dots trimmed. Example: "jpg,.png|gif" yields "jpg", ".png" and "gif", so
        /// "PNG" matches through the trimmed "png".
        /// </summary>
        private bool CheckExt(string ext)
        {
            string[] exts = this.setting_filetype.Split(",|".ToCharArray());

            foreach (string ext2 in exts)
            {
                if (String.Compare(ext, ext2.Trim(new char[] { '.' }), true) == 0)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Runs for each uploaded file; every outcome ends in result.Text, and only the success
        /// path sets filesendok.
        /// </summary>
        private void uploader1_FileUploaded(object sender, CuteWebUI.UploaderEventArgs args)
        {
            // The dot is trimmed so the value compares with the trimmed list entries in CheckExt;
            // a name with no extension gives an empty string.
            string extension = System.IO.Path.GetExtension(args.FileName).Trim(new char[] { '.' });

            if (!CheckExt(extension))
            {
                this.result.Text = "[[FileformatNotsupported]]: " + HttpUtility.HtmlEncode(extension);

                return;
            }

            // The server repeats the size check against the byte limit; a file exactly at the
            // limit is accepted.
            if (args.FileSize > this.setting_maxfilesize)
            {
                this.result.Text = "[[MaxFileSizeMustBeLessThan]] " + SydeLio.ChatWebUtility.FormatSize(this.setting_maxfilesize) + ".";

                return;
            }

            // GetFileName strips any client-side directory part, so only the bare name goes into
            // the link and the message.
            string filename = System.IO.Path.GetFileName(args.FileName);
            string mime = SubsiteUtility.GetMimeType(filename);

            if (mime == null)
            {
                // A name with no known MIME type falls back to the generic binary type.
                mime = "application/octet-stream";
            }

            string datepartpath = DateTime.Now.ToString("yyyy-MM-dd");
            string guidpart = Guid.NewGuid().ToString();
            // The stored name uses only the date and a fresh GUID, never the user's file name, so
            // two uploads with the same name on one day cannot collide.
            string verpatha = "~/SydeLioSendFiles/" + datepartpath + "-" + guidpart + ".licx";
            string verpath = SydeLio.ChatWebUtility.ProcessWebPath(this.Context, null, verpatha);
            // The download link carries the same date and GUID used for the stored name, plus the
            // original name and MIME type, so the download handler can find the file and label it.
            string downurla = base.ResolveUrl("DownloadFile.ashx/" + filename + "?date=" + datepartpath + "&guid=" + guidpart + "&filename=" + HttpUtility.UrlEncode(filename) + "&mime=" + mime);

            string path = base.Server.MapPath(verpath);
            string dir = System.IO.Path.GetDirectoryName(path);

            // Locking the portal serializes directory creation, the file move and the message send
            // with every other request that locks the same portal object.
            SydeLio.ChatPortal __lock_portal = this.portal;

            try
            {
                lock (__lock_portal)
                {
                    if (!System.IO.Directory.Exists(dir))
                    {
                        System.IO.Directory.CreateDirectory(dir);
                    }

                    // The uploaded file is moved to the mapped physical path; if this or any later
                    // step throws, the catch reports the error and no success is recorded.
                    args.MoveTo(path);

                    SydeLio.ChatConnection[] conns = this.myself.GetConnections();

                    // The break ends the loop after one send, so only the first connection is
                    // used; with no connections no message is sent and the upload still reports
                    // success.
                    foreach (SydeLio.ChatConnection conn in conns)
                    {
                        this.place.SendFileMessage(conn, this.contact, filename, args.FileSize, downurla, mime);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The encoded message goes into the visible text, while the full exception text
                // goes only into the label's tooltip.
                this.result.Text = "Failed ! " + HttpUtility.HtmlEncode(ex.Message);
                this.result.ToolTip = ex.ToString();

                return;
            }

            this.result.Text = "[[UI_Send_UploadSuccessfully]]";
            this.filesendok = true;
        }

        /// <summary>
        /// Replaced in OnInit before the uploader is configured; this starting value is what
        /// RenderForm shows if OnInit redirected away.
        /// </summary>
        protected long setting_maxfilesize = 1024000L;

        protected string setting_filetype = "";

        [DebuggerNonUserCode]
        public livechat2_dialogsendfile_aspx()
        {
            base.AppRelativeVirtualPath = "~/livechat2/DialogSendFile.aspx";

            // The static resource and dependency data are read only by the first instance; later
            // instances reuse them.
            if (!@__initialized)
            {
                @__stringResource = base.ReadStringResource();
                @__fileDependencies = base.GetWrappedFileDependencies(new string[] { "~/livechat2/DialogSendFile.aspx" });
                @__initialized = true;
            }

            // ScriptTimeout is in seconds, so this allows a request to run for a very long time.
            base.Server.ScriptTimeout = 30000000;
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        [DebuggerNonUserCode]
        private HtmlTitle BuildTitle()
        {
            HtmlTitle title = new HtmlTitle();
            IParserAccessor parser = title;
            parser.AddParsedSubObject(new LiteralControl("[[UI_SendFile]]"));

            return title;
        }

        [DebuggerNonUserCode]
        private HtmlLink BuildIconLink(string rel)
        {
            HtmlLink link = new HtmlLink();
            ((IAttributeAccessor)link).SetAttribute("rel", rel);
            link.Href = "images/Icons/file.ico";
            ((IAttributeAccessor)link).SetAttribute("type", "image/x-icon");

            return link;
        }

        [DebuggerNonUserCode]
        private LiteralControl BuildStyle()
        {
            // Inline CSS for the dialog, written into the head after the title and the two icon
            // links.
            return new LiteralControl("\r\n\t<style type=\"text/css\">\r\n\t\tbody\r\n\t\t{\r\n\t\t\tmargin: 0px;\r\n\t\t\tpadding: 0px;\r\n\t\t\toverflow:hidden;\r\n\t\t\tbackground-color: #ffffff;\r\n\t\t}\r\n\t\tbody,table\r\n\t\t{\r\n\t\t\tcursor:default;\r\n\t\t}\r\n\t\tbody, table, select\r\n\t\t{\r\n\t\t\tfont-family: 'Helvetica Neue', Helvetica, Arial, sans-serif;\r\n\t\t\tfont-size:12px;\r\n\t\t}\r\n\t\t.break-word\r\n\t\t{\r\n\t\t\tfont-family: 'Helvetica Neue', Helvetica, Arial, sans-serif;\r\n\t\t\tfont-size:13px;;\r\n\t\t\tcolor:#666;\r\n\t\t}\r\n\t\ta, a:visited, a:link\r\n\t\t{\r\n\t\t\tcolor: #0000ff;\r\n\t\t\ttext-decoration: underline;\r\n\t\t}\r\n\t\ta:hover\r\n\t\t{\r\n\t\t\tcolor: #FF3300;\r\n\t\t\ttext-decoration: underline;\r\n\t\t}\r\n\t\t.dialogPageHeader\r\n\t\t{\r\n\t\t\tmargin: 0px;\r\n\t\t\tborder-bottom: #CFD6E0 1px solid;\r\n\t\t\tbackground-color: #f9fafa;\r\n\t\t}\r\n\t\t.dialogPageButtons\r\n\t\t{\r\n\t\t\tborder-top: #CFD6E0 1px solid;\r\n\t\t\tmargin: 0px;\r\n\t\t\tpadding-top:10px;\r\n\t\t\tbackground-color: #f9fafa;\r\n\t\t}\r\n\t\tbutton.green\r\n        {\r\n\t        background-color: #FFEE99;\r\n\t        border: 1px solid #2C5115;\r\n\t        border-top: 1px solid #3B6E22;\r\n\t        border-left: 1px solid #3B6E22;\r\n\t        background: #67A54B url(/images/green-bg.png) repeat-x 0 0;\r\n\t        color: #fff;\r\n\t        padding: 2px 15px 3px 15px;\r\n\t        font-size: 13px;\r\n\t        font-family: Verdana, Arial, Helvetica, sans-serif;\r\n\t        font-weight:normal;\r\n            line-height:130%;\r\n            cursor:pointer;\r\n        }\r\n\t</style>\r\n");
        }

        [DebuggerNonUserCode]
        private HtmlHead BuildHead()
        {
            HtmlHead head = new HtmlHead("head");
            this.Head1 = head;
            head.ID = "Head1";

            IParserAccessor parser = head;
            parser.AddParsedSubObject(BuildTitle());
            parser.AddParsedSubObject(BuildIconLink("icon"));
            parser.AddParsedSubObject(BuildIconLink("shortcut icon"));
            parser.AddParsedSubObject(BuildStyle());

            return head;
        }

        [DebuggerNonUserCode]
        private Label BuildPictureUploadLabel()
        {
            Label label = new Label();
            this.Label_PictureUpload = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "Label_PictureUpload";

            return label;
        }

        [DebuggerNonUserCode]
        private CuteWebUI.Uploader BuildUploader()
        {
            CuteWebUI.Uploader uploader = new CuteWebUI.Uploader();
            this.uploader1 = uploader;
            uploader.ApplyStyleSheetSkin(this);
            uploader.ID = "uploader1";

            return uploader;
        }

        [DebuggerNonUserCode]
        private Label BuildResult()
        {
            Label label = new Label();
            this.result = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "result";

            IParserAccessor parser = label;
            parser.AddParsedSubObject(new LiteralControl("Label"));

            return label;
        }

        [DebuggerNonUserCode]
        private HtmlForm BuildForm()
        {
            HtmlForm form = new HtmlForm();
            this.Form1 = form;
            form.ID = "Form1";
            form.Method = "post";

            IParserAccessor parser = form;
            parser.AddParsedSubObject(BuildPictureUploadLabel());
            parser.AddParsedSubObject(BuildUploader());
            parser.AddParsedSubObject(BuildResult());

            // RenderForm writes the three children by index, so their order here (label, uploader,
            // result) must match the indexes it uses.
            form.SetRenderMethodDelegate(new RenderMethod(RenderForm));

            return form;
        }

        private void RenderForm(HtmlTextWriter writer, Control container)
        {
            // Writes bytes 0 to 677 of the page's string resource, which opens the form layout up
            // to the size text in the legend.
            base.WriteUTF8ResourceString(writer, 0, 677, true);
            // Shows the current byte limit through the same formatter used in the size error
            // message.
            writer.Write(SydeLio.ChatWebUtility.FormatSize(this.setting_maxfilesize));
            writer.Write("\r\n\t\t\t\t</legend>\r\n\t\t\t\t<br />\r\n\t\t\t\t");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n\t\t\t\t");
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n\t\t\t</fieldset>\r\n\t\t\t<br />\r\n\t\t\t<div class=\"break-word\">\r\n\t\t\t\t");
            container.Controls[2].RenderControl(writer);
            writer.Write("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t");
        }

        [DebuggerNonUserCode]
        private void BuildControlTree(livechat2_dialogsendfile_aspx page)
        {
            this.InitializeCulture();

            IParserAccessor parser = page;
            parser.AddParsedSubObject(BuildHead());
            parser.AddParsedSubObject(BuildForm());

            // RenderPage expects the head at index 0 and the form at index 1, which is the order
            // in which they were added above.
            page.SetRenderMethodDelegate(new RenderMethod(RenderPage));
        }

        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n<body>\r\n\t");
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n\r\n\t<script src=\"script/breakword.js\">\r\n\t</script>\r\n\r\n\t");

            // The script is emitted only when a file was sent in this request and the query has
            // aboutdone=true; it then navigates Chrome to about:done.
            if (this.filesendok && base.Request.QueryString["aboutdone"] == "true")
            {
                writer.Write("\r\n\t<script>\r\n\t\tif (/Chrome/.test(navigator.userAgent)) {\r\n\t\t\tlocation.href = \"about:done\";\r\n\t\t}\r\n\t</script>\r\n\t");
            }

            writer.Write("\r\n\r\n\r\n</body>\r\n</html>\r\n");
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The resource pointer is set before the control tree is built and rendered, since
            // RenderForm reads resource bytes through it.
            base.SetStringResourcePointer(@__stringResource, 0);
            BuildControlTree(this);
            base.AddWrappedFileDependencies(@__fileDependencies);
        }

        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return 1874172913;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
