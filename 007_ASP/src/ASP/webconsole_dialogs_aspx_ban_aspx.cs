/*
 * Serves a dialog where a support agent blocks IP addresses, lists the current IP block rules, and
 * unblocks them. OnLoad runs first on every request. It checks agent permission, resolves the
 * portal and its "SupportAgent" channel, and looks up the visitor named by the "userid" query
 * value. The two Block buttons and the grid's Unblock button post back to handlers that read or
 * change the "IPRule" rules through the portal's DataManager. Those handlers report results
 * through one shared label and then rebind the grid. The rest of the class builds the page's
 * control tree in a fixed order, and the form renderer addresses controls by that order, so the
 * two must stay in step.
 */
#pragma warning disable 1591
namespace ASP {
    #line 1 "e:\inetpub\wwwroot\webconsole\dialogs\aspx\ban.aspx"
    using System;
    
    #line default
    #line hidden
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 21 "e:\inetpub\wwwroot\webconsole\dialogs\aspx\ban.aspx"
    using SydeLio;
    
    #line default
    #line hidden
    
    #line 1 "e:\inetpub\wwwroot\webconsole\dialogs\aspx\ban.aspx"
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    #line default
    #line hidden
    public class webconsole_dialogs_aspx_ban_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Receives the HTML message built by ReportMessage. It sits first among the form's
        /// children, so the form renderer draws it as Controls[0].
        /// </summary>
        protected System.Web.UI.WebControls.Label errlabel;
        /// <summary>
        /// Free-text IP entry read by btnbantb_Click. Its text is trimmed before validation.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox tbnewip;
        /// <summary>
        /// Block button for a typed address; its ServerClick event is wired to btnbantb_Click when
        /// the control is built.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlButton btnbantb;
        /// <summary>
        /// Block button for the looked-up visitor's address; the form renderer draws it only while
        /// cust is not null.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlButton btnbanip;
        /// <summary>
        /// Lists the "IPRule" rules, keyed by RuleId so the Unblock command can find which rule a
        /// row stands for.
        /// </summary>
        protected DataGrid datagrid1;
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// Shared by every instance of the page: the first constructor call fills the string
        /// resource and file dependency fields and then sets this flag, and later instances reuse
        /// those values.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the result of ReadStringResource; FrameworkInitialize hands it to
        /// SetStringResourcePointer, and the form renderer writes slices of it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped file dependency list, built once and added to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Current portal, set at the start of every OnLoad; BindGrid and all rule reads and writes
        /// go through its DataManager.
        /// </summary>
        private SydeLioPortal _portal;
        
        /// <summary>
        /// The "SupportAgent" place, cast to SupportAgentChannel. It supplies the visitor lookup,
        /// the live connections checked by IsIPOK, and the items removed on a ban.
        /// </summary>
        private SupportAgentChannel sac;
        
        /// <summary>
        /// Visitor found from the "userid" query value. It stays null when that value is missing or
        /// empty; otherwise it holds whatever FindCustomerItem returned. Both btnbanip_Click and
        /// the form renderer treat null as "no visitor to show or ban".
        /// </summary>
        private SupportCustomerItem cust;
        
