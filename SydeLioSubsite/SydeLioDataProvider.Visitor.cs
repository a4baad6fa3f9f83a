using SydeLioSubsite;

public partial class SydeLioDataProvider
{
    /// <summary>The visitor's comment on a chat, from the survey after it.</summary>
    public void SetSessionComment(string sessionId, string comment)
    {
        Database.Execute("UPDATE SupportSession SET Comment=@Comment WHERE SessionId=@SessionId", "@Comment", comment, "@SessionId", int.Parse(sessionId));
    }
}
