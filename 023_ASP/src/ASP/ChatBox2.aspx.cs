/*
 * Serves a JavaScript response made of the text of script/box.js followed by an inline function
 * that runs the box template initializer once on SydeLio.BoxTemplateDiv. FrameworkInitialize
 * builds a hidden html/head control pair and hands rendering to __Render__control1, so only script
 * text reaches the output. OnInit obtains the portal, OnPreRender resolves the template index and
 * reads the script file, and render writes both, relying on the page lifecycle running OnPreRender
 * before render.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_chatbox2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        private SydeLioPortal _portal;
        /// <summary>
        /// Template index written into the emitted script; OnPreRender replaces it with the
        /// BoxTemplate setting or with 1.
        /// </summary>
        int tindex = 0;
        string boxscriptcode;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e); 
            this._portal = SydeLioSystem.Instance.GetOrCreatePortal();
        }



        /// <summary>
        /// A non-empty query string value wins over the portal property of the same name; an empty
        /// value such as ?BoxTemplate= falls through to the portal.
        /// </summary>
        public string GetSetting(string name)
        {
            string value = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(value))
                return value;

            return this._portal.GetProperty(name);
        }


        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            // A missing or non-numeric setting falls back to template 1, e.g. BoxTemplate=abc
            // gives 1 while BoxTemplate=3 gives 3.
            if (!int.TryParse(this.GetSetting("BoxTemplate"), out this.tindex))
                this.tindex = 1;

            string fileName = "box.js";

            // Read from disk on each request; a missing file makes ReadAllText throw, so the
            // request fails before anything is rendered.
            boxscriptcode=File.ReadAllText(this.Server.MapPath("script/"+fileName));

        }

        protected HtmlHead headc;

        protected HtmlGenericControl htmlc;

        private void __BuildControlTree(livechat2_chatbox2_aspx __ctrl)
        {
            this.ContentType = "text/javascript";

            this.InitializeCulture();

            this.htmlc = new HtmlGenericControl("html");
            // Hidden, so the head control sits in the control tree but no HTML markup is written
            // into the script output.
            this.htmlc.Visible = false;
            this.htmlc.ID = "htmlc";

            this.headc = new HtmlHead("head");
            this.headc.ID = "headc";
            this.htmlc.Controls.Add(this.headc);
            __ctrl.Controls.Add(this.htmlc);

            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(boxscriptcode);
            // The emitted function returns early when the div is missing or already flagged, so
            // running this script twice initializes the template only once.
            __w.Write("\r\n\r\n   \tSydeLio.BoxTemplateInit=function()\r\n   \t{\r\n   \t\tvar div=SydeLio.BoxTemplateDiv;\r\n   \t\tif(!div||div.BoxTemplateInit)\r\n   \t\t\treturn;\r\n\r\n   \t\tdiv.BoxTemplateInit=true;\r\n   \t\t\r\n   \t\t//div.style.display='';\r\n\r\n   \t\tvar tindex=");
            // Written as a bare JavaScript number, which the int field guarantees.
            __w.Write(tindex);
            __w.Write(";\r\n   \t\t\r\n   \t\tSydeLio_BoxTemplate_Init(tindex,div);\r\n   \t}\r\n\t\r\n   \tSydeLio.BoxTemplateInit();\r\n\r\n   \t");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }

        public override int GetTypeHashCode()
        {
            return -670891131;
        }

        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}
