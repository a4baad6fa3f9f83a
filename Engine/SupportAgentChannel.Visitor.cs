using System;
using System.Data;
using System.Linq;
using SydeLioSubsite;

namespace SydeLio
{
    public partial class SupportAgentChannel
    {
        /// <summary>The visitor of this identity, or null.</summary>
        public SupportCustomerItem GetCustomerItem(ChatIdentity identity)
        {
            return FindCustomerItem(identity.UniqueId);
        }

        /// <summary>
        /// The visitor's page asks an agent to invite it (SERVERINVITE): the routed agent, or else the
        /// first online one; false when no agent is online.
        /// </summary>
        public bool RequestServerInvitation(SupportCustomerItem item)
        {
            if (!HasReadyAgent()) return false;
            item.RoutingAgent = Route(item) ?? GetAllUsers().First(u => u.OnlineStatus == "ONLINE");
            item.Status = "SERVERINVITE";
            item.SetActive();
            Manager.UpdatePlaceItem(item);
            return true;
        }
    }

    public partial class SydeLioSupportAgentChannel
    {
        /// <summary>Stores a visitor's offline message and passes it to the agents (FEEDBACK NEW).</summary>
        public void AddFeedback(ChatIdentity identity, SupportFeedback feedback)
        {
            feedback.FbTime = DateTime.Now;
            using (var connection = Database.Open())
            {
                feedback.FeedbackId = Convert.ToInt32(Database.Command(connection,
                    "INSERT INTO SupportFeedback (FbTime, Name, Email, Title, Content, CustomData, PageUrl, PageTitle, Referrer, IPAddress, Culture, Browser, "
                    + "Platform, OAuthInfo) VALUES (@FbTime, @Name, @Email, @Title, @Content, @CustomData, @PageUrl, @PageTitle, @Referrer, @IPAddress, "
                    + "@Culture, @Browser, @Platform, @OAuthInfo); SELECT SCOPE_IDENTITY()",
                    "@FbTime", feedback.FbTime, "@Name", feedback.Name, "@Email", feedback.Email, "@Title", feedback.Title, "@Content", feedback.Content,
                    "@CustomData", feedback.CustomData, "@PageUrl", feedback.PageUrl, "@PageTitle", feedback.PageTitle, "@Referrer", feedback.Referrer,
                    "@IPAddress", feedback.IPAddress ?? identity.IPAddress, "@Culture", feedback.Culture, "@Browser", feedback.Browser,
                    "@Platform", feedback.Platform, "@OAuthInfo", feedback.OAuthInfo).ExecuteScalar());
            }
            foreach (DataRow row in SubsiteService.LoadFeedbacks(feedback.FeedbackId).Rows) Send(null, FeedbackItem("FEEDBACK", "NEW", row));
        }
    }

    public partial class SupportCustomerItem
    {
        /// <summary>Where the visitor's address is: not known here (no address database), null.</summary>
        public IPData IPData
        {
            get { return IPData.FindIPData(IPAddress); }
        }

        /// <summary>The visitor's page and browser, for an offline message it leaves.</summary>
        public void CopyTo(SupportFeedback feedback)
        {
            feedback.IPAddress = IPAddress;
            feedback.Culture = Culture;
            feedback.Browser = Browser;
            feedback.Platform = Platform;
            feedback.Referrer = Referrer;
            feedback.PageUrl = feedback.PageUrl ?? Url;
            feedback.PageTitle = feedback.PageTitle ?? PageTitle;
            feedback.OAuthInfo = OAuthInfo;
        }
    }

    /// <summary>A visitor's offline message: a SupportFeedback row.</summary>
    public class SupportFeedback
    {
        public int FeedbackId;
        public DateTime FbTime;
        public string Name, Email, Title, Content, CustomData, PageUrl, PageTitle, Referrer, IPAddress, Culture, Browser, Platform, OAuthInfo;
    }

    /// <summary>Where an address is (country, region, city).</summary>
    public class IPData
    {
        public string CountryCode, CountryName, RegionCode, RegionName, City;

        /// <summary>The site has no address database: always null.</summary>
        public static IPData FindIPData(string ipaddr)
        {
            return null;
        }
    }
}
