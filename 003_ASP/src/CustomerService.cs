/*
 * Exposes Ajax-callable methods for a customer's chat site: agent accounts, agent profile
 * properties, departments, server status and commands, and two XML-backed message lists. Every
 * method that reaches the SubsiteService first calls InitAuth, which replaces the service and
 * authinfo fields, so those fields hold whatever the latest call set. Agent deletion is soft:
 * DeleteAgent removes department memberships, then renames and disables the account, and GetAgents
 * hides names carrying the resulting prefix. Snippets are child elements of snippets.config
 * addressed by position, while canned messages live in cannedmsg.config and go to the client as
 * object-literal text; SyncOldSnippets moves the former into the latter.
 */
using System;
using System.Xml;
using System.Data;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using SydeLio;
using SydeLioSubsite;
using CuteWebUI;

public class CustomerService: SydeLio.SydeLioAjaxService
{
    /// <summary>
    /// Set by InitAuth and passed as the first argument of every SubsiteService call.
    /// </summary>
    string authinfo;
    SubsiteService service;
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public Dictionary<string, Object> GetLicenseInfo()
    {
    	// Returns fixed values without calling InitAuth or consulting the service.
    	Dictionary<string, Object> result = new Dictionary<string, object>();
		result["Name"] = "OnPremise";
		result["MaxAgentCount"] = 9999999;
		result["MaxDepartmentCount"] = 9999999;
		return result;
    }
   
