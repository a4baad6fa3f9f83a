namespace ASP {
    
    
    public partial class dashboard_dashboard_master {
        
        /// <summary>
        /// HeadContent control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        private global::System.Web.UI.ITemplate __Template_HeadContent;

        /// <summary>
        /// MainContent control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

        private global::System.Web.UI.ITemplate __Template_MainContent;

        /// <summary>
        /// form1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// FootContent control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder FootContent;

        private global::System.Web.UI.ITemplate __Template_FootContent;

        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Template_HeadContent property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Template_MainContent property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        [global::System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        /// <summary>
        /// Template_FootContent property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        [global::System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_FootContent {
            get {
                return this.__Template_FootContent;
            }
            set {
                this.__Template_FootContent = value;
            }
        }
    }
}
