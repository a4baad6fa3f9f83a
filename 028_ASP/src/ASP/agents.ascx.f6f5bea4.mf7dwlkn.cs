/*
 * Renders the dashboard page for managing agents and offers two Ajax-callable methods that stage
 * an agent photo under one fixed name, AgentPhoto_uploading.png. The photo comes either from a
 * file sent through the uploadphoto control or from a stock image on disk. OnInit resolves the
 * current customer for the request and caches its id and customization folder path in fields. The
 * render method later writes those fields into an inline script. The constructor loads the shared
 * string resource for the type once; FrameworkInitialize then points the control at it and builds
 * the tree, whose only child is the upload control.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_agents_ascx : global::SydeLioController {
        
        /// <summary>
        /// Upload widget built by __BuildControluploadphoto; it becomes child 0 of this control, so
        /// the render method draws it through Controls[0].
        /// </summary>
        protected global::CuteWebUI.UploadPersistedFile uploadphoto;
        
        /// <summary>
        /// Static for the type: after the first constructor reads the string resource this flag
        /// stays true, so later instances reuse __stringResource without reading it again.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Subsite root joined with /Customization/Customer/ and the customer id; for example, root
        /// "/s1" with id 42 gives "/s1/Customization/Customer/42".
        /// </summary>
        private string _folder;
        
        /// <summary>
        /// Customer id as text, set in OnInit and written by the render method right after the
        /// second stored markup block.
        /// </summary>
        private string _siteid;
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Agents";
            SydeLio.SydeLioAjax.Register(this);
            // Both cached fields come from this customer and are filled here, before the render
            // method writes them out.
            Customer customer = SiteUtility.GetCurrentAccount(true).Customer;
            _siteid = customer.CustomerId.ToString();
            _folder = (customer.GetSubsiteRoot(true) + ("/Customization/Customer/" + customer.CustomerId));
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public void SavePhotoForAgent(int agentid) {
            // With no uploaded file there is nothing to stage, so the call returns without
            // touching the staged photo.
            if ((this.uploadphoto.File == null)) {
                return;
            }
            // The uploaded content is stored through SiteUtility under the fixed staging name.
            SiteUtility.UploadCustomizationFile("AgentPhoto_uploading.png", uploadphoto.File.OpenStream());
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public void CopyPhotoForAgent(int agentid, int index) {
            // Looks for a stock image relative to this page, trying .png first and then .gif; for
            // example, index 3 tries images/AgentPhoto_3.png and then images/AgentPhoto_3.gif.
            string path = Server.MapPath("images/AgentPhoto_" + (index + ".png"));
            if ((System.IO.File.Exists(path) == false)) {
                path = Server.MapPath("images/AgentPhoto_" + (index + ".gif"));
                if ((System.IO.File.Exists(path) == false)) {
                    // Neither file exists, so the call returns quietly and nothing is staged.
                    return;
                }
            }
            // Opens the file read-only with FileShare.Read, so other readers of the stock image
            // are not blocked; the using block closes the stream once the copy has been stored.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                SiteUtility.UploadCustomizationFile("AgentPhoto_uploading.png", stream);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_agents_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/agents.ascx";
            if ((global::ASP.dashboard_agents_ascx.__initialized == false)) {
                global::ASP.dashboard_agents_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_agents_ascx.__initialized = true;
            }
        }
        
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
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control2(CuteWebUI.UploaderValidateOption __ctrl) {
            // Uploads are accepted only with these four extensions and up to 200 KB.
            __ctrl.AllowedFileExtensions = "jpeg,jpg,gif,png";
            __ctrl.MaxSizeKB = 200;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::CuteWebUI.UploadPersistedFile __BuildControluploadphoto() {
            global::CuteWebUI.UploadPersistedFile @__ctrl;
            
            #line 16 "~/dashboard/agents.ascx"
            @__ctrl = new global::CuteWebUI.UploadPersistedFile();
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            this.uploadphoto = @__ctrl;
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            @__ctrl.ID = "uploadphoto";
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            @__ctrl.MultipleFilesUpload = false;
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            @__ctrl.InsertButtonID = "divuploader";
            
            #line default
            #line hidden
            
            #line 16 "~/dashboard/agents.ascx"
            // Applies the extension and size limits to the control's ValidateOption before the
            // control is returned to the tree.
            this.__BuildControl__control2(@__ctrl.ValidateOption);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_agents_ascx __ctrl) {
            global::CuteWebUI.UploadPersistedFile @__ctrl1 = this.__BuildControluploadphoto();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "~/dashboard/agents.ascx"
            // Adding the upload control first makes it Controls[0], the index the render method
            // reads.
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            // Output is produced by this delegate rather than by the default child rendering.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "~/dashboard/agents.ascx"
 // Writes a block of stored UTF-8 markup, taken from the string resource by offset and length.
 WriteUTF8ResourceString(__w,268629,603,true); 

#line default
#line hidden
            
            #line 23 "~/dashboard/agents.ascx"
            parameterContainer.Controls[0].RenderControl(__w);
            
#line default
#line hidden
#line 1 "~/dashboard/agents.ascx"
 WriteUTF8ResourceString(__w,269232,2305,false); 

#line default
#line hidden
#line 124 "~/dashboard/agents.ascx"
// Completes the quoted site id value in the page script; the literal that follows closes that
// quote and starts CustomizationFolder.
__w.Write(_siteid);

#line default
#line hidden
#line 125 "~/dashboard/agents.ascx"
__w.Write("\";\r\n\tvar CustomizationFolder=");
#line default
#line hidden
#line 125 "~/dashboard/agents.ascx"
// No quotes surround this value in the literals, so EncodeJScriptString must return a complete
// JavaScript string expression for the folder path.
__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(_folder));

#line default
#line hidden
// The script then loads agents.ascx.xml synchronously, because the third open argument is false;
// the current time is appended as a query so a cached copy is not reused, and jsml parses the
// result.
__w.Write(";\r\n\r\n\tvar xh=jsml.xmlhttp();\r\n\txh.open(\"GET\",\"agents.ascx.xml?\"+new Date().getTime(),false);\r\n\txh.send(\"\");\r\n\tjsml.parse_xmldoc(xh.responseXML);\r\n\t\r\n    \r\n\t$('[data-toggle=\"tooltip\"]').tooltip();\r\n\r\n</script>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the resource-string writer at the copy the constructor loaded, then builds
            // the child controls and the render delegate.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
