/*
 * Serves the AJAX calls of an agent web console. Each public method except Greeting and
 * CheckSubsite first looks up the current agent; when there is none it returns "Session Expired",
 * null or nothing instead of doing work. The rest resolve the current portal per call. They then
 * either act on a live support channel, or load XML template files and turn them into nested
 * dictionaries through LoadTemplate and ConvertForAjax. Otherwise they read and update support
 * session records through a data provider created and disposed inside the call. No state is kept
 * between calls.
 */
using System;
using System.Web;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class ConsoleService : SydeLio.SydeLioAjaxService
{
    /// <summary>
    /// Returns a constant and needs no agent session.
    /// </summary>
    [SydeLio.SydeLioAjaxMethod]
    public string Greeting() { return "Hello World"; }
    [SydeLio.SydeLioAjaxMethod]
    public string CheckSubsite() { return null; }



    [SydeLio.SydeLioAjaxMethod]
    public string InitTimeZone(string timezone) {


        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent==null)
            return "Session Expired";

        return "Exists";

    }

    [SydeLio.SydeLioAjaxMethod]
    public string SendMail(string placename, string email)
    {

        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent == null)
            return "Session Expired";

        SydeLioPortal portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
        SydeLio.SupportSessionChannel channel = portal.GetPlace(placename) as SydeLio.SupportSessionChannel;
        if (channel == null)
            return "Session Expired";

        // The channel knows the agent by a chat user id, derived from the agent's UserId through
        // ChatProvider.ToUserId.
        SydeLio.ChatPlaceUser user = channel.FindUser(SydeLio.ChatProvider.Instance.ToUserId(curAgent.UserId.ToString()));
        if (user == null)
            return "Session Expired";



        // Only the first connection is passed to SendToEmail, because the break ends the loop
        // after one send. A user with no connections still gets "OK" without any send.
        foreach (SydeLio.ChatConnection connection in user.GetConnections())
        {
            channel.SendToEmail(connection, email);
            break;
        }

        return "OK";
    }


    [SydeLio.SydeLioAjaxMethod]
    public Dictionary<string, object> GetLicenseInfo()
    {
        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent == null)
            return null;

        string myLicenseType;
        DateTime endDate;
        mlcws l = new mlcws();
        l.LoadLicense("5800", curAgent.LoginName, curAgent.Password, out myLicenseType, out endDate);


        Dictionary<string, object> retval = new Dictionary<string, object>();
        retval["LicenseType"] = myLicenseType;
        retval["ExpireDate"] = endDate;
        return retval;
    }


    [SydeLio.SydeLioAjaxMethod]
    public Dictionary<string, object> LoadTemplates()
    {
        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent == null)
            return null;


        SydeLioPortal portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();


        Dictionary<string, object> retval = new Dictionary<string, object>();
        retval["cannedmsg"] = LoadTemplate(portal, "cannedmsg");
        retval["snippets"] = LoadTemplate(portal, "snippets");

        return retval;
    }
    /// <summary>
    /// A name containing a slash or backslash returns null, so the name cannot point into another
    /// folder.
    /// </summary>
    Dictionary<string, object> LoadTemplate(SydeLioPortal portal, string filename)
    {
        if (filename.IndexOfAny(new char[] { '/', '\\' }) != -1)
            return null;


        // A per-customer file under /Customization/Customer/<CustomerId>/ is used first. For
        // customer 17 and "snippets", that is /Customization/Customer/17/snippets.config. If it
        // does not exist, the default under config/, mapped relative to the current request, is
        // used.
        string filepath = Context.Server.MapPath("/Customization/Customer/" + portal.CustomerId + "/" + filename + ".config");
        if (!File.Exists(filepath))
            filepath = Context.Server.MapPath("config/" + filename + ".config");


        XmlDocument doc = new XmlDocument();
        // With no resolver, external entities and DTDs referenced by the file are not fetched
        // while parsing.
        doc.XmlResolver = null;
        // The reader starts as UTF-8 but follows a byte order mark if the file has one.
        using (StreamReader sr = new StreamReader(filepath, Encoding.UTF8, true))
        {
            string xml = sr.ReadToEnd();
            doc.LoadXml(xml);
        }
        return ConvertForAjax(doc.DocumentElement);

    }
    /// <summary>
    /// Attributes become string entries, and child elements are gathered into lists keyed by their
    /// name plus "s". "@" holds the trimmed inner text. For &lt;list
    /// a="1"&gt;&lt;item&gt;x&lt;/item&gt;&lt;item&gt;y&lt;/item&gt;&lt;/list&gt; the result is
    /// {a:"1", items:[{"@":"x"},{"@":"y"}], "@":"xy"}, because InnerText includes the text of all
    /// descendants.
    /// </summary>
    Dictionary<string, object> ConvertForAjax(XmlElement element)
    {

        Dictionary<string, object> retval = new Dictionary<string, object>();

        //attributes
        foreach (XmlAttribute attr in element.Attributes)
        {
            retval[attr.Name] = attr.Value;
        }

        //child elements (per group as collection)
        string name = null;
        List<object> group = null;
        foreach (XmlNode node in element.ChildNodes)
        {
            XmlElement el = node as XmlElement;
            if (el != null)
            {
                string newname = el.Name + "s";
                // The list is looked up again only when the element name changes. TryGetValue
                // reuses an existing list, so the sequence item, note, item still puts both items
                // into one "items" list. If an attribute already holds that key, its string is not
                // a list and is replaced by a new list.
                if (name != newname)
                {
                    name = newname;
                    object temp;

                    retval.TryGetValue(newname, out temp);
                    group = temp as List<object>;

                    if (group == null)
                        retval[newname] = group = new List<object>();
                }
                group.Add(ConvertForAjax(el));
            }
        }

        //innerText
        string text = element.InnerText.Trim();
        if (text != null)
        {
            retval["@"] = text;
        }
        return retval;
    }






    internal SydeLioDataProvider CreateDataProvider()
    {
        return new SydeLioDataProvider();
    }


    [SydeLio.SydeLioAjaxMethod]
    public Dictionary<string, object> LoadSessionInfo(string sessionidOrCustomerId)
    {
        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent == null)
            return null;

        Dictionary<string, object> retval = new Dictionary<string, object>();

        SydeLioPortal portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();

        SydeLio.SupportSession session;
        // The provider is disposed before the fields are copied, so only the returned session
        // object is read afterwards.
        using (SydeLioDataProvider provider = CreateDataProvider())
        {
            int sessionId_;
            if (int.TryParse(sessionidOrCustomerId, out sessionId_))
            {
                session = provider.SelectSession(sessionidOrCustomerId);
            }
            else
            {
                session = provider.GetLastSession(sessionidOrCustomerId);
            }
        }


        retval["SessionId"] = session.SessionId;
        retval["CustomerId"] = session.CustomerId;
        retval["Tags"] = session.Tags;
        retval["SessionData"] = session.SessionData;

        return retval;
    }


    [SydeLio.SydeLioAjaxMethod]
    public void SaveSessionInfo(Dictionary<string, object> dict)
    {
        SydeLioAgent curAgent = SubsiteUtility.GetCurrentAgent();
        if (curAgent == null)
            return;


        int sessionid = Convert.ToInt32(dict["SessionId"]);
        string customerId = Convert.ToString(dict["CustomerId"]);

        SydeLio.SupportSession session = null;


        SydeLioPortal portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
        using (SydeLioDataProvider provider = CreateDataProvider())
        {
            // A started support session's live channel is named "SupportSession:" plus the
            // customer id. When it holds the same session id, its in-memory session object is
            // updated, so the channel and the database both get the new values. Otherwise the
            // record is loaded by id.
            string placename = "SupportSession:" + customerId;
            if (portal.IsPlaceStarted(placename))
            {
                SydeLio.SupportSessionChannel channel = (SydeLio.SupportSessionChannel)portal.GetPlace(placename);
                if (channel.Session != null && channel.Session.SessionId == sessionid)
                {
                    session = channel.Session;
                }
            }
            if (session == null)
            {
                session = provider.SelectSession(sessionid.ToString());
            }

            object value;
            // A missing or null entry leaves the stored value unchanged, so a dictionary with only
            // Tags updates only the tags.
            if (dict.TryGetValue("Tags", out value) && value != null)
            {
                session.Tags = Convert.ToString(value);
            }
            if (dict.TryGetValue("SessionData", out value) && value != null)
            {
                session.SessionData = Convert.ToString(value);
            }

            provider.UpdateSession(session);
        }



    }
}
