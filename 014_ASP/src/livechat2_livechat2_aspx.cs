/*
 * Answers a browser's script request for a chat widget with JavaScript that fills a global SydeLio
 * object. OnInit does all the request logic. It normalizes the mode, checks the source host,
 * snapshots agents under the portal lock, resolves the client IP, applies IP blocking and visitor
 * filters, and for sync requests records a visit, accept or reject on the support agent channel.
 * The render delegate later reads the fields OnInit sets, such as hasreadyagent, cust, the sync
 * strings, frt, nrt and vary. OnPreRender may still fetch cust in dialog mode, and the render then
 * writes either the full script or a shorter update.
 */
namespace ASP {
    #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    
    #line default
    #line hidden
    
    #line 3 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Text;
    
    #line default
    #line hidden
    
    #line 4 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    
    #line default
    #line hidden
    
    #line 5 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    
    #line default
    #line hidden
    
    #line 6 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.Caching;
    
    #line default
    #line hidden
    
    #line 8 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 9 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 10 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 11 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 12 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    
    #line 13 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    using SydeLio;
    
    #line default
    #line hidden
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    
    
    // One instance serves one request, and its stages run in a fixed order. The constructor
    // prepares statics shared by all instances. FrameworkInitialize attaches the string resource
    // and installs the render delegate. OnInit computes every per-request field, OnPreRender may
    // still load cust, and __Render__control1 writes the script from those fields without
    // recomputing anything. Moving logic between stages therefore changes what the render sees.
    // The IRequiresSessionState marker makes session state available to the request.
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    public class livechat2_livechat2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line default
        #line hidden
        
        #line 16 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Emitted as SydeLio.Version and appended to vary as mlcv. The render writes the long
        /// script when the request has no Type, or when the mlcv query value parsed into clientver
        /// differs from this constant. Changing it therefore makes every client still sending the
        /// old value receive the full script again.
        /// </summary>
        private const int monitorversion = 3006;
        
        #line default
        #line hidden
        
        #line 24 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Fixed when the page object is created. GetVisitorDuration measures against it, so every
        /// duration written in one response uses this instant rather than the moment of rendering.
        /// </summary>
        private System.DateTime _dtnow = System.DateTime.Now;
        
        #line default
        #line hidden
        
        #line 27 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        private int ticks = System.Environment.TickCount;
        
        #line default
        #line hidden
        
        #line 30 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Online agents from the support agent channel, keyed by identity UniqueId with
        /// case-insensitive ordinal comparison, so keys that differ only in letter case refer to
        /// one entry. OnInit fills it before the IP check runs. The department loop in the render
        /// treats an agent as online only when its UserId is a key here; it fetches any other agent
        /// through the portal cache and marks it offline.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, global::SydeLioAgent> _amap = new System.Collections.Generic.Dictionary<string, global::SydeLioAgent>(System.StringComparer.OrdinalIgnoreCase);
        
        #line default
        #line hidden
        
        #line 206 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Emitted as SydeLio.FirstRequestTimeout. OnInit rescales it from the agent snapshot. With
        /// no users at all it becomes 1800 * 3 = 5400; otherwise it becomes 1800 / 100 = 18 by
        /// integer division.
        /// </summary>
        private int frt = 1800;
        
        #line default
        #line hidden
        
        #line 207 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Emitted as SydeLio.NextRequestTimeout. It keeps 6000 while the channel has users. With
        /// no users OnInit sets it to the already tripled frt times two, 5400 * 2 = 10800.
        /// </summary>
        private int nrt = 6000;
        
        #line default
        #line hidden
        
        #line 317 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Written raw inside parseInt("..." || "-5") as SydeLio.AgentTimeZone. Both assignments
        /// here set it empty, so the browser evaluates parseInt("" || "-5"), which is -5. A
        /// non-empty value would take the place of the -5 fallback.
        /// </summary>
        private string _custtimezone = "";
        
        #line default
        #line hidden
        
        #line 689 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Query-string fragment emitted as SydeLio.ResourcesVary. OnInit appends culture, mlcv and
        /// template in that order; culture en-US and template 2 give
        /// "&amp;culture=en-US&amp;mlcv=3006&amp;template=2". It stays empty when OnInit returns at
        /// the IP check, because the appends come after it.
        /// </summary>
        private System.Text.StringBuilder vary = new System.Text.StringBuilder();
        
        #line default
        #line hidden
        
        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        /// <summary>
        /// Hidden html element built in __BuildControlhtmlc around headc. Its Visible flag is
        /// false, so none of its markup reaches the JavaScript response.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        /// <summary>
        /// Set by the first constructor run so that later instances reuse __stringResource and
        /// __fileDependencies instead of reading them again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Literal script text read by ReadStringResource. FrameworkInitialize attaches it, so
        /// WriteUTF8ResourceString in the render can copy the segments at offsets 0, 557 and 3093
        /// into the output.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list that holds only the page's own virtual path; FrameworkInitialize
        /// adds it to each instance.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Raw CCCustomerId query value, kept unparsed. Sync handling parses it into a Guid,
        /// OnPreRender prefixes it with "Guest:" for a dialog lookup, and the full script emits a
        /// client-side id fallback only when it is non-empty.
        /// </summary>
        private string _reqcccid;

        /// <summary>
        /// Page URL the widget runs on: the Url query value, else the Referer's absolute URI, else
        /// empty. It drives the host whitelist, is passed to HandleCustomerVisit and is emitted as
        /// SydeLio.SourceUrl.
        /// </summary>
        private string _requrl;

        /// <summary>
        /// Portal obtained from GetOrCreatePortal at the start of OnInit. Every property read,
        /// lock, agent lookup and the config cache key go through it, so no member that uses it may
        /// run before OnInit.
        /// </summary>
        private global::SydeLioPortal _portal;

        /// <summary>
        /// Scheme and host of the request plus the application's virtual root, always ending in
        /// '/'. It is emitted as both SiteUrl and HomePage.
        /// </summary>
        private string _siteurl;

        /// <summary>
        /// Request URL cut back to its directory with a trailing '/', without query or fragment;
        /// emitted as UrlBase.
        /// </summary>
        private string _urlbase;

        /// <summary>
        /// Mode after OnInit normalizes it: one of the eight accepted apimode values, or
        /// chatbutton, or sync. The render writes it unencoded into the loading handler call and
        /// into a property name, and relies on it being one of those nine literals.
        /// </summary>
        private string _apimode;

        /// <summary>
        /// True when the agent snapshot holds any user whose OnlineStatus is Online. A failed IP
        /// check or an Offline filter action clears it. Emitted as HasReadyAgents.
        /// </summary>
        private bool hasreadyagent;

        /// <summary>
        /// Raw Type query value. Null or empty marks a plain load that skips visit recording;
        /// VISIT, ACCEPT and REJECT each select one channel call in OnInit.
        /// </summary>
        private string _synctype;

        /// <summary>
        /// Status and result both start as LOADING and are overwritten only by the channel handler
        /// the Type value selects. A request that returns earlier, or carries any other Type,
        /// therefore emits LOADING for both.
        /// </summary>
        private string _syncstatus;

        /// <summary>
        /// Out value of the same handler call that sets _syncstatus; emitted as SyncResult.
        /// </summary>
        private string _syncresult;

        /// <summary>
        /// Display name set only inside the sync lock. It is null on plain loads and whenever
        /// OnInit returns before the lock; emitted as SyncUserName.
        /// </summary>
        private string _syncusername;

        /// <summary>
        /// Visitor identity built from the display name, username and IP just before the sync lock.
        /// The VISIT handler and GetCustomerItem both receive this instance.
        /// </summary>
        private SydeLio.AppChatIdentity identity;

        /// <summary>
        /// Support agent channel taken from the portal under the lock. It is used again for the
        /// sync calls and for the dialog lookup in OnPreRender.
        /// </summary>
        private SydeLio.SupportAgentChannel sac;

        /// <summary>
        /// The visitor's customer item. The VISIT path sets it, or OnPreRender finds it for
        /// dialogs; otherwise it is null, and every GetVisitor method then returns an empty value.
        /// </summary>
        private SydeLio.SupportCustomerItem cust;

        /// <summary>
        /// Script version the client reported in mlcv. It stays 0 when the parameter is missing,
        /// and int.TryParse also writes 0 for unparsable input, so such clients always differ from
        /// monitorversion and get the full script.
        /// </summary>
        private int clientver;

        /// <summary>
        /// Set when agents are online but CheckIP rejects the address. The department loop then
        /// starts every agent as offline, even those in _amap.
        /// </summary>
        private bool ipisblocked;

        /// <summary>
        /// Becomes true when the VISIT path with an RSI parameter leaves the visitor in a server
        /// invitation. The short script then calls SydeLio_OnServerInvitation with values from
        /// cust.RoutingAgent, which must be set in that case.
        /// </summary>
        private bool _requestedServerInvitation;

        /// <summary>
        /// Result of GetVisitorFilterAction; null when filtering is off or no rule applies. Disable
        /// ends the response at once, and Offline clears hasreadyagent. For sync requests any
        /// non-empty value ends the response before recording.
        /// </summary>
        private string visitorfilteraction;

        /// <summary>
        /// True only when SS_AllowMoreApiData is exactly "True", compared case-sensitively, so
        /// "true" reads as false. It decides whether the render lists departments and their agents.
        /// </summary>
        private bool moreapidata;

