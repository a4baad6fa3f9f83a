using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json;

namespace SydeLio
{
    /// <summary>
    /// A chat place of the portal ("SupportAgent", "SupportSession:&lt;customerId&gt;", "Lobby-&lt;n&gt;"):
    /// its users, the items listed in it and the connections of its users. Every call runs under
    /// ChatLock.Lock(portal). The wire format is README's "Chat protocol".
    /// </summary>
    public partial class ChatPlace
    {
        internal readonly List<ChatPlaceItem> Items = new List<ChatPlaceItem>();
        internal readonly List<ChatConnection> Connections = new List<ChatConnection>();

        public ChatPlace()
        {
            Manager = new ChatPlaceManager(this);
        }

        public string Name { get; internal set; }
        public ChatPortal Portal { get; internal set; }
        public ChatPlaceManager Manager { get; private set; }

        public ChatPlaceItem[] GetAllItems()
        {
            return Items.ToArray();
        }

        public ChatConnection[] GetAllConnections()
        {
            return Connections.ToArray();
        }

        public ChatPlaceUser[] GetAllUsers()
        {
            return Items.OfType<ChatPlaceUser>().ToArray();
        }

        public ChatPlaceItem FindItem(ChatGuid guid)
        {
            return Items.FirstOrDefault(i => i.Guid.Equals(guid));
        }

