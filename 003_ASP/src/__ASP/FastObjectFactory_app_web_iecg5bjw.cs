/*
 * Holds parameterless static factory methods, each constructing one dashboard control or master
 * type with new and returning it typed as object. The class keeps no state and its only
 * constructor is private, so it is used only through these static methods. Each call builds a
 * fresh object, and nothing is cached or shared between calls. Creating an object runs only its
 * constructor, so fields filled during the control lifecycle, such as OnInit, are still unset on
 * the returned instance.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_iecg5bjw {
        
        /// <summary>
        /// The private constructor prevents instances.
        /// </summary>
        private FastObjectFactory_app_web_iecg5bjw() {
        }
        
        /// <summary>
        /// Returns a new object on every call. Callers must cast the object result to use any
        /// control members.
        /// </summary>
        private static object Create_ASP_dashboard_config_chatlink_ascx() {
            return new ASP.dashboard_config_chatlink_ascx();
        }
        
        private static object Create_ASP_dashboard_config_chatnoscriptlink_ascx() {
            return new ASP.dashboard_config_chatnoscriptlink_ascx();
        }
        
        private static object Create_ASP_dashboard_chart_hours_ascx() {
            return new ASP.dashboard_chart_hours_ascx();
        }
        
        /// <summary>
        /// Creates the master type the same way as the user controls, typed as object.
        /// </summary>
        private static object Create_ASP_dashboard_dashboard_master() {
            return new ASP.dashboard_dashboard_master();
        }
        
        private static object Create_ASP_dashboard_config_customdata_ascx() {
            return new ASP.dashboard_config_customdata_ascx();
        }
        
        private static object Create_ASP_dashboard_sessionitem_ascx() {
            return new ASP.dashboard_sessionitem_ascx();
        }
        
        private static object Create_ASP_dashboard_config_localization_ascx() {
            return new ASP.dashboard_config_localization_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_querystring_ascx() {
            return new ASP.dashboard_chatapi_querystring_ascx();
        }
        
        private static object Create_ASP_dashboard_chart_chats_ascx() {
            return new ASP.dashboard_chart_chats_ascx();
        }
        
        private static object Create_ASP_dashboard_config_inlineprechat_ascx() {
            return new ASP.dashboard_config_inlineprechat_ascx();
        }
        
        private static object Create_ASP_dashboard_config_integration_ascx() {
            return new ASP.dashboard_config_integration_ascx();
        }
        
        private static object Create_ASP_dashboard_config_visitorfilter_ascx() {
            return new ASP.dashboard_config_visitorfilter_ascx();
        }
        
        private static object Create_ASP_dashboard_departments_ascx() {
            return new ASP.dashboard_departments_ascx();
        }
        
        /// <summary>
        /// The constructor shown for this control sets its virtual path and reads the string
        /// resource only for the first instance. The account fields and template code stay unset
        /// until OnInit and OnPreRender run.
        /// </summary>
        private static object Create_ASP_dashboard_config_monitorcode_ascx() {
            return new ASP.dashboard_config_monitorcode_ascx();
        }
        
        private static object Create_ASP_dashboard_notification_ascx() {
            return new ASP.dashboard_notification_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedtext_ascx() {
            return new ASP.dashboard_config_embedtext_ascx();
        }
        
        private static object Create_ASP_dashboard_config_inlinechat_ascx() {
            return new ASP.dashboard_config_inlinechat_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedinvitation_ascx() {
            return new ASP.dashboard_config_embedinvitation_ascx();
        }
        
        private static object Create_ASP_dashboard_config_whitelabel_ascx() {
            return new ASP.dashboard_config_whitelabel_ascx();
        }
        
        /// <summary>
        /// Only the constructor runs here. The site id, subsite path and account are filled later
        /// by OnInit.
        /// </summary>
        private static object Create_ASP_dashboard_idle_operator_policy_ascx() {
            return new ASP.dashboard_idle_operator_policy_ascx();
        }
        
        private static object Create_ASP_dashboard_config_smtp_ascx() {
            return new ASP.dashboard_config_smtp_ascx();
        }
        
        private static object Create_ASP_dashboard_sessionlist_ascx() {
            return new ASP.dashboard_sessionlist_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_inline_demo_ascx() {
            return new ASP.dashboard_chatapi_inline_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedpostchat_ascx() {
            return new ASP.dashboard_config_embedpostchat_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_setinfor_demo_ascx() {
            return new ASP.dashboard_chatapi_setinfor_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_config_language_ascx() {
            return new ASP.dashboard_config_language_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_agent_demo_ascx() {
            return new ASP.dashboard_chatapi_agent_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_config_integrationdemo_ascx() {
            return new ASP.dashboard_config_integrationdemo_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedstyle_ascx() {
            return new ASP.dashboard_config_embedstyle_ascx();
        }
        
        private static object Create_ASP_dashboard_config_inlineoffline_ascx() {
            return new ASP.dashboard_config_inlineoffline_ascx();
        }
        
        private static object Create_ASP_dashboard_config_iprules_ascx() {
            return new ASP.dashboard_config_iprules_ascx();
        }
        
        private static object Create_ASP_dashboard_config_langtext_ascx() {
            return new ASP.dashboard_config_langtext_ascx();
        }
        
        private static object Create_ASP_dashboard_config_mobile_ascx() {
            return new ASP.dashboard_config_mobile_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedmessenger_ascx() {
            return new ASP.dashboard_config_embedmessenger_ascx();
        }
        
        private static object Create_ASP_dashboard_config_embedlayout_ascx() {
            return new ASP.dashboard_config_embedlayout_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_textlink_demo_ascx() {
            return new ASP.dashboard_chatapi_textlink_demo_ascx();
        }
        
        /// <summary>
        /// The returned control has no template code or agent cache yet. Those are filled by OnInit
        /// and by the first read of Agents.
        /// </summary>
        private static object Create_ASP_dashboard_parallel_loading_ascx() {
            return new ASP.dashboard_parallel_loading_ascx();
        }
        
        private static object Create_ASP_dashboard_deployconsole_ascx() {
            return new ASP.dashboard_deployconsole_ascx();
        }
        
        private static object Create_ASP_dashboard_config_routing_ascx() {
            return new ASP.dashboard_config_routing_ascx();
        }
        
        private static object Create_ASP_dashboard_chart_rates_ascx() {
            return new ASP.dashboard_chart_rates_ascx();
        }
        
        private static object Create_ASP_dashboard_config_cannedmessage_ascx() {
            return new ASP.dashboard_config_cannedmessage_ascx();
        }
        
        private static object Create_ASP_dashboard_config_chatbox_ascx() {
            return new ASP.dashboard_config_chatbox_ascx();
        }
        
        /// <summary>
        /// Only the constructor runs, so the account and the values written during render are not
        /// yet set.
        /// </summary>
        private static object Create_ASP_dashboard_config_modesettings_ascx() {
            return new ASP.dashboard_config_modesettings_ascx();
        }
        
        private static object Create_ASP_dashboard_chart_agent_ascx() {
            return new ASP.dashboard_chart_agent_ascx();
        }
        
        private static object Create_ASP_dashboard_config_operatinghours_ascx() {
            return new ASP.dashboard_config_operatinghours_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_productkey_demo_ascx() {
            return new ASP.dashboard_chatapi_productkey_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_userkey_demo_ascx() {
            return new ASP.dashboard_chatapi_userkey_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_deployment_ascx() {
            return new ASP.dashboard_deployment_ascx();
        }
        
        private static object Create_ASP_dashboard_testpage_ascx() {
            return new ASP.dashboard_testpage_ascx();
        }
        
        private static object Create_ASP_dashboard_config_chatbutton_ascx() {
            return new ASP.dashboard_config_chatbutton_ascx();
        }
        
        private static object Create_ASP_dashboard_agents_ascx() {
            return new ASP.dashboard_agents_ascx();
        }
        
        private static object Create_ASP_dashboard_config_chatwidget_ascx() {
            return new ASP.dashboard_config_chatwidget_ascx();
        }
        
        private static object Create_ASP_dashboard_missed_chats_ascx() {
            return new ASP.dashboard_missed_chats_ascx();
        }
        
        private static object Create_ASP_dashboard_config_localinline_ascx() {
            return new ASP.dashboard_config_localinline_ascx();
        }
        
        private static object Create_ASP_dashboard_chatapi_department_demo_ascx() {
            return new ASP.dashboard_chatapi_department_demo_ascx();
        }
        
        private static object Create_ASP_dashboard_config_sound_ascx() {
            return new ASP.dashboard_config_sound_ascx();
        }
        
        private static object Create_ASP_dashboard_config_inlinetrigger_ascx() {
            return new ASP.dashboard_config_inlinetrigger_ascx();
        }
    }
}
