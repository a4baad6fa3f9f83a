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
    }

    /// <summary>The chat side of a site.</summary>
    public class ChatPortal
    {
    }
}

public class SydeLioSystem : SydeLio.ChatSystem
{
    public static new SydeLioSystem Instance { get; } = new SydeLioSystem();
}
