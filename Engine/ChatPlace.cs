using System.Collections.Generic;

namespace SydeLio
{
    /// <summary>
    /// A chat place of the portal: the items listed in it (visitors) and the connections of its
    /// users. The visitor side and the console, which join places, are not built yet.
    /// </summary>
    public class ChatPlace
    {
        internal readonly List<ChatPlaceItem> Items = new List<ChatPlaceItem>();
        internal readonly List<ChatConnection> Connections = new List<ChatConnection>();

        public ChatPlace()
        {
            Manager = new ChatPlaceManager(this);
        }

        public ChatPlaceManager Manager { get; private set; }

        public ChatPlaceItem[] GetAllItems()
        {
            lock (Items) return Items.ToArray();
        }

        public ChatConnection[] GetAllConnections()
        {
            lock (Connections) return Connections.ToArray();
        }
    }

    /// <summary>Changes the items of a place.</summary>
    public class ChatPlaceManager
    {
        readonly ChatPlace _place;

        internal ChatPlaceManager(ChatPlace place)
        {
            _place = place;
        }

        /// <summary>Takes a visitor out of the place (reason such as "Ban").</summary>
        public void RemovePlaceItem(SupportCustomerItem item, string reason)
        {
            lock (_place.Items) _place.Items.Remove(item);
        }
    }

    /// <summary>The place "SupportAgent": the agents and the visitors of the site.</summary>
    public class SupportAgentChannel : ChatPlace
    {
        /// <summary>The visitor with this id, or null.</summary>
        public SupportCustomerItem FindCustomerItem(string uniqueId)
        {
            foreach (ChatPlaceItem item in GetAllItems())
            {
                SupportCustomerItem customer = item as SupportCustomerItem;
                if (customer != null && customer.UniqueId == uniqueId) return customer;
            }
            return null;
        }
    }

    public class ChatPlaceItem
    {
    }

    /// <summary>A visitor in the SupportAgent place.</summary>
    public class SupportCustomerItem : ChatPlaceItem
    {
        public string UniqueId { get; set; }
        public string DisplayName { get; set; }
        public string IPAddress { get; set; }
    }

    /// <summary>A client's connection to a place.</summary>
    public class ChatConnection
    {
        public ChatIdentity Identity { get; set; }
    }

    /// <summary>Who is behind a connection.</summary>
    public class ChatIdentity
    {
        public string IPAddress { get; set; }
    }
}
