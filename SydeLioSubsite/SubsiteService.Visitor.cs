using System.Linq;

namespace SydeLioSubsite
{
    public partial class SubsiteService
    {
        /// <summary>The site's settings of these names (null where one is not set).</summary>
        public string[] LoadConfig(string authinfo, params string[] names)
        {
            SydeLio.ChatPortal portal = SydeLio.ChatSystem.Instance.GetCurrentPortal();
            return names.Select(portal.GetProperty).ToArray();
        }
    }
}
