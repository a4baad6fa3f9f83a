using System;
using System.Collections.Generic;
using System.Linq;

namespace SydeLio
{
    /// <summary>The chat server of the application: one portal, the installed site's.</summary>
    public class ChatSystem
    {
        public static ChatSystem Instance
        {
            get { return SydeLioSystem.Instance; }
        }

        readonly SydeLioPortal _portal = new SydeLioPortal();

        public ChatPortal GetCurrentPortal()
        {
            return _portal;
        }

        /// <summary>Writes an error of the chat server to the server's error output.</summary>
        public void LogException(Exception ex)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " chat: " + ex);
        }
    }

    /// <summary>The chat side of a site: its places and settings.</summary>
    public partial class ChatPortal
    {
        readonly Dictionary<string, ChatPlace> _places = new Dictionary<string, ChatPlace>(StringComparer.OrdinalIgnoreCase);

        public ChatPortal()
        {
            AddPlace("SupportAgent", new SydeLioSupportAgentChannel());
        }

        /// <summary>A setting of the site (SupportSetting), or null when it is not set.</summary>
        public string GetProperty(string name)
        {
            using (var connection = SydeLioSubsite.Database.Open())
                return SydeLioSubsite.Database.Command(connection, "SELECT Value FROM SupportSetting WHERE Name=@Name", "@Name", name).ExecuteScalar() as string;
        }

        /// <summary>
        /// The place of this name, or null: "SupportAgent", a chat that was started
        /// ("SupportSession:&lt;customerId&gt;"), a lobby ("Lobby-&lt;n&gt;", opened on first use).
        /// </summary>
        public ChatPlace GetPlace(string name)
        {
            ChatPlace place;
            if (_places.TryGetValue(name, out place)) return place;
            return name.StartsWith("Lobby-", StringComparison.OrdinalIgnoreCase) ? AddPlace(name, new ChatPlace()) : null;
        }

        public bool IsPlaceStarted(string name)
        {
            return name != null && _places.ContainsKey(name);
        }

        internal ChatPlace AddPlace(string name, ChatPlace place)
        {
            place.Name = name;
            place.Portal = this;
            _places[name] = place;
            return place;
        }

        internal void RemovePlace(ChatPlace place)
        {
            _places.Remove(place.Name);
        }

        internal SupportAgentChannel SupportAgent
        {
            get { return (SupportAgentChannel)_places["SupportAgent"]; }
        }

        /// <summary>Ends the connections and visitors that have timed out; closes lobbies and chats nobody is in.</summary>
        internal void Sweep()
        {
            DateTime now = DateTime.Now;
            foreach (ChatPlace place in _places.Values.ToArray()) place.Sweep(now);
        }
    }
}

public partial class SydeLioSystem : SydeLio.ChatSystem
{
    public static new SydeLioSystem Instance { get; } = new SydeLioSystem();
}
