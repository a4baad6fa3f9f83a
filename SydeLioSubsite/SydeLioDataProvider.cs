using System;
using SydeLio;
using SydeLioSubsite;

/// <summary>The stored chats for the agent side (web console, desktop client pages), over the data service.</summary>
public partial class SydeLioDataProvider : IDisposable
{
    readonly SubsiteService _service = new SubsiteService();

    /// <summary>A chat's messages, newest first.</summary>
    public ChatMsgData[] LoadSessionMessages(int sessionId)
    {
        SupportSession session = null;
        return _service.LoadSessionMessages("-", sessionId, ref session);
    }

    /// <summary>A chat by its id, or null.</summary>
    public SupportSession SelectSession(string sessionId)
    {
        return _service.SelectSession(int.Parse(sessionId));
    }

    /// <summary>The visitor's last chat, or null.</summary>
    public SupportSession GetLastSession(string customerId)
    {
        SupportSession[] sessions = SubsiteService.LoadCustomerSessions(customerId);
        return sessions.Length == 0 ? null : sessions[0];
    }

    /// <summary>Keeps what the agent notes on a chat: its tags and data.</summary>
    public void UpdateSession(SupportSession session)
    {
        Database.Execute("UPDATE SupportSession SET Tags=@Tags, SessionData=@SessionData WHERE SessionId=@SessionId",
            "@Tags", session.Tags, "@SessionData", session.SessionData, "@SessionId", session.SessionId);
    }

    public string GetSessionComment(int sessionId)
    {
        return _service.GetSessionComment("-", sessionId);
    }

    public SydeLioAgent[] GetAllAgents()
    {
        return _service.LoadAgents("-");
    }

    public void Dispose()
    {
    }
}