        /// <summary>
        /// Sets the virtual path and loads the shared statics once. It also sets the script timeout
        /// to 30000000 seconds; OnInit lowers that to 10 seconds before any request logic runs, so
        /// the large value only covers the time until then.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_livechat2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/livechat2.aspx";
            // The first instance in the application domain reads the string resource and the
            // dependency list into statics; later instances skip this block and reuse them.
            if ((global::ASP.livechat2_livechat2_aspx.__initialized == false)) {
                global::ASP.livechat2_livechat2_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/livechat2.aspx";
                global::ASP.livechat2_livechat2_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_livechat2_aspx.__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed view of the context profile; the cast throws InvalidCastException if the profile
        /// has another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance; the cast throws InvalidCastException if it is
        /// not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 248 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Runs all request logic during Init, in an order the render depends on: mode and URL
        /// setup, host whitelist, agent snapshot, timeouts, client IP and block check, culture and
        /// template, visitor filter, then sync handling. It returns early for a blocked IP, a plain
        /// load without Type, or a Googlebot user agent. It calls Response.End for a rejected host,
        /// a Disable action, or any filter action on a sync request; after that nothing else in the
        /// page runs and the response has no script body.
        /// </summary>
        protected override void OnInit(System.EventArgs args) {
            
            #line default
            #line hidden
            
            #line 249 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            base.OnInit(args);
            
            #line default
            #line hidden
            
            #line 250 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Limits the request to 10 seconds, replacing the value set in the constructor.
            Server.ScriptTimeout = 10;
            
            #line default
            #line hidden
            
            #line 251 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Turns off HTTP caching, because the output depends on agent state and on the
            // visitor's sync result, and both change between requests.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            
            #line default
            #line hidden
            
            #line 252 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Null when absent. Its presence decides the fallback mode below, whether visit
            // recording runs, and which script form the render writes.
            _synctype = Request.QueryString["Type"];
            
            #line default
            #line hidden
            
            #line 253 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Both values start defined, so a response that skips the handlers still emits LOADING
            // instead of null.
            _syncstatus = _syncresult = "LOADING";
            
            #line default
            #line hidden
            
            #line 254 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            _custtimezone = "";
            
            #line default
            #line hidden
            
            #line 256 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Compared case-sensitively below; any value outside the accepted list is replaced.
            _apimode = Request.QueryString["apimode"];
            
            #line default
            #line hidden
            
            #line 257 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The comparison is ordinal, so apimode=ChatBox is not accepted. It becomes chatbutton
            // when no Type parameter is sent, or sync when one is, such as Type=VISIT. A missing
            // apimode follows the same rule.
            if (!((this._apimode == "chatbutton") || ((this._apimode == "chatlink") || ((this._apimode == "chatbox") || ((this._apimode == "chatapi") || ((this._apimode == "chatinline") || ((this._apimode == "chatwidget") || ((this._apimode == "chatdialog") || (this._apimode == "design"))))))))) {
                
                #line default
                #line hidden
                
                #line 258 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The Type test here only chooses the replacement mode; it does not affect an
                // accepted apimode.
                if (string.IsNullOrEmpty(_synctype)) {
                    
                    #line default
                    #line hidden
                    
                    #line 259 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    _apimode = "chatbutton";
                    
                    #line default
                    #line hidden
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 261 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    _apimode = "sync";
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
            
            #line 264 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Every later step reads this portal, so it is fetched before any property check.
            this._portal = SydeLioSystem.Instance.GetOrCreatePortal();
            
            #line default
            #line hidden
            
            #line 265 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            this.moreapidata = (_portal.GetProperty("SS_AllowMoreApiData") == "True");
            
            #line default
            #line hidden
            
            #line 270 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((_apimode == "chatdialog")) {
                
                #line default
                #line hidden
                
                #line 271 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((Request.QueryString["Mode"] == "Popup")) {
                    
                    #line default
                    #line hidden
                    
                    #line 272 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((this._portal.GetProperty("UIPopupMode") == "Classic")) {
                    }
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 276 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((this._portal.GetProperty("UIDialogMode") != "Modern")) {
                    }
                }
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 280 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The Url query value comes first; when it is absent or empty, the Referer header
            // supplies the page URL.
            _requrl = Request.QueryString["Url"];
            
            #line default
            #line hidden
            
            #line 281 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if (string.IsNullOrEmpty(_requrl)) {
                
                #line default
                #line hidden
                
                #line 282 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Request.UrlReferrer is null when the header is missing or not a valid URI, which
                // is why the empty-string fallback follows.
                System.Uri referer = Request.UrlReferrer;
                
                #line default
                #line hidden
                
                #line 283 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((referer != null)) {
                    
                    #line default
                    #line hidden
                    
                    #line 284 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    _requrl = referer.AbsoluteUri;
                    
                    #line default
                    #line hidden
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 286 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    _requrl = "";
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
            
            #line 291 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The host check runs only for a non-empty URL. A request with neither Url nor Referer
            // therefore skips it entirely.
            if ((string.IsNullOrEmpty(_requrl) == false)) {
                
                #line default
                #line hidden
                
                #line 292 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                string whitelist = this._portal.GetProperty("SS_WhiteList");
                
                #line default
                #line hidden
                
                #line 293 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The check also requires a non-empty SS_WhiteList and IsCustomerPayed; because
                // that method returns true, a configured list alone enables it.
                if ((!string.IsNullOrEmpty(whitelist) && this.IsCustomerPayed())) {
                    
                    #line default
                    #line hidden
                    
                    #line 294 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    string host = _requrl.Split(new string[] {
                                "://"}, 2, StringSplitOptions.None)[1];
                    
                    #line default
                    #line hidden
                    
                    #line 295 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Keeps the part before the first '/', e.g. shop.example.com:8443.
                    host = host.Split(new Char[] {
                                '/'})[0];
                    
                    #line default
                    #line hidden
                    
                    #line 296 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Drops the port: shop.example.com:8443 becomes shop.example.com, and a host
                    // without a port stays whole.
                    string hostname = host.Split(new Char[] {
                                ':'})[0];
                    
                    #line default
                    #line hidden
                    
                    #line 297 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Hostnames ending in the fixed suffix tested here skip the whitelist
                    // comparison and are always allowed to continue.
                    if ((hostname.EndsWith("chatvendor.example") == false)) {
                        
                        #line default
                        #line hidden
                        
                        #line 298 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        bool pm = false;
                        
                        #line default
                        #line hidden
                        
                        #line 299 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        foreach (string wh in whitelist.Split(new Char[] {
                                    ';'})) {
                            
                            #line default
                            #line hidden
                            
                            #line 300 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            if ((wh == hostname)) {
                                
                                #line default
                                #line hidden
                                
                                #line 301 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                pm = true;
                                
                                #line default
                                #line hidden
                                
                                #line 302 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                break;
                                
                                #line default
                                #line hidden
                            }
                        }
                        
                        #line default
                        #line hidden
                        
                        #line 305 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // No entry matched the host, so the response ends without a script and the
                        // widget does not load on that page.
                        if ((pm == false)) {
                            
                            #line default
                            #line hidden
                            
                            #line 306 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // Response.End stops the request here; the later steps, including the
                            // visitor counter, do not run.
                            Response.End();
                            
                            #line default
                            #line hidden
                        }
                    }
                }
            }
            
            #line default
            #line hidden
            
            #line 311 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // URL string from ShareUtility.GetUrlString; the next two steps reduce it to a
            // directory.
            _urlbase = ShareUtility.GetUrlString(Request);
            
            #line default
            #line hidden
            
            #line 312 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            this._urlbase = _urlbase.Split(new Char[] {
                        '#'})[0].Split(new Char[] {
                        '?'})[0];
            
            #line default
            #line hidden
            
            #line 313 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            _urlbase = _urlbase.Substring(0, _urlbase.LastIndexOf('/')) + '/';
            
            #line default
            #line hidden
            
            #line 314 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            _siteurl = _urlbase.Substring(0, _urlbase.IndexOf('/', _urlbase.IndexOf("://") + 3)) + HttpRuntime.AppDomainAppVirtualPath.TrimEnd(new Char[] {
                            '/'}) + '/';
            
            #line default
            #line hidden
            
            #line 319 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            SydeLio.ChatPlaceUser[] allcusts;
            
            #line default
            #line hidden
            
            #line 320 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Reads the channel, snapshots its users and counts the visitor inside one portal
            // lock. The loop below works on the snapshot array outside the lock, so it sees the
            // users as they were at that moment.
            using (ChatLock.Lock(_portal)) {
                
                #line default
                #line hidden
                
                #line 321 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The cast throws InvalidCastException if the place registered as SupportAgent has
                // another type.
                sac = ((SydeLio.SupportAgentChannel)(_portal.GetPlace("SupportAgent")));
                
                #line default
                #line hidden
                
                #line 322 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Snapshot of every user of the channel, online or not. Its length also decides
                // the timeout scaling below.
                allcusts = sac.GetAllUsers();
                
                #line default
                #line hidden
                
                #line 324 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Runs for every request that passed the host check. That includes plain loads and
                // requests later ended by the IP check or a filter action.
                _portal.AddVisitorCounter();
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 327 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Iterates the snapshot, so changes other requests make to the channel after the lock
            // was released do not appear here.
            foreach (ChatPlaceUser cus in allcusts) {
                
                #line default
                #line hidden
                
                #line 328 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // OnlineStatus is compared case-insensitively, so ONLINE and online both count.
                // Any other status leaves the user out of _amap and does not set hasreadyagent.
                if ((string.Equals(cus.OnlineStatus, "Online", StringComparison.OrdinalIgnoreCase) != false)) {
                    
                    #line default
                    #line hidden
                    
                    #line 329 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    this.hasreadyagent = true;
                    
                    #line default
                    #line hidden
                    
                    #line 330 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // UniqueId must have a numeric part starting at index 5, or int.Parse throws
                    // FormatException and the request fails. A null agent from the cache leaves
                    // the id out of _amap, although hasreadyagent is already true.
                    SydeLioAgent id = _portal.GetAgentWithCache(int.Parse(cus.Identity.UniqueId.Substring(5)));
                    
                    #line default
                    #line hidden
                    
                    #line 331 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((id != null)) {
                        
                        #line default
                        #line hidden
                        
                        #line 332 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // Indexer assignment, so a repeated UniqueId overwrites the earlier entry
                        // instead of throwing as Add would.
                        _amap[cus.Identity.UniqueId] = id;
                        
                        #line default
                        #line hidden
                    }
                }
            }
            
            #line default
            #line hidden
            
            #line 337 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Kept raw; the Guid parse happens only on sync requests, after the filter checks.
            this._reqcccid = Request.QueryString["CCCustomerId"];
            
            #line default
            #line hidden
            
            #line 338 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The test counts all users, online or not, so a channel whose users are all offline
            // still takes the else branch.
            if ((allcusts.Length == 0)) {
                
                #line default
                #line hidden
                
                #line 339 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Empty snapshot: 1800 becomes 5400.
                this.frt = (this.frt * 3);
                
                #line default
                #line hidden
                
                #line 340 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // nrt derives from the new frt, not from its own 6000: 5400 * 2 = 10800.
                this.nrt = (this.frt * 2);
                
                #line default
                #line hidden
            }
            else {
                
                #line default
                #line hidden
                
                #line 342 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Non-empty snapshot: integer division gives 18, and nrt keeps its 6000.
                this.frt = (this.frt / 100);
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 345 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Address of the direct caller; used unless the forwarded header below replaces it.
            string ipaddr = Request.UserHostAddress;
            
            #line default
            #line hidden
            
            #line 346 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // ServerVariables returns null when the header is absent, which the empty test below
            // covers.
            string tmp = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            
            #line default
            #line hidden
            
            #line 347 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // X-Forwarded-For is used only when Request.IsLocal is true, meaning the direct caller
            // is on this machine, such as a local proxy. For remote callers the header is ignored
            // and the socket address stays.
            if (((string.IsNullOrEmpty(tmp) == false) && Request.IsLocal)) {
                
                #line default
                #line hidden
                
                #line 348 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                int lastIndex = tmp.LastIndexOf(",");
                
                #line default
                #line hidden
                
                #line 349 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((lastIndex != -1)) {
                    
                    #line default
                    #line hidden
                    
                    #line 350 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    tmp = tmp.Substring((lastIndex + 1));
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 351 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The chosen address feeds CheckIP, the country filter, the identity and
                // HandleCustomerVisit.
                ipaddr = tmp;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 353 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Maps the IPv6 loopback to its IPv4 form, so CheckIP, the filters and the identity
            // see one spelling for local requests.
            if ((ipaddr == "::1")) {
                
                #line default
                #line hidden
                
                #line 354 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                ipaddr = "127.0.0.1";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 356 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // CheckIP runs only while an agent is online. When no agent is online, a blocked
            // address is not detected, and ipisblocked stays false.
            if ((this.hasreadyagent && (_portal.DataManager.CheckIP(ipaddr) == false))) {
                
                #line default
                #line hidden
                
                #line 357 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                this.ipisblocked = true;
                
                #line default
                #line hidden
                
                #line 358 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                this.hasreadyagent = false;
                
                #line default
                #line hidden
                
                #line 359 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Returns before the culture, vary, filter and sync steps. The render still runs,
                // emitting HasReadyAgents false and an empty ResourcesVary, and on sync requests
                // SyncStatus stays LOADING.
                return;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 363 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // FindCulture may return any string the client sent; constructing a CultureInfo
            // canonicalizes it, so en-us becomes en-US.
            string culture = this.FindCulture();
            
            #line default
            #line hidden
            
            #line 364 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(culture) == false)) {
                
                #line default
                #line hidden
                
                #line 365 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                try {
                    
                    #line default
                    #line hidden
                    
                    #line 366 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // An unknown name makes the constructor throw; the empty catch keeps the raw
                    // value as given.
                    culture = new System.Globalization.CultureInfo(culture).Name;
                    
                    #line default
                    #line hidden
                }
                catch {
                }
            }
            
            #line default
            #line hidden
            
            #line 369 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // en-US is used when no source gave a culture.
            if ((string.IsNullOrEmpty(culture) != false)) {
                
                #line default
                #line hidden
                
                #line 370 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                culture = "en-US";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 375 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // GetSetting lets a query parameter override the portal property for both templates.
            string template = GetSetting("InPageTemplate");
            
            #line default
            #line hidden
            
            #line 376 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string templatemobile = GetSetting("InPageTemplateMobile");
            
            #line default
            #line hidden
            
            #line 377 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The mobile template replaces the default only when it is non-empty, is not "0", and
            // the User-Agent matches remobile. The ?? "" keeps a missing header from reaching
            // IsMatch as null, which would throw ArgumentNullException.
            if (((string.IsNullOrEmpty(templatemobile) == false) && ((templatemobile != "0") && remobile.IsMatch(Request.UserAgent ?? "")))) {
                
                #line default
                #line hidden
                
                #line 378 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                template = templatemobile;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 381 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The order of these appends fixes the layout of the vary string emitted as
            // ResourcesVary.
            vary.Append("&culture=" + culture);
            
            #line default
            #line hidden
            
            #line 382 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            vary.Append("&mlcv=" + livechat2_livechat2_aspx.monitorversion);
            
            #line default
            #line hidden
            
            #line 383 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The template recorded here is the one finally chosen, mobile or default.
            vary.Append("&template=" + template);
            
            #line default
            #line hidden
            
            #line 385 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Filtering runs only when SS_VisitorFilterSet is exactly "1"; otherwise
            // visitorfilteraction stays null and the checks below do nothing.
            if ((this._portal.GetProperty("SS_VisitorFilterSet") == "1")) {
                
                #line default
                #line hidden
                
                #line 386 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Uses the same resolved address as the IP check, so a forwarded address from a
                // local proxy decides the country test.
                this.visitorfilteraction = this.GetVisitorFilterAction(ipaddr);
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 388 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.visitorfilteraction == "Disable")) {
                
                #line default
                #line hidden
                
                #line 389 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Disable ends the response before any sync handling, so the visitor receives an
                // empty body.
                Response.End();
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 390 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.visitorfilteraction == "Offline")) {
                
                #line default
                #line hidden
                
                #line 391 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Offline keeps the script but reports no ready agents, and on sync requests the
                // check further down ends the response anyway.
                this.hasreadyagent = false;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 394 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(_synctype) != false)) {
                
                #line default
                #line hidden
                
                #line 395 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Plain loads stop here. No identity is built and no visit is recorded, and cust
                // stays null unless OnPreRender finds one.
                return;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 465 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(this.visitorfilteraction) == false)) {
                
                #line default
                #line hidden
                
                #line 466 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Any remaining action, including Offline or a custom value, ends sync requests,
                // so filtered visitors are never recorded.
                Response.End();
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 468 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // mlcv carries the script version the client is running.
            string reqcccids = Request.QueryString["mlcv"];
            
            #line default
            #line hidden
            
            #line 469 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(reqcccids) == false)) {
                
                #line default
                #line hidden
                
                #line 470 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // TryParse writes 0 into clientver on failure, which never equals monitorversion.
                int.TryParse(reqcccids, out this.clientver);
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 473 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Sync requests need CCCustomerId to be a GUID: new Guid throws ArgumentNullException
            // for a missing value and FormatException for a malformed one. ToString gives the
            // lowercase hyphenated form, so {ABCDEF01-…} and abcdef01-… yield the same username.
            Guid vcccid = new Guid(this._reqcccid);
            
            #line default
            #line hidden
            
            #line 474 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The default username; a short UserKey can replace it below.
            string username = "Guest:" + vcccid.ToString();
            
            #line default
            #line hidden
            
            #line 475 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string userkey = Request.QueryString["UserKey"];
            
            #line default
            #line hidden
            
            #line 476 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string name = Request.QueryString["Name"];
            
            #line default
            #line hidden
            
            #line 477 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string email = Request.QueryString["Email"];
            
            #line default
            #line hidden
            
            #line 478 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string apideptlabel = Request.QueryString["Department"];
            
            #line default
            #line hidden
            
            #line 479 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string browser = ChatWebUtility.GetBrowser();
            
            #line default
            #line hidden
            
            #line 480 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string platform = ChatWebUtility.GetPlatform();
            
            #line default
            #line hidden
            
            #line 481 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // A UserKey can replace the GUID username. When UserKeyEncryptMode is Basic, the key
            // is first passed through Utility.BasicDecrypt with the configured key.
            if ((string.IsNullOrEmpty(userkey) == false)) {
                
                #line default
                #line hidden
                
                #line 482 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                string basedkmode = _portal.GetProperty("UserKeyEncryptMode");
                
                #line default
                #line hidden
                
                #line 483 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((basedkmode == "Basic")) {
                    
                    #line default
                    #line hidden
                    
                    #line 484 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Only the exact value Basic triggers decryption; any other mode uses the key
                    // as sent.
                    userkey = Utility.BasicDecrypt(userkey, _portal.GetProperty("UserKeyEncryptBasicKey"));
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 486 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Only keys shorter than 40 characters are used, giving Guest:@ followed by the
                // key. Longer keys leave the GUID-based username in place.
                if ((userkey.Length < 40)) {
                    
                    #line default
                    #line hidden
                    
                    #line 487 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    username = ("Guest:@" + userkey);
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
            
            #line 489 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // With no Name in the query, the CCLSGN cookie supplies it.
            if ((string.IsNullOrEmpty(name) != false)) {
                
                #line default
                #line hidden
                
                #line 490 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                System.Web.HttpCookie cookie = this.Context.Request.Cookies["CCLSGN"];
                
                #line default
                #line hidden
                
                #line 491 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((cookie != null)) {
                    
                    #line default
                    #line hidden
                    
                    #line 492 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // The cookie value is URL-decoded, so a stored name such as Ann%20Lee becomes
                    // Ann Lee.
                    name = HttpUtility.UrlDecode(cookie.Value);
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
            
            #line 495 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // With no name from query or cookie, one is derived from the username.
            // Guest:3f2a9c1e-7b… is cut at the first '-' to Guest:3f2a9c1e and becomes
            // Guest_3f2a9c1e, and Guest:@bob-smith gives Guest_@bob.
            if ((string.IsNullOrEmpty(name) != false)) {
                
                #line default
                #line hidden
                
                #line 496 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                name = username;
                
                #line default
                #line hidden
                
                #line 497 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // A username without '-' is kept whole here and only has its colon replaced.
                int si = name.IndexOf('-');
                
                #line default
                #line hidden
                
                #line 498 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((si != -1)) {
                    
                    #line default
                    #line hidden
                    
                    #line 499 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    name = name.Substring(0, si);
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 501 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Every ':' is replaced, not only the first.
                name = name.Replace(':', '_');
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 503 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Built only on sync requests, after name, username and ipaddr are final.
            this.identity = new AppChatIdentity(name, true, username, ipaddr);
            
            #line default
            #line hidden
            
            #line 509 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Each value is null when its parameter is absent, and is passed to
            // HandleCustomerVisit unchanged.
            string referrer = Request.QueryString["Referrer"];
            
            #line default
            #line hidden
            
            #line 510 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string questions = Request.QueryString["Question"];
            
            #line default
            #line hidden
            
            #line 511 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string cdata = Request.QueryString["CustomData"];
            
            #line default
            #line hidden
            
            #line 512 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string product = Request.QueryString["ProductName"];
            
            #line default
            #line hidden
            
            #line 513 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string productkey = Request.QueryString["ProductKey"];
            
            #line default
            #line hidden
            
            #line 514 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string contextdata = Request.QueryString["ContextData"];
            
            #line default
            #line hidden
            
            #line 515 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string screensize = Request.QueryString["ScreenSize"];
            
            #line default
            #line hidden
            
            #line 516 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string pagetitle = Request.QueryString["PageTitle"];
            
            #line default
            #line hidden
            
            #line 522 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Passed raw to the visit handler, and tested below for a crawler.
            string useragent = Request.UserAgent;
            
            #line default
            #line hidden
            
            #line 523 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Contains is ordinal and case-sensitive, and any string containing Googlebot also
            // contains bot, so the effective test is for Googlebot. Such requests return before
            // the lock and are not recorded.
            if (((useragent != null) && (useragent.Contains("bot") && useragent.Contains("Googlebot")))) {
                
                #line default
                #line hidden
                
                #line 524 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 526 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The second lock covers every channel change made for this request. _synctype selects
            // at most one of the three handlers, since the values are distinct.
            using (ChatLock.Lock(_portal)) {
                
                #line default
                #line hidden
                
                #line 529 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Assigned for every sync type inside the lock, including types that match no
                // handler.
                _syncusername = name;
                
                #line default
                #line hidden
                
                #line 530 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((_synctype == "VISIT")) {
                    
                    #line default
                    #line hidden
                    
                    #line 531 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Records the visit and yields the status, plus the result through the out
                    // parameter.
                    _syncstatus = sac.HandleCustomerVisit(this.identity, name, ipaddr, culture, platform, browser, _requrl, referrer, email, questions, cdata, product, productkey, contextdata, useragent, screensize, pagetitle, out _syncresult);
                    
                    #line default
                    #line hidden
                    
                    #line 533 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Read back right after the visit call, so the RSI checks and the render see
                    // the item that call just updated.
                    cust = sac.GetCustomerItem(this.identity);
                    
                    #line default
                    #line hidden
                    
                    #line 534 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // An RSI parameter asks for a server invitation; its value names the
                    // department.
                    if ((string.IsNullOrEmpty(Request.QueryString["RSI"]) == false)) {
                        
                        #line default
                        #line hidden
                        
                        #line 535 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // A visitor already in SERVERINVITE keeps that status. It is flagged for
                        // the script, marked active and written back.
                        if ((cust.Status == "SERVERINVITE")) {
                            
                            #line default
                            #line hidden
                            
                            #line 536 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            this._requestedServerInvitation = true;
                            
                            #line default
                            #line hidden
                            
                            #line 537 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // SetActive is followed by UpdatePlaceItem, so the change is stored
                            // through the channel's manager within the same lock.
                            cust.SetActive();
                            
                            #line default
                            #line hidden
                            
                            #line 538 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            sac.Manager.UpdatePlaceItem(cust);
                            
                            #line default
                            #line hidden
                        }
                        else if ((_syncstatus == "READY")) {
                            
                            #line default
                            #line hidden
                            
                            #line 540 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // Otherwise an invitation is requested only when the visit status is
                            // READY.
                            string dept = Request.QueryString["RSI"];
                            
                            #line default
                            #line hidden
                            
                            #line 541 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // RSI=1 means no department, so it is stored as null; RSI=Sales stores
                            // Sales.
                            if ((dept == "1")) {
                                
                                #line default
                                #line hidden
                                
                                #line 542 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                dept = null;
                                
                                #line default
                                #line hidden
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 543 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            cust.Department = dept;
                            
                            #line default
                            #line hidden
                            
                            #line 544 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // The boolean result becomes the flag directly; false leaves the short
                            // script without an invitation call.
                            this._requestedServerInvitation = sac.RequestServerInvitation(cust);
                            
                            #line default
                            #line hidden
                        }
                    }
                    else if (((_synctype == "VISIT") && (cust.Status == "SERVERINVITE"))) {
                        
                        #line default
                        #line hidden
                        
                        #line 546 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // Without RSI, a visitor left in SERVERINVITE is set back to VISIT, marked
                        // active and saved.
                        cust.Status = "VISIT";
                        
                        #line default
                        #line hidden
                        
                        #line 547 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        cust.SetActive();
                        
                        #line default
                        #line hidden
                        
                        #line 548 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        sac.Manager.UpdatePlaceItem(cust);
                        
                        #line default
                        #line hidden
                    }
                }
                
                #line default
                #line hidden
                
                #line 552 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((_synctype == "ACCEPT")) {
                    
                    #line default
                    #line hidden
                    
                    #line 553 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // ACCEPT and REJECT pass the username, not the identity, and leave cust null.
                    // The short script's visitor fields therefore come out empty for them, unless
                    // OnPreRender finds a customer in dialog mode.
                    _syncstatus = sac.HandleCustomerAcceptInvite(username, out _syncresult);
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 554 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((_synctype == "REJECT")) {
                    
                    #line default
                    #line hidden
                    
                    #line 555 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // REJECT mirrors ACCEPT, with the same username and out result.
                    _syncstatus = sac.HandleCustomerRejectInvite(username, out _syncresult);
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
        }
        
        #line 559 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Picks the culture source in priority order: the culture query value, the lang query
        /// value, the CustomCulture portal property, then the first Accept-Language entry up to its
        /// first space. Returns null when every source is empty.
        /// </summary>
        private string FindCulture() {
            
            #line default
            #line hidden
            
            #line 560 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string val = Request.QueryString["culture"];
            
            #line default
            #line hidden
            
            #line 561 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(val) == false)) {
                
                #line default
                #line hidden
                
                #line 562 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return val;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 564 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // lang is the alternate query name, checked only when culture is absent or empty.
            val = Request.QueryString["lang"];
            
            #line default
            #line hidden
            
            #line 565 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(val) == false)) {
                
                #line default
                #line hidden
                
                #line 566 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return val;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 568 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // A portal-wide default, ranked ahead of the browser's language.
            val = _portal.GetProperty("CustomCulture");
            
            #line default
            #line hidden
            
            #line 569 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(val) == false)) {
                
                #line default
                #line hidden
                
                #line 570 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return val;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 573 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The try absorbs the NullReferenceException or IndexOutOfRangeException raised when
            // UserLanguages is null or empty.
            try {
                
                #line default
                #line hidden
                
                #line 574 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // On failure, val keeps the null or empty CustomCulture value, and the test below
                // returns null.
                val = Request.UserLanguages[0].Split(new Char[] {
                            ' '})[0];
                
                #line default
                #line hidden
            }
            catch {
            }
            
            #line default
            #line hidden
            
            #line 578 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(val) == false)) {
                
                #line default
                #line hidden
                
                #line 579 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return val;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 581 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Null tells OnInit to use en-US.
            return null;
            
            #line default
            #line hidden
        }
        
        #line 583 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Decides whether the visitor falls in the filter set, then maps that to an action. The
        /// set test stops at the first match, checking mobile user agent, then language, then IP
        /// country. In WhiteList mode visitors outside the set get the action; in any other mode
        /// visitors inside it do. The action is SS_VisitorFilterAction, or Disable when that is
        /// empty, and null means no action.
        /// </summary>
        private string GetVisitorFilterAction(string ipaddr) {
            
            #line default
            #line hidden
            
            #line 584 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            try {
                
                #line default
                #line hidden
                
                #line 586 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // inSet stays false until one check matches; each later check runs only while it
                // is still false.
                bool inSet = false;
                
                #line default
                #line hidden
                
                #line 592 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Mobile counts only when SS_VisitorFilterMobile is "1". Request.UserAgent is
                // passed without a null guard, so a request without the header throws here, and
                // the catch makes the method return null.
                if (((this._portal.GetProperty("SS_VisitorFilterMobile") == "1") && remobile.IsMatch(Request.UserAgent))) {
                    
                    #line default
                    #line hidden
                    
                    #line 593 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    inSet = true;
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 594 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((inSet == false)) {
                    
                    #line default
                    #line hidden
                    
                    #line 596 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    string cultureset = this._portal.GetProperty("SS_VisitorFilterCulture");
                    
                    #line default
                    #line hidden
                    
                    #line 597 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((string.IsNullOrEmpty(cultureset) == false)) {
                        
                        #line default
                        #line hidden
                        
                        #line 599 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        string culture = null;
                        
                        #line default
                        #line hidden
                        
                        #line 600 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // Uses only the first Accept-Language entry.
                        if (((this.Request.UserLanguages != null) && (this.Request.UserLanguages.Length > 0))) {
                            
                            #line default
                            #line hidden
                            
                            #line 601 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            culture = this.Request.UserLanguages[0];
                            
                            #line default
                            #line hidden
                            
                            #line 602 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            if ((culture != null)) {
                                
                                #line default
                                #line hidden
                                
                                #line 603 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                // Cuts at ';' or ',' and trims, so de-AT;q=0.9 becomes de-AT.
                                culture = culture.Split(new Char[] {
                                            ';',
                                            ','})[0].Trim();
                                
                                #line default
                                #line hidden
                            }
                        }
                        
                        #line default
                        #line hidden
                        
                        #line 605 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // A missing header, or a first entry shorter than two characters, leaves
                        // the language check unmatched.
                        if (((culture != null) && (culture.Length >= 2))) {
                            
                            #line default
                            #line hidden
                            
                            #line 606 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // Two-letter primary language used for bare language entries in the
                            // set.
                            string culture2 = culture.Substring(0, 2);
                            
                            #line default
                            #line hidden
                            
                            #line 608 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            // Entries are split on ',' or '|' and trimmed. Reassigning cultureset
                            // inside the loop does not change the iteration, because Split has
                            // already produced the array.
                            foreach (string s in cultureset.Split(new Char[] {
                                        ',',
                                        '|'})) {
                                
                                #line default
                                #line hidden
                                
                                #line 609 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                cultureset = s.Trim();
                                
                                #line default
                                #line hidden
                                
                                #line 610 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                if ((cultureset.Length >= 2)) {
                                    
                                    #line default
                                    #line hidden
                                    
                                    #line 611 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                    // A full tag matches case-insensitively: pt-BR in the set
                                    // matches a browser sending pt-br.
                                    if (string.Equals(cultureset, culture, StringComparison.OrdinalIgnoreCase)) {
                                        
                                        #line default
                                        #line hidden
                                        
                                        #line 612 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                        inSet = true;
                                        
                                        #line default
                                        #line hidden
                                        
                                        #line 613 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                        break;
                                        
                                        #line default
                                        #line hidden
                                    }
                                    else if (((cultureset.Length == 2) && string.Equals(cultureset, culture2, StringComparison.OrdinalIgnoreCase))) {
                                        
                                        #line default
                                        #line hidden
                                        
                                        #line 616 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                        // A bare two-letter entry matches the primary language.
                                        // Set fr|de matches de-AT through de, while an entry de-DE
                                        // matches only de-DE.
                                        inSet = true;
                                        
                                        #line default
                                        #line hidden
                                        
                                        #line 617 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                        break;
                                        
                                        #line default
                                        #line hidden
                                    }
                                }
                            }
                        }
                    }
                }
                
                #line default
                #line hidden
                
                #line 623 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The country check runs only when neither the mobile nor the language check
                // matched.
                if ((inSet == false)) {
                    
                    #line default
                    #line hidden
                    
                    #line 625 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    string countryset = this._portal.GetProperty("SS_VisitorFilterCountry");
                    
                    #line default
                    #line hidden
                    
                    #line 626 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((string.IsNullOrEmpty(countryset) == false)) {
                        
                        #line default
                        #line hidden
                        
                        #line 627 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // Looks up the visitor's IP data through IPData.FindIPData.
                        IPData ipdata = IPData.FindIPData(ipaddr);
                        
                        #line default
                        #line hidden
                        
                        #line 628 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // No IP data or no country code means no match, so in WhiteList mode such
                        // visitors get the action.
                        if (((ipdata != null) && (string.IsNullOrEmpty(ipdata.CountryCode) == false))) {
                            
                            #line default
                            #line hidden
                            
                            #line 629 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            foreach (string s in countryset.Split(new Char[] {
                                        ',',
                                        '|'})) {
                                
                                #line default
                                #line hidden
                                
                                #line 630 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                countryset = s.Trim();
                                
                                #line default
                                #line hidden
                                
                                #line 631 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                // Country codes compare case-insensitively against each trimmed
                                // entry of two or more characters; set us|ca matches US.
                                if (((countryset.Length >= 2) && string.Equals(ipdata.CountryCode, countryset, StringComparison.OrdinalIgnoreCase))) {
                                    
                                    #line default
                                    #line hidden
                                    
                                    #line 632 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                    inSet = true;
                                    
                                    #line default
                                    #line hidden
                                    
                                    #line 633 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                    break;
                                    
                                    #line default
                                    #line hidden
                                }
                            }
                        }
                    }
                }
                
                #line default
                #line hidden
                
                #line 638 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Compared exactly with WhiteList. Any other value, including empty, means the set
                // lists the visitors to act on.
                string filtermode = this._portal.GetProperty("SS_VisitorFilterMode");
                
                #line default
                #line hidden
                
                #line 639 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // WhiteList mode: only visitors outside the set are acted on.
                if ((filtermode == "WhiteList")) {
                    
                    #line default
                    #line hidden
                    
                    #line 640 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((inSet == false)) {
                        
                        #line default
                        #line hidden
                        
                        #line 641 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // An empty SS_VisitorFilterAction defaults to Disable, which OnInit treats
                        // as ending the response.
                        string filteraction = this._portal.GetProperty("SS_VisitorFilterAction");
                        
                        #line default
                        #line hidden
                        
                        #line 642 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        if ((string.IsNullOrEmpty(filteraction) == false)) {
                            
                            #line default
                            #line hidden
                            
                            #line 643 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            return filteraction;
                            
                            #line default
                            #line hidden
                        }
                        else {
                            
                            #line default
                            #line hidden
                            
                            #line 645 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            return "Disable";
                            
                            #line default
                            #line hidden
                        }
                    }
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 648 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Any other mode: visitors inside the set are acted on, and all others get
                    // null.
                    if ((inSet == true)) {
                        
                        #line default
                        #line hidden
                        
                        #line 649 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        string filteraction = this._portal.GetProperty("SS_VisitorFilterAction");
                        
                        #line default
                        #line hidden
                        
                        #line 650 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        if ((string.IsNullOrEmpty(filteraction) == false)) {
                            
                            #line default
                            #line hidden
                            
                            #line 651 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            return filteraction;
                            
                            #line default
                            #line hidden
                        }
                        else {
                            
                            #line default
                            #line hidden
                            
                            #line 653 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            return "Disable";
                            
                            #line default
                            #line hidden
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                
                #line default
                #line hidden
                
                #line 657 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Exceptions are logged and fall through to null, so a failure in any check
                // applies no filter.
                ChatSystem.Instance.LogException(ex);
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 660 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Null means the visitor matched no action, or an exception was logged.
            return null;
            
            #line default
            #line hidden
        }
        
        #line 662 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Runs after OnInit and before the render. For chatdialog requests that carry a
        /// CCCustomerId but got no cust from a VISIT, it looks the customer up by "Guest:" plus the
        /// raw query value. That raw value skips the Guid round-trip OnInit applies when it builds
        /// the username.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e) {
            
            #line default
            #line hidden
            
            #line 663 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The base call raises PreRender for registered handlers before the lookup.
            base.OnPreRender(e);
            
            #line default
            #line hidden
            
            #line 665 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if (((this.cust == null) && ((_apimode == "chatdialog") && (string.IsNullOrEmpty(this._reqcccid) == false)))) {
                
                #line default
                #line hidden
                
                #line 666 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                this.cust = this.sac.FindCustomerItem(("Guest:" + this._reqcccid));
                
                #line default
                #line hidden
            }
        }

        #line 832 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Copies cust.Urls into a string array for the short script, or returns an empty array
        /// when there is no customer. An exception while enumerating, such as a null Urls, is
        /// swallowed, leaving whatever was copied so far.
        /// </summary>
        public System.Collections.IEnumerable GetVisitorUrls() {
            
            #line default
            #line hidden
            
            #line 833 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 834 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return new String[0];
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 837 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            ArrayList list = new ArrayList();
            
            #line default
            #line hidden
            
            #line 838 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            try {
                
                #line default
                #line hidden
                
                #line 839 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Each element is cast to string as it is enumerated.
                foreach (string _ in cust.Urls) {
                    
                    #line default
                    #line hidden
                    
                    #line 840 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    list.Add(_);
                    
                    #line default
                    #line hidden
                }
            }
            catch {
            }
            
            #line default
            #line hidden
            
            #line 844 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // ToArray(typeof(string)) builds a real string[], so the cast succeeds.
            return ((string[])(list.ToArray(typeof(string))));
            
            #line default
            #line hidden
        }
        
        #line 845 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Joins five IPData fields with '|': US, United States, CA, California and San Jose give
        /// US|United States|CA|California|San Jose. Returns an empty string when there is no
        /// customer or no IP data.
        /// </summary>
        public string GetVisitorLocation() {
            
            #line default
            #line hidden
            
            #line 846 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 847 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return "";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 848 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            IPData id = cust.IPData;
            
            #line default
            #line hidden
            
            #line 849 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((id == null)) {
                
                #line default
                #line hidden
                
                #line 850 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return "";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 851 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Null fields concatenate as empty, so data holding only a country code gives US||||.
            return ((((id.CountryCode + ("|" + id.CountryName)) 
                            + ("|" + id.RegionCode)) 
                            + ("|" + id.RegionName)) 
                            + ("|" + id.City));
            
            #line default
            #line hidden
        }
        
        #line 857 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// The customer's status, such as VISIT or SERVERINVITE, or empty without a customer. Both
        /// script forms emit it as VisitorStatus.
        /// </summary>
        public string GetVisitorStatus() {
            
            #line default
            #line hidden
            
            #line 858 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 859 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return "";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 860 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return cust.Status;
            
            #line default
            #line hidden
        }
        
        #line 863 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Whole seconds from cust.BeginTime to _dtnow, or 0 without a customer.
        /// </summary>
        public int GetVisitorDuration() {
            
            #line default
            #line hidden
            
            #line 864 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 865 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return 0;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 866 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The cast truncates toward zero: a BeginTime 90.7 seconds earlier gives 90. A
            // BeginTime later than _dtnow gives a negative value.
            return ((int)(_dtnow - cust.BeginTime).TotalSeconds);
            
            #line default
            #line hidden
        }
        
        #line 869 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Entry URL of the customer item, or empty without one. Only the short script emits it;
        /// the full script writes an empty literal instead.
        /// </summary>
        public string GetVisitorEntryUrl() {
            
            #line default
            #line hidden
            
            #line 870 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 871 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return "";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 872 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return cust.EntryUrl;
            
            #line default
            #line hidden
        }
        
        #line 875 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Referrer of the customer item, or empty without one. Only the short script emits it.
        /// </summary>
        public string GetVisitorReferUrl() {
            
            #line default
            #line hidden
            
            #line 876 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((this.cust == null)) {
                
                #line default
                #line hidden
                
                #line 877 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return "";
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 878 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return cust.Referrer;
            
            #line default
            #line hidden
        }
        
        #line 881 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// A non-empty query parameter of the same name overrides the portal property. An empty
        /// one, such as ?ButtonVisible=, falls back to the property. Any setting read through here
        /// can therefore be changed per request by the embedding page; ?ButtonVisible=0 hides the
        /// button.
        /// </summary>
        public string GetSetting(string name) {
            
            #line default
            #line hidden
            
            #line 882 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            string qs = Request.QueryString[name];
            
            #line default
            #line hidden
            
            #line 883 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            if ((string.IsNullOrEmpty(qs) == false)) {
                
                #line default
                #line hidden
                
                #line 884 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                return qs;
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 888 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Portal value when the query has none; may be null or empty.
            return _portal.GetProperty(name);
            
            #line default
            #line hidden
        }
        
        #line 904 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Serves the portal config literal from the application cache, building it with
        /// GetConfigJsonCore on a miss. The entry has a sliding 70-second expiration and High
        /// priority. Because each read renews the window, a portal read at least every 70 seconds
        /// keeps the old literal until the cache evicts it or 70 quiet seconds pass. Two concurrent
        /// misses both build the literal, and the later Insert replaces the earlier one.
        /// </summary>
        public string GetConfigJson() {
            
            #line default
            #line hidden
            
            #line 905 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // One entry per portal CustomerId: mlc-<CustomerId>-config-json.
            string cachekey = ("mlc-" + (_portal.CustomerId + "-config-json"));
            
            #line default
            #line hidden
            
            #line 906 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            global::ASP.livechat2_livechat2_aspx.JsonItem ji = (this.Context.Cache[cachekey] as global::ASP.livechat2_livechat2_aspx.JsonItem);
            
            #line default
            #line hidden
            
            #line 907 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // A miss or an evicted entry is rebuilt from the current properties.
            if ((ji == null)) {
                
                #line default
                #line hidden
                
                #line 908 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // JsonItem wraps the string, so the lookup above can use an as cast and test for
                // null.
                ji = new global::ASP.livechat2_livechat2_aspx.JsonItem();
                
                #line default
                #line hidden
                
                #line 909 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                ji.Value = this.GetConfigJsonCore();
                
                #line default
                #line hidden
                
                #line 910 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                this.Context.Cache.Insert(cachekey, ji, null, Cache.NoAbsoluteExpiration, TimeSpan.FromSeconds(70), CacheItemPriority.High, null);
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 911 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return ji.ToString();
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        #line 913 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Builds an object literal from every portal property except the hidden ones. Names go out
        /// unquoted and values pass through EncodeJScriptString, so the result is a script object
        /// literal rather than strict JSON. A name that is not a valid script identifier breaks the
        /// literal. Property order follows Hashtable enumeration.
        /// </summary>
        private string GetConfigJsonCore() {
            
            #line default
            #line hidden
            
            #line 914 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            int firstitem = -1;
            
            #line default
            #line hidden
            
            #line 915 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            StringBuilder sb = new StringBuilder();
            
            #line default
            #line hidden
            
            #line 916 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            sb.Append("{");
            
            #line default
            #line hidden
            
            #line 917 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // LoadProperties supplies the full property table; the hidden keys are filtered out
            // one by one below.
            Hashtable props = _portal.LoadProperties();
            
            #line default
            #line hidden
            
            #line 919 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            foreach (string name in props.Keys) {
                
                #line default
                #line hidden
                
                #line 920 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Properties with these prefixes never reach the browser. Among them are
                // SS_WhiteList, the SS_VisitorFilter settings and UserKeyEncryptBasicKey.
                if ((((name.StartsWith("UserKey") || name.StartsWith("IdlePolicy")) || name.StartsWith("Reports")) || name.StartsWith("SS_"))) {
                    
                    #line default
                    #line hidden
                    
                    #line 921 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    continue;
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 922 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // continue inside the switch moves on to the next property. break only leaves the
                // switch, so an allowed Private name falls through to the emit code below.
                switch (name) {
                    case ("FeedbackMailAddress"): 
                    case ("InlineTriggerMCPA"): 
                        continue;
                    case ("PrivateChatUrl"): 
                    case ("PrivateIconUrl"): 
                    case ("PrivatePoweredByHTML"): 
                    case ("PrivateHeaderHTML"): 
                        
                        #line default
                        #line hidden
                        
                        #line 931 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        // Private entries are emitted only when IsCustomerPayed is true, which it
                        // always is here.
                        if ((IsCustomerPayed() == false)) {
                            
                            #line default
                            #line hidden
                            
                            #line 932 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                            continue;
                            
                            #line default
                            #line hidden
                        }
                        break;
                }
                
                #line default
                #line hidden
                
                #line 935 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // firstitem starts at -1 and is incremented before the test. The first emitted
                // pair sees 0 and gets no comma; each later pair sees 1 or more and is preceded by
                // one, so A and B give {A:…,B:…}.
                ++firstitem;
                
                #line default
                #line hidden
                
                #line 936 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                if ((firstitem > 0)) {
                    
                    #line default
                    #line hidden
                    
                    #line 937 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    sb.Append(",");
                    
                    #line default
                    #line hidden
                }
                
                #line default
                #line hidden
                
                #line 938 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // The name is appended as is, with no quoting or encoding.
                sb.Append(name);
                
                #line default
                #line hidden
                
                #line 939 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                sb.Append(":");
                
                #line default
                #line hidden
                
                #line 940 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Values are cast to string, and a non-string property value throws
                // InvalidCastException.
                sb.Append(ChatWebUtility.EncodeJScriptString(((string)(props[name]))));
                
                #line default
                #line hidden
            }
            
            #line default
            #line hidden
            
            #line 943 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // An empty table, or one holding only hidden properties, gives {}.
            sb.Append("}");
            
            #line default
            #line hidden
            
            #line 945 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return sb.ToString();
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 947 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Returns true unconditionally. As a result, the host whitelist applies whenever
        /// SS_WhiteList is set, Private properties are emitted, and NoPrivateLabel is written as
        /// false.
        /// </summary>
        public bool IsCustomerPayed() {
            
            #line default
            #line hidden
            
            #line 950 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return true;
            
            #line default
            #line hidden
            
            #line 1145 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        }
        
        #line default
        #line hidden

        #line 1178 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        /// <summary>
        /// Echoes the request's query string as an object literal, skipping empty values. Comma
        /// placement uses the same firstitem counter as GetConfigJsonCore.
        /// </summary>
        private string GetQueryJson() {
            
            #line default
            #line hidden
            
            #line 1179 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            int firstitem = -1;
            
            #line default
            #line hidden
            
            #line 1180 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            StringBuilder sb = new StringBuilder();
            
            #line default
            #line hidden
            
            #line 1181 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            sb.Append("{");
            
            #line default
            #line hidden
            
            #line 1182 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            NameValueCollection nvc = Request.QueryString;
            
            #line default
            #line hidden
            
            #line 1183 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // nvc[name] joins repeated values with commas, so ?a=1&a=2 contributes one pair whose
            // value is 1,2.
            foreach (string name in nvc.Keys) {
                
                #line default
                #line hidden
                
                #line 1184 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                string val = nvc[name];
                
                #line default
                #line hidden
                
                #line 1185 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                // Parameters with empty values are left out: ?Name=&Email=a gives only Email.
                if ((string.IsNullOrEmpty(val) == false)) {
                    
                    #line default
                    #line hidden
                    
                    #line 1186 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    ++firstitem;
                    
                    #line default
                    #line hidden
                    
                    #line 1187 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    if ((firstitem > 0)) {
                        
                        #line default
                        #line hidden
                        
                        #line 1188 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                        sb.Append(",");
                        
                        #line default
                        #line hidden
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 1189 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    // Names pass through EncodeJScriptString here, unlike the portal names in
                    // GetConfigJsonCore.
                    sb.Append(ChatWebUtility.EncodeJScriptString(name));
                    
                    #line default
                    #line hidden
                    
                    #line 1190 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    sb.Append(":");
                    
                    #line default
                    #line hidden
                    
                    #line 1191 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                    sb.Append(ChatWebUtility.EncodeJScriptString(val));
                    
                    #line default
                    #line hidden
                }
            }
            
            #line default
            #line hidden
            
            #line 1194 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            sb.Append("}");
            
            #line default
            #line hidden
            
            #line 1196 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            return sb.ToString();
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Creates the head element, assigns it to headc and sets its ID. It reports the element to
        /// the page tracer when a tracer helper was loaded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            #pragma warning disable 436
            __PageInspector_SetTraceData(new object[] {@__ctrl, null, 16656, 39, false});
            #pragma warning restore 436
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the hidden html element and adds headc as its parsed child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            this.htmlc = @__ctrl;
            // With Visible false, this element and its child are never rendered.
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControlheadc();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            #pragma warning disable 436
            __PageInspector_SetTraceData(new object[] {@__ctrl, null, 16608, 94, false});
            #pragma warning restore 436
            return @__ctrl;
        }
        
        /// <summary>
        /// Sets the response content type and applies InitializeCulture. It then adds the hidden
        /// html element and installs __Render__control1 as the page's render method, so the page
        /// output is the written script text instead of rendered controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.livechat2_livechat2_aspx @__ctrl) {
            
            #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // The browser receives the output as JavaScript, not HTML.
            @__ctrl.ContentType = "text/javascript";
            
            #line default
            #line hidden
            
            #line 1 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            // Culture initialization runs while the tree is built, before OnInit.
            this.InitializeCulture();
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = this.__BuildControlhtmlc();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // From here on, rendering the page calls __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the JavaScript response from fields set during OnInit and OnPreRender. A shared
        /// prefix writes RawConfig and RawQuery, versions, timeouts, sync values, agent data and
        /// departments. On a plain load or a version mismatch it then writes the full script with
        /// resource text and display settings; otherwise it writes a short update with visitor
        /// details, initialization and an optional server invitation. Begin and end tracing calls
        /// bracket each segment and do nothing when no tracer was loaded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16586, 18, false});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16726, 45, true});
            #pragma warning restore 436
            __w.Write("\r\n\r\n   \t// livechat by www.chatvendor.example/\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16771, 71, false});
            #pragma warning restore 436
            
            #line 18 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The braces close right after the tracing call, so this condition guards only that call; the
  // text after it is written on every request.
  if ((string.IsNullOrEmpty(_synctype) || (clientver != monitorversion))) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
  }
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16842, 20, true});
            #pragma warning restore 436
            // Written on every request, before the RawConfig block.
            __w.Write(" // first loading\r\n\t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16862, 5, false});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16867, 84, true});
            #pragma warning restore 436
            // Opens a script block that runs only when the page has no SydeLio object yet; it
            // creates the object there and starts assigning RawConfig.
            __w.Write("\r\n\t   if (typeof (SydeLio) == \"undefined\") {\r\n\t\t   SydeLio = {};\r\n\t\t   SydeLio.RawConfig =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16951, 20, false});
            #pragma warning restore 436
            
            #line 22 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Cached portal config literal, rebuilt only on a cache miss.
  __w.Write(GetConfigJson());
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16971, 24, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t\t\t  SydeLio.RawQuery =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 16995, 20, false});
            #pragma warning restore 436
            
            #line 23 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Echo of the current query string, built fresh for each request.
  __w.Write(GetQueryJson());
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17015, 557, true});
            #pragma warning restore 436
            // Copies resource text from offset 0, length 557. The next segments start at 557 and
            // at 557 + 2536 = 3093, so the three segments are contiguous, and their offsets must
            // change together if the resource changes.
            this.WriteUTF8ResourceString(__w, 0, 557, true);
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17572, 5, false});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17577, 25, true});
            #pragma warning restore 436
            __w.Write("\r\n\r\n\r\n\t   SydeLio.Version =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17602, 20, false});
            #pragma warning restore 436
            
            #line 54 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The same constant the client sends back as mlcv.
  __w.Write(monitorversion);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17622, 34, true});
            #pragma warning restore 436
            // Timeouts as rescaled in OnInit, such as 18 and 6000 when the channel had users.
            __w.Write(";\r\n\t   SydeLio.FirstRequestTimeout =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17656, 8, false});
            #pragma warning restore 436
            
            #line 55 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(frt);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17664, 33, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.NextRequestTimeout =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17697, 8, false});
            #pragma warning restore 436
            
            #line 56 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(nrt);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17705, 24, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.SyncType =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17729, 14, false});
            #pragma warning restore 436
            
            #line 57 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The ?? "" is there because _synctype is null on plain loads. No ';' follows this value; the
  // line break after it ends the statement through automatic semicolon insertion.
  __w.Write(ChatWebUtility.EncodeJScriptString(_synctype ?? ""));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17743, 25, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   SydeLio.SyncStatus =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17768, 53, false});
            #pragma warning restore 436
            
            #line 58 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // LOADING unless a sync handler replaced it.
  __w.Write(ChatWebUtility.EncodeJScriptString(_syncstatus));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17821, 27, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.SyncUserName =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17848, 55, false});
            #pragma warning restore 436
            
            #line 59 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Null unless a sync request reached the lock.
  __w.Write(ChatWebUtility.EncodeJScriptString(_syncusername));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17903, 25, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.SyncResult =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17928, 53, false});
            #pragma warning restore 436
            
            #line 60 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Out value from the sync handler, or LOADING otherwise.
  __w.Write(ChatWebUtility.EncodeJScriptString(this._syncresult));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 17981, 29, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.HasReadyAgents =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18010, 34, false});
            #pragma warning restore 436
            
            #line 61 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Written as a bare true or false literal.
  __w.Write(hasreadyagent ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18044, 24, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.SourceUrl =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18068, 49, false});
            #pragma warning restore 436
            
            #line 62 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The same URL the whitelist check used.
  __w.Write(ChatWebUtility.EncodeJScriptString(_requrl));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18117, 39, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.AgentTimeZone = parseInt(\"");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18156, 19, false});
            #pragma warning restore 436
            
            #line 63 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Inserted raw inside the quoted parseInt argument. It is empty here, so the browser falls back
  // to -5.
  __w.Write(this._custtimezone);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18175, 38, true});
            #pragma warning restore 436
            __w.Write("\" || \"-5\");\r\n\t   SydeLio.VisitorStatus =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18213, 60, false});
            #pragma warning restore 436
            
            #line 64 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Empty string without a customer.
  __w.Write(ChatWebUtility.EncodeJScriptString(this.GetVisitorStatus()));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18273, 9, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18282, 54, false});
            #pragma warning restore 436
            
            #line 67 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // AgentId is emitted only when a customer with an assigned agent exists; otherwise this text
  // never assigns the property.
  if ((this.cust != null && this.cust.Agent != null)) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18336, 21, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   SydeLio.AgentId =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18357, 60, false});
            #pragma warning restore 436
            
            #line 68 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The assigned agent's UniqueId, encoded.
  __w.Write(ChatWebUtility.EncodeJScriptString(this.cust.Agent.UniqueId));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18417, 4, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18421, 5, false});
            #pragma warning restore 436
            
            #line 69 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
   }
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18426, 33, true});
            #pragma warning restore 436
            // Departments always starts as an empty array and is filled only when moreapidata is
            // true.
            __w.Write("\r\n\r\n\t   SydeLio.Departments = [];\r\n");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18459, 113, false});
            #pragma warning restore 436
            
            #line 72 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Departments are read from the portal's data manager at render time, outside the portal lock.
  if (this.moreapidata) {
     foreach (SydeLio.SupportDepartment department in this._portal.DataManager.GetDepartments()) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18572, 42, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   SydeLio.Departments.push({\r\n\t\t   Name:");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18614, 50, false});
            #pragma warning restore 436
            
            #line 74 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(ChatWebUtility.EncodeJScriptString(department.Name));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18664, 17, true});
            #pragma warning restore 436
            __w.Write(",\r\n\t\t\t  Agents: [");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 18681, 457, false});
            #pragma warning restore 436
            
            #line 75 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // onlycheck becomes true when any listed agent is online. index counts the agents written, for
  // comma placement.
  bool onlycheck = false;
			int index = 0;
			for (int i = 0; i < department.Agents.Length; i++) {
				string uid = department.Agents[i].UserId;
				// Each agent starts online unless the IP was blocked.
				bool deptonline = !ipisblocked;
				SydeLioAgent ag;
				// An agent missing from _amap is offline and is fetched through the portal cache,
				// which requires a numeric part from index 5 of its UserId.
				if (!_amap.TryGetValue(uid, out ag)) {
					deptonline = false;
					ag = _portal.GetAgentWithCache(int.Parse(uid.Substring(5)));
				}
				// Agents that cannot be found are skipped, with no comma. Example: A in _amap, B
				// found only in the cache and C not found give
				// [{Id:'A',…,Online:true},{Id:'B',…,Online:false}] and department Online true.
				// With a blocked IP, A is also false and the department reads false.
				if (ag != null) {
					if (index > 0) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19138, 1, true});
            #pragma warning restore 436
            __w.Write(",");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19139, 62, false});
            #pragma warning restore 436
            
            #line 85 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  }
					// index advances only for agents actually written.
					index++;
					if (deptonline) {
						onlycheck = true;
					}
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19201, 13, true});
            #pragma warning restore 436
            __w.Write("{\r\n\t\t\t\t  Id:\'");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19214, 14, false});
            #pragma warning restore 436
            
            #line 88 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
