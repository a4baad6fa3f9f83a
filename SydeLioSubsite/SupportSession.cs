using System;

namespace SydeLio
{
    /// <summary>
    /// One stored chat (a SupportSession row; the missed-chats page fills it from a SupportMissChat
    /// row). The same name, namespace and public fields as the desktop client's record
    /// (029 ChatCustomer.cs), whose file can't be built here: it reads the client's wire format and
    /// holds the client's other records.
    /// </summary>
    public class SupportSession
    {
        public int SessionId;
        public int DepartmentId;
        public DateTime BeginTime;
        public DateTime ActiveTime;
        public string AgentUserId;
        public string CustomerId;
        public string DisplayName;
        public string Email;
        public string IPAddress;
        public string Culture;
        public string Platform;
        public string Browser;
        public int AgentRating;
        public string SessionData;
        public string Question;
        public string CustomData;
        public string ProductName;
        public string ProductKey;
        public string ContextData;
        public string PageTitle;
        public string PageUrl;
        public string Referrer;
        public string OAuthKey;
        public string OAuthInfo;
        public string Tags;
    }
}
