using System;
using System.Web;
using Newtonsoft.Json;

namespace SydeLio
{
    /// <summary>
    /// The chat protocol's handler (/livechat2/ChatAjax.ashx): the request of the cross-domain
    /// handler, whose fields it reads, answered as plain JSON (README: "Chat protocol").
    /// </summary>
    public class ChatAjaxHandler : CrossDomainChatHandlerImpl
    {
        protected override string ResponseCallback
        {
            get { return null; }
        }
    }

    /// <summary>Who is signed in, as a chat identity.</summary>
    public class ChatProvider
    {
        public static ChatProvider Instance { get; } = new ChatProvider();

        /// <summary>The signed-in agent ("User:n"), or null.</summary>
        public AppChatIdentity GetLogonIdentity()
        {
            SydeLioAgent agent = SubsiteUtility.GetCurrentAgent();
            if (agent == null) return null;
            return new AppChatIdentity(string.IsNullOrEmpty(agent.DisplayName) ? agent.LoginName : agent.DisplayName, false, ToUserId(agent.UserId.ToString()),
                HttpContext.Current.Request.UserHostAddress);
        }

        /// <summary>The chat user id of an agent's user id.</summary>
        public string ToUserId(string userId)
        {
            return "User:" + userId;
        }
    }
}

public partial class CrossDomainChatHandlerImpl
{
    /// <summary>The script function the answer calls (a cross-domain page loads it as a script); null: plain JSON.</summary>
    protected virtual string ResponseCallback
    {
        get { return "Chat_CrossDomainChatHandler"; }
    }

    void WriteResponse()
    {
        string json = JsonConvert.SerializeObject(new
        {
            res.ReturnCode,
            Cookie = new
            {
                ConnectionId = res.Cookie.ConnectionId == null ? null : res.Cookie.ConnectionId.ToString(),
                res.Cookie.ConnectionKey,
                res.Cookie.ResponseId,
                res.Cookie.GuestName,
            },
            Items = res.Items ?? new string[0][],
        });
        context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        context.Response.ContentType = ResponseCallback == null ? "application/json" : "text/javascript";
        context.Response.Write(ResponseCallback == null ? json : ResponseCallback + "(" + json + ")");
    }
}
