/*
 * Renders the dashboard home page: the active licence, a two-step licence replacement form, and
 * counts of agent profiles and departments. It also exposes an AJAX method that returns chat chart
 * data for a seven-day window. OnLoad fetches agents and departments into fields that
 * __RenderContent2 later reads. Replacement takes two postbacks: Upload_Click stores the file as
 * App_Data/sydelio_upload.lic and shows the phuploaded panel, which describes that staged file and
 * holds the replace button. Replace_Click then copies the staged file over App_Data/sydelio.lic.
 * Messages from either handler go into _errmsg, which __RenderContent3 writes into a script that
 * can alert it.
 */
namespace ASP {
    using System.Web.UI;
    
    
    /// <summary>
    /// dashboard_home_aspx 的源
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class dashboard_home_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Filled in OnLoad and read for its Length when MainContent renders, so it must be
        /// non-null by render time.
        /// </summary>
        private global::SydeLioAgent[] agents;
        
        /// <summary>
        /// Department list loaded beside agents in OnLoad. Its Length becomes the department count
        /// badge.
        /// </summary>
        private global::SydeLioSubsite.SupportDepartment[] deps;
        
        /// <summary>
        /// Per-request message set by Upload_Click or Replace_Click and written into the
        /// FootContent script. It is a plain field, so a message lasts only for the response of the
        /// postback that set it.
        /// </summary>
        private string _errmsg;
        
        /// <summary>
        /// Assigned in __BuildControluploader. Upload_Click reads HasFile and FileName from it and
        /// calls SaveAs on it.
        /// </summary>
        protected global::System.Web.UI.WebControls.FileUpload uploader;
        
        protected global::System.Web.UI.WebControls.Button uploadbtn;
        
        protected global::System.Web.UI.WebControls.Button replacebtn;
        
        /// <summary>
        /// Starts hidden on every build. Upload_Click shows it after a save, and Replace_Click
        /// hides it again.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel phuploaded;
        
        private static bool @__initialized;
        