    [SydeLio.SydeLioAjaxMethodAttribute]
    public SydeLioAgent[] GetAgents()
    {
    	InitAuth();
    	List<SydeLioAgent> ret = new List<SydeLioAgent>();
		SydeLioAgent[] all = service.LoadAgents(authinfo);
		foreach(SydeLioAgent ag in all) {
			// Accounts removed through DeleteAgent get a login name starting "deleted_", so this
			// filter is what hides them from every caller of GetAgents.
			if (!ag.LoginName.StartsWith("deleted_")) {
				ret.Add(ag);
			}
		}
		
		return ret.ToArray();
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public SydeLioAgent CreateAgent(string loginName, string password, string displayName, bool isadmin, string email)
    {
    	InitAuth();
		// Login name, display name and email are trimmed, the password is not; a null in any
		// trimmed argument throws before the service is called.
		return service.CreateAgent(authinfo, loginName.Trim(), password, displayName.Trim(), isadmin, email.Trim());
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public SydeLioAgent UpdateAgent(int userid, string loginName, string password, string displayName, bool isadmin, string email , bool disabled)
    {
    	InitAuth();
		return service.UpdateAgent(authinfo, userid, loginName.Trim(), password, displayName.Trim(), isadmin, email.Trim(), disabled);
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void DeleteAgent(int userid)	{
		InitAuth();
		// Memberships are removed first, through RemoveDepartmentAgent, so the disabled account is
		// left in no department.
		var deps = LoadDepartments();
		foreach(var dep in deps) {
			foreach(var ag in dep.Agents) {
				if (ag.UserId == userid) {
					RemoveDepartmentAgent(dep.DepartmentId, userid);
				}
			}
		}
		// GetAgents skips already renamed accounts, so a second DeleteAgent for the same id finds
		// no match and renames nothing.
		foreach(var ag in GetAgents()) {
			if (ag.UserId == userid) {
				// Example: userid 42 with login "alice" becomes "deleted_42_alice" (16
				// characters); longer results keep only their first 30 characters.
				string loginName = "deleted_" + userid + "_" + ag.LoginName;
				if (loginName.Length > 30) {
					loginName = loginName.Substring(0, 30);
				}
				// The stored password, display name, admin flag and email are written back
				// unchanged, with disabled set to true.
				UpdateAgent(userid, loginName, ag.Password, ag.DisplayName, ag.IsAdmin	, ag.Email, true);		
			}
		}
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void CommitPhotoForAgent(int agentid)
	{
		InitAuth();
		AgentProperties ap = LoadAgentPublicProperties(agentid);
		// The clock's tick count gives a new version string on each commit, and PhotoUrl is
		// cleared so the saved properties carry only that version.
		ap.PhotoUploadVersion = DateTime.Now.Ticks.ToString();
		ap.PhotoUrl = null;
		SaveAgentPublicProperties(agentid, ap);
		// Properties are saved before the pending upload file is committed under the per-agent
		// name "AgentPhoto_<id>.png".
		service.CommitCustomizationFile(authinfo,"AgentPhoto_uploading.png", "AgentPhoto_" + agentid + ".png");
	}
	
	/// <summary>
	/// Load and Save map properties to these public fields by name through reflection, so a new
	/// public field becomes a stored property automatically and must be a string, since
	/// SaveAgentPublicProperties casts each value to string.
	/// </summary>
	[Serializable]
	public class AgentProperties
	{
		public string PhotoUrl;
		public string PhotoUploadVersion;
		public string WelcomeMessage;
		public string MaxNumCustomerChat ;
		public string PriorityList ;
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public AgentProperties LoadAgentPublicProperties(int userid)
	{
		InitAuth();
		string[] names, values;
		// names and values are read as parallel arrays, with count bounding the loop.
		int count = service.GetAgentPublicProperties(authinfo, userid, out names, out values);
		AgentProperties ret = new AgentProperties();
		FieldInfo[] fields = ret.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
		for(int i=0;i<count;i++) {
			for(int j=0;j<fields.Length;j++) {
				// Matching is an exact, case-sensitive comparison; property names with no field
				// are dropped and fields with no property stay null.
				if (fields[j].Name == names[i]) {
					fields[j].SetValue(ret, values[i]);
				}
			}
		}
		
		return ret;
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void SaveAgentPublicProperties(int userid, AgentProperties prop)
	{
		InitAuth();
		FieldInfo[] fields = prop.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
		string[] names = new string[fields.Length];
		string[] values = new string[fields.Length];
		// Every public field is sent, nulls included, so a caller passing a partly filled object
		// writes nulls for the rest.
		for(int i=0;i<fields.Length;i++) {
			names[i] = fields[i].Name;
			values[i] = (string)fields[i].GetValue(prop);
		}
		
		service.SetAgentPublicProperties(authinfo, userid, names, values);
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void SendAgentNotifyMail(int userid) 
	{
		foreach(SydeLioAgent ag in GetAgents()) {
			if (ag.UserId == userid) {
				// Example: a request on port 8080 gives "host:8080"; on the scheme's default port
				// only the host is used.
				string hostname = Context.Request.Url.Host;
				if (!Context.Request.Url.IsDefaultPort) {
					hostname += ":" + Context.Request.Url.Port;
				}
				
				Dictionary<string, object> vars = new Dictionary<string, object>(0);
				vars.Add("Customer", SiteUtility.GetCurrentAccount(true).Customer);
				vars.Add("Agent", ag);
				vars.Add("ServerName", hostname);
				// Sends the "AgentAccount" template keyed "agent:<id>"; no mail goes out when the
				// id is not among the active agents.
				Utility.SendMailTemplate(ChatSystem.Instance.GetCurrentPortal()
					,ag.Email
					,"AgentAccount"
					,"agent:" + userid
					,vars);
			}
		}
	}

	[SydeLio.SydeLioAjaxMethodAttribute]
    public SydeLioSubsite.SupportDepartment[] LoadDepartments()
    {
    	InitAuth();
		return service.LoadDepartments(authinfo);
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public void AddDepartment(string name)
    {
    	InitAuth();
		service.AddDepartment(authinfo, name);
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public void DeleteDepartment(int depid)
    {
    	InitAuth();
		service.DeleteDepartment(authinfo, depid);
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public void RenameDepartment(int depid, string newname)
    {
    	InitAuth();
		service.RenameDepartment(authinfo, depid, newname);
    }
	
	[SydeLio.SydeLioAjaxMethodAttribute]
    public void UpdateDepartment(int depid, string desc)
    {
    	InitAuth();
		service.UpdateDepartment(authinfo, depid, desc);
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public void AddDepartmentAgent(int depid, int userid)
    {
    	InitAuth();
		service.AddDepartmentAgent(authinfo, depid, userid);
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute]
    public void RemoveDepartmentAgent(int depid, int userid)
    {
    	InitAuth();
		service.RemoveDepartmentAgent(authinfo, depid, userid);
    }
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public ServerStatus LoadServerStatus()
	{
		InitAuth();
		return service.LoadServerStatus(authinfo);
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public string[] InvokeServerCommand(string cmdname, string[] args)
	{
		InitAuth();
		return service.InvokeServerCommand(authinfo, cmdname, args);
	}
	
	/// <summary>
	/// Index is the snippet's position among the root's element children at read time, the only
	/// identifier the other snippet methods accept.
	/// </summary>
	[Serializable]
	public class Snippet
	{
		public int Index;
		public string Name;
		public string Content;
		
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public Snippet[] GetSnippets()
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "snippets.config");
		// A missing file yields an empty array rather than an error.
		if (bs == null) {
			return new Snippet[0];
		}
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Encoding.UTF8.GetString(bs));
		List<Snippet> list = new List<Snippet>();
		int index = 0;
		// "*" selects element children only, so comments and whitespace never advance the index,
		// matching how the other snippet methods count.
		foreach(XmlElement n in doc.DocumentElement.SelectNodes("*")){
			Snippet s = new Snippet();
			s.Index = index++;
			s.Name = n.GetAttribute("name");
			s.Content = n.InnerText;
			list.Add(s);
		}
		
		return list.ToArray();
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void DeleteSnippet(int targetindex)
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "snippets.config");
		if (bs == null) {
			return ;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Encoding.UTF8.GetString(bs));
		int index = 0;
		foreach(XmlElement n in doc.DocumentElement.SelectNodes("*")){
			// An out-of-range index matches nothing and the file is not rewritten; the loop breaks
			// right after removal, since the node list no longer matches the document.
			if (index == targetindex) {
				doc.DocumentElement.RemoveChild(n);
				service.SaveFile(authinfo, "snippets.config", Encoding.UTF8.GetBytes(doc.InnerXml));
				break;
			}
			index++;
		}
	}

	[SydeLio.SydeLioAjaxMethodAttribute]
	public void UpdateSnippet(int targetindex, string name, string content)
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "snippets.config");
		if (bs == null) {
			return ;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Encoding.UTF8.GetString(bs));
		int index = 0;
		foreach(XmlElement n in doc.DocumentElement.SelectNodes("*")){
			if (index == targetindex) {
				// Setting InnerText replaces any child markup with plain text.
				n.InnerText = content;
				n.SetAttribute("name", name);
				service.SaveFile(authinfo, "snippets.config", Encoding.UTF8.GetBytes(doc.InnerXml));
				break;
			}
			index++;
		}
	}
	
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void MoveUpSnippet(int targetindex)
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "snippets.config");
		if (bs == null) {
			return ;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Encoding.UTF8.GetString(bs));
		int index = 0;
		XmlElement prev = null;
		foreach(XmlElement n in doc.DocumentElement.SelectNodes("*")){
			if (index == targetindex) {
				// Inserting before the previous sibling swaps the two; for index 0 prev is null,
				// and InsertBefore with a null reference appends, so the first snippet moves to
				// the end.
				doc.DocumentElement.InsertBefore(n, prev);
				service.SaveFile(authinfo, "snippets.config", Encoding.UTF8.GetBytes(doc.InnerXml));
				break;
			}
			prev = n;
			index++;
		}
	}
	
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void AddSnippet(string name, string content)
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "snippets.config");
		XmlDocument doc = new XmlDocument();
		if (bs == null) {
			// The first snippet creates the <snippets/> root; new elements go last and so take the
			// highest index.
			doc.LoadXml("<snippets/>");
		}
		else {
			doc.LoadXml(Encoding.UTF8.GetString(bs));
		}
		
		XmlElement sn = doc.CreateElement("snippet");
		doc.DocumentElement.AppendChild(sn);
		sn.InnerText = content;
		sn.SetAttribute("name", name);
		
		service.SaveFile(authinfo, "snippets.config", Encoding.UTF8.GetBytes(doc.InnerXml));
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public int SyncOldSnippets(bool copyToCannedMsg)
	{
		InitAuth();
		
		//append old snippets to new canned msg
		byte[] bs = service.LoadFile(authinfo, "cannedmsg.config");
		XmlDocument doc = new XmlDocument();
		// A null XmlResolver stops the parser from fetching external resources referenced by the
		// file.
		doc.XmlResolver = null;
		if (bs == null) {
			doc.LoadXml("<cm/>");
		}
		else {
			try {
				string content = Encoding.UTF8.GetString(bs);
				// The "&nbsp" entity is undeclared in XML and would make LoadXml fail; escaping
				// its ampersand keeps it as literal text, so "&nbsp;" reads back as "&nbsp;".
				content = content.Replace("&nbsp", "&amp;nbsp");
				doc.LoadXml(content);
			} catch {
				// When copying, a broken cannedmsg.config aborts the sync with snippets.config
				// untouched; otherwise the parse failure is ignored, as this document is never
				// saved.
				if (copyToCannedMsg) {
					throw;
				}
				doc.LoadXml("<cm/>");
			}
		}

		int count = 0;
		if (copyToCannedMsg) {
			// GetSnippets must run before the clearing SaveFile below, since it reads the same
			// file.
			foreach(Snippet sn in GetSnippets()) {
				XmlElement el = doc.CreateElement("msg");
				el.SetAttribute("name", sn.Name);
				el.InnerText = sn.Content;
				
				doc.DocumentElement.AppendChild(el);
				count++;
			}
			
			service.SaveFile(authinfo, "cannedmsg.config", Encoding.UTF8.GetBytes(doc.OuterXml));
		}
		
		//clear old snippets
		service.SaveFile(authinfo, "snippets.config", null);
		
		// Returns the number of snippets copied, which is 0 when copyToCannedMsg is false even
		// though the snippets were still cleared.
		return count;
	}	
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public string GetCannedMsg()
	{
		InitAuth();
		byte[] bs = service.LoadFile(authinfo, "cannedmsg.config");

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		if (bs == null) {
			doc.LoadXml("<cm/>");
		}
		else {
			try {
				string content = Encoding.UTF8.GetString(bs);
				doc.LoadXml(content);
			} catch {
				doc.LoadXml("<cm/>");
			}
		}
		
		// Each child of the document's first node becomes one top-level array element at level 0.
		XmlNodeList nodes = doc.FirstChild.ChildNodes;
		// Keys are written unquoted, so the result is JavaScript object-literal text rather than
		// strict JSON.
		string json = "[";
		foreach(XmlNode n in nodes) {
			ConvertXmlNodeToJson(n, ref json, 0);
		}

		json += "]";
		return json;
	}
	
	[SydeLio.SydeLioAjaxMethodAttribute]
	public void SaveCannedMsg(string xml)
	{
		InitAuth();
		if (String.IsNullOrEmpty(xml)) {
			xml = "<cm/>";
		}
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		// Invalid XML throws here, before anything is saved; what is stored is the re-serialized
		// document, not the caller's string.
		doc.LoadXml(xml);
		
		service.SaveFile(authinfo, "cannedmsg.config", Encoding.UTF8.GetBytes(doc.InnerXml));
	}
	
	void ConvertXmlNodeToJson(XmlNode n, ref string json, int level)	{

		// A comma is added unless the text ends with "[", meaning this element is the first in its
		// array.
		if (!(json.EndsWith("["))) {
			json += ",";
		}
		json += "{";
		
		json += "type:\"" + n.Name + "\",";
		json += "level:" + level + ",";
		// The name attribute and InnerText pass through ChatWebUtility.EncodeJScript before being
		// quoted; InnerText includes the text of all descendants.
		json += "name:\"" + ChatWebUtility.EncodeJScript(n.Attributes["name"].Value) + "\",";
		json += "text:\"" + ChatWebUtility.EncodeJScript(n.InnerText) + "\",";
		json += "ishide:";
		// ishide is true only when the hide attribute equals "1" exactly.
		if (n.Attributes["hide"] != null && n.Attributes["hide"].Value == "1") {
			json += "true";
		}
		else {
			json += "false";
		}
		
		//children
		if (!(n.HasChildNodes)) {
			// HasChildNodes counts text nodes too, so a message with text takes the other branch
			// and still ends with an empty nodes list.
			json += ",nodes:[]}";
		}
		else {
			json += ", nodes:[";
			
			foreach(XmlNode n2 in n.ChildNodes) {
				// Only element children recurse, one level deeper; their text already appears in
				// this node's text.
				if (n2.NodeType == XmlNodeType.Element) {
					ConvertXmlNodeToJson(n2, ref json, level + 1);
				}
			}
			
			json += "]}";
		}
	}

	
	/// <summary>
	/// Builds a new SubsiteService and resets authinfo on every call; each method that uses service
	/// calls this first.
	/// </summary>
	void InitAuth()
	{
		service = new SubsiteService();
		authinfo = "-";
	}
}
