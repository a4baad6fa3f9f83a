/*
 * Answers cross-domain polling from a visitor's browser as a padded script call. ProcessRequest
 * gathers the visitor's details from the query string, the logon identity, the CCLSGN cookie and
 * the request headers. ExecuteRequest then passes them to the support agent channel under the
 * portal lock, choosing the action from Type: WAIT, VISIT, ACCEPT or REJECT. SendResponse wraps
 * the resulting status text in a call to Chat_IntervalWaitHandlerCrossDomain. A guest id issued on
 * this very request answers WAIT and VISIT at once, without going to the channel.
 */
using System;
using System.Web;
using SydeLio;

public class CrossDomainWaitHandlerImpl : IHttpHandler
{
	/// <summary>
	/// Characters that make ProtectQueryString blank a whole value instead of escaping it.
	/// </summary>
	static private char[] invalidchars="<>'\"".ToCharArray();

	/// <summary>
	/// Set by InitUniqueId for the current request; a fresh instance serves each request because
	/// IsReusable is false.
	/// </summary>
	bool isnewid;

	/// <summary>
	/// Uses the forwarded-for header only when it is non-empty and the request is local; in every
	/// other case it returns the connection's host address.
	/// </summary>
	private static String GetIP(HttpContext context)
	{
		String ipaddr=context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

		if(ipaddr!=null && ipaddr!="" && context.Request.IsLocal)
			return ipaddr;

		return context.Request.UserHostAddress;
	}

	/// <summary>
	/// Null stays null, and any value containing an invalid character becomes "". For example,
	/// "O'Brien" becomes "", which the name logic below then treats as missing.
	/// </summary>
	protected String ProtectQueryString(String val)
	{
		if(val==null)
			return null;

		if(val.IndexOfAny(invalidchars)!=-1)
			return "";

		return val;
	}

	public void ProcessRequest (HttpContext context)
	{
		// Caching is disabled so that each poll reaches the server and is not answered from a
		// browser or proxy cache.
		context.Server.ScriptTimeout=10;
		context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
		context.Response.Cache.SetAllowResponseInBrowserHistory(false);
		context.Response.Expires=0;
		context.Response.ContentType="text/javascript";

		String myid=ChatWebUtility.InitUniqueId(out isnewid);

		String name=ProtectQueryString(context.Request.QueryString["Name"]);
		String email=ProtectQueryString(context.Request.QueryString["Email"]);
		String department=ProtectQueryString(context.Request.QueryString["Department"]);
		String question=context.Request.QueryString["Question"];
		String customdata=context.Request.QueryString["CustomData"];

		String ipaddr=GetIP(context);
		String myplatform=ChatWebUtility.GetPlatform();
		String mybrowser=ChatWebUtility.GetBrowser();

		AppChatIdentity identity= ChatWebUtility.GetLogonIdentity() as AppChatIdentity;

		// Name fallback order: query string, then the logon identity's display name, then the
		// cookie when its value is shorter than 20 characters, then a name derived from the id.
		// For id "Guest:abc-123" the derived name is cut at the first '-' to "Guest:abc" and
		// becomes "Guest_abc".
		if(name==null || name=="")
		{
			if(identity!=null)
				name=identity.DisplayName;

			if((name==null || name=="") && context.Request.Cookies["CCLSGN"]!=null)
			{
				var name_cookie=context.Request.Cookies["CCLSGN"];
				// The length check runs on the untrimmed cookie value.
				if(name_cookie.Value.Length<20)
					name=name_cookie.Value.Trim();
			}

			if(name==null || name=="")
			{
				name=myid;
				int pos=name.IndexOf('-');
				if(pos!=-1)
					name=name.Substring(0,pos);
				name=name.Replace(':', '_');
			}
		}

		// The cookie is reissued on every request. It lasts a year unless the config value is
		// exactly "False"; a null config value also gives the year-long cookie.
		var cookie=new HttpCookie("CCLSGN",name);
		if(ChatWebUtility.GetConfig("EnableLongTimeCookies")!="False")
		    cookie.Expires=DateTime.Now.AddYears(1);

		context.Response.Cookies.Add(cookie);
		
		// Anonymous visitors get an identity built from the resolved name, the unique id and the
		// client IP.
		if(identity==null)
			identity=new SydeLio.AppChatIdentity(name,true,myid,GetIP(context));
		    
		string myculture="";

		// UserLanguages can be null or empty; the catch absorbs the resulting exception and leaves
		// the culture as "".
		try{
		    myculture=context.Request.UserLanguages[0];
		    if(myculture==null)
		    	myculture="";
		}catch{
		}

		// Without a Url parameter, the referring page's absolute URI is used, or "" when there is
		// none.
		String url=context.Request.QueryString["Url"];
		if(url==null || url=="")
		{
			var uri=context.Request.UrlReferrer;
			if(uri!=null)
				url=uri.AbsoluteUri;
			else
				url="";
		}
		var referrer=context.Request.QueryString["Referrer"];
		if(referrer==null)
			referrer="";

		// The request type is sanitized too; any value that matches no branch ends with the
		// "ERROR:no handled-" result.
		String requestType=ProtectQueryString(context.Request.QueryString["Type"]);

		// A brand-new guest id cannot have a channel item yet, so WAIT and VISIT are answered
		// directly. Substring(6) drops the "Guest:" prefix; for example, "Guest:AB12" with WAIT
		// sends "WAITING:1:Guest:ab12&".
		if(isnewid && myid.StartsWith("Guest:"))
		{
			if(requestType=="WAIT")
			{
				var customer=myid.Substring(6);
				SendResponse(context,"WAITING:1:Guest:"+customer.ToLower()+"&");
				return;
			}
			else if(requestType=="VISIT")
			{
				var customer=myid.Substring(6);
				SendResponse(context,"READY:Guest:"+customer.ToLower()+"&");
				return;
			}
		}
		
		string result=ExecuteRequest(requestType, identity, myid, name, ipaddr, myculture, myplatform, mybrowser, url, referrer,email, department, question, customdata);
		SendResponse(context,result);
	}

