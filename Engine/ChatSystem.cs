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
        /// <summary>A setting of the site (SupportSetting), or null when it is not set.</summary>
        public string GetProperty(string name)
        {
            using (var connection = SydeLioSubsite.Database.Open())
                return SydeLioSubsite.Database.Command(connection, "SELECT Value FROM SupportSetting WHERE Name=@Name", "@Name", name).ExecuteScalar() as string;
        }
    }
}

public class SydeLioSystem : SydeLio.ChatSystem
{
    public static new SydeLioSystem Instance { get; } = new SydeLioSystem();
}
