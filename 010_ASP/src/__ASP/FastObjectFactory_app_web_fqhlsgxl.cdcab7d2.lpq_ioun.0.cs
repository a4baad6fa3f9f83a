#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_fqhlsgxl class.
    /// </summary>
    internal class FastObjectFactory_app_web_fqhlsgxl {

        /// <summary>
        /// The private constructor means the class is never instantiated. It is only a holder for
        /// the static creators below.
        /// </summary>
        private FastObjectFactory_app_web_fqhlsgxl() {
        }
        
        /// <summary>
        /// Creates an instance of the ASP.mlclicense_aspx class.
        /// </summary>
        private static object Create_ASP_mlclicense_aspx() {
            // Each creator returns a new page instance on every call, and no instance is reused
            // between requests.
            return new ASP.mlclicense_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatnoscript_aspx class.
        /// </summary>
        private static object Create_ASP_chatnoscript_aspx() {
            return new ASP.chatnoscript_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatinline_aspx class.
        /// </summary>
        private static object Create_ASP_chatinline_aspx() {
            return new ASP.chatinline_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.mlcempty_aspx class.
        /// </summary>
        private static object Create_ASP_mlcempty_aspx() {
            return new ASP.mlcempty_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatapi_aspx class.
        /// </summary>
        private static object Create_ASP_chatapi_aspx() {
            return new ASP.chatapi_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.login_aspx class.
        /// </summary>
        private static object Create_ASP_login_aspx() {
            // Every sign-in request gets a fresh login_aspx. Only its static fields are shared.
            return new ASP.login_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatbox_aspx class.
        /// </summary>
        private static object Create_ASP_chatbox_aspx() {
            return new ASP.chatbox_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatlink_aspx class.
        /// </summary>
        private static object Create_ASP_chatlink_aspx() {
            return new ASP.chatlink_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatbutton_aspx class.
        /// </summary>
        private static object Create_ASP_chatbutton_aspx() {
            return new ASP.chatbutton_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.globalstrings_aspx class.
        /// </summary>
        private static object Create_ASP_globalstrings_aspx() {
            return new ASP.globalstrings_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.globalstringtable_aspx class.
        /// </summary>
        private static object Create_ASP_globalstringtable_aspx() {
            return new ASP.globalstringtable_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.compileall_aspx class.
        /// </summary>
        private static object Create_ASP_compileall_aspx() {
            return new ASP.compileall_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.mlcnovisitor_aspx class.
        /// </summary>
        private static object Create_ASP_mlcnovisitor_aspx() {
            return new ASP.mlcnovisitor_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.chatwidget_aspx class.
        /// </summary>
        private static object Create_ASP_chatwidget_aspx() {
            // The chat widget and inline pages are created the same way, as separate types.
            return new ASP.chatwidget_aspx();
        }

        /// <summary>
        /// Creates an instance of the ASP.logout_aspx class.
        /// </summary>
        private static object Create_ASP_logout_aspx() {
            return new ASP.logout_aspx();
        }
    }
}

#pragma warning restore 1591
