/*
 * Holds one private static method per page class that returns a new instance of that page: one for
 * the ban page and one for the license page. The private constructor keeps the class itself from
 * being instantiated.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_4wyxdsea class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_4wyxdsea {
        
        private FastObjectFactory_app_web_4wyxdsea() {
        }
        
        /// <summary>
        /// Create an instance of System.Web.UI.Page
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static object Create_ASP_webconsole_dialogs_aspx_ban_aspx() {
            return new global::ASP.webconsole_dialogs_aspx_ban_aspx();
        }
        
        /// <summary>
        /// Create an instance of System.Web.UI.Page
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static object Create_ASP_webconsole_dialogs_aspx_license_aspx() {
            // Each call builds a fresh page; only the first one fills that page's static caches.
            return new global::ASP.webconsole_dialogs_aspx_license_aspx();
        }
    }
}

#pragma warning restore 1591