// uid is written raw between single quotes, without EncodeJScriptString.
__w.Write(uid);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19228, 15, true});
            #pragma warning restore 436
            __w.Write("\',\r\n\t\t\t\t\tName:");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19243, 45, false});
            #pragma warning restore 436
            
            #line 89 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The display name is encoded, unlike Id.
  __w.Write(ChatWebUtility.EncodeJScriptString(ag.DisplayName));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19288, 16, true});
            #pragma warning restore 436
            __w.Write(",\r\n\t\t\t\t\tOnline:");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19304, 32, false});
            #pragma warning restore 436
            
            #line 90 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
// Per-agent online flag as computed above.
__w.Write(deptonline ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19336, 9, true});
            #pragma warning restore 436
            __w.Write("\r\n   \t\t\t}");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19345, 5, false});
            #pragma warning restore 436
            
            #line 91 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  }
			}
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19350, 16, true});
            #pragma warning restore 436
            __w.Write("],\r\n\t\t\t  Online:");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19366, 30, false});
            #pragma warning restore 436
            
            #line 92 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // A department is online when at least one of its listed agents is.
  __w.Write(onlycheck ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19396, 12, true});
            #pragma warning restore 436
            __w.Write("\r\n   \t\t});\r\n");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19408, 13, false});
            #pragma warning restore 436
            
            #line 93 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
    }
 }
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19421, 45, true});
            #pragma warning restore 436
            // VisitorUrls is reset here, and only the short branch pushes entries.
            __w.Write("\r\n\r\n\r\n\t   SydeLio.VisitorUrls = [];\r\n\r\n\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19466, 96, false});
            #pragma warning restore 436
            
            #line 98 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Full script when Type is missing or the client's mlcv differs from monitorversion. Sync
  // requests from a client already on the current version get the short branch.
  if ((string.IsNullOrEmpty(_synctype) || (clientver != monitorversion))) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 19562, 2536, true});
            #pragma warning restore 436
            // Second resource segment: offset 557, length 2536.
            this.WriteUTF8ResourceString(__w, 557, 2536, true);
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22098, 49, false});
            #pragma warning restore 436
            
            #line 179 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
       // When the query carried a CCCustomerId, the script assigns a new client-side id only if
       // SydeLio.CCCustomerId is still unset.
       if ((string.IsNullOrEmpty(_reqcccid) == false)) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22147, 86, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   if (!SydeLio.CCCustomerId) {\r\n\t\t   SydeLio.CCCustomerId = SydeLio.NewGuid();\r\n\t   }\r\n\t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22233, 5, false});
            #pragma warning restore 436
            
            #line 183 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
            }
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22238, 126, true});
            #pragma warning restore 436
            // The full script sends neutral visitor values; the real ones come only in the short
            // branch.
            __w.Write("\r\n\r\n\t   SydeLio.VisitorDuration = 0;\r\n\t   SydeLio.VisitorEntryUrl = \"\";\r\n\t   SydeLio.VisitorReferUrl = \"\";\r\n\r\n\t   SydeLio.ShowButton =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22364, 53, false});
            #pragma warning restore 436
            
            #line 190 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Button, link and box are shown for any value except "0", including an absent setting. Each can
  // be overridden from the query through GetSetting.
  __w.Write(GetSetting("ButtonVisible") != "0" ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22417, 23, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.ShowLink =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22440, 51, false});
            #pragma warning restore 436
            
            #line 191 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(GetSetting("LinkVisible") != "0" ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22491, 22, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.ShowBox =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22513, 50, false});
            #pragma warning restore 436
            
            #line 192 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(GetSetting("BoxVisible") != "0" ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22563, 24, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.ShowSmart =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22587, 52, false});
            #pragma warning restore 436
            
            #line 193 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The smart element needs exactly "1", so it stays hidden by default.
  __w.Write(GetSetting("SmartVisible") == "1" ? "true" : "false");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22639, 22, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.UrlBase =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22661, 50, false});
            #pragma warning restore 436
            
            #line 194 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // UrlBase and SiteUrl come from the URL rebuilding in OnInit, and HomePage repeats SiteUrl.
  __w.Write(ChatWebUtility.EncodeJScriptString(this._urlbase));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22711, 22, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.SiteUrl =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22733, 50, false});
            #pragma warning restore 436
            
            #line 195 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(ChatWebUtility.EncodeJScriptString(this._siteurl));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22783, 25, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n\t   SydeLio.HomePage =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22808, 50, false});
            #pragma warning restore 436
            
            #line 197 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(ChatWebUtility.EncodeJScriptString(this._siteurl));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22858, 31, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n\t   SydeLio.NoPrivateLabel =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22889, 39, false});
            #pragma warning restore 436
            
            #line 199 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The inverse of IsCustomerPayed, which makes it false.
  __w.Write(IsCustomerPayed() ? "false" : "true");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 22928, 91, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n\r\n\t   SydeLio.LoadingHandlers.push(function (funcself) {\r\n\t\t   SydeLio_RunLoadingHandler(\'");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23019, 19, false});
            #pragma warning restore 436
            
            #line 202 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Written raw inside quotes. OnInit limits _apimode to nine fixed literals, none of which
  // contains a quote.
  __w.Write(_apimode);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23038, 51, true});
            #pragma warning restore 436
            __w.Write("\', funcself);\r\n\t\t  });\r\n\r\n\t   SydeLio.ResourcesVary =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23089, 56, false});
            #pragma warning restore 436
            
            #line 205 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Emitted from vary; empty when OnInit returned at the IP check.
  __w.Write(ChatWebUtility.EncodeJScriptString(vary.ToString()));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23145, 9, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23154, 59, false});
            #pragma warning restore 436
            
            #line 215 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Each flag is written only for its own mode; otherwise nothing is emitted and the property
  // stays unset.
  __w.Write(_apimode == "chatdialog" ? "SydeLio.IsDialog=true;" : "");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23213, 8, true});
            #pragma warning restore 436
            __w.Write("\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23221, 59, false});
            #pragma warning restore 436
            
            #line 219 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(_apimode == "design" ? "SydeLio.IsDesignMode=true;" : "");
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23280, 15, true});
            #pragma warning restore 436
            __w.Write("\r\n\r\n\t   SydeLio[\'");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23295, 19, false});
            #pragma warning restore 436
            
            #line 221 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Opens a property access on SydeLio named after the mode.
  __w.Write(_apimode);
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23314, 509, true});
            #pragma warning restore 436
            // The third resource segment, offset 3093 and length 509, continues the access opened
            // just before.
            this.WriteUTF8ResourceString(__w, 3093, 509, true);
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23823, 50, false});
            #pragma warning restore 436
            
            #line 227 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
      } else {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23873, 33, true});
            #pragma warning restore 436
            // Short update branch for a client already on the current version that sent a Type.
            __w.Write("\r\n\r\n\r\n\t   SydeLio.VisitorLocation =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23906, 62, false});
            #pragma warning restore 436
            
            #line 231 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(ChatWebUtility.EncodeJScriptString(GetVisitorLocation()));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 23968, 78, true});
            #pragma warning restore 436
            // LastLoadTime uses the browser's clock at execution, while VisitorDuration uses the
            // server's _dtnow.
            __w.Write(";\r\n\t   SydeLio.LastLoadTime = new Date().getTime();\r\n\t   SydeLio.VisitorDuration =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24046, 26, false});
            #pragma warning restore 436
            
            #line 233 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Seconds since the customer's begin time, or 0 without a customer.
  __w.Write(GetVisitorDuration());
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24072, 30, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.VisitorEntryUrl =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24102, 62, false});
            #pragma warning restore 436
            
            #line 234 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Encoded; empty without a customer.
  __w.Write(ChatWebUtility.EncodeJScriptString(GetVisitorEntryUrl()));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24164, 30, true});
            #pragma warning restore 436
            __w.Write(";\r\n\t   SydeLio.VisitorReferUrl =");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24194, 62, false});
            #pragma warning restore 436
            
            #line 235 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  __w.Write(ChatWebUtility.EncodeJScriptString(GetVisitorReferUrl()));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24256, 44, true});
            #pragma warning restore 436
            __w.Write(";\r\n\r\n\t   SydeLio.VisitorUrls = [];\r\n\r\n\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24300, 56, false});
            #pragma warning restore 436
            
            #line 240 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // One push per visited URL, each encoded; no pushes without a customer.
  foreach (string item in GetVisitorUrls()) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24356, 29, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   SydeLio.VisitorUrls.push(");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24385, 49, false});
            #pragma warning restore 436
            
            #line 241 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
__w.Write(ChatWebUtility.EncodeJScriptString(item));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24434, 8, true});
            #pragma warning restore 436
            __w.Write(");\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24442, 5, false});
            #pragma warning restore 436
            
            #line 242 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
        }
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24447, 126, true});
            #pragma warning restore 436
            // Initializes the client, then calls SydeLio_SyncToCPR only when localStorage or
            // userDataBehavior is available.
            __w.Write("\r\n\r\n\t   SydeLio_Initialize();\r\n\r\n\t   if (SydeLio.localStorage || SydeLio.userDataBehavior) {\r\n\t\t   SydeLio_SyncToCPR();\r\n\t   }\r\n\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24573, 43, false});
            #pragma warning restore 436
            
            #line 256 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // Reached only in the short branch. A server invitation flagged in OnInit is raised with the
  // routing agent's details, so cust.RoutingAgent and its Identity must be non-null whenever the
  // flag is set.
  if ((this._requestedServerInvitation)) {
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24616, 31, true});
            #pragma warning restore 436
            __w.Write("\r\n\t   SydeLio_OnServerInvitation(");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24647, 77, false});
            #pragma warning restore 436
            
            #line 258 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
  // The routing agent's identity id and its display name are encoded as separate arguments.
  __w.Write(ChatWebUtility.EncodeJScriptString(this.cust.RoutingAgent.Identity.UniqueId));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24724, 1, true});
            #pragma warning restore 436
            __w.Write(",");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24725, 72, false});
            #pragma warning restore 436
            
            #line 258 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
                                                                               __w.Write(ChatWebUtility.EncodeJScriptString(this.cust.RoutingAgent.DisplayName));
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24797, 8, true});
            #pragma warning restore 436
            __w.Write(");\r\n   \t");
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
            #pragma warning disable 436
            __PageInspector_BeginRenderTracing(new object[] {__w, "/livechat2/livechat2.aspx", 24805, 85, false});
            #pragma warning restore 436
            
            #line 259 "D:\\cloud\\talvabex\\include\\livechat2\\livechat2.aspx"
   }
   }
            
            #line default
            #line hidden
            #pragma warning disable 436
            __PageInspector_EndRenderTracing(new object[] {__w});
            #pragma warning restore 436
        }
        
        /// <summary>
        /// Runs the base setup, then wires the statics the constructor loaded into this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer is set before the tree is built, so the resource writes at
            // render time find the text.
            this.SetStringResourcePointer(global::ASP.livechat2_livechat2_aspx.__stringResource, 0);
            // Builds the control tree and installs the render delegate on this page.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_livechat2_aspx.__fileDependencies);
        }
        #pragma warning disable 1591
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1455673123;
        }
        
        /// <summary>
        /// Hands the request to the Page pipeline, which runs Init, PreRender and Render in that
        /// order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        /// <summary>
        /// Resolved once when the type is initialized. Each of the three is null when the helper
        /// type cannot be loaded, and the wrappers below then skip the call.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod =
            global::ASP.livechat2_livechat2_aspx.__PageInspector_LoadHelper("SetTraceData");


        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod =
            global::ASP.livechat2_livechat2_aspx.__PageInspector_LoadHelper("BeginRenderTracing");


        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod =
            global::ASP.livechat2_livechat2_aspx.__PageInspector_LoadHelper("EndRenderTracing");


        /// <summary>
        /// Looks up the tracing helper type by its assembly-qualified name with throwOnError false,
        /// so a missing assembly yields null instead of an exception.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {

            System.Type t = System.Type.GetType("Microsoft.WebTools.BrowserLink.Runtime.WebForms.TraceHelpers, Microsoft.WebTools.BrowserLink.Tracing, Version=16.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false);

            // A null type or a missing public method both give null, which disables the matching
            // wrapper.
            return t == null ? null : t.GetMethod(helperName);
        }


        /// <summary>
        /// Invokes the static helper with the given argument array when it was resolved, and
        /// otherwise does nothing. The begin and end wrappers below follow the same pattern, and
        /// the caller builds the array even when the call is skipped.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {

            if (global::ASP.livechat2_livechat2_aspx.__PageInspector_SetTraceDataMethod != null) {

                global::ASP.livechat2_livechat2_aspx.__PageInspector_SetTraceDataMethod.Invoke(obj: null, parameters: parameters);
            }
        }


        private void __PageInspector_BeginRenderTracing(object[] parameters) {

            if (global::ASP.livechat2_livechat2_aspx.__PageInspector_BeginRenderTracingMethod != null) {

                global::ASP.livechat2_livechat2_aspx.__PageInspector_BeginRenderTracingMethod.Invoke(obj: null, parameters: parameters);
            }
        }


        private void __PageInspector_EndRenderTracing(object[] parameters) {

            if (global::ASP.livechat2_livechat2_aspx.__PageInspector_EndRenderTracingMethod != null) {

                global::ASP.livechat2_livechat2_aspx.__PageInspector_EndRenderTracingMethod.Invoke(obj: null, parameters: parameters);
            }
        }

        /// <summary>
        /// Reference-type holder for the cached config literal; ToString returns Value, which
        /// GetConfigJson hands to the render.
        /// </summary>
        private class JsonItem {
            
            public string Value;
            
            public override string ToString() {
                return this.Value;
            }
        }

        /// <summary>
        /// Shared, compiled, case-insensitive pattern that matches anywhere in the User-Agent, so a
        /// header containing iPad counts as mobile. Both the mobile template choice and the mobile
        /// visitor filter use it.
        /// </summary>
        private static System.Text.RegularExpressions.Regex remobile = new System.Text.RegularExpressions.Regex("Android|webOS|iPhone|iPad|iPod|BlackBerry|IEMobile|Opera Mini", (System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled));
    }
}