	/// <summary>
	/// Switches the content type to text/plain and encodes the text as a JavaScript string literal
	/// inside the callback call. Response.End then ends the request, so code after a call to it
	/// does not run.
	/// </summary>
	public static void SendResponse(HttpContext context,String text)
	{
		context.Response.ContentType="text/plain";
		context.Response.Write("Chat_IntervalWaitHandlerCrossDomain(");
		context.Response.Write(ChatWebUtility.EncodeJScriptString(text));
		context.Response.Write(")");
		context.Response.End();    		
	}

	/// <summary>
	/// Holds the portal lock for the whole dispatch; returns from inside the using block still
	/// release it. For WAIT, a visit is registered first when the channel has no item for this
	/// identity. WAITING gives "WAITING:itemid:customerid", and any other result R gives
	/// "R:itemid".
	/// </summary>
	public static String ExecuteRequest(String requestType, ChatIdentity identity, string customerid, string name, string ipaddr
			, string culture, string platform, string browser, string url, string referrer
			, string email, string department, string question, string customdata)
	{
		string itemid;
		string result;
		
		var portal = ChatSystem.Instance.GetCurrentPortal();

		bool showAvailableAgents=false;

		SydeLio.SupportAgentChannel channel;
		
		using (ChatLock.Lock(portal))
		{

			channel=portal.GetPlace("SupportAgent") as SydeLio.SupportAgentChannel;
		
			if(requestType=="WAIT")
			{
				if(channel.FindCustomerItem(identity.UniqueId)==null)
				{
					channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null, out itemid);
				}
				
				result=channel.HandleCustomerWait(identity, name, ipaddr, culture, platform, browser, url, referrer, email, department, question, customdata, out itemid);
				
				if(result=="WAITING")
					return result+":"+itemid+":"+customerid;
				else
					return result+":"+itemid;
			}
			else if(requestType=="VISIT")
			{
				// READY maps to "READY:customerid", INVITE and ERROR append the item id, and other
				// results pass through unchanged.
				result=channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null, out itemid );

				if(result=="READY")
				{
					return "READY:"+customerid;
				}
				else if(result=="INVITE")
				{
					return "INVITE:"+itemid;
				}
				else if(result=="ERROR")
				{
					return "ERROR:"+itemid;
				}
				else
				{
					return result;
				}
			}
			else if(requestType=="ACCEPT")
			{
				// Accepting looks up the invite by customer id rather than by identity.
				result=channel.HandleCustomerAcceptInvite(customerid, out itemid);
				
				if(result=="READY")
				{
					return "READY:SupportSession:"+customerid;
				}
				else if(result=="ERROR")
				{
					return "ERROR:"+itemid;
				}
				else if(result=="EXPIRED")
				{
					return "EXPIRED";
				}
				else
				{
					return result;
				}
			}
			else if(requestType=="REJECT")
			{
				// The channel's result is not used; a reject always answers "READY".
				result=channel.HandleCustomerRejectInvite(customerid, out itemid);
				
				return "READY";
			}
		}
		// Reached after the lock is released, for any type that matches no branch, including null
		// or a blanked type.
		return "ERROR:no handled-"+requestType;
	}
	
	/// <summary>
	/// False, so each request gets its own instance and its own isnewid.
	/// </summary>
	public bool IsReusable {
		get {
			return false;
		}
	}
}
