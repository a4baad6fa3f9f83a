/*
 * Serves a live-chat page request by working out the API mode, the visitor's identity, the
 * culture, the template and the agent availability from the query string, the cookies and the
 * portal properties. OnInit does all of this in order. It can end the response early for a host
 * not on the whitelist or for a filtered visitor. For a sync request it records the visit, or the
 * accept or reject of an invite, on the SupportAgent channel under the portal lock. OnPreRender
 * and the public getters then expose the resulting customer item, the settings and the config JSON
 * to the page markup.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using SydeLio;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Caching;


public class livechat2_livechat2 : System.Web.UI.Page
{
 	protected const int monitorversion=3006;
	/// <summary>
	/// Captured once when the page object is created, so every duration computed during this
	/// request uses the same instant.
	/// </summary>
	private DateTime _dtnow = DateTime.Now;

	protected HtmlHead headc;
	protected HtmlGenericControl htmlc;

	protected string _reqcccid;
	protected string _requrl;
	protected SydeLioPortal _portal;
	protected string _siteurl;
	protected string _urlbase;
	protected string _apimode;
	protected bool hasreadyagent;
	protected string _synctype;
	protected string _syncstatus;
	protected string _syncresult;
	protected string _syncusername;
	private AppChatIdentity identity;
	private SupportAgentChannel sac;
	protected SupportCustomerItem cust;
	protected int clientver;
	protected bool ipisblocked;
	protected bool _requestedServerInvitation;
	private string visitorfilteraction;

	protected override void OnInit(EventArgs args)
	{
		base.OnInit(args);

		Server.ScriptTimeout = 10;
		Response.Cache.SetCacheability(HttpCacheability.NoCache);

		// A non-empty Type marks a sync request; an empty one means the page only renders the
		// button and returns before any visitor is tracked.
		_synctype=Request.QueryString["Type"];
 		_syncstatus=_syncresult="LOADING";
		_custtimezone="";//optional as EST


		_apimode=Request.QueryString["apimode"];


		//apimode =  chatbutton	chatlink	chatbox	chatapi	chatinline	chatwidget	chatdialog	design	sync

		switch(_apimode)
		{
		case "chatbutton":
		case "chatlink":
		case "chatbox":
		case "chatapi":
		case "chatinline":
		case "chatwidget":
		case "chatdialog":
		case "design":
			break;
		// An unknown or missing apimode becomes "chatbutton" for a plain load, or "sync" when a
		// Type is present.
		default:
			if(string.IsNullOrEmpty(_synctype))
			{
				_apimode="chatbutton";
			}
			else
			{
				_apimode="sync";
			}
			break;
		}


		_portal=SydeLioSystem.Instance.GetOrCreatePortal();


		if (_apimode == "chatdialog")
		{
			if (Request.QueryString["Mode"] == "Popup")
			{
				if (_portal.GetProperty("UIPopupMode") == "Classic")
				{
				}
			}
			else
			{
				if (_portal.GetProperty("UIDialogMode") == "Modern")
				{
				}
			}
		}

		// _requrl
		_requrl =Request.QueryString["Url"];
		if (string.IsNullOrEmpty(_requrl)){
			var urlreferrer=Request.UrlReferrer;
			if (urlreferrer != null)	_requrl=urlreferrer.AbsoluteUri;
			else	_requrl="";
		}

		// visit url verification
		if (!string.IsNullOrEmpty(_requrl)) {
			string whitelist = _portal.GetProperty("SS_WhiteList");

			// IsCustomerPayed returns true, so the whitelist check runs whenever SS_WhiteList is
			// non-empty.
			if (!string.IsNullOrEmpty(whitelist) && this.IsCustomerPayed())
			{
				string vhost = _requrl.Split(new string[] { "://" }, 2, StringSplitOptions.None)[1];
				string r = vhost.Split('/')[0];
				string shost = r.Split(':')[0];

				// Hosts ending in this fixed suffix skip the whitelist; any other host must equal
				// one of the ';'-separated entries exactly, or the response ends.
				if (!shost.EndsWith("chatvendor.example"))
				{
					bool matched = false;

					foreach (string host in whitelist.Split(';'))
					{
						if (host == shost)
						{
							matched = true;
							break;
						}
					}

					if (!matched)
						Response.End();
				}
			}
		}


		_urlbase = ShareUtility.GetUrlString(Request);

		//随需应变，修改通过 页面地址url 来确定 _siteurl
		var urlparts = _urlbase.Split('#');
		var urlnohash = urlparts[0];
		var queryparts = urlnohash.Split('?');
		var urlpath = queryparts[0];
		_urlbase = urlpath;

		_urlbase= _urlbase.Substring(0, _urlbase.LastIndexOf('/')) + '/';

		// Site URL is the scheme and host, up to the first '/' after "://", plus the application's
		// virtual path with one trailing '/'.
		_siteurl = _urlbase.Substring(0, _urlbase.IndexOf('/', _urlbase.IndexOf("://") + 3))
						+ HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + '/';
						
		

		//Monitor			
		ChatPlaceUser[] agents;
		// Reads the agent list and bumps the visitor counter while holding the portal lock; the
		// snapshot array is then scanned outside the lock.
		using (ChatLock.Lock(_portal))
		{
			sac=(SupportAgentChannel)_portal.	GetPlace("SupportAgent");

			agents=sac.GetAllUsers();

			_portal.AddVisitorCounter();
		}

		foreach(var a in agents)
		{
			// Any agent whose status is "Online", in any case, makes hasreadyagent true. The first
			// five characters of UniqueId are skipped and the rest is parsed as the id passed to
			// GetAgentWithCache.
			if(string.Equals(a.OnlineStatus, "Online", StringComparison.OrdinalIgnoreCase))
			{
				hasreadyagent=true;
				SydeLioAgent agent = _portal.GetAgentWithCache(int.Parse(a.Identity.UniqueId.Substring(5)));
				if (agent != null)
				{
					_amap[a.Identity.UniqueId] = agent; 
				}
			}
		}

		_reqcccid = Request.QueryString["CCCustomerId"];

		// With no agents, frt goes from 1800 to 5400 and nrt becomes 10800; otherwise frt becomes
		// 18 and nrt stays 6000.
		if (agents.Length == 0)
		{
			frt *= 3;
			nrt = frt * 2;
		}
		else
		{
			frt /= 100;
		}
		

		string eip=Request.UserHostAddress;
		string cltip=Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
		//X-Forwarded-For: client1, proxy1, proxy2
		if(!string.IsNullOrEmpty(cltip) && Request.IsLocal) {
			int r = cltip.LastIndexOf(",");
			if (r != -1) {
				cltip = cltip.Substring(r + 1);
			}
			eip=cltip;
		}

		// The IP check runs only when an agent is online. A blocked IP clears hasreadyagent and
		// skips everything after, including the culture, filter and sync steps.
		if (hasreadyagent && !_portal.DataManager.CheckIP(eip))
		{
			ipisblocked = true;
			hasreadyagent = false;
			return;
		}

		// evaluate culture
		string culture=FindCulture();
		// Valid culture names are normalized through CultureInfo. An invalid name is kept as
		// given, because the exception is ignored, and only an empty result falls back to "en-US".
		if( ! string.IsNullOrEmpty(culture)) {
			try {
				culture=new System.Globalization.CultureInfo(culture).Name;
			} catch {}
		}
		if(string.IsNullOrEmpty(culture))	culture="en-US";

		string tpl = GetSetting("InPageTemplate");
		string tplmbl = GetSetting("InPageTemplateMobile");

		// The mobile template replaces the normal one only when it is set, is not "0", and the
		// user agent matches remobile.
		if (!string.IsNullOrEmpty(tplmbl) && tplmbl != "0")
		{
			if (remobile.IsMatch(Request.UserAgent))
			{
				tpl = tplmbl;
			}
		}

		vary.Append("&culture=" + culture);
		vary.Append("&mlcv=" + monitorversion);
		vary.Append("&template=" + tpl);

		if (_portal.GetProperty("SS_VisitorFilterSet") == "1")
		{
			visitorfilteraction = GetVisitorFilterAction(eip);            
		}

		// "Disable" ends the response and "Offline" hides agent availability. On a sync request,
		// any filter action at all ends the response below.
		if (visitorfilteraction == "Disable")
		{
			Response.End();
		}
		if (visitorfilteraction == "Offline")
		{
			hasreadyagent = false;
		}

		if(string.IsNullOrEmpty(_synctype))
		{
			return;	// sync device for cc-webchat only
		}

		if (!string.IsNullOrEmpty(visitorfilteraction))
		{
			Response.End();
		}



		string cltver = Request.QueryString["mlcv"];
		if (!string.IsNullOrEmpty(cltver)) {
			int.TryParse(cltver, out this.clientver);
		}



		// The visitor id is "Guest:" followed by the CCCustomerId GUID in its standard hyphenated
		// form.
		var b64=new System.Guid(_reqcccid);
		string cid="Guest:"+b64.ToString();

		//cid; if the value of UserKey is "key", then cid will be "Guest:@key"
		string userkey=Request.QueryString["UserKey"];

		string userdisplayname=Request.QueryString["Name"];
		string _email = Request.QueryString["Email"];
		string _dept = Request.QueryString["Department"];

		string browser=ChatWebUtility.GetBrowser();
		string platform=ChatWebUtility.GetPlatform();


		// A user key is decrypted first when the mode is "Basic". Only a result shorter than 40
		// characters replaces the id, giving "Guest:@" plus the key.
		if(!string.IsNullOrEmpty(userkey)) {
			var usermode=this._portal.GetProperty("UserKeyEncryptMode");
			if(usermode=="Basic") {
				userkey=Utility.BasicDecrypt(userkey, this._portal.GetProperty("UserKeyEncryptBasicKey"));
			}
			if(userkey.Length<40) {// GUID
				cid="Guest:@"+userkey;
			}
		}


		if(string.IsNullOrEmpty(userdisplayname)) {
			var cook=this.Context.Request.Cookies["CCLSGN"];
			if(cook!=null) {
				userdisplayname=HttpUtility.UrlDecode(cook.Value);
			}
		}

		// With no Name query value or CCLSGN cookie, the display name is derived from the id. It
		// is cut at the first '-' and ':' becomes '_', so "Guest:1b4e28ba-..." becomes
		// "Guest_1b4e28ba".
		if(string.IsNullOrEmpty(userdisplayname)) {
			userdisplayname=cid;
			var i=userdisplayname.IndexOf('-');
			if(i!=-1) {
				userdisplayname=userdisplayname.Substring(0,i);
			}
			userdisplayname=userdisplayname.Replace(':', '_');
		}

		identity=new AppChatIdentity(userdisplayname, true, cid, eip);

		// Sync
		string referrer=Request.QueryString["Referrer"];
		string question=Request.QueryString["Question"];
		string customdata=Request.QueryString["CustomData"];


		string _prodname=Request.QueryString["ProductName"];
		string _prodkey=Request.QueryString["ProductKey"];
		string _ctxdata=Request.QueryString["ContextData"];

		string _scrnsize=Request.QueryString["ScreenSize"];
		string _pgtitle=Request.QueryString["PageTitle"];

		string ua = Request.UserAgent;
		// Requests whose user agent contains "Googlebot" return here, so they are never recorded
		// as visits.
		if (ua != null && ua.Contains("bot") && ua.Contains("Googlebot"))
		{
			return;
		}


		using(ChatLock.Lock(_portal))
		{
			_syncusername=userdisplayname;

			//visit 通用
			if (_synctype == "VISIT")
			{
				_syncstatus=this.sac.HandleCustomerVisit(identity, userdisplayname, eip, culture, platform, browser,
													_requrl, referrer, _email, question, customdata,
													_prodname, _prodkey, _ctxdata,
													ua,
													_scrnsize,_pgtitle, ref _syncresult);
				
				// Fetched right after the visit is handled, so the RSI logic below sees the
				// customer's current status.
				cust = this.sac.GetCustomerItem(this.identity);

				#region ?RSI=1|agent-id|department
				if (!string.IsNullOrEmpty(Request.QueryString["RSI"]))
				{
					// A customer already in SERVERINVITE only has its activity refreshed.
					// Otherwise a READY visit requests a server invitation, with the RSI value as
					// department and "1" meaning none.
					if (cust.Status == "SERVERINVITE")
					{
						//已经处在SERVERINVITE状态，并且经过了SyncFromClient，等待用户响应中，不再做任何操作
						this._requestedServerInvitation = true;
						//2.8因为自动邀请失败后，处在此状态
						cust.SetActive();
						this.sac.Manager.UpdatePlaceItem(cust);
					}
					else if (_syncstatus == "READY")
					{
						string _agentkey = Request.QueryString["RSI"];
						if (_agentkey == "1") _agentkey = null;
						cust.Department = _agentkey;
						this._requestedServerInvitation = this.sac.RequestServerInvitation(this.cust);
					}
				}
				#endregion
				else
				{
					//复位
					if (this._synctype == "VISIT" && this.cust.Status == "SERVERINVITE")
					{
						cust.Status = "VISIT";
						cust.SetActive();
						this.sac.Manager.UpdatePlaceItem(cust);
					}
				}
			}

			//AccetInvite ccwebchat专用
			if (_synctype == "ACCEPT")
			{
				_syncstatus = sac.HandleCustomerAcceptInvite(cid, ref _syncresult);
			}

			//RejectInvite ccwebchat专用
			if (_synctype == "REJECT")
			{
				_syncstatus=sac.HandleCustomerRejectInvite(cid, ref _syncresult);
			}			
			
		}
	}


	/// <summary>
	/// Checks the culture query value, then lang, then the portal's CustomCulture, then the first
	/// browser language up to any space, and returns null when all are empty.
	/// </summary>
	string FindCulture()
	{
		string cul=Request.QueryString["culture"];

		if(!string.IsNullOrEmpty(cul))	return cul;

		cul=Request.QueryString["lang"];

		if(!string.IsNullOrEmpty(cul))	return cul;

		cul=_portal.GetProperty("CustomCulture");

		if(!string.IsNullOrEmpty(cul))	return cul;

		try {
			cul=Request.UserLanguages[0].Split(' ')[0];
		} catch { }

		if(!string.IsNullOrEmpty(cul))	return cul;

		return null;
	}


	/// <summary>
	/// Tests the mobile, language and country rules in that order and stops at the first match. In
	/// "WhiteList" mode a match returns the action, and in any other mode a non-match does. The
	/// action defaults to "Disable", and null means no action; exceptions are logged and also give
	/// null.
	/// </summary>
	string GetVisitorFilterAction(string ipaddr)
	{
		try
		{
			bool matched = false;

			if (_portal.GetProperty("SS_VisitorFilterMobile") == "1")
			{
				if (remobile.IsMatch(Request.UserAgent))
					matched = true;
			}

			if(!matched) {
				string item=_portal.GetProperty("SS_VisitorFilterCulture");
				if(!string.IsNullOrEmpty(item)) {
					string ulang=null;
					var ulangs=Request.UserLanguages;
					if(ulangs!=null && ulangs.Length>0) {
						ulang=ulangs[0];
						if(ulang!=null) {
							// The first browser language is cut at ';' or ','. Entries compare
							// against it whole, and two-letter entries also compare against its
							// first two characters, so "en" matches "en-US" but "en-GB" does not.
							ulang=ulang.Split(';', ',')[0].Trim();
						}
					}
					if(ulang!=null && ulang.Length>=2) {
						string lang=ulang.Substring(0, 2);
						foreach(var c in item.Split(',', '|')) {
							item=c.Trim();
							if(item.Length>=2) {
								if(string.Equals(item, ulang, System.StringComparison.OrdinalIgnoreCase)) {
									matched=true;
									break;
								}
								if(item.Length==2 && string.Equals(item, lang, System.StringComparison.OrdinalIgnoreCase)) {
									matched=true;
									break;
								}
							}
						}
					}
				}
			}

			if(!matched) {
				string ipareas=_portal.GetProperty("SS_VisitorFilterCountry");
				if(!string.IsNullOrEmpty(ipareas)) {
					// Country rules apply only when the IP lookup yields a country code; entries
					// shorter than two characters are ignored.
					var ipdata=IPData.FindIPData(ipaddr);
					if(ipdata!=null && !string.IsNullOrEmpty(ipdata.CountryCode)) {
						foreach(var c in ipareas.Split(',','|')) {
							ipareas=c.Trim();
							if(ipareas.Length>=2 && string.Equals(ipdata.CountryCode, ipareas, System.StringComparison.OrdinalIgnoreCase)) {
								matched=true;
								break;
							}
						}
					}
				}
			}

			string mode=_portal.GetProperty("SS_VisitorFilterMode");
			if(mode=="WhiteList" ? matched : !matched) {
				string action=_portal.GetProperty("SS_VisitorFilterAction");
				if(string.IsNullOrEmpty(action))	action="Disable";
				return action;
			}
		}
		catch (Exception x) {
			ChatSystem.Instance.LogException(x);
		}

		return null;
	}

	protected override void OnPreRender(EventArgs e) {
		base.OnPreRender(e);

		// For chatdialog pages with no sync step, the customer is looked up by "Guest:" plus the
		// raw CCCustomerId so the getters can still report it.
		if(cust==null && _apimode=="chatdialog" && !string.IsNullOrEmpty( _reqcccid)) {
			cust=sac.FindCustomerItem("Guest:" + _reqcccid);
		}
	}


	public System.Collections.IEnumerable GetVisitorUrls()
	{
		if(cust==null)	return new string[0];

		System.Collections.ArrayList array=new System.Collections.ArrayList();
		// An exception while enumerating Urls is swallowed, and the URLs copied before it are
		// still returned.
		try {
		foreach(string v in cust.Urls) {
			array.Add(v);
		}
		} catch { }

		return (string[])array.ToArray(typeof(string));
	}


	public string GetVisitorLocation()
	{
		if(cust==null)	return "";

		var data=cust.IPData;
		if(data==null)	return "";

		// countryCode|countryName|regionCode|region|city
		return data.CountryCode + "|" + data.CountryName + "|" + data.RegionCode + "|" + data.RegionName + "|" + data.City;
	}

	public string GetVisitorStatus()
	{
		if(cust==null)	return "";

		return cust.Status;
	}


	public int GetVisitorDuration()
	{
		if (cust == null) {
			return 0;
		}

		// Whole seconds between the page's creation time and the customer's begin time, with the
		// fraction truncated.
		return (int)(_dtnow - cust.BeginTime).TotalSeconds;
	}


	public string GetVisitorEntryUrl()
	{
		if(cust==null)	return "";

		return cust.EntryUrl;
	}

	public string GetVisitorReferUrl()
	{
		if(cust==null)	return "";

		return cust.Referrer;
	}

	public string GetSetting(string name)
	{
		// A non-empty query value overrides the portal property of the same name.
		string val=Request.QueryString[name];

		if(!string.IsNullOrEmpty(val))	return val;

		return _portal.GetProperty(name);
	}

	/// <summary>
	/// Reference wrapper so the built string can be stored in and fetched from the ASP.NET cache as
	/// an object.
	/// </summary>
	class JsonItem
	{
		public string Value;
		public override string ToString()
		{
			return Value;
		}
	}

	public string GetConfigJson()
	{
		// Cached per customer id with a 70-second sliding expiration, so repeated loads reuse the
		// built JSON until it goes unused for 70 seconds.
		string key="mlc-"+ _portal.CustomerId +"-config-json";
		JsonItem item=this.Context.Cache[key] as JsonItem;
		if(item==null) {
			item=new JsonItem();
			item.Value=GetConfigJsonCore();
			this.Context.Cache.Insert(key, item, null, Cache.NoAbsoluteExpiration, TimeSpan.FromSeconds(70), System.Web.Caching.CacheItemPriority.High, null);
		}
		return item.ToString();
	}

	private string GetConfigJsonCore()
	{
		// Starting the counter at -1 puts a comma before every entry except the first.
		int cnt=-1;
		StringBuilder sb=new StringBuilder();
		sb.Append('{');
		var props=_portal.LoadProperties();

		// Keys with these prefixes are never exposed to the page. The private-branding keys listed
		// below are included only when IsCustomerPayed returns true.
		foreach(string key in props.Keys) {
			if (key.StartsWith("UserKey"))	continue;			// UserKeyRequired UserKeyMethod UserKeyMoreIdentifier
			if(key.StartsWith("IdlePolicy"))	continue;		// IdlePolicy*
			if(key.StartsWith("Reports"))	continue;			// Reports* e.g. logo image
			if(key.StartsWith("SS_"))	continue;					// SS_WhiteList/SS_VisitorFilterXXX

			switch(key) {	// those configure properties are not for general uses
				case "FeedbackMailAddress":
				case "InlineTriggerMCPA":
				case "PrivateChatUrl":
				case "PrivateIconUrl":
				case "PrivatePoweredByHTML":
				case "PrivateHeaderHTML":
					if(!IsCustomerPayed())	continue;
					break;
			}


			cnt++;
			if(cnt>0)	sb.Append(',');
			sb.Append(key);
			sb.Append(':');
			// Keys are written as they are, and only values pass through EncodeJScriptString.
			sb.Append(ChatWebUtility.EncodeJScriptString((string)props[key]));
		}

		sb.Append('}');

		return sb.ToString();
	}


	static readonly Regex remobile=new Regex("Android|webOS|iPhone|iPad|iPod|BlackBerry|IEMobile|Opera Mini", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	public bool IsCustomerPayed()
	{
		return true;
	}

	protected string GetQueryJson()
	{
		int cnt=-1;
		StringBuilder sb=new StringBuilder();
		sb.Append('{');
		var query=Request.QueryString;
		// Includes every query parameter with a non-empty value; both the key and the value are
		// encoded.
		foreach(string key in query.Keys) {
			string val=query[key];
			if(string.IsNullOrEmpty(val))	continue;

			cnt++;
			if (cnt > 0)	sb.Append(',');
			sb.Append(ChatWebUtility.EncodeJScriptString(key));
			sb.Append(':');
			sb.Append(ChatWebUtility.EncodeJScriptString(val));
		}

		sb.Append('}');

		return sb.ToString();
	}

	protected StringBuilder vary=new StringBuilder();
	protected Dictionary<string, SydeLioAgent> _amap = new Dictionary<string, SydeLioAgent>(StringComparer.OrdinalIgnoreCase);

	int ticks=Environment.TickCount;
	protected int frt = 1800;
	protected int nrt = 6000;
	protected string _custtimezone = "";
}
