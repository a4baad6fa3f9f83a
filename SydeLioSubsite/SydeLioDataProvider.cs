using System;
using SydeLio;
using SydeLioSubsite;

/// <summary>The stored chats for the agent side (web console, desktop client pages), over the data service.</summary>
public class SydeLioDataProvider : IDisposable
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