        /// <summary>
        /// Resolves the per-request state that every handler depends on. Postback event handlers
        /// run after Load, so _portal, sac and cust are always set before any button or grid
        /// command reads them.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // The permission demand comes before any portal lookup or data binding, so a request
            // that fails it never reaches the rule data.
            SubsiteUtility.DemandAgentPermission(this.Context);
            // Keeps the rule list and any message from being served from a cache after a block or
            // unblock changes them.
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            _portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
            sac = (SupportAgentChannel)_portal.GetPlace("SupportAgent");
            // The query value is read again on every postback, so the ban-visitor button works
            // only while the dialog's URL still carries "userid".
            string cookieid = Request.QueryString["userid"];
            if (!string.IsNullOrEmpty(cookieid)) {
                cust = sac.FindCustomerItem(cookieid);
            }
            // On a postback the grid rebuilds itself from view state, which keeps DataKeys
            // available to datagrid1_ItemCommand. Binding here would also throw away the clicked
            // row before its command event fires. The handlers rebind themselves after they change
            // rules.
            if (!IsPostBack) {
                BindGrid();
            }
        }
        
        /// <summary>
        /// Reloads the full "IPRule" list from the DataManager and binds it to the grid. The
        /// RuleId, Expression and Unblock columns read their values from these rule objects.
        /// </summary>
        private void BindGrid() {
            datagrid1.DataSource = _portal.DataManager.GetRules("IPRule");
            datagrid1.DataBind();
        }
        
        /// <summary>
        /// Handles the Unblock button column, whose CommandName is "DoDelete". Other commands fall
        /// through and leave the grid unchanged.
        /// </summary>
        protected void datagrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            if (e.CommandName == "DoDelete") {
                // DataKeys holds RuleId values in row order because DataKeyField is "RuleId", so
                // the clicked row's index maps to its rule id. For example, a click on the third
                // row reads DataKeys[2].
                int id = ((int)(datagrid1.DataKeys[e.Item.ItemIndex]));
                // Walks the whole list without stopping at the first match, so every rule whose
                // RuleId equals the key is reported and deleted. The match is on id alone, not on
                // Mode.
                foreach (IChatRule r in _portal.DataManager.GetRules("IPRule")) {
                    if ((r.RuleId == id)) {
                        // The rule expression is HTML-encoded here because ReportMessage puts its
                        // text into the label as raw markup.
                        ReportMessage(("IP \'" 
                                    + (HttpUtility.HtmlEncode(r.Expression) + "\' has been removed.")));
                        _portal.DataManager.DeleteRule(r);
                    }
                }
                // Rebinds after the loop so the removed rule disappears from the grid in the same
                // response.
                BindGrid();
            }
        }
        
        /// <summary>
        /// Bans the IP address of the visitor found in OnLoad. If no visitor was found, it shows a
        /// message and changes nothing.
        /// </summary>
        protected void btnbanip_Click(object sender, System.EventArgs e) {
            if ((cust == null)) {
                ReportMessage("This visitor is no longer connected.");
                return;
            }
            // The address comes from the server-side customer item, not from the disabled
            // "clientip" input the form renderer writes.
            string ip = cust.IPAddress;
            DoBanIP(ip);
        }
        
        protected void btnbantb_Click(object sender, System.EventArgs e) {
            string ip = tbnewip.Text.Trim();
            DoBanIP(ip);
        }
        
        /// <summary>
        /// Shared ban path for both buttons. It validates the address, skips it if a Deny rule for
        /// it already exists, stores a new Deny rule, disconnects every matching visitor, and
        /// refreshes the grid. IsIPOK writes its own message on failure, so an early return here
        /// needs no message of its own.
        /// </summary>
        private void DoBanIP(string ipaddr) {
            if (!IsIPOK(ipaddr)) {
                return;
            }
            foreach (IChatRule r in _portal.DataManager.GetRules("IPRule")) {
                if (((r.Mode == "Deny") 
                            && (r.Expression == ipaddr))) {
                    return;
                }
            }
            // The DataManager creates the rule instance and then stores it. Only Category, Mode
            // and Expression are set here; RuleId is left to the DataManager.
            IChatRule rule = _portal.DataManager.CreateRuleInstance();
            rule.Category = "IPRule";
            rule.Mode = "Deny";
            rule.Expression = ipaddr;
            _portal.DataManager.CreateRule(rule);
            // After the rule is stored, every customer item on the channel with the same IP is
            // removed with the "Ban" reason. Items that are not SupportCustomerItem are skipped by
            // the "as" cast.
            foreach (ChatPlaceItem pi in sac.GetAllItems()) {
                SupportCustomerItem ci = pi as SupportCustomerItem;
                if (((ci != null) 
                            && (ci.IPAddress == ipaddr))) {
                    sac.Manager.RemovePlaceItem(ci, "Ban");
                }
            }
            // This message is reported after all matching visitors have been removed.
            ReportMessage("This IP Address is blocked.");
            // Rebinding shows the new rule at once, even though OnLoad skipped binding on this
            // postback.
            BindGrid();
        }
        
        /// <summary>
        /// Puts a message into errlabel wrapped in a div with the "MessageContainer" class, which
        /// the page's inline style draws as a red-bordered box. The text goes in without encoding,
        /// so callers must encode any stored value they include.
        /// </summary>
        private void ReportMessage(string errmsg) {
            // With view state off, the message is not restored on the next postback and shows only
            // in the response that set it.
            errlabel.EnableViewState = false;
            errlabel.Text = ("<div class=\'MessageContainer\'>" 
                        + (errmsg + "</div>"));
        }
        
        /// <summary>
        /// Shared message for addresses the dialog refuses to block: loopback and any address with
        /// a live connection.
        /// </summary>
        private void ReportImportantIP() {
            ReportMessage("This IP is not able to be blocked.");
        }
        
        /// <summary>
        /// Returns true only when the address passes every check below, in order. On the first
        /// failing check it sets a message and returns false. Callers rely on that message being
        /// set whenever false comes back.
        /// </summary>
        private bool IsIPOK(string ip) {
            // Covers both a missing visitor address and an empty text box after trimming.
            if (string.IsNullOrEmpty(ip)) {
                ReportMessage("Please Enter a valid IP address!");
                return false;
            }
            Regex r = new Regex("^[1-2]?[0-9]{1,2}\\.[1-2]?[0-9]{1,2}\\.[1-2]?[0-9]{1,2}\\.[1-2]?[0-9]{1,2}\\z");
            if (!r.IsMatch(ip)) {
                ReportMessage("Please Enter a valid IP address!");
                return false;
            }
            // Any exception from IPChecker.TestIPList counts as an invalid address; the exception
            // itself is dropped.
            try {
                IPChecker.TestIPList(ip);
            }
            catch {
                ReportMessage("Please Enter a valid IP address!");
                return false;
            }
            if ((ip == "127.0.0.1")) {
                ReportImportantIP();
                return false;
            }
            // An address that belongs to any live connection on the channel is refused. When an
            // agent and a visitor share an address, this check blocks the ban.
            foreach (ChatConnection conn in sac.GetAllConnections()) {
                if ((conn.Identity.IPAddress == ip)) {
                    ReportImportantIP();
                    return false;
                }
            }
            // Rejects an address that already has a rule in the "IPRule" category, whatever its
            // Mode, so each expression gets at most one rule from this dialog.
            foreach (IChatRule r_1 in _portal.DataManager.GetRules("IPRule")) {
                if ((r_1.Expression == ip)) {
                    ReportMessage("IPRule Exists.");
                    return false;
                }
            }
            return true;
        }
        
        #line default
        #line hidden
        /// <summary>
        /// Sets the page's virtual path, fills the shared static resources on the first
        /// construction, and sets the script time limit for the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public webconsole_dialogs_aspx_ban_aspx() {
            this.AppRelativeVirtualPath = @"~/webconsole/dialogs/aspx/ban.aspx";
            // The flag is checked and set without a lock, so more than one first instance may each
            // fill these fields.
            if ((global::ASP.webconsole_dialogs_aspx_ban_aspx.@__initialized == false)) {
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__stringResource = this.ReadStringResource();
                string[] @__dependencies = new string[] {
                        "~/webconsole/dialogs/aspx/ban.aspx"};
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__fileDependencies = this.GetWrappedFileDependencies(@__dependencies);
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds and is set on every instance.
            Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed access to the request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the running application object, cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the opening markup text before the head element. Like every builder below, it
        /// passes the control to the page-inspection trace helper, which does nothing when the
        /// helper is unavailable.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3567,
                    49,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Looks up a static method on the page-inspection tracing helper type. Type.GetType is
        /// called with throwOnError set to false, so a missing assembly gives null instead of an
        /// exception, and all three trace wrappers then do nothing.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_LoadHelper(String helperName) {
            Type helpers = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helpers != null)) {
                return helpers.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the SetTraceData helper only when it was found. The parameter array is passed
        /// through as is, and nothing in this class reads it back.
        /// </summary>
        private void @__PageInspector_SetTraceData(Object[] parameters) {
            if ((global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_SetTraceDataMethod != null)) {
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Marks where a stretch of literal output starts during form rendering; it does nothing
        /// when the helper was not found.
        /// </summary>
        private void @__PageInspector_BeginRenderTracing(Object[] parameters) {
            if ((global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Marks where a stretch of literal output ends; the form renderer pairs each Begin call
        /// with an End call around every write.
        /// </summary>
        private void @__PageInspector_EndRenderTracing(Object[] parameters) {
            if ((global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.webconsole_dialogs_aspx_ban_aspx.@__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Builds the X-UA-Compatible meta element with content "IE=edge".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=edge";
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3640,
                    55,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Text node "Ban Visitor", placed inside the title element by the next builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control6() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("Ban Visitor");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3705,
                    11,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the title element and adds the "Ban Visitor" text node as its only child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control6();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3698,
                    26,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Stylesheet link to dialogpage.css, relative to this page's folder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "dialogpage.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3727,
                    47,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Stylesheet link to the shared style.css two folders up.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control8() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "../../style/style.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3777,
                    54,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inline style and script block. The classes it styles ("grid", "deletebutton",
        /// "itemblock", "banbutton", "MessageContainer") are the ones set on the grid, the column
        /// styles, the Block buttons and the ReportMessage wrapper. The script suppresses the
        /// browser context menu and shows script errors in an alert.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control9() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\t<style type=\"text/css\">\r\n\t\t.grid .deletebutton {\r\n\t\t\twidth: 60px;\r\n\t\t}\r\n\r\n\t\t\t.grid " +
                    ".deletebutton input {\r\n\t\t\t\tpadding: 0px 12px 0px 20px!important;\r\n\t\t\t\theight: 18px;\r" +
                    "\n\t\t\t\tbackground: url(../../images/dismiss.png) 2px 2px no-repeat;\r\n\t\t\t\tbackground" +
                    "-size: 12px 12px;\r\n\t\t\t\tborder: 1px solid #c5c5c5;\r\n\t\t\t\t-webkit-border-radius: 8p" +
                    "x;\r\n\t\t\t\t-moz-border-radius: 8px;\r\n\t\t\t\tborder-radius: 8px;\r\n\t\t\t\ttext-shadow: 1p" +
                    "x 0 #fafafa;\r\n\t\t\t}\r\n\r\n\t\t.grid .itemblock {\r\n\t\t\tpadding-left: 20px;\r\n\t\t\tbackground: url(../" +
                    "../images/blocked.png) 5px 6px no-repeat;\r\n\t\t\tbackground-size: 12px 12px;\r\n\t\t}\r\n\r\n\t\t.grid" +
                    " tr:hover {\r\n\t\t\tbackground: #eeeeee;\r\n\t\t}\r\n\r\n\t\t.grid td {\r\n\t\t\tvertical-align: middle!" +
                    "important;\r\n\t\t}\r\n\r\n\t\t.banbutton {\r\n\t\t\tmargin-left: 3px;\r\n\t\t\ttext-decoration: none!importa" +
                    "nt;\r\n\t\t}\r\n\r\n\t\t\t.banbutton button {\r\n\t\t\t\tvertical-align: middle;\r\n\t\t\t\tmargin: 0px!importa" +
                    "nt;\r\n\t\t\t\tmargin-top: -3px!important;\r\n\t\t\t}\r\n\r\n\t\t.MessageContainer {\r\n\t\t\tmargin: 0px 0px 10px" +
                    " 0px;\r\n\t\t\tpadding: 10px;\r\n\t\t\tvertical-align: middle;\r\n\t\t\tborder: solid 1px #DD3C10;\r\n\t\t" +
                    "\tbackground-color: #FFEBE8;\r\n\t\t}\r\n\r\n\t\tinput[type=text] {\r\n\t\t\tborder: 1px solid #c4c4c4;\r\n\t" +
                    "\t\twidth: 150px;\r\n\t\t\tfont-size: 16px;\r\n\t\t\tpadding: 4px;\r\n\t\t\tborder-radius: 4px;\r\n\t\t\t-moz-bor" +
                    "der-radius: 4px;\r\n\t\t\t-webkit-border-radius: 4px;\r\n\t\t\tbox-shadow: 0px 0px 8px #d9d9d9;\r\n\t\t\t-m" +
                    "oz-box-shadow: 0px 0px 8px #d9d9d9;\r\n\t\t\t-webkit-box-shadow: 0px 0px 8px #d9d9d9;\r\n\t\t}\r\n\r\n\t\t" +
                    "input:focus {\r\n\t\t\toutline: none;\r\n\t\t\tborder: 1px solid #7bc1f7;\r\n\t\t\tbox-shadow: 0px 0px 8px" +
                    " #7bc1f7;\r\n\t\t\t-moz-box-shadow: 0px 0px 8px #7bc1f7;\r\n\t\t\t-webkit-box-shadow: 0px 0px 8px #7bc1f" +
                    "7;\r\n\t\t}\r\n\r\n\t\tlabel {\r\n\t\t\twidth: 170px;\r\n\t\t}\r\n\t</style>\r\n\t<script type=\"text/javascri" +
                    "pt\">\r\n\t\tdocument.oncontextmenu = function () {\r\n\t\t\treturn false;\r\n\t\t}\r\n\t\twindow.o" +
                    "nerror = function (a, b, c) {\r\n\t\t\talert([a, b, c]);\r\n\t\t}\r\n\t</script>\r\n\r\n");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3831,
                    1815,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the head element in document order: meta, title, the two stylesheet links, and
        /// then the inline style and script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control4();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl5);
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    3616,
                    2037,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opening body tag with inline styling, written just before the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control10() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n<body style=\"width: 100%; background: #f9f9f9; padding: 0px;\">\r\n\t");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    5653,
                    67,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates errlabel and stores it in the page field before anything reads it; ReportMessage
        /// depends on this field being set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlerrlabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.errlabel = @__ctrl;
            // Applies any skin from the page's theme before the ID is set.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "errlabel";
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6106,
                    42,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the IP text box and stores it in tbnewip, which btnbantb_Click reads.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltbnewip() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.tbnewip = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "tbnewip";
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6250,
                    43,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Button content: the blocked icon followed by the word "Block".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control11() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\t\t\t\t\t\t\t<img src=\"../../images/im_blocked.png\" style=\"margin-bottom: -3px;\" />\r\n\t\t" +
                    "\t\t\t\t\tBlock\r\n\r\n\t\t\t\t\t\t");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6403,
                    105,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the typed-address Block button with the "banbutton" class and the icon content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlButton @__BuildControlbtnbantb() {
            System.Web.UI.HtmlControls.HtmlButton @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlButton();
            this.btnbantb = @__ctrl;
            @__ctrl.ID = "btnbantb";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "banbutton");
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control11();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Connects the server-side click to btnbantb_Click.
            @__ctrl.ServerClick += new System.EventHandler(this.btnbantb_Click);
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6317,
                    200,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Same icon and "Block" content as the other button, for the visitor's Block button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control12() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\t\t\t\t\t\t\t<img src=\"../../images/im_blocked.png\" style=\"margin-bottom: -3px;\" />\r\n\t\t" +
                    "\t\t\t\t\tBlock\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6892,
                    110,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the visitor Block button; its click goes to btnbanip_Click.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlButton @__BuildControlbtnbanip() {
            System.Web.UI.HtmlControls.HtmlButton @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlButton();
            this.btnbanip = @__ctrl;
            @__ctrl.ID = "btnbanip";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "banbutton");
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control12();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.ServerClick += new System.EventHandler(this.btnbanip_Click);
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    6806,
                    205,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Hidden RuleId column; it keeps the rule id in the grid without showing it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.BoundColumn @__BuildControl__control14() {
            System.Web.UI.WebControls.BoundColumn @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.BoundColumn();
            @__ctrl.DataField = "RuleId";
            @__ctrl.HeaderText = "ID";
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.BoundColumn @__BuildControl__control15() {
            System.Web.UI.WebControls.BoundColumn @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.BoundColumn();
            @__ctrl.DataField = "Expression";
            @__ctrl.DataFormatString = "IP: {0}";
            @__ctrl.HeaderText = "IP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Binds to Expression, but its format string has no placeholder, so every row shows the
        /// fixed text "BLOCKED" next to the blocked icon style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.BoundColumn @__BuildControl__control16() {
            System.Web.UI.WebControls.BoundColumn @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.BoundColumn();
            @__ctrl.DataField = "Expression";
            @__ctrl.DataFormatString = "BLOCKED";
            @__ctrl.ItemStyle.CssClass = "itemblock";
            @__ctrl.HeaderText = "IP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Push-button column labelled "Unblock". Its "DoDelete" command name is the one
        /// datagrid1_ItemCommand checks for.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ButtonColumn @__BuildControl__control17() {
            System.Web.UI.WebControls.ButtonColumn @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ButtonColumn();
            @__ctrl.ButtonType = System.Web.UI.WebControls.ButtonColumnType.PushButton;
            @__ctrl.Text = "Unblock";
            @__ctrl.ItemStyle.CssClass = "deletebutton";
            @__ctrl.CommandName = "DoDelete";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the four grid columns in display order: hidden id, IP text, BLOCKED marker, Unblock
        /// button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control13(System.Web.UI.WebControls.DataGridColumnCollection @__ctrl) {
            System.Web.UI.WebControls.BoundColumn @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control14();
            @__ctrl.Add(@__ctrl1);
            System.Web.UI.WebControls.BoundColumn @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control15();
            @__ctrl.Add(@__ctrl2);
            System.Web.UI.WebControls.BoundColumn @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control16();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.WebControls.ButtonColumn @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control17();
            @__ctrl.Add(@__ctrl4);
        }
        
        /// <summary>
        /// Builds the rule grid. Columns are declared explicitly, and AutoGenerateColumns is off,
        /// so only those four appear.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DataGrid @__BuildControldatagrid1() {
            System.Web.UI.WebControls.DataGrid @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DataGrid();
            this.datagrid1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "datagrid1";
            @__ctrl.CssClass = "grid";
            // This key field is what fills DataKeys, which datagrid1_ItemCommand indexes by row.
            @__ctrl.DataKeyField = "RuleId";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "width: 100%;");
            @__ctrl.AutoGenerateColumns = false;
            @__ctrl.CellPadding = 3;
            // No header row, so each row shows only the IP text, the marker and the button.
            @__ctrl.ShowHeader = false;
            this.@__BuildControl__control13(@__ctrl.Columns);
            // Routes every row command, including Unblock, to datagrid1_ItemCommand.
            @__ctrl.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.datagrid1_ItemCommand);
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    7101,
                    683,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form and adds its five children in the order the renderer indexes them:
        /// errlabel (0), tbnewip (1), btnbantb (2), btnbanip (3), datagrid1 (4). If this order
        /// changes, the Controls[n] indexes in the renderer must change to match.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.@__BuildControlerrlabel();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.@__BuildControltbnewip();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlButton @__ctrl3;
            @__ctrl3 = this.@__BuildControlbtnbantb();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlButton @__ctrl4;
            @__ctrl4 = this.@__BuildControlbtnbanip();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.DataGrid @__ctrl5;
            @__ctrl5 = this.@__BuildControldatagrid1();
            @__parser.AddParsedSubObject(@__ctrl5);
            // The form draws itself through the custom renderer instead of drawing its children
            // one after another. This lets the markup around the children and the condition on
            // cust live in code.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderform1));
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    5720,
                    32,
                    false};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form's body: the message area, the IP row with its text box and button, an
        /// optional visitor row, and the grid. The visitor row appears only when cust is not null.
        /// Each literal write is bracketed by End and Begin trace calls, which do nothing when the
        /// trace helper is absent.
        /// </summary>
        private void @__Renderform1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            Object[] @__parameters = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters);
            Object[] @__parameters1 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    5752,
                    354,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters1);
            // Writes 354 bytes from offset 0 of the page's string resource, the pointer that
            // FrameworkInitialize set up.
            this.WriteUTF8ResourceString(@__w, 0, 354, true);
            Object[] @__parameters2 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters2);
            // Index 0 is errlabel, so any message appears above the IP table.
            parameterContainer.Controls[0].RenderControl(@__w);
            Object[] @__parameters3 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    6148,
                    102,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters3);
            @__w.Write("\r\n\t\t\t</div>\r\n\t\t\t<table>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t<label>IP Addres" +
                    "s:</label></td>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t");
            Object[] @__parameters4 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters4);
            // Index 1 is the tbnewip text box, inside the "IP Address:" row.
            parameterContainer.Controls[1].RenderControl(@__w);
            Object[] @__parameters5 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    6293,
                    24,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters5);
            @__w.Write("</td>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t");
            Object[] @__parameters6 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters6);
            // Index 2 is btnbantb, next to the text box.
            parameterContainer.Controls[2].RenderControl(@__w);
            Object[] @__parameters7 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    6517,
                    31,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters7);
            @__w.Write("\r\n\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t");
            Object[] @__parameters8 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters8);
            Object[] @__parameters9 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    6548,
                    28,
                    false};
            @__PageInspector_BeginRenderTracing(@__parameters9);
            // The visitor row and its Block button are drawn only when OnLoad found a visitor.
            // When cust is null, btnbanip stays in the control tree but is never written.
            if ((cust != null)) {
                Object[] @__parameters10 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters10);
                Object[] @__parameters11 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        6576,
                        21,
                        true};
                @__PageInspector_BeginRenderTracing(@__parameters11);
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td>");
                Object[] @__parameters12 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters12);
                Object[] @__parameters13 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        6597,
                        46,
                        false};
                @__PageInspector_BeginRenderTracing(@__parameters13);
                // The display name is HTML-encoded before it is written into the table cell.
                @__w.Write(HttpUtility.HtmlEncode(cust.DisplayName));
                Object[] @__parameters14 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters14);
                Object[] @__parameters15 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        6643,
                        95,
                        true};
                @__PageInspector_BeginRenderTracing(@__parameters15);
                @__w.Write("\'s IP Address: </td>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t<input name=\"clientip\" type=\"text" +
                        "\" id=\"clientip\" value=\"");
                Object[] @__parameters16 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters16);
                Object[] @__parameters17 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        6738,
                        20,
                        false};
                @__PageInspector_BeginRenderTracing(@__parameters17);
                // The address is attribute-encoded because it is written inside the value
                // attribute of a disabled input; the ban itself reads cust.IPAddress on the
                // server.
                @__w.Write(HttpUtility.HtmlAttributeEncode(cust.IPAddress));
                Object[] @__parameters18 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters18);
                Object[] @__parameters19 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        6758,
                        48,
                        true};
                @__PageInspector_BeginRenderTracing(@__parameters19);
                @__w.Write("\" disabled=\"disabled\" /></td>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t");
                Object[] @__parameters20 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters20);
                // Index 3 is btnbanip, drawn only inside this visitor block.
                parameterContainer.Controls[3].RenderControl(@__w);
                Object[] @__parameters21 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        7011,
                        29,
                        true};
                @__PageInspector_BeginRenderTracing(@__parameters21);
                @__w.Write("\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t");
                Object[] @__parameters22 = new System.Object[1] {
                        @__w};
                @__PageInspector_EndRenderTracing(@__parameters22);
                Object[] @__parameters23 = new System.Object[5] {
                        @__w,
                        "/webconsole/dialogs/aspx/ban.aspx",
                        7040,
                        6,
                        false};
                @__PageInspector_BeginRenderTracing(@__parameters23);
            }
            Object[] @__parameters24 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters24);
            Object[] @__parameters25 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    7046,
                    55,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters25);
            @__w.Write("\r\n\t\t\t</table>\r\n\t\t\t<div style=\"margin-top: 15px;\">\r\n\t\t\t\t");
            Object[] @__parameters26 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters26);
            // Index 4 is the rule grid, below the table.
            parameterContainer.Controls[4].RenderControl(@__w);
            Object[] @__parameters27 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    7784,
                    24,
                    true};
            @__PageInspector_BeginRenderTracing(@__parameters27);
            @__w.Write("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t");
            Object[] @__parameters28 = new System.Object[1] {
                    @__w};
            @__PageInspector_EndRenderTracing(@__parameters28);
            Object[] @__parameters29 = new System.Object[5] {
                    @__w,
                    "/webconsole/dialogs/aspx/ban.aspx",
                    7808,
                    7,
                    false};
            @__PageInspector_BeginRenderTracing(@__parameters29);
        }
        
        /// <summary>
        /// Closing body and html markup, added after the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control18() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n");
            Object[] @__parameters = new System.Object[5] {
                    @__ctrl,
                    null,
                    7815,
                    20,
                    true};
            @__PageInspector_SetTraceData(@__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whole page in document order: leading markup, head, body opening, form,
        /// closing markup. It calls InitializeCulture before any child is created.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.webconsole_dialogs_aspx_ban_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control10();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control18();
            @__parser.AddParsedSubObject(@__ctrl5);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The string resource pointer has to be set before the tree is built and rendered,
            // because the form renderer writes from it.
            this.SetStringResourcePointer(global::ASP.webconsole_dialogs_aspx_ban_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.webconsole_dialogs_aspx_ban_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 622351166;
        }
        
        /// <summary>
        /// Hands the request to the base Page pipeline unchanged, which runs OnLoad, the postback
        /// events and rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// These three static fields are filled when the type is initialized. Each holds null when
        /// the trace helper type cannot be loaded, which turns the matching wrapper into a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = @__PageInspector_LoadHelper("SetTraceData");
        
        private static System.Reflection.MethodInfo @__PageInspector_BeginRenderTracingMethod = @__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo @__PageInspector_EndRenderTracingMethod = @__PageInspector_LoadHelper("EndRenderTracing");
    }
}
#pragma warning restore 1591
