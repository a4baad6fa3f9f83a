using System;
using System.Collections.Generic;
using System.Linq;
using SydeLioSubsite;

namespace SydeLio
{
    /// <summary>
    /// The place "SupportSession:&lt;customerId&gt;": one chat between a visitor and its agents. Its
    /// messages are stored with the chat (SupportSession, SupportMessage); it closes when the last
    /// user has left.
    /// </summary>
    public partial class SupportSessionChannel : ChatPlace
    {
        readonly List<string[]> _messages = new List<string[]>();

        public SupportSession Session { get; set; }
        public SupportCustomerItem CustomerItem { get; set; }
        public bool ServerInviting { get; set; }

        /// <summary>Has the chat ended (the visitor left, or an agent closed it)?</summary>
        internal bool Ended;

        internal override string CheckConnect(ChatIdentity identity)
        {
            if (string.Equals(identity.UniqueId, Session.CustomerId, StringComparison.OrdinalIgnoreCase)) return null;
            return !identity.IsAnonymous && ((SydeLioPortal)Portal).GetAgent(identity.UniqueId) != null ? null : "NOTLOGIN";
        }

        internal override IEnumerable<string[]> InitialItems(ChatConnection connection)
        {
            return _messages;
        }

        /// <summary>A message that is not a whisper is kept for those who join later, and stored unless it is an emotion.</summary>
        internal override string[] PostMessage(ChatPlaceUser sender, string type, ChatPlaceUser target, bool whisper, string text, string html)
        {
            string[] item = base.PostMessage(sender, type, target, whisper, text, html);
            if (whisper) return item;
            _messages.Add(item);
            if (type == "EMOTION") return item;
            Session.ActiveTime = DateTime.Now;
            SubsiteService.InsertMessage(Session, sender.DisplayName, text, html);
            return item;
        }

        internal override bool ExecuteCommand(ChatConnection connection, string[] command)
        {
            if (command[0] == "USER_BROADCAST")
            {
                foreach (ChatPlaceUser other in GetAllUsers().Where(u => u != connection.User))
                    Send(other, new[] { "RAWSTCMSG", "USER_BROADCAST" }.Concat(command.Skip(3)).ToArray());
                if (Arg(command, 3) == "AGENTCLOSECHAT") End();
                return true;
            }
            return base.ExecuteCommand(connection, command);
        }

        internal override void OnUserRemoved(ChatPlaceUser user)
        {
            if (string.Equals(user.Identity.UniqueId, Session.CustomerId, StringComparison.OrdinalIgnoreCase)) End();
            if (Connections.Count == 0) Portal.RemovePlace(this);
        }

        /// <summary>A chat that nobody has joined, or all have left, for a connection's timeout is closed.</summary>
        internal override void Sweep(DateTime now)
        {
            base.Sweep(now);
            if (Connections.Count > 0 || now - Session.ActiveTime <= ChatConnection.Timeout) return;
            End();
            Portal.RemovePlace(this);
        }

        /// <summary>The chat is over: its end time is kept, the visitor is back to browsing.</summary>
        void End()
        {
            if (Ended) return;
            Ended = true;
            Session.ActiveTime = DateTime.Now;
            SubsiteService.EndSession(Session);
            SupportAgentChannel agents = Portal.SupportAgent;
            if (agents.Items.Contains(CustomerItem))
            {
                CustomerItem.Status = "VISIT";
                CustomerItem.Agent = null;
                CustomerItem.SetActive();
                agents.Manager.UpdatePlaceItem(CustomerItem);
            }
        }

        /// <summary>Mails the chat's transcript.</summary>
        public void SendToEmail(ChatConnection connection, string email)
        {
            MailTranscript(Portal, email, Session);
        }

        /// <summary>The visitor rates the agent (a number, 0 none).</summary>
        public void SetAgentRating(ChatConnection connection, string rating)
        {
            Session.AgentRating = int.Parse(rating);
            SubsiteService.SetSessionRating(Session.SessionId, Session.AgentRating);
        }

        /// <summary>A chat's transcript by mail (the SendToEmail template).</summary>
        internal static void MailTranscript(ChatPortal portal, string email, SupportSession session)
        {
            SubsiteService service = new SubsiteService();
            SupportSession stored = null;
            ChatMsgData[] messages = service.LoadSessionMessages("-", session.SessionId, ref stored).Reverse().ToArray();
            var args = new Dictionary<string, object>
            {
                { "Session", stored ?? session }, { "Rating", (stored ?? session).AgentRating }, { "Comment", service.GetSessionComment("-", session.SessionId) },
                { "Messages", messages }, { "CustomDataArray", new object[0] },
            };
            Utility.SendMailTemplate(portal, email, "SendToEmail", "Session-" + session.SessionId, args);
        }
    }
}