        /// <summary>
        /// String resource read once in the constructor and shared by all instances.
        /// WriteUTF8ResourceString copies slices of it by offset and length to produce the page's
        /// static markup.
        /// </summary>
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// OnInit 方法
        /// </summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            // Registers this page so that public methods marked SydeLioAjaxMethod, such as
            // LoadChartChats, can be called. This must happen during Init.
            global::SydeLio.SydeLioAjax.Register(this);
        }
        
        /// <summary>
        /// LoadChartChats 方法
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public string[] LoadChartChats() {
            // Both bounds are taken at local midnight. At any time on day D, from is D-7 00:00 and
            // to is D 00:00.
            System.DateTime from = System.DateTime.Now.Date.AddDays(-7.0);
            System.DateTime to = System.DateTime.Now.Date;
            // A new service instance is created per call. The method is reached through the
            // SydeLioAjax registration made in OnInit, not through a postback event.
            global::SydeLioSubsite.SubsiteService s = new global::SydeLioSubsite.SubsiteService();
            return s.LoadChartChats(null, from, to);
        }
        
        /// <summary>
        /// OnLoad 方法
        /// </summary>
        protected override void OnLoad(global::System.EventArgs e) {
            // Runs on every request, postbacks included, and before postback click handlers. So
            // both arrays are filled before any event or render code uses them.
            base.OnLoad(e);
            SydeLioSubsite.SubsiteService s = new SydeLioSubsite.SubsiteService();
            this.agents = s.LoadAgents(null);
            this.deps = s.LoadDepartments(null);
        }
        
        /// <summary>
        /// Upload_Click 方法
        /// </summary>
        protected void Upload_Click(object sender, global::System.EventArgs e) {
            // When no file was chosen, the handler sets the message and stops, leaving any staged
            // file and the panel's state untouched.
            if (!this.uploader.HasFile) {
                this._errmsg = "Please choose file";
                return;
            }
            // The name is lower-cased so the extension test ignores case: "KEY.LIC" passes, while
            // "key.lic.txt" fails. Only the name is checked here, not the file contents.
            string filename = this.uploader.FileName.ToLower();
            if (!filename.EndsWith(".lic")) {
                this._errmsg = "Please upload sydelio '.lic' file";
                return;
            }
            // The staging name is fixed, so at most one staged upload exists at a time. A previous
            // one is deleted before the new file is saved.
            string dir = this.Server.MapPath("~/App_Data");
            string uploadpath = global::System.IO.Path.Combine(dir, "sydelio_upload.lic");
            if (global::System.IO.File.Exists(uploadpath)) {
                global::System.IO.File.Delete(uploadpath);
            }
            // The panel is shown only after the save, so its render, which reads the staged path,
            // describes the file just uploaded.
            this.uploader.SaveAs(uploadpath);
            this.phuploaded.Visible = true;
        }
        
        /// <summary>
        /// Replace_Click 方法
        /// </summary>
        protected void Replace_Click(object sender, global::System.EventArgs e) {
            // The staged file is copied over sydelio.lic with overwrite on, then removed. When no
            // staged file exists, nothing changes, no message is set, and the panel is just
            // hidden.
            string dir = this.Server.MapPath("~/App_Data");
            string uploadpath = global::System.IO.Path.Combine(dir, "sydelio_upload.lic");
            string licensepath = global::System.IO.Path.Combine(dir, "sydelio.lic");
            if (global::System.IO.File.Exists(uploadpath)) {
                global::System.IO.File.Copy(uploadpath, licensepath, true);
                // Copy leaves the source in place, so the staged file is normally still present
                // here and gets removed. A second Replace_Click with no new upload then changes
                // nothing.
                if (global::System.IO.File.Exists(uploadpath)) {
                    global::System.IO.File.Delete(uploadpath);
                }
                // The footer script alerts this message on the same response.
                this._errmsg = "License file has been overridden.";
            }
            this.phuploaded.Visible = false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_home_aspx() {
            string[] dependencies;
            // Its directory, ~/dashboard/, is where the MasterPageFile name is resolved.
            this.AppRelativeVirtualPath = "~/dashboard/Home.aspx";
            if ((global::ASP.dashboard_home_aspx.@__initialized == false)) {
                // The first construction keeps the page's string resource and the dependency list
                // in shared static fields. FrameworkInitialize points each instance at the
                // resource.
                global::ASP.dashboard_home_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/Home.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_home_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_home_aspx.@__initialized = true;
            }
            // Seconds, as in the other dashboard pages.
            this.Server.ScriptTimeout = 30000000;
        }
        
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
        /// __BuildControlContent1 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 2 "/dashboard/Home.aspx"

            // HeadContent adds only a single line break.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 1 "/dashboard/Home.aspx"

        /// <summary>
        /// __BuildControluploader 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.FileUpload __BuildControluploader() {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            
            #line 3 "/dashboard/Home.aspx"
            // The field is assigned first so Upload_Click and the render code can reach this
            // control.
            this.uploader = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 3 "/dashboard/Home.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 3 "/dashboard/Home.aspx"
            // The server ID is "uploader". The rendered client id differs because the control sits
            // inside the master's content container, which is why the page script writes ClientID
            // instead.
            @__ctrl.ID = "uploader";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 5 "/dashboard/Home.aspx"

        #line 6 "/dashboard/Home.aspx"

        /// <summary>
        /// __BuildControluploadbtn 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControluploadbtn() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            
            #line 6 "/dashboard/Home.aspx"
            this.uploadbtn = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 6 "/dashboard/Home.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 6 "/dashboard/Home.aspx"
            @__ctrl.ID = "uploadbtn";
            
            #line default
            #line hidden
            
            #line 6 "/dashboard/Home.aspx"
            @__ctrl.Text = "Upload License File";
            
            #line default
            #line hidden
            ((IAttributeAccessor)@__ctrl).SetAttribute("class", "btn btn-default btn-sm");
            
            #line 6 "/dashboard/Home.aspx"
            // Wires the button to Upload_Click, which runs on the postback after OnLoad.
            @__ctrl.Click += new System.EventHandler(this.Upload_Click);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 7 "/dashboard/Home.aspx"

        #line 8 "/dashboard/Home.aspx"

        /// <summary>
        /// __BuildControlreplacebtn 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlreplacebtn() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            
            #line 8 "/dashboard/Home.aspx"
            this.replacebtn = @__ctrl;
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/Home.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/Home.aspx"
            @__ctrl.ID = "replacebtn";
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/Home.aspx"
            @__ctrl.Text = "Replace License File";
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/Home.aspx"
            // Wires Replace_Click. This button is a child of phuploaded, so it is rendered only
            // while that panel is visible.
            @__ctrl.Click += new System.EventHandler(this.Replace_Click);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 12 "/dashboard/Home.aspx"

        #line 13 "/dashboard/Home.aspx"

        #line 14 "/dashboard/Home.aspx"
        /// <summary>
        /// __BuildControlphuploaded 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlphuploaded() {

            #line 1 "/dashboard/Home.aspx"
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            
            #line 14 "/dashboard/Home.aspx"
            this.phuploaded = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            @__ctrl.ID = "phuploaded";
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            // The panel is hidden by default on each build, and Upload_Click turns it on.
            @__ctrl.Visible = false;
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            // replacebtn becomes the panel's only child, at index 0, and __Renderphuploaded
            // renders it by that index.
            global::System.Web.UI.WebControls.Button @__ctrl1 = this.__BuildControlreplacebtn();
            
            #line default
            #line hidden

            #line 14 "/dashboard/Home.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 14 "/dashboard/Home.aspx"
            // With a render delegate, the panel renders through __Renderphuploaded instead of
            // listing its children. So the button appears only where that method renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderphuploaded));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        private void __Renderphuploaded(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Writes the panel body: a fieldset with the staged file's details, then the replace
            // button, then a script that flashes the panel and the button.
            __w.Write("\r\n\r\n\t\t\t\t\t\t<br />\r\n\t\t\t\t\t\t<hr />\r\n\t\t\t\t\t\t<br />\r\n\t\t\t\t\t\t<fieldset>\r\n\t\t\t\t\t\t\t<legend>File Info : </legend>\r\n\r\n\t\t\t\t\t\t\t");
            
            #line default
            #line hidden
            
            #line 18 "/dashboard/Home.aspx"
            // Points at the staged sydelio_upload.lic, not the active licence shown at the top of
            // the page.
            __w.Write(global::MainsiteUtility.GetLicenseHTML(this.Context, ((string)(this.Server.MapPath("~/App_Data/sydelio_upload.lic")))));
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n\t\t\t\t\t\t\t<br />\r\n\t\t\t\t\t\t\t<br />\r\n\r\n\t\t\t\t\t\t</fieldset>\r\n\r\n\t\t\t\t\t\t");
            
            #line 20 "/dashboard/Home.aspx"
            // Controls[0] is replacebtn, the only child added in __BuildControlphuploaded.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n\r\n\t\t\t\t\t\t<script>\r\n\t\t\t\t\t\t\tsetTimeout(function(){\r\n\t\t\t\t\t\t\t\tDoFlash(document.getElementById(\'");
            
            #line default
            #line hidden
            
            #line 23 "/dashboard/Home.aspx"
            // The panel's client id goes into the script so getElementById finds it. The script
            // calls DoFlash on the panel after 500 ms, and on the replace button after 4000 ms.
            __w.Write(this.phuploaded.ClientID);
            
            #line default
            #line hidden
            __w.Write("\'));\r\n\t\t\t\t\t\t\t\tphuploaded.focus();\r\n\t\t\t\t\t\t\t\tphuploaded.scrollIntoView();\r\n\r\n\t\t\t\t\t\t\t},500);\r\n\t\t\t\t\t\t\tsetTimeout(function(){\r\n\t\t\t\t\t\t\t\tDoFlash(document.getElementById(\'");
            __w.Write(this.replacebtn.ClientID);
            __w.Write("\'));\r\n\t\t\t\t\t\t\t},4000);\r\n\t\t\t\t\t\t</script>\r\n\r\n\t\t\t\t\t");
        }
        
        /// <summary>
        /// __BuildControlContent2 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            
            #line 1 "/dashboard/Home.aspx"
            // Children are added in the order uploader, uploadbtn, phuploaded, giving indexes 0, 1
            // and 2 for __RenderContent2. Reordering these calls changes which control renders in
            // which slot.
            global::System.Web.UI.WebControls.FileUpload @__ctrl1 = this.__BuildControluploader();
            
            #line default
            #line hidden

            #line 1 "/dashboard/Home.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 3 "/dashboard/Home.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 5 "/dashboard/Home.aspx"
            global::System.Web.UI.WebControls.Button @__ctrl2 = this.__BuildControluploadbtn();
            
            #line default
            #line hidden
            
            #line 5 "/dashboard/Home.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 7 "/dashboard/Home.aspx"
            global::System.Web.UI.WebControls.Panel @__ctrl3 = this.__BuildControlphuploaded();
            
            #line default
            #line hidden
            
            #line 7 "/dashboard/Home.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            // From here on, the container renders only through __RenderContent2.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "/dashboard/Home.aspx"
            // Static markup comes from consecutive slices of the shared resource. The first runs
            // 0+1544 to 1544, where the next starts; then 1544+1212=2756, 2756+557=3313,
            // 3313+802=4115 and 4115+2198=6313, and FootContent continues at 6313. Changing one
            // length without shifting the later offsets misaligns every following slice.
            this.WriteUTF8ResourceString(__w, 0, 1544, true);
            
            #line default
            #line hidden
            
            #line 18 "/dashboard/Home.aspx"
            // Details of the active licence, called without a path, in contrast to the staged file
            // shown in the panel.
            __w.Write(global::MainsiteUtility.GetLicenseHTML(this.Context));
            
            #line default
            #line hidden
            
            #line 25 "/dashboard/Home.aspx"
            this.WriteUTF8ResourceString(__w, 1544, 1212, true);
            
            #line default
            #line hidden
            
            #line 2 "/dashboard/Home.aspx"
            // Index 0 is the uploader.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t<div style=\"float: left\">\r\n\t\t\t\t\t\t");
            
            #line 6 "/dashboard/Home.aspx"
            // Index 1 is the upload button.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            
            #line 11 "/dashboard/Home.aspx"
            this.WriteUTF8ResourceString(__w, 2756, 557, true);
            
            #line default
            #line hidden
            
            #line 12 "/dashboard/Home.aspx"
            // Client ids let the script find both controls. Choosing a file then flashes the
            // upload button.
            __w.Write(this.uploader.ClientID);
            
            #line default
            #line hidden
            __w.Write("\');\r\n\t\t\t\t\t\tvar uploadbtn=document.getElementById(\'");
            
            #line default
            #line hidden
            
            #line 13 "/dashboard/Home.aspx"
            __w.Write(this.uploadbtn.ClientID);
            
            #line default
            #line hidden
            __w.Write("\');\r\n\t\t\t\t\t\tuploader.onchange=function()\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tDoFlash(uploadbtn);\r\n\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t</script>\r\n\r\n\t\t\t\t\t<br />\r\n\t\t\t\t\t");
            
            #line 23 "/dashboard/Home.aspx"
            // Index 2 is phuploaded, which renders nothing while it is hidden.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            
            #line 27 "/dashboard/Home.aspx"
            this.WriteUTF8ResourceString(__w, 3313, 802, true);
            
            #line default
            #line hidden
            
            #line 30 "/dashboard/Home.aspx"
            __w.Write(global::MainsiteUtility.GetSubscriptionHTML(this.Context));
            
            #line default
            #line hidden
            
            #line 43 "/dashboard/Home.aspx"
            this.WriteUTF8ResourceString(__w, 4115, 2198, true);
            
            #line default
            #line hidden
            
            #line 46 "/dashboard/Home.aspx"
            // Counts from the arrays loaded in OnLoad. For example, 3 agents and 2 departments
            // render as badges reading 3 and 2.
            __w.Write(this.agents.Length);
            
            #line default
            #line hidden
            
            #line 46 "/dashboard/Home.aspx"
            __w.Write("</span> agent profiles and <span class=\"badge badge-default\">");
            
            #line default
            #line hidden
            
            #line 46 "/dashboard/Home.aspx"
            __w.Write(this.deps.Length);
            
            #line default
            #line hidden
            __w.Write("</span>\r\n\t\t\t\t\t\tdepartments. Click <a href=\"agents.ascx\">here</a> to manage agent profiles\r\n        and departments.\r\n\t\t\t\t\t</p>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n");
        }
        
        /// <summary>
        /// __BuildControlContent3 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(global::System.Web.UI.Control __ctrl) {
            // FootContent has no child controls, so all of its output comes from __RenderContent3.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent3));
        }
        
        private void __RenderContent3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 54 "/dashboard/Home.aspx"
            // Starts at 6313, where MainContent's last slice ended, with length 1528, ending at
            // 7841.
            this.WriteUTF8ResourceString(__w, 6313, 1528, true);
            
            #line default
            #line hidden
            
            #line 55 "/dashboard/Home.aspx"
            // The message is encoded for a JScript string before being placed in the script. The
            // code after it calls alert only when the value is truthy.
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(_errmsg));
            
            #line default
            #line hidden
            __w.Write(";\r\n\t\tif(errmsg)\r\n\t\t{\r\n\t\t\talert(errmsg);\r\n\t\t}\r\n\r\n\t</script>\r\n");
        }
        
        /// <summary>
        /// __BuildControlTree 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_home_aspx __ctrl) {
            
            #line 1 "/dashboard/Home.aspx"
            __ctrl.Title = "";
            
            #line default
            #line hidden
            
            #line 1 "/dashboard/Home.aspx"
            // Resolved against ~/dashboard/, giving the same master that is listed as a
            // dependency.
            __ctrl.MasterPageFile = "Dashboard.master";
            
            #line default
            #line hidden
            
            #line hidden
            __ctrl.InitializeCulture();
            // These names must match placeholders in the master. FootContent's script depends on
            // _errmsg having been set earlier in the request.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("FootContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/dashboard/Home.aspx"
            // Only whitespace literals may sit beside the content templates at the top level.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 55 "/dashboard/Home.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 60 "/dashboard/Home.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Attaches the shared resource before the tree is built and well before render.
            // Without it, the WriteUTF8ResourceString slices have nothing to read.
            this.SetStringResourcePointer(global::ASP.dashboard_home_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_home_aspx.@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1834178439;
        }
        
        /// <summary>
        /// ProcessRequest 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Runs the lifecycle: Init registers the AJAX page, Load fills agents and deps,
            // postback events run the click handlers, and render writes the counts and _errmsg.
            base.ProcessRequest(context);
        }
    }
}