        /// <summary>The user with this id ("User:n", "Guest:..."), or null.</summary>
        public ChatPlaceUser FindUser(string uniqueId)
        {
            return GetAllUsers().FirstOrDefault(u => string.Equals(u.Identity.UniqueId, uniqueId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Sends an item to every connection of the place, or to those of one user.</summary>
        public void Send(ChatPlaceUser to, params string[] item)
        {
            foreach (ChatConnection connection in Connections)
            {
                if (to == null || connection.User == to) connection.Queue(item);
            }
        }

        /// <summary>A file the sender uploaded, as a FILE message that links its download.</summary>
        public void SendFileMessage(ChatConnection connection, ChatPlaceUser toUser, string fileName, long fileSize, string url, string mimeType)
        {
            string html = "<a href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(url) + "\" target=\"_blank\">"
                + System.Web.HttpUtility.HtmlEncode(fileName) + "</a> (" + fileSize + " bytes)";
            PostMessage(connection.User, "FILE", toUser, false, fileName, html);
        }

        /// <summary>Passes a message to the users of the place (a whisper to its target alone); the MESSAGE item sent.</summary>
        internal virtual string[] PostMessage(ChatPlaceUser sender, string type, ChatPlaceUser target, bool whisper, string text, string html)
        {
            string[] item = { "MESSAGE", "NEW", type, sender == null ? null : sender.Identity.UniqueId, sender == null ? null : sender.DisplayName,
                target == null ? null : target.Identity.UniqueId, whisper ? "1" : "0", text, html, ChatWebUtility.FormatTime(DateTime.Now) };
            if (!whisper || target == null)
            {
                Send(null, item);
                return item;
            }
            Send(target, item);
            if (sender != null && sender != target) Send(sender, item);
            return item;
        }

        /// <summary>May this identity join the place? A reason (a ReturnCode) when not.</summary>
        internal virtual string CheckConnect(ChatIdentity identity)
        {
            return null;
        }

        /// <summary>The items a new connection starts with, after MYINFO and the users.</summary>
        internal virtual IEnumerable<string[]> InitialItems(ChatConnection connection)
        {
            yield break;
        }

        internal virtual void OnUserAdded(ChatPlaceUser user)
        {
        }

        internal virtual void OnUserRemoved(ChatPlaceUser user)
        {
        }

        /// <summary>A command of a client (README: commands); false when this place doesn't know it.</summary>
        internal virtual bool ExecuteCommand(ChatConnection connection, string[] command)
        {
            ChatPlaceUser user = connection.User;
            switch (command[0])
            {
                case "MESSAGE":
                    PostMessage(user, "USER", command[1] == null ? null : FindUser(command[1]), command[2] == "1", Arg(command, 3), Arg(command, 4));
                    return true;
                case "EMOTION":
                    PostMessage(user, "EMOTION", null, false, Arg(command, 3), null);
                    return true;
                case "TYPING":
                    foreach (ChatPlaceUser other in GetAllUsers())
                    {
                        if (other != user) Send(other, "USER", "TYPING", user.Identity.UniqueId);
                    }
                    return true;
                case "SETSTATUS":
                    user.OnlineStatus = ChatPlaceUser.NormalStatus(Arg(command, 3));
                    UserUpdated(user);
                    return true;
                case "SETPUBLICPROPERTY":
                case "SETPRIVATEPROPERTY":
                    // An administrator may set another agent's public property (its maximum of chats).
                    bool isPublic = command[0] == "SETPUBLICPROPERTY", another = command[1] != null && command[1] != user.Identity.UniqueId;
                    if (another && !(isPublic && user.Agent != null && user.Agent.IsAdmin)) return true;
                    SydeLioAgent agent = another ? ((SydeLioPortal)Portal).GetAgent(command[1]) : user.Agent;
                    if (agent != null) SydeLioSubsite.SubsiteService.SaveAgentProperty(agent.UserId, isPublic, Arg(command, 3), Arg(command, 4));
                    user = another ? FindUser(command[1]) : user;
                    if (user == null) return true;
                    NameValueCollection properties = isPublic ? user.Info.PublicProperties : user.Info.PrivateProperties;
                    if (Arg(command, 4) == null) properties.Remove(Arg(command, 3));
                    else properties[Arg(command, 3)] = Arg(command, 4);
                    UserUpdated(user);
                    return true;
            }
            return false;
        }

        /// <summary>Tells everyone a user changed (and the user itself its MYINFO).</summary>
        internal void UserUpdated(ChatPlaceUser user)
        {
            Send(null, user.ToItem("USER", "UPDATED"));
            Send(user, user.ToItem("MYINFO", ""));
        }

        internal static string Arg(string[] command, int index)
        {
            return index < command.Length ? command[index] : null;
        }

        /// <summary>Takes a user out when its last connection has gone.</summary>
        internal void RemoveConnection(ChatConnection connection)
        {
            Connections.Remove(connection);
            ChatPlaceUser user = connection.User;
            if (Connections.Any(c => c.User == user)) return;
            Items.Remove(user);
            Send(null, user.ToItem("USER", "REMOVED"));
            OnUserRemoved(user);
        }

        /// <summary>Ends the connections not heard from for ConnectionTimeout.</summary>
        internal virtual void Sweep(DateTime now)
        {
            foreach (ChatConnection connection in Connections.Where(c => now - c.LastActive > ChatConnection.Timeout).ToArray())
                RemoveConnection(connection);
            if (Name.StartsWith("Lobby-") && Connections.Count == 0) Portal.RemovePlace(this);
        }
    }

    /// <summary>The protocol of a place: CONNECT, SYNCDATA, DISCONNECT, and the changes of its items.</summary>
    public class ChatPlaceManager
    {
        readonly ChatPlace _place;

        internal ChatPlaceManager(ChatPlace place)
        {
            _place = place;
        }

        public ChatResponse Connect(AppChatIdentity identity, ChatCookie cookie, NameValueCollection nvc)
        {
            string refused = _place.CheckConnect(identity);
            if (refused != null) return new ChatResponse { Cookie = cookie, ReturnCode = refused };

            ChatPlaceUser user = _place.FindUser(identity.UniqueId);
            bool added = user == null;
            if (added)
            {
                user = new ChatPlaceUser(identity) { Place = _place, Agent = identity.IsAnonymous ? null : SubsiteUtility.GetCurrentPortal().GetAgent(identity.UniqueId) };
                if (user.Agent != null)
                {
                    foreach (System.Data.DataRow row in SydeLioSubsite.SubsiteService.LoadAgentProperties(user.Agent.UserId).Rows)
                        ((bool)row["IsPublic"] ? user.Info.PublicProperties : user.Info.PrivateProperties)[(string)row["Name"]] = row["Value"] as string;
                }
                _place.Items.Add(user);
            }
            if (nvc["ONLINESTATUS"] != null) user.OnlineStatus = ChatPlaceUser.NormalStatus(nvc["ONLINESTATUS"]);

            ChatConnection connection = new ChatConnection(identity, user);
            _place.Connections.Add(connection);
            cookie.ConnectionId = connection.ConnectionId;
            cookie.ConnectionKey = connection.ConnectionKey;
            cookie.ResponseId = 0;

            connection.Queue(user.ToItem("MYINFO", ""));
            foreach (ChatPlaceUser other in _place.GetAllUsers()) connection.Queue(other.ToItem("USER", "ADDED"));
            foreach (string[] item in _place.InitialItems(connection)) connection.Queue(item);
            if (added)
            {
                foreach (ChatConnection other in _place.Connections)
                {
                    if (other.User != user) other.Queue(user.ToItem("USER", "ADDED"));
                }
                _place.OnUserAdded(user);
            }
            return Respond(connection, cookie, nvc);
        }

        public ChatResponse SyncData(AppChatIdentity identity, ChatCookie cookie, string[] args, NameValueCollection nvc)
        {
            ChatConnection connection = Find(identity, cookie);
            if (connection == null) return new ChatResponse { Cookie = cookie, ReturnCode = "DISCONNECT" };
            connection.Acknowledge(cookie.ResponseId);
            foreach (string arg in args)
            {
                string[] command = JsonConvert.DeserializeObject<string[]>(arg);
                if (command == null || command.Length == 0) continue;
                if (!_place.ExecuteCommand(connection, command))
                    connection.Queue("SYSMSG", "ERROR", "Unknown command " + command[0]);
                if (!_place.Connections.Contains(connection)) return new ChatResponse { Cookie = cookie, ReturnCode = "DISCONNECT" };
            }
            return Respond(connection, cookie, nvc);
        }

        public ChatResponse Disconnect(AppChatIdentity identity, ChatCookie cookie, NameValueCollection nvc)
        {
            ChatConnection connection = Find(identity, cookie);
            if (connection != null) _place.RemoveConnection(connection);
            return new ChatResponse { Cookie = cookie, ReturnCode = "DISCONNECT" };
        }

        /// <summary>A visitor's item changed: the agents get it anew.</summary>
        public void UpdatePlaceItem(SupportCustomerItem item)
        {
            if (!_place.Items.Contains(item)) _place.Items.Add(item);
            _place.Send(null, item.ToItem("UPDATED"));
        }

        /// <summary>Takes a visitor out of the place (reason such as "Ban").</summary>
        public void RemovePlaceItem(SupportCustomerItem item, string reason)
        {
            if (_place.Items.Remove(item)) _place.Send(null, item.ToItem("REMOVED"));
        }

        /// <summary>The connection of the cookie, when its key matches and it is the same user's.</summary>
        ChatConnection Find(AppChatIdentity identity, ChatCookie cookie)
        {
            if (cookie.ConnectionId == null) return null;
            ChatConnection connection = _place.Connections.FirstOrDefault(c => c.ConnectionId.Equals(cookie.ConnectionId));
            if (connection == null || connection.ConnectionKey != cookie.ConnectionKey
                || connection.Identity != identity)
                return null;
            connection.LastActive = DateTime.Now;
            return connection;
        }

        /// <summary>
        /// The items the client doesn't have yet; it has them once it sends this ResponseId back (a
        /// cross-domain POST, whose answer can't be read, gets them again with the next request).
        /// </summary>
        static ChatResponse Respond(ChatConnection connection, ChatCookie cookie, NameValueCollection nvc)
        {
            cookie.ResponseId = connection.LastId;
            return new ChatResponse { Cookie = cookie, ReturnCode = "READY", Items = connection.Pending() };
        }
    }

    /// <summary>Something listed in a place: a user, a visitor, a notice.</summary>
    public class ChatPlaceItem
    {
        public ChatGuid Guid { get; } = new ChatGuid(System.Guid.NewGuid().ToString());
    }

    /// <summary>A user of a place (an agent, a visitor in a chat, a guest of a lobby).</summary>
    public partial class ChatPlaceUser : ChatPlaceItem
    {
        internal ChatPlace Place;

        public ChatPlaceUser(ChatIdentity identity)
        {
            Identity = identity;
            DisplayName = identity.DisplayName;
            OnlineStatus = "ONLINE";
            Info = new ChatUserInfo();
        }

        public ChatIdentity Identity { get; private set; }
        public string DisplayName { get; set; }
        public string OnlineStatus { get; set; }
        public ChatUserInfo Info { get; private set; }
        internal SydeLioAgent Agent;

        public ChatConnection[] GetConnections()
        {
            return Place == null ? new ChatConnection[0] : Place.Connections.Where(c => c.User == this).ToArray();
        }

        /// <summary>ONLINE, AWAY, BUSY or APPEAROFFLINE, whatever the case it came in.</summary>
        internal static string NormalStatus(string status)
        {
            status = (status ?? "ONLINE").ToUpperInvariant();
            return status == "AWAY" || status == "BUSY" || status == "APPEAROFFLINE" ? status : "ONLINE";
        }

        /// <summary>The user as an item: UserId, DisplayName, OnlineStatus, Guid, IsAdmin, IsAgent, IsAnonymous, public (and for MYINFO private) properties.</summary>
        internal string[] ToItem(string name, string type)
        {
            var item = new List<string> { name, type, Identity.UniqueId, DisplayName, OnlineStatus, Guid.ToString(),
                Agent != null && Agent.IsAdmin ? "1" : "0", Agent != null ? "1" : "0", Identity.IsAnonymous ? "1" : "0",
                ChatUserInfo.Join(Info.PublicProperties) };
            if (name == "MYINFO") item.Add(ChatUserInfo.Join(Info.PrivateProperties));
            return item.ToArray();
        }
    }

    /// <summary>A user's properties: public ones that everyone sees (PhotoUrl, ...), private ones the user keeps.</summary>
    public class ChatUserInfo
    {
        internal readonly NameValueCollection PublicProperties = new NameValueCollection();
        internal readonly NameValueCollection PrivateProperties = new NameValueCollection();

        public string GetPublicProperty(string name)
        {
            return PublicProperties[name];
        }

        internal static string Join(NameValueCollection properties)
        {
            return string.Join("&", properties.AllKeys.Select(k => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(properties[k] ?? "")));
        }
    }

    /// <summary>A client's connection to a place: what it has still to be sent.</summary>
    public class ChatConnection
    {
        /// <summary>How long a connection lives without a request.</summary>
        internal static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        readonly List<KeyValuePair<int, string[]>> _outbox = new List<KeyValuePair<int, string[]>>();

        internal ChatConnection(ChatIdentity identity, ChatPlaceUser user)
        {
            Identity = identity;
            User = user;
            ConnectionId = new ChatGuid(System.Guid.NewGuid().ToString());
            ConnectionKey = System.Guid.NewGuid();
            LastActive = DateTime.Now;
        }

        public ChatIdentity Identity { get; set; }
        public ChatPlaceUser User { get; private set; }
        internal ChatGuid ConnectionId;
        internal Guid ConnectionKey;
        internal DateTime LastActive;
        internal int LastId;

        internal void Queue(params string[] item)
        {
            _outbox.Add(new KeyValuePair<int, string[]>(++LastId, item));
        }

        /// <summary>The client has the items up to this id.</summary>
        internal void Acknowledge(int responseId)
        {
            _outbox.RemoveAll(p => p.Key <= responseId);
        }

        internal string[][] Pending()
        {
            return _outbox.Select(p => p.Value).ToArray();
        }
    }

    /// <summary>An id of a connection or item, as text.</summary>
    public class ChatGuid
    {
        readonly string _value;

        public ChatGuid(string value)
        {
            _value = value.ToLowerInvariant();
        }

        public override bool Equals(object obj)
        {
            ChatGuid other = obj as ChatGuid;
            return other != null && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value;
        }
    }

    /// <summary>What a client sends back with each request: its connection, the last item it has, a guest's name.</summary>
    public class ChatCookie
    {
        public int ResponseId { get; set; }
        public ChatGuid ConnectionId { get; set; }
        public Guid ConnectionKey { get; set; }
        public string GuestName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>The answer to a request: its code, the cookie, the items since the last answer.</summary>
    public class ChatResponse
    {
        public ChatCookie Cookie { get; set; }
        public string ReturnCode { get; set; }
        public string[][] Items { get; set; }
    }

    /// <summary>The portal's lock: one request at a time changes its places.</summary>
    public sealed class ChatLock : IDisposable
    {
        readonly ChatPortal _portal;

        ChatLock(ChatPortal portal)
        {
            _portal = portal;
        }

        /// <summary>Takes the lock, then ends what has timed out.</summary>
        public static ChatLock Lock(ChatPortal portal)
        {
            System.Threading.Monitor.Enter(portal);
            portal.Sweep();
            return new ChatLock(portal);
        }

        public void Dispose()
        {
            System.Threading.Monitor.Exit(_portal);
        }
    }

    /// <summary>Who is behind a connection.</summary>
    public partial class ChatIdentity
    {
        public string UniqueId { get; set; }
        public string DisplayName { get; set; }
        public bool IsAnonymous { get; set; }
        public string IPAddress { get; set; }
    }

    /// <summary>An identity the site makes: a signed-in agent ("User:n") or a guest ("Guest:...").</summary>
    public class AppChatIdentity : ChatIdentity
    {
        public AppChatIdentity(string displayName, bool isAnonymous, string uniqueId, string ipAddress)
        {
            DisplayName = displayName;
            IsAnonymous = isAnonymous;
            UniqueId = uniqueId;
            IPAddress = ipAddress;
        }
    }
}
