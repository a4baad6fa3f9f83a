/*
 * Builds a JavaScript response that sets up a live-chat widget on a host page and, on follow-up
 * requests, records the visitor's visit or invitation reply. OnInit reads the query string and
 * resolves the request mode. It then checks the referring domain, the visitor's IP and the visitor
 * filter, any of which can end the response. It copies the online agents into a map and, when a
 * Type is given, updates the shared support-agent channel under the portal lock. OnPreRender may
 * still look up the customer item for dialog mode. The render method then writes either the full
 * first-load script or a short sync block from the fields OnInit filled.
 */
#pragma warning disable 1591

namespace ASP
{
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_livechat2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Script version sent to the client. A request whose mlcv value differs from it gets the
        /// full first-load script again instead of the short sync block.
        /// </summary>
        private const int monitorversion = 3006;
        
        protected System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl HtmlControl;
        /// <summary>
        /// Set by the first constructed instance. After that, the string resource and file
        /// dependencies held in the two fields below are shared by all later instances.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private string _reqcccid;
        
        private string _requrl;
        
        /// <summary>
        /// Portal for this request, taken from the system singleton in OnInit. Almost every later
        /// step reads properties, agents or places from it.
        /// </summary>
        private global::SydeLioPortal _portal;
        
        /// <summary>
        /// Captured when the page object is created, so visitor duration is measured against the
        /// start of this request rather than the moment of rendering.
        /// </summary>
        private System.DateTime _dtnow = System.DateTime.Now;
        
        private string _siteurl;
        
        private string _urlbase;
        
        /// <summary>
        /// Normalised in OnInit to one of the known widget modes, or else to "chatbutton" or
        /// "sync". It is written into the script to pick the loading handler.
        /// </summary>
        private string _apimode;
        
        /// <summary>
        /// True when at least one agent in the support place is online. It is cleared again for
        /// blocked IPs and for the Offline filter action.
        /// </summary>
        private bool hasreadyagent;
        
        /// <summary>
        /// Query value Type. Empty means a first load; VISIT, ACCEPT or REJECT select the channel
        /// call in OnInit.
        /// </summary>
        private string _synctype;
        
        /// <summary>
        /// Status and result both start as LOADING and are replaced by the channel calls. They
        /// reach the client as SyncStatus and SyncResult.
        /// </summary>
        private string _syncstatus;
        
        private string _syncresult;
        
        private string _syncusername;
        
        private int ticks = System.Environment.TickCount;
        
        private SydeLio.AppChatIdentity identity;
        
        private SydeLio.SupportAgentChannel sac;
        
        /// <summary>
        /// Customer item for this visitor, set by a VISIT sync or by OnPreRender in dialog mode.
        /// While it is null, the visitor getters return their empty defaults.
        /// </summary>
        private SydeLio.SupportCustomerItem cust;
        
        /// <summary>
        /// Online agents keyed by unique id, compared case-insensitively. An agent found here is
        /// listed as online in the department list unless the IP is blocked.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, global::SydeLioAgent> _amap = new System.Collections.Generic.Dictionary<string, global::SydeLioAgent>(System.StringComparer.OrdinalIgnoreCase);
        
        /// <summary>
        /// First and next request timeouts written to the client. OnInit scales them by agent
        /// presence: with no agent users they become 5400 and 10800, with any agent user they
        /// become 18 and 6000.
        /// </summary>
        private int frt = 1800;
        
        private int nrt = 6000;
        
        /// <summary>
        /// Client script version read from the mlcv query value. It stays 0 when that value is
        /// absent or not a number, which forces the first-load script.
        /// </summary>
        private int clientver;
        
        /// <summary>
        /// Set only when an agent is ready and the portal's IP check rejects the address. Agents
        /// are then listed as offline.
        /// </summary>
        private bool ipisblocked;
        
        private bool _requestedServerInvitation = false;
        
        private string visitorfilteraction;
        
        private string _custtimezone = "";
        
        /// <summary>
        /// Collects culture, version and template as query-like pairs, for example
        /// "&amp;culture=en-US&amp;mlcv=3006&amp;template=". The result is sent as ResourcesVary.
        /// </summary>
        private System.Text.StringBuilder vary = new System.Text.StringBuilder();
        
        /// <summary>
        /// Shared compiled pattern for mobile user agents. It is used both for picking the mobile
        /// template and for the mobile visitor filter.
        /// </summary>
        private static System.Text.RegularExpressions.Regex remobile = new System.Text.RegularExpressions.Regex("Android|webOS|iPhone|iPad|iPod|BlackBerry|IEMobile|Opera Mini", ((System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled)));
        
        /// <summary>
        /// Stores the string resource and file dependencies in static fields on first construction.
        /// The script timeout set here is replaced by 10 seconds in OnInit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_livechat2_aspx()
        {
            this.AppRelativeVirtualPath = "~/livechat2/livechat2.aspx";
            if ((global::ASP.livechat2_livechat2_aspx.@__initialized == false))
            {
                global::ASP.livechat2_livechat2_aspx.@__stringResource = this.ReadStringResource();
                global::ASP.livechat2_livechat2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/livechat2/livechat2.aspx"});
                global::ASP.livechat2_livechat2_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlheadc()
        {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlHead @__parser = @__ctrl;
            @__ctrl.ID = "headc";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the html element with its head child. Visible is false, so its markup never
        /// reaches the response and the output stays pure script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhtmlc()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.HtmlControl = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__parser = @__ctrl;
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControlheadc();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        /// <summary>
        /// Sets the content type to text/javascript and adds the hidden html element. It then
        /// routes rendering to the custom render method, which writes all of the output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.livechat2_livechat2_aspx @__ctrl)
        {
            @__ctrl.ContentType = "text/javascript";
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlhtmlc();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the script. Everything up to the department list is always written. After that, a
        /// first load (no Type, or a client version other than monitorversion) gets settings and
        /// the mode call. A sync request instead gets visitor location, duration, URLs and the
        /// initialise call. The string-resource ranges supply the fixed script text between the
        /// written values.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n\r\n   \t// livechat by www.chatvendor.example/\r\n\r\n   \t");
            // Same condition as the branch further down. Here it only adds a marker comment to
            // first-load scripts.
            if ((string.IsNullOrEmpty(this._synctype) || this.clientver != monitorversion))
            {
                @__w.Write(" // first loading\r\n\t");
            }
            // The typeof guard sets the raw config and query only when the global object does not
            // exist yet, so a later sync response does not replace them.
            @__w.Write("\r\n   \tif(typeof(SydeLio)==\"undefined\")\r\n   \t{\r\n   \t\tSydeLio={};\r\n   \t\tSydeLio.RawConfig=");
            @__w.Write(this.GetConfigJson());
            @__w.Write(";\r\n   \t\tSydeLio.RawQuery=");
            @__w.Write(this.GetQueryJson());
            this.WriteUTF8ResourceString(@__w, 3131, 550, true);
            @__w.Write("\r\n\r\n\r\n   \tSydeLio.Version=");
            @__w.Write(monitorversion);
            @__w.Write(";\r\n   \tSydeLio.FirstRequestTimeout=");
            @__w.Write(this.frt);
            @__w.Write(";\r\n   \tSydeLio.NextRequestTimeout=");
            @__w.Write(this.nrt);
            @__w.Write(";\r\n   \tSydeLio.SyncType='");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(this._synctype));
            @__w.Write("'\r\n   \tSydeLio.SyncStatus=");
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._syncstatus));
            @__w.Write(";\r\n   \tSydeLio.SyncUserName=");
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._syncusername));
            @__w.Write(";\r\n   \tSydeLio.SyncResult=");
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._syncresult));
            @__w.Write(";\r\n   \tSydeLio.HasReadyAgents=");
            @__w.Write(this.hasreadyagent ? "true" : "false");
            @__w.Write(";\r\n   \tSydeLio.SourceUrl=");
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._requrl));
            // The time zone text is written raw. An empty value makes the client expression fall
            // back to "-5" through the || operator.
            @__w.Write(";\r\n   \tSydeLio.AgentTimeZone=parseInt(\"");
            @__w.Write(this._custtimezone);
            @__w.Write("\" || \"-5\");\r\n   \tSydeLio.VisitorStatus=");
            @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.GetVisitorStatus()));
            @__w.Write(";\r\n   \t\r\n   \t");
            // AgentId is written only when the customer item has an assigned agent.
            if (((this.cust != null) 
                        && (this.cust.Agent != null)))
            {
                @__w.Write("\r\n   \tSydeLio.AgentId=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.cust.Agent.UniqueId));
                @__w.Write(";\r\n\t");
            }
            @__w.Write("\r\n\t\r\n   \tSydeLio.Departments=[];\r\n");
            // Each department becomes an object holding its agents. Its Online flag is true when
            // any written agent is online.
            foreach (SydeLio.SupportDepartment department in this._portal.DataManager.GetDepartments())
            {
                @__w.Write("\r\n   \tSydeLio.Departments.push({\r\n   \t\tName:");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(department.Name));
                @__w.Write(",\r\n   \t\tAgents:[");
                bool onlineflag = false;
                int count = 0;
                for (int j = 0; (j < department.Agents.Length); j++)
                {
                    string agentuserid = department.Agents[j].UserId;
                    // An agent starts as online only when the visitor's IP is not blocked. It
                    // stays online only if it is found in the map of online agents.
                    bool isonline = this.ipisblocked != true;
                    global::SydeLioAgent agent;
                    // Agents not in the map are loaded through the portal cache, using the number
                    // after the first five characters of the id. If that returns null, the agent
                    // is left out and no comma is written, because count only grows for written
                    // agents.
                    if (!(this._amap.TryGetValue(agentuserid, out agent)))
                    {
                        isonline = false;
                        agent = this._portal.GetAgentWithCache(int.Parse(agentuserid.Substring(5)));
                    }
                    if ((agent != null))
                    {
                        if ((count > 0))
                        {
                            @__w.Write(",");
                        }
                        count++;
                        if (isonline)
                        {
                            onlineflag = true;
                        }
                        @__w.Write("{\r\n   \t\t\tId:'");
                        @__w.Write(agentuserid);
                        @__w.Write("',\r\n   \t\t\tName:'");
                        // The name is written inside single quotes, so apostrophes are turned into
                        // an HTML entity to keep the literal closed.
                        @__w.Write(agent.DisplayName.Replace("\'", "&apos;"));
                        @__w.Write("',\r\n   \t\t\tOnline:");
                        @__w.Write(isonline ? "true" : "false");
                        @__w.Write("\r\n   \t\t\t}");
                    }
                }
                @__w.Write("],\r\n   \t\tOnline:");
                @__w.Write(onlineflag ? "true" : "false");
                @__w.Write("\r\n   \t\t});\r\n");
            }
            @__w.Write("\r\n\r\n\t\r\n   \tSydeLio.VisitorUrls=[];\r\n\r\n\r\n\t\r\n   \t");
            if ((string.IsNullOrEmpty(this._synctype) || this.clientver != monitorversion))
            {
                this.WriteUTF8ResourceString(@__w, 3681, 2516, true);
                // When the request carried a CCCustomerId, the client is told to create a new id
                // only if it has none stored.
                if ((!(string.IsNullOrEmpty(this._reqcccid)) == true))
                {
                    @__w.Write("\r\n   \tif(!SydeLio.CCCustomerId)\r\n   \t{\r\n   \t\tSydeLio.CCCustomerId=SydeLio.NewGuid();\r\n   \t}\r\n\t");
                }
                @__w.Write("\r\n\r\n   \tSydeLio.VisitorDuration=0;\r\n   \tSydeLio.VisitorEntryUrl=\"\";\r\n   \tSydeLio.VisitorReferUrl=\"\";\r\n\r\n   \tSydeLio.ShowButton=");
                // Button, link and box are shown unless the setting is exactly "0", so a missing
                // setting shows them. The smart element is shown only when its setting is exactly
                // "1".
                @__w.Write((this.GetSetting("ButtonVisible") != "0") ? "true" : "false");
                @__w.Write(";\r\n   \tSydeLio.ShowLink=");
                @__w.Write((this.GetSetting("LinkVisible") != "0") ? "true" : "false");
                @__w.Write(";\r\n   \tSydeLio.ShowBox=");
                @__w.Write((this.GetSetting("BoxVisible") != "0") ? "true" : "false");
                @__w.Write(";\r\n   \tSydeLio.ShowSmart=");
                @__w.Write((this.GetSetting("SmartVisible") == "1") ? "true" : "false");
                @__w.Write(";\r\n   \tSydeLio.UrlBase=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._urlbase));
                @__w.Write(";\r\n   \tSydeLio.SiteUrl=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._siteurl));
                @__w.Write(";\r\n\r\n\tSydeLio.HomePage=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this._siteurl));
                @__w.Write(";\r\n\r\n   \tSydeLio.NoPrivateLabel=");
                @__w.Write((this.IsCustomerPayed() ? "false" : "true"));
                @__w.Write(";\r\n\r\n\r\n   \tSydeLio.LoadingHandlers.push(function(funcself)\r\n   \t{\r\n   \t\tSydeLio_RunLoadingHandler('");
                @__w.Write(this._apimode);
                @__w.Write("',funcself);\r\n   \t});\r\n\r\n   \tSydeLio.ResourcesVary=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.vary.ToString()));
                @__w.Write(";\r\n\r\n   \t");
                // Dialog and design modes each add one extra flag; every other mode adds nothing
                // here.
                @__w.Write((this._apimode == "chatdialog") ? "SydeLio.IsDialog=true;" : "");
                @__w.Write("\r\n   \t\r\n   \t");
                @__w.Write((this._apimode == "design") ? "SydeLio.IsDesignMode=true;" : "");
                @__w.Write("\r\n   \t\r\n   \tSydeLio['");
                @__w.Write(this._apimode);
                this.WriteUTF8ResourceString(@__w, 6197, 490, true);
            }
            else
            {
                // Sync branch. Visitor details come from the customer item and are empty or zero
                // when it is null.
                @__w.Write("\r\n\r\n\r\n   \tSydeLio.VisitorLocation=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.GetVisitorLocation()));
                @__w.Write(";\r\n   \tSydeLio.LastLoadTime=new Date().getTime();\r\n   \tSydeLio.VisitorDuration=");
                @__w.Write(this.GetVisitorDuration());
                @__w.Write(";\r\n   \tSydeLio.VisitorEntryUrl=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.GetVisitorEntryUrl()));
                @__w.Write(";\r\n   \tSydeLio.VisitorReferUrl=");
                @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.GetVisitorReferUrl()));
                @__w.Write(";\r\n\r\n   \tSydeLio.VisitorUrls=[];\r\n\r\n\r\n\r\n   \t");
                // Each URL from the customer item becomes one push call, in the item's order.
                foreach (string url in this.GetVisitorUrls())
                {
                    @__w.Write("\r\n   \tSydeLio.VisitorUrls.push(");
                    @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(url));
                    @__w.Write(");\r\n   \t");
                }
                @__w.Write("\r\n\r\n   \tSydeLio_Initialize();\r\n\r\n   \tif(SydeLio.localStorage||SydeLio.userDataBehavior)\r\n   \t{\r\n   \t\tSydeLio_SyncToCPR();\r\n   \t}\r\n\t\r\n   \t");
                // Set only in OnInit, when a VISIT sync with RSI either found a pending server
                // invite or had one granted. In both cases the customer item is non-null here. The
                // client receives the routing agent's id and display name.
                if (this._requestedServerInvitation)
                {
                    @__w.Write("\r\n   \tSydeLio_OnServerInvitation(");
                    @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.cust.RoutingAgent.Identity.UniqueId));
                    @__w.Write(",");
                    @__w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.cust.RoutingAgent.DisplayName));
                    @__w.Write(");\r\n   \t");
                }
            }
        }
        
        /// <summary>
        /// The string resource pointer must be set before the control tree is built, because the
        /// render method writes fixed script text from that resource.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_livechat2_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_livechat2_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -1455673123;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Does all request work before rendering, in this order: mode and URL, referring-domain
        /// check, URL bases, agent list, timeouts, IP check, culture and template, visitor filter,
        /// and finally, for sync requests, identity and channel update. Each early return leaves
        /// the later fields at their defaults, which the render method accepts.
        /// </summary>
        protected override void OnInit(System.EventArgs args)
        {
            base.OnInit(args);
            // Lowers the script timeout to 10 seconds and disables caching, because every response
            // carries current agent and visitor state.
            this.Server.ScriptTimeout = 10;
            this.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            this._synctype = this.Request.QueryString["Type"];
            this._syncstatus = this._syncresult = "LOADING";
            _custtimezone = "";
            this._apimode = this.Request.QueryString["apimode"];
            // A missing value and the listed modes are kept as they are. Any other value becomes
            // "chatbutton" for a first load, or "sync" when a Type is given.
            switch (this._apimode)
            {
                case null:
                case "chatbutton":
                case "chatlink":
                case "chatbox":
                case "chatapi":
                case "chatinline":
                case "chatwidget":
                case "chatdialog":
                case "design":
                    break;
                default:
                    if (string.IsNullOrEmpty(this._synctype))
                    {
                        this._apimode = "chatbutton";
                    }
                    else
                    {
                        this._apimode = "sync";
                    }
                    break;
            }
            this._portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            // The target page URL comes from the Url query value, else from the referrer, else
            // stays empty. An empty URL skips the domain check below.
            this._requrl = this.Request.QueryString["Url"];
            if (string.IsNullOrEmpty(this._requrl))
            {
                System.Uri uriReferer = this.Request.UrlReferrer;
                if ((uriReferer != null))
                {
                    this._requrl = uriReferer.AbsoluteUri;
                }
                else
                {
                    this._requrl = "";
                }
            }

            if (!string.IsNullOrEmpty(this._requrl))
            {
                // The domain whitelist applies only when SS_WhiteList is set. Hosts in it are
                // separated by semicolons and must equal the request's host exactly.
                string fromWhiteList = this._portal.GetProperty("SS_WhiteList");
                if (!string.IsNullOrEmpty(fromWhiteList) && IsCustomerPayed())
                {
                    string fromDomain = this._requrl.Split(new string[] { "://" }, 2, System.StringSplitOptions.None)[1].Split('/')[0].Split(':')[0];
                    // Hosts ending in the fixed suffix skip the whitelist. Any other host not in
                    // the list ends the response with nothing rendered.
                    if (!fromDomain.EndsWith("chatvendor.example"))
                    {
                        bool isFromValid = false;
                        foreach (var fromhost in fromWhiteList.Split(';'))
                        {
                            if (fromhost == fromDomain)
                            {
                                isFromValid = true;
                                break;
                            }
                        }

                        if (!isFromValid)
                        {
                            this.Response.End();
                        }

                    }

                }
            }
            // The URL base is the request URL without fragment or query, cut just after the last
            // slash. For example, ".../livechat2/livechat2.aspx?x=1" becomes ".../livechat2/".
            this._urlbase = ShareUtility.GetUrlString(this.Request);
            this._urlbase = this._urlbase.Split('#')[0].Split('?')[0];
            this._urlbase = this._urlbase.Substring(0, this._urlbase.LastIndexOf('/')) + '/';
            // The site URL keeps scheme and host up to the first slash after "://", then appends
            // the application path with one trailing slash. An application path of "/" gives just
            // the host followed by "/".
            this._siteurl = this._urlbase.Substring(0, this._urlbase.IndexOf('/', this._urlbase.IndexOf("://") + 3)) + (System.Web.HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + '/');
            SydeLio.ChatPlaceUser[] users;
            // Channel, agent users and visitor counter are read under the portal lock. The users
            // come back as an array, so the loop below runs after the lock is released.
            using (SydeLio.ChatLock.Lock(_portal))
            {
                this.sac = (SydeLio.SupportAgentChannel)this._portal.GetPlace("SupportAgent");
                users = _portal.GetPlace("SupportAgent").GetAllUsers();
                this._portal.AddVisitorCounter();
            }
            // Any online agent user marks agents as ready. Its agent record is loaded by the
            // number after the first five characters of its id, and is added to the map only if
            // found.
            foreach (SydeLio.ChatPlaceUser u in users)
            {
                if (string.Equals(u.OnlineStatus, "Online", System.StringComparison.OrdinalIgnoreCase))
                {
                    this.hasreadyagent = true;
                    global::SydeLioAgent onlineagent = this._portal.GetAgentWithCache(int.Parse(u.Identity.UniqueId.Substring(5)));
                    if (onlineagent != null)
                    {
                        this._amap[u.Identity.UniqueId] = onlineagent;
                    }
                }
            }
            this._reqcccid = this.Request.QueryString["CCCustomerId"];
            // With no agent users at all, the timeouts grow: 1800 becomes 5400, and the next
            // timeout becomes 10800. Otherwise the first timeout drops to 18 and the next stays at
            // 6000.
            if ((users.Length == 0))
            {
                this.frt *= 3;
                this.nrt = (this.frt * 2);
            }
            else
            {
                this.frt /= 100;
            }
            this.ipisblocked = false;
            string ipaddr = this.Request.UserHostAddress;
            string serveradd = this.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            // The forwarded-for header is used only for local requests, taking the text after its
            // last comma: "A,B" gives "B".
            if (!string.IsNullOrEmpty(serveradd) && this.Request.IsLocal)
            {
                int lio = serveradd.LastIndexOf(",");
                if (lio != -1)
                {
                    serveradd = serveradd.Substring(lio + 1);
                }
                ipaddr = serveradd;
            }
            // The IPv6 loopback is mapped to its IPv4 form before the IP check and the filter
            // lookup.
            if ((ipaddr == "::1"))
            {
                ipaddr = "127.0.0.1";
            }
            // The IP check runs only when an agent is ready. A rejected address hides agents and
            // returns before the culture, filter and sync steps, so the script is rendered with an
            // empty vary and default sync values.
            if ((this.hasreadyagent && !(_portal.DataManager.CheckIP(ipaddr))))
            {
                this.ipisblocked = true;
                this.hasreadyagent = false;
                
                return;
            }
            // A culture name is normalised through CultureInfo, and a name it rejects is kept as
            // given. No culture at all becomes en-US.
            string culture = this.FindCulture();
            if (!string.IsNullOrEmpty(culture))
            {
                try
                {
                    culture = (new System.Globalization.CultureInfo(culture)).Name;
                }
                catch
                {
                }
            }
            if (string.IsNullOrEmpty(culture))
            {
                culture = "en-US";
            }
            
            string template = this.GetSetting("InPageTemplate");
            string mtemplate = this.GetSetting("InPageTemplateMobile");
            // The mobile template replaces the normal one only when it is set, is not "0", and the
            // user agent matches the mobile pattern.
            if (!string.IsNullOrEmpty(mtemplate) && mtemplate != "0" && remobile.IsMatch(this.Request.UserAgent))
            {
                template = mtemplate;
            }
            vary.Append("&culture=" + culture);
            vary.Append("&mlcv=" + monitorversion);
            vary.Append("&template=" + template);

            // The filter runs only when SS_VisitorFilterSet is "1". Otherwise the action stays
            // null and no filtering applies.
            if (_portal.GetProperty("SS_VisitorFilterSet") == "1")
            {
                visitorfilteraction = GetVisitorFilterAction(ipaddr);
            }

            // Disable ends the response at once. Offline keeps the script but shows no ready
            // agents.
            if (visitorfilteraction == "Disable")
            {
                this.Response.End();
            }

            if (visitorfilteraction == "Offline")
            {
                this.hasreadyagent = false;
            }

            // First loads stop here. Any other non-empty filter action ends only sync requests,
            // which the next check does.
            if (string.IsNullOrEmpty(this._synctype))
            {
                return;
            }

            if (!string.IsNullOrEmpty(visitorfilteraction))
            {
                this.Response.End();
            }

            // A missing or non-numeric mlcv leaves clientver at 0, so the render method sends the
            // full first-load script.
            string mlcv = this.Request.QueryString["mlcv"];
            if (!string.IsNullOrEmpty(mlcv))
            {
                int.TryParse(mlcv, out this.clientver);
            }

            // The visitor id is "Guest:" plus the CCCustomerId parsed as a GUID and written in its
            // default hyphenated form.
            System.Guid guid = new System.Guid(this._reqcccid);
            
            string userid = "Guest:" + guid.ToString();
            string queryuserkey = this.Request.QueryString["UserKey"];
            string username = this.Request.QueryString["Name"];
            string email = this.Request.QueryString["Email"];
            string department = this.Request.QueryString["Department"];
            string browser = SydeLio.ChatWebUtility.GetBrowser();
            string platform = SydeLio.ChatWebUtility.GetPlatform();
            // A UserKey is decrypted first when the mode is Basic. If the result is shorter than
            // 40 characters, it replaces the guest id as "Guest:@" plus the key; longer keys leave
            // the id unchanged.
            if (!string.IsNullOrEmpty(queryuserkey))
            {
                string mode = this._portal.GetProperty("UserKeyEncryptMode");
                if (mode == "Basic")
                {
                    queryuserkey = Utility.BasicDecrypt(queryuserkey, this._portal.GetProperty("UserKeyEncryptBasicKey"));
                }

                if (queryuserkey.Length < 40)
                {
                    userid = "Guest:@" + queryuserkey;
                }
            }

            // getting user name from cookies 
            if (string.IsNullOrEmpty(username))
            {
                System.Web.HttpCookie cookieVal = this.Context.Request.Cookies["CCLSGN"];

                if (cookieVal != null)
                {
                    username = System.Web.HttpUtility.UrlDecode(cookieVal.Value);
                }
            }

            // if not user found, then creating new user name 
            if (string.IsNullOrEmpty(username))
            {
                // The fallback name is the id up to its first hyphen, with ':' turned into '_'.
                // For example, "Guest:1a2b3c4d-..." gives "Guest_1a2b3c4d", while a key-based id
                // without hyphens keeps all of its text.
                username = userid;
                int idx = username.IndexOf('-');
                if (idx != -1)
                {
                    username = username.Substring(0, idx);
                }
                username = username.Replace(':', '_');
            }


            // The identity pairs the display name with the id and IP address. It is passed to the
            // visit call and to GetCustomerItem below.
            this.identity = new SydeLio.AppChatIdentity(username, true, userid, ipaddr);
            
            string referrer = this.Request.QueryString["Referrer"];
            string question = this.Request.QueryString["Question"];
            string customdata = this.Request.QueryString["CustomData"];
            string productname = this.Request.QueryString["ProductName"];
            string productkey = this.Request.QueryString["ProductKey"];
            string contextdata = this.Request.QueryString["ContextData"];
            string screensize = this.Request.QueryString["ScreenSize"];
            string pagetitle = this.Request.QueryString["PageTitle"];

            string agent = this.Request.UserAgent;

            // Requests whose user agent contains Googlebot return before any channel update, so no
            // visit, accept or reject is recorded for them.
            if (agent != null && agent.Contains("bot") && agent.Contains("Googlebot"))
            {
                return;
            }

            // All channel changes run under the portal lock. The sync user name is set first, so
            // it is rendered even when no Type branch matches.
            using (SydeLio.ChatLock.Lock(_portal))
            {
                this._syncusername = username;
                if (_synctype == "VISIT")
                {
                    // The visit call returns the new status and fills the result through ref. The
                    // customer item is read back afterwards for the render method.
                    this._syncstatus = this.sac.HandleCustomerVisit(this.identity, username, ipaddr, culture, platform, browser, this._requrl, referrer, email, question, customdata, productname, productkey, contextdata, agent, screensize, pagetitle, ref this._syncresult);
                    this.cust = this.sac.GetCustomerItem(this.identity);                                            


                    // RSI asks for a server invitation. A pending invite is activated and flagged.
                    // A visitor in READY status instead gets a request for the RSI department,
                    // where "1" means no department.
                    if (!string.IsNullOrEmpty(this.Request.QueryString["RSI"]))
                    {
                        if (this.cust.Status == "SERVERINVITE")
                        {
                            this._requestedServerInvitation = true;
                            this.cust.SetActive();
                            this.sac.Manager.UpdatePlaceItem(this.cust);
                        }
                        else if ((this._syncstatus == "READY"))
                        {
                            string deptname = this.Request.QueryString["RSI"];
                            if ((deptname == "1"))
                            {
                                deptname = null;
                            }
                            this.cust.Department = deptname;
                            this._requestedServerInvitation = this.sac.RequestServerInvitation(this.cust);
                        }
                    }
                    else
                    {
                        // Without RSI, a pending server invite is reset to a plain visit, and the
                        // item is updated in the channel.
                        if (_synctype == "VISIT")
                        {
                            if ((this.cust.Status == "SERVERINVITE"))
                            {
                                this.cust.Status = "VISIT";
                                this.cust.SetActive();
                                this.sac.Manager.UpdatePlaceItem(this.cust);
                            }
                        }
                    }

                }
                // Accept and reject look up the visitor by the guest id rather than the identity.
                // Their returned status is stored the same way as a visit's.
                if (_synctype == "ACCEPT")
                {
                    this._syncstatus = this.sac.HandleCustomerAcceptInvite(userid, ref this._syncresult);
                }
                if ((_synctype == "REJECT"))
                {
                    this._syncstatus = this.sac.HandleCustomerRejectInvite(userid, ref this._syncresult);
                }
            }
        }
        
        /// <summary>
        /// Returns the first non-empty culture from: the culture query value, the lang query value,
        /// the CustomCulture portal property, then the first browser language up to any space. A
        /// missing language list is caught, and null means none was found.
        /// </summary>
        private string FindCulture()
        {
            string culture;
            culture = this.Request.QueryString["culture"];
            if (!string.IsNullOrEmpty(culture))
            {
                return culture;
            }
            culture = this.Request.QueryString["lang"];
            if (!string.IsNullOrEmpty(culture))
            {
                return culture;
            }
            culture = this._portal.GetProperty("CustomCulture");
            if (!string.IsNullOrEmpty(culture))
            {
                return culture;
            }
            try
            {
                culture = this.Request.UserLanguages[0].Split(' ')[0];
            }
            catch
            {
            }
            if (!string.IsNullOrEmpty(culture))
            {
                return culture;
            }
            return null;
        }
        
        /// <summary>
        /// Decides the filter action for a visitor. The visitor matches when the mobile filter is
        /// on and the agent is mobile, else by browser language, else by IP country. In WhiteList
        /// mode a match returns null; in any other mode a non-match returns null. Otherwise the
        /// configured action is returned, with Disable as the default.
        /// </summary>
        private string GetVisitorFilterAction(string ipaddr)
        {
            try
            {

                bool match = false;
                if (this._portal.GetProperty("SS_VisitorFilterMobile") == "1" && remobile.IsMatch(this.Request.UserAgent))
                {
                    match = true;
                }

                if (!match)
                {
                    string langfilter = this._portal.GetProperty("SS_VisitorFilterCulture");
                    if (!string.IsNullOrEmpty(langfilter))
                    {
                        string userlang = null;
                        if (Request.UserLanguages != null && Request.UserLanguages.Length > 0)
                        {
                            userlang = Request.UserLanguages[0];
                            if (userlang != null)
                            {
                                // Only the first language tag is used, cut at ';' or ',' and
                                // trimmed: "en-GB;q=0.8" gives "en-GB".
                                userlang = userlang.Split(new char[] { ';', ',' })[0].Trim();
                            }
                        }

                        if (userlang != null && userlang.Length >= 2)
                        {
                            string userlang2 = userlang.Substring(0, 2);
                            // Filter entries are split on ',' or '|', and entries shorter than two
                            // characters are skipped. An entry matches the full tag, or, when it
                            // has exactly two letters, the tag's first two: "fr|en" matches
                            // "en-GB" through "en". Reassigning langfilter does not affect the
                            // loop, which runs over the split array.
                            foreach (string item in langfilter.Split(new char[] { ',', '|' }))
                            {
                                langfilter = item.Trim();
                                if (langfilter.Length >= 2)
                                {
                                    if (string.Equals(langfilter, userlang, System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        match = true;
                                        break;
                                    }
                                    if (langfilter.Length == 2 && string.Equals(langfilter, userlang2, System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        match = true;
                                        break;
                                    }
                                }
                            }


                        }
                    }

                }



                if (!match)
                {
                    string countryfilter = this._portal.GetProperty("SS_VisitorFilterCountry");
                    if (!string.IsNullOrEmpty(countryfilter))
                    {
                        // The country filter compares against the IP lookup's country code. It is
                        // skipped when there is no lookup data or no code.
                        SydeLio.IPData ipdata = SydeLio.IPData.FindIPData(ipaddr);

                        if (ipdata != null && !string.IsNullOrEmpty(ipdata.CountryCode))
                        {
                            foreach (string item in countryfilter.Split(new char[] { ',', '|' }))
                            {
                                countryfilter = item.Trim();
                                if (countryfilter.Length >= 2)
                                {
                                    if (string.Equals(ipdata.CountryCode, countryfilter, System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        match = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                string mode = this._portal.GetProperty("SS_VisitorFilterMode");

                if (mode == "WhiteList")
                {
                    if (match)
                    {
                        return null;
                    }
                }
                else
                {
                    if (!match)
                    {
                        return null;
                    }
                }

                string action = this._portal.GetProperty("SS_VisitorFilterAction");
                if (string.IsNullOrEmpty(action))
                {
                    action = "Disable";
                }
                return action;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and treated as no filter action, so the visitor is not
                // filtered.
                SydeLio.ChatSystem.Instance.LogException(ex);
                return null;
            }
        }
        
        /// <summary>
        /// In dialog mode with a CCCustomerId and no customer item from a sync, the item is looked
        /// up by the guest id, so the rendered status and agent reflect the existing chat.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (((this.cust == null) 
                        && ((this._apimode == "chatdialog") && !string.IsNullOrEmpty(this._reqcccid))))
            {
                this.cust = this.sac.FindCustomerItem(("Guest:" + this._reqcccid));
            }
        }
        
        /// <summary>
        /// Copies the customer item's URLs into a string array. An exception while enumerating is
        /// swallowed, and the URLs read so far are returned.
        /// </summary>
        public System.Collections.IEnumerable GetVisitorUrls()
        {
            if ((this.cust == null))
            {
                return new string[0];
            }
            System.Collections.ArrayList aryUrls = new System.Collections.ArrayList();
            try
            {
                foreach (string url in this.cust.Urls)
                {
                    aryUrls.Add(url);
                }
            }
                    catch
                    {}
            return ((string[])(aryUrls.ToArray(typeof(string))));
        }
        
        public string GetVisitorLocation()
        {
            if ((this.cust == null))
            {
                return "";
            }
            SydeLio.IPData ip = this.cust.IPData;
            if ((ip == null))
            {
                return "";
            }
            // Joins country code, country name, region code, region name and city with '|'. The
            // result always has five fields, even when some are empty.
            return (((((((ip.CountryCode + "|") 
                            + (ip.CountryName + "|")) 
                            + (ip.RegionCode + "|")) 
                            + (ip.RegionName + "|")) 
                            + ip.City)));
        }
        
        public string GetVisitorStatus()
        {
            if ((this.cust == null))
            {
                return "";
            }
            return this.cust.Status;
        }
        
        public int GetVisitorDuration()
        {
            if ((this.cust == null))
            {
                return 0;
            }
            // Whole seconds from the customer's begin time to the request start captured in
            // _dtnow.
            return ((int)((this._dtnow - this.cust.BeginTime).TotalSeconds));
        }
        
        public string GetVisitorEntryUrl()
        {
            if ((this.cust == null))
            {
                return "";
            }
            return this.cust.EntryUrl;
        }
        
        public string GetVisitorReferUrl()
        {
            if ((this.cust == null))
            {
                return "";
            }
            return this.cust.Referrer;
        }
        
        /// <summary>
        /// A non-empty query-string value overrides the portal property of the same name, so a host
        /// page can change display settings per request.
        /// </summary>
        public string GetSetting(string name)
        {
            string value = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            return this._portal.GetProperty(name);
        }
        
        /// <summary>
        /// The config JSON is cached per portal customer id with a 70-second sliding expiration. An
        /// entry is therefore rebuilt only after 70 seconds pass without a request for that key.
        /// </summary>
        public string GetConfigJson()
        {
            string cachekey = "mlc-" + this._portal.CustomerId + "-config-json";
            JsonItem item = this.Context.Cache[cachekey] as JsonItem;
            if (item == null)
            {
                item = new JsonItem();
                item.Value = this.GetConfigJsonCore();
                this.Context.Cache.Insert(cachekey, item, null, System.Web.Caching.Cache.NoAbsoluteExpiration, System.TimeSpan.FromSeconds(70), System.Web.Caching.CacheItemPriority.High, null);
            }
            return item.ToString();
        }

        /// <summary>
        /// Wrapper stored in the cache; its ToString returns the JSON text.
        /// </summary>
        private class JsonItem
        {
            public string Value;
            public override string ToString()
            {
                return Value;
            }

        }


        /// <summary>
        /// Builds an object literal from the portal properties. Keys starting with UserKey,
        /// IdlePolicy, Reports or SS_ are skipped, and so are the listed private keys unless
        /// IsCustomerPayed is true. Keys are written unquoted and values are encoded as script
        /// strings. Count starts at -1, so the first written entry gets no comma.
        /// </summary>
        private string GetConfigJsonCore()
        {
            int count = -1;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            System.Collections.Hashtable items = this._portal.LoadProperties();
            foreach (string key in items.Keys)
            {
                if (key.StartsWith("UserKey") || key.StartsWith("IdlePolicy") || key.StartsWith("Reports") || key.StartsWith("SS_"))
                {
                    continue;
                }
                switch (key)
                {
                    case "FeedbackMailAddress":
                    case "InlineTriggerMCPA":
                    case "PrivateChatUrl":
                    case "PrivateIconUrl":
                    case "PrivatePoweredByHTML":
                    case "PrivateHeaderHTML":
                        if (this.IsCustomerPayed() != true)
                        {
                            continue;
                        }
                        break;
                }
                count++;
                if ((count > 0))
                {
                    sb.Append(",");
                }
                sb.Append(key);
                sb.Append(":");
                sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(((string)(items[key]))));
            }
            sb.Append("}");
            return sb.ToString();
        }
        
        public bool IsCustomerPayed()
        {
            return true; 
        }
        
        /// <summary>
        /// Turns the query string into an object literal with quoted, encoded keys and encoded
        /// values. Empty values are skipped, and starting count at -1 keeps a comma off the first
        /// entry.
        /// </summary>
        private string GetQueryJson()
        {
            int count = -1;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            System.Collections.Specialized.NameValueCollection qs = this.Request.QueryString;
            foreach (string key in qs.Keys)
            {
                string value = qs[key];
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                count++;
                if ((count > 0))
                {
                    sb.Append(",");
                }
                sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(key, true));
                sb.Append(":");
                sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(value));
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}

#pragma warning restore 1591
