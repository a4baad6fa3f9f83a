/*
 * Keeps the SupportAgent place's live list of site visitors beside its agents and moves each
 * visitor through the statuses VISIT, INVITE or SERVERINVITE, WAIT and SERVICE. Visitor pages call
 * the HandleCustomer methods, and agent connections drive the same items through ExecuteCommand.
 * Each change reaches the agents through Send or Manager.UpdatePlaceItem. StartSession stores a
 * SupportSession and opens the place "SupportSession:<visitor id>", which HandleCustomerWait later
 * reports to the visitor. Sweep drops visitors whose page stopped asking, recording a missed chat
 * for those still waiting. Routing, operating hours and department lists are read from portal
 * properties and SubsiteService on every use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SydeLioSubsite;

namespace SydeLio
{
    /// <summary>
    /// The place "SupportAgent": the signed-in agents, their departments, and the site's visitors
    /// (SupportCustomerItem): browsing (VISIT), invited (INVITE), waiting (WAIT) and in a chat (SERVICE).
    /// </summary>
    public partial class SupportAgentChannel : ChatPlace
    {
        /// <summary>How long a visitor stays listed without a request of its page.</summary>
        internal static readonly TimeSpan VisitorTimeout = TimeSpan.FromSeconds(15);

        /// <summary>The visitor with this id, or null.</summary>
        public SupportCustomerItem FindCustomerItem(string uniqueId)
        {
            // Ids compare case-insensitively; with two matching items the first in Items wins.
            return Items.OfType<SupportCustomerItem>().FirstOrDefault(c => string.Equals(c.UniqueId, uniqueId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A visitor's page asks (the monitor script, the chat window): "READY", "INVITE" (result:
        /// the invitation's text) or "ERROR" (result: "BLOCKED" when an IP rule refuses the visitor).
        /// </summary>
        public string HandleCustomerVisit(ChatIdentity identity, string name, string ipaddr, string culture, string platform, string browser, string url,
            string referrer, string email, string question, string customdata, string product, string productkey, string contextdata, string useragent,
            string screensize, string pagetitle, out string result)
        {
            // Stays null unless the visitor is blocked or invited.
            result = null;
            // The IP rule is checked before any lookup, so a blocked visitor is never added or
            // listed.
            if (!Data.CheckIP(ipaddr))
            {
                result = "BLOCKED";
                return "ERROR";
            }
            // A visitor is listed on its first request and stays until Sweep drops it.
            SupportCustomerItem item = FindCustomerItem(identity.UniqueId);
            bool added = item == null;
            if (added)
            {
                // EntryUrl is set only here, so it keeps the first page even as Url moves on.
                item = new SupportCustomerItem { Identity = identity, UniqueId = identity.UniqueId, BeginTime = DateTime.Now, Status = "VISIT", EntryUrl = url };
                item.SessionCount = SubsiteService.CountCustomerSessions(identity.UniqueId);
            }
            // Fill replaces address, culture, platform and browser every time, but keeps the older
            // name, url, referrer, email, question and custom data when the new ones are empty.
            item.Fill(name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata);
            // Only null keeps the older value here; an empty string replaces it.
            item.ProductName = product ?? item.ProductName;
            item.ProductKey = productkey ?? item.ProductKey;
            item.ContextData = contextdata ?? item.ContextData;
            item.UserAgent = useragent ?? item.UserAgent;
            item.ScreenSize = screensize ?? item.ScreenSize;
            item.PageTitle = pagetitle ?? item.PageTitle;
            // Without this refresh Sweep drops the visitor once VisitorTimeout has passed.
            item.SetActive();
            if (added)
            {
                // The item is added before the broadcast, so agents never receive an ADDED for an
                // item the place does not hold.
                Items.Add(item);
                Send(null, item.ToItem("ADDED"));
            }
            else Manager.UpdatePlaceItem(item);
            // Both an agent's invitation and a server invitation answer "INVITE" until the visitor
            // accepts or rejects it.
            if (item.Status == "INVITE" || item.Status == "SERVERINVITE")
            {
                result = item.InviteText;
                return "INVITE";
            }
            return "READY";
        }

        /// <summary>
        /// A visitor waits for an agent: "WAITING" (info: the place in the queue), "READY" (info: the
        /// chat's place, once an agent took the visitor), "OFFLINE" (no agent online) or "ERROR"
        /// (info "BLOCKED").
        /// </summary>
        public string HandleCustomerWait(ChatIdentity identity, string name, string ipaddr, string culture, string platform, string browser, string url,
            string referrer, string email, string department, string question, string customdata, out string info)
        {
            // Unlike HandleCustomerVisit, an unknown visitor is refused too: one that never
            // visited or that Sweep has dropped gets "BLOCKED".
            info = null;
            SupportCustomerItem item = FindCustomerItem(identity.UniqueId);
            if (!Data.CheckIP(ipaddr) || item == null)
            {
                info = "BLOCKED";
                return "ERROR";
            }
            item.SetActive();
            // An agent already took the visitor; the place name matches the one StartSession adds.
            if (item.Status == "SERVICE")
            {
                info = "SupportSession:" + item.UniqueId;
                return "READY";
            }
            if (!HasReadyAgent())
            {
                // EndWait records a missed chat when the visitor was waiting and sets it back to
                // VISIT.
                EndWait(item, "VISIT");
                return "OFFLINE";
            }
            item.Fill(name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata);
            item.Department = department ?? item.Department;
            // Only the first wait request sets WaitTime and the routed agent, so later polls keep
            // the visitor's place in the queue.
            if (item.Status != "WAIT")
            {
                item.Status = "WAIT";
                item.WaitTime = DateTime.Now;
                item.RoutingAgent = Route(item);
                Manager.UpdatePlaceItem(item);
            }
            // The place counts waiting visitors with an earlier WaitTime, plus one: with two who
            // began waiting earlier the result is "3"; equal times share a place.
            info = (Items.OfType<SupportCustomerItem>().Count(c => c.Status == "WAIT" && c.WaitTime < item.WaitTime) + 1).ToString();
            return "WAITING";
        }

        /// <summary>The visitor takes an agent's invitation: "READY" (the chat is started) or "EXPIRED".</summary>
        public string HandleCustomerAcceptInvite(string customerId, out string result)
        {
            result = null;
            SupportCustomerItem item = FindCustomerItem(customerId);
            // The agent must still be connected to this place; an agent that left makes the
            // invitation expire.
            ChatPlaceUser agent = item == null || item.Agent == null ? null : FindUser(item.Agent.UniqueId);
            // An invitation withdrawn, already taken or turned into another status answers
            // "EXPIRED".
            if (item == null || item.Status != "INVITE" || agent == null) return "EXPIRED";
            StartSession(item, agent);
            // Every connection of the place hears of the acceptance, not only the inviting agent.
            Send(null, "RAWSTCMSG", "LSCUSTOMER_ACCEPTINVITE", item.UniqueId);
            return "READY";
        }

        /// <summary>
        /// Always answers "READY" with a null result; a visitor not in INVITE is left as it is.
        /// </summary>
        public string HandleCustomerRejectInvite(string customerId, out string result)
        {
            result = null;
            SupportCustomerItem item = FindCustomerItem(customerId);
            if (item != null && item.Status == "INVITE")
            {
                item.Status = "VISIT";
                Manager.UpdatePlaceItem(item);
                Send(null, "RAWSTCMSG", "LSCUSTOMER_REJECTINVITE", item.UniqueId);
            }
            return "READY";
        }

        /// <summary>Is an agent online to chat (and the site not offline outside its operating hours)?</summary>
        internal bool HasReadyAgent()
        {
            // Operating hours matter only when both OperatingHoursEnable and
            // OperatingHoursForceOffline are on; otherwise any online agent is enough.
            if (IsOn(Portal.GetProperty("OperatingHoursEnable")) && IsOn(Portal.GetProperty("OperatingHoursForceOffline")) && !InOperatingHours(DateTime.Now))
                return false;
            return GetAllUsers().Any(u => u.OnlineStatus == "ONLINE");
        }

        /// <summary>
        /// Is this time within the operating hours: the day's (schedule "Days": Day0..Day6, else Weekday
        /// or Weekend) check is on and the time is in one of its ranges (e.g. "09:00-12:00,13:00-17:30";
        /// none: the whole day)?
        /// </summary>
        internal bool InOperatingHours(DateTime now)
        {
            // With the "Days" schedule the key is "Day" plus DayOfWeek's number, so Sunday is Day0
            // and Monday Day1; otherwise Saturday and Sunday use "Weekend".
            string day = Portal.GetProperty("OperatingHoursSchedule") == "Days" ? "Day" + (int)now.DayOfWeek
                : now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday ? "Weekend" : "Weekday";
            // A day whose check is off counts as outside the hours, so with forced offline the
            // site is offline all that day.
            if (!IsOn(Portal.GetProperty("OperatingHoursCheck" + day))) return false;
            string ranges = Portal.GetProperty("OperatingHoursVal" + day);
            if (string.IsNullOrWhiteSpace(ranges)) return true;
            // A range holds its start but not its end: with "09:00-12:00" 11:59 is inside and
            // 12:00 is not. Items without exactly one dash are skipped, and text TimeSpan.Parse
            // cannot read throws.
            return ranges.Split(',').Select(r => r.Split('-')).Any(r => r.Length == 2
                && TimeSpan.Parse(r[0].Trim()) <= now.TimeOfDay && now.TimeOfDay < TimeSpan.Parse(r[1].Trim()));
        }

        /// <summary>
        /// Accepts "1" or "true" in any case; null and anything else are off.
        /// </summary>
        internal static bool IsOn(string value)
        {
            return value == "1" || string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>With routing on, the online agent with the fewest chats (of the visitor's department, when it has agents).</summary>
        ChatPlaceUser Route(SupportCustomerItem item)
        {
            // With routing off callers get null: HandleCustomerWait then leaves RoutingAgent
            // empty, and RequestServerInvitation takes the first online agent.
            if (!IsOn(Portal.GetProperty("RoutingEnable"))) return null;
            IEnumerable<ChatPlaceUser> agents = GetAllUsers().Where(u => u.OnlineStatus == "ONLINE");
            // The department is matched by exact name and reloaded from SubsiteService on each
            // call.
            SydeLioSubsite.SupportDepartment department = Departments().FirstOrDefault(d => d.Name == item.Department);
            // The list narrows to the department's agents only when one of them is online, so a
            // department with no one online falls back to every online agent.
            if (department != null && agents.Any(u => department.Agents.Any(a => "User:" + a.UserId == u.Identity.UniqueId)))
                agents = agents.Where(u => department.Agents.Any(a => "User:" + a.UserId == u.Identity.UniqueId));
            // OrderBy keeps the users' order on ties, so among agents with equal counts the first
            // listed is chosen; null when no agent is online.
            return agents.OrderBy(ChatCount).FirstOrDefault();
        }

        int ChatCount(ChatPlaceUser agent)
        {
            // Counts only visitors in SERVICE whose Agent is this agent's identity; waiting or
            // invited visitors do not count.
            return Items.OfType<SupportCustomerItem>().Count(c => c.Status == "SERVICE" && c.Agent == agent.Identity);
        }

        /// <summary>The agent takes the visitor: the chat is stored and its place "SupportSession:&lt;customerId&gt;" opened.</summary>
        internal SupportSessionChannel StartSession(SupportCustomerItem item, ChatPlaceUser agent)
        {
            // Status and agent are set first, so the stored session and the broadcast below both
            // show the taken visitor.
            item.Status = "SERVICE";
            item.Agent = agent.Identity;
            SupportSession session = new SupportSession
            {
                CustomerId = item.UniqueId, AgentUserId = agent.Identity.UniqueId, DisplayName = item.DisplayName, Email = item.Email,
                IPAddress = item.IPAddress, Culture = item.Culture, Platform = item.Platform, Browser = item.Browser, Question = item.Question,
                CustomData = item.CustomData, ProductName = item.ProductName, ProductKey = item.ProductKey, ContextData = item.ContextData,
                PageTitle = item.PageTitle, PageUrl = item.Url, Referrer = item.Referrer, OAuthInfo = item.OAuthInfo,
                BeginTime = DateTime.Now, ActiveTime = DateTime.Now,
            };
            SydeLioSubsite.SupportDepartment department = Departments().FirstOrDefault(d => d.Name == item.Department);
            // A visitor without a matching department is stored with department 0.
            session.DepartmentId = department == null ? 0 : department.DepartmentId;
            SubsiteService.InsertSession(session);
            // InsertSession fills SessionId; ANSWERGOSESSION later parses this string back to an
            // int.
            item.SessionId = session.SessionId.ToString();
            SupportSessionChannel channel = new SupportSessionChannel { Session = session, CustomerItem = item };
            // The name matches the "READY" info HandleCustomerWait gives the visitor.
            Portal.AddPlace("SupportSession:" + item.UniqueId, channel);
            // Broadcast after the session place exists, so agents seeing SERVICE can open it.
            Manager.UpdatePlaceItem(item);
            return channel;
        }

        /// <summary>A waiting visitor stops waiting unanswered: a missed chat.</summary>
        internal void EndWait(SupportCustomerItem item, string status)
        {
            // A missed chat is stored only when the visitor leaves WAIT, whatever the new status.
            if (item.Status == "WAIT") SubsiteService.InsertMissChat(item);
            // A null status means a timeout and removes the visitor; otherwise the item is updated
            // only when its status changes.
            if (status == null) Manager.RemovePlaceItem(item, "Timeout");
            else if (item.Status != status)
            {
                item.Status = status;
                Manager.UpdatePlaceItem(item);
            }
        }

        internal override void Sweep(DateTime now)
        {
            // The visitor list is copied first because EndWait can remove items from Items during
            // the loop.
            base.Sweep(now);
            foreach (SupportCustomerItem item in Items.OfType<SupportCustomerItem>().ToArray())
            {
                // Visitors in a chat never time out here; others go once their last request is
                // over 15 seconds old, e.g. a waiting visitor silent for 16 seconds is removed
                // with a missed chat.
                if (item.Status != "SERVICE" && now - item.LastActive > VisitorTimeout) EndWait(item, null);
            }
        }

        internal override string CheckConnect(ChatIdentity identity)
        {
            // Null lets the connection in; anonymous identities and ones the portal knows as no
            // agent get "NOTLOGIN".
            return identity.IsAnonymous || ((SydeLioPortal)Portal).GetAgent(identity.UniqueId) == null ? "NOTLOGIN" : null;
        }

        /// <summary>
        /// A new connection gets the property, every visitor as ADDED, then the department tree,
        /// built lazily as it is enumerated.
        /// </summary>
        internal override IEnumerable<string[]> InitialItems(ChatConnection connection)
        {
            yield return new[] { "PROPERTY", "LS_ShowAllCustomers", Portal.GetProperty("LS_ShowAllCustomers") };
            foreach (SupportCustomerItem item in Items.OfType<SupportCustomerItem>()) yield return item.ToItem("ADDED");
            yield return DepartmentTree();
        }

        ChatDataManager Data
        {
            // The portal must be a SydeLioPortal, or the cast throws.
            get { return ((SydeLioPortal)Portal).DataManager; }
        }

        static SydeLioSubsite.SupportDepartment[] Departments()
        {
            return new SubsiteService().LoadDepartments("-");
        }

        /// <summary>LSDEPARTMENTTREE: &lt;departments&gt;&lt;department departmentid name&gt;&lt;agent userid name/&gt;...</summary>
        static string[] DepartmentTree()
        {
            // ToDictionary throws if two agents share a UserId; department members missing from
            // the loaded agents are left out of the tree.
            Dictionary<int, SydeLioAgent> agents = new SubsiteService().LoadAgents("-").ToDictionary(a => a.UserId);
            XElement tree = new XElement("departments", Departments().Select(d => new XElement("department",
                new XAttribute("departmentid", d.DepartmentId), new XAttribute("name", d.Name),
                d.Agents.Where(a => agents.ContainsKey(a.UserId)).Select(a => new XElement("agent",
                    new XAttribute("userid", "User:" + a.UserId), new XAttribute("name", agents[a.UserId].DisplayName ?? agents[a.UserId].LoginName))))));
            return new[] { "RAWSTCMSG", "LSDEPARTMENTTREE", tree.ToString(SaveOptions.DisableFormatting) };
        }

        internal override bool ExecuteCommand(ChatConnection connection, string[] command)
        {
            // Commands the base place handles never reach this switch.
            if (base.ExecuteCommand(connection, command)) return true;
            ChatPlaceUser user = connection.User;
            // The command's fourth and fifth parts are the arguments most commands use.
            string a = Arg(command, 3), b = Arg(command, 4);
            SubsiteService service = new SubsiteService();
            switch (command[0])
            {
                case "ACCEPTCUSTOMER":
                    SupportCustomerItem waiting = FindCustomerItem(a);
                    int max;
                    // Only a waiting visitor can be taken; MaxNumCustomerChat that is missing,
                    // unreadable or 0 sets no limit, and with a limit of 3 an agent with 3 chats
                    // is refused.
                    if (waiting == null || waiting.Status != "WAIT")
                        Send(user, "SYSMSG", "ERROR", "The visitor is not waiting.");
                    else if (int.TryParse(user.Info.GetPublicProperty("MaxNumCustomerChat"), out max) && max > 0 && ChatCount(user) >= max)
                        Send(user, "SYSMSG", "ERROR", "You have reached your maximum number of chats (" + max + ").");
                    else StartSession(waiting, user);
                    return true;
                case "INVITECUSTOMER":
                    SupportCustomerItem visitor = FindCustomerItem(a);
                    // Only a browsing visitor can be invited; the reply to this agent alone says
                    // INVITE or INVALIDSTATUS.
                    bool canInvite = visitor != null && visitor.Status == "VISIT";
                    if (canInvite)
                    {
                        visitor.Status = "INVITE";
                        visitor.Agent = user.Identity;
                        visitor.InviteText = b;
                        Manager.UpdatePlaceItem(visitor);
                    }
                    Send(user, "RAWSTCMSG", "LSAGENT_COMMAND", "INVITECUSTOMER", a, canInvite ? "INVITE" : "INVALIDSTATUS");
                    return true;
                case "GOSESSION":
                    SupportCustomerItem customer = FindCustomerItem(a);
                    ChatPlaceUser target = FindUser(b);
                    // The request is dropped silently when the visitor is not in a chat or the
                    // target is not in the place.
                    if (customer == null || customer.Status != "SERVICE" || target == null) return true;
                    // A sixth part "TRANSFER" makes it a takeover instead of a join.
                    GoSessionItem notice = new GoSessionItem { Invitor = user, Customer = customer, Target = target, IsTransfer = Arg(command, 5) == "TRANSFER" };
                    Items.Add(notice);
                    Send(null, notice.ToItem("ADDED"));
                    return true;
                case "ANSWERGOSESSION":
                    GoSessionItem answered = Items.OfType<GoSessionItem>().FirstOrDefault(i => i.Guid.Equals(new ChatGuid(a)));
                    // Only the target agent can answer; the notice is removed for every connection
                    // whatever the answer.
                    if (answered == null || answered.Target != user) return true;
                    Items.Remove(answered);
                    Send(null, answered.ToItem("REMOVED"));
                    // Only an accepted transfer whose visitor is still listed moves the chat; an
                    // accepted join changes nothing here.
                    if (b == "1" && answered.IsTransfer && Items.Contains(answered.Customer))
                    {
                        answered.Customer.Agent = user.Identity;
                        SubsiteService.SetSessionAgent(int.Parse(answered.Customer.SessionId), user.Identity.UniqueId);
                        Manager.UpdatePlaceItem(answered.Customer);
                    }
                    return true;
                case "LOADCUSTOMERSESSIONS":
                    Send(user, "CUSTOMERSESSION", "START");
                    foreach (SupportSession session in SubsiteService.LoadCustomerSessions(a)) Send(user, SessionItem("CUSTOMERSESSION", session));
                    return true;
                case "LOADSESSIONMESSAGES":
                    Send(user, "SESSIONMESSAGE", "START", a);
                    SupportSession found = null;
                    // The messages are reversed before sending; a non-numeric session id makes
                    // int.Parse throw.
                    foreach (ChatMsgData message in service.LoadSessionMessages("-", int.Parse(a), ref found).Reverse())
                        Send(user, "SESSIONMESSAGE", "NEW", a, message.Sender, message.Text, message.Html, message.Time.ToUniversalTime().Ticks.ToString());
                    Send(user, "SESSIONMESSAGE", "END", a);
                    return true;
                case "LOADFEEDBACKHISTORY":
                    Send(user, "FEEDBACKHISTORY", "START");
                    // A null filter loads every stored offline message.
                    foreach (DataRow row in SubsiteService.LoadFeedbacks(null).Rows) Send(user, FeedbackItem("FEEDBACKHISTORY", "NEW", row));
                    return true;
                case "SETFEEDBACKCOMMENT":
                    SubsiteService.SetFeedbackComment(int.Parse(a), b, user.DisplayName);
                    // The message is reloaded after the comment so every agent gets the row with
                    // its new comment and author.
                    foreach (DataRow row in SubsiteService.LoadFeedbacks(int.Parse(a)).Rows) Send(null, FeedbackItem("FEEDBACK", "UPDATE", row));
                    return true;
                case "DELETEFEEDBACK":
                    SubsiteService.DeleteFeedback(int.Parse(a));
                    Send(null, "FEEDBACK", "DELETE", a);
                    return true;
                case "LSAGENT_COMMAND":
                    // The sub-command and its arguments start at the command's fourth part.
                    AgentCommand(user, command.Skip(3).ToArray());
                    return true;
            }
            if (user.Agent == null || !user.Agent.IsAdmin)
            {
                // A non-admin gets an error for department, agent and CHANGETOOFFLINE commands;
                // others return false as unhandled. LSAGENT_COMMAND also contains "AGENT" but is
                // handled above.
                if (!command[0].Contains("DEPARTMENT") && !command[0].Contains("AGENT") && command[0] != "CHANGETOOFFLINE") return false;
                Send(user, "SYSMSG", "ERROR", "Only an administrator can do this.");
                return true;
            }
            // The department is matched by name; with no match rename, delete and add do nothing,
            // yet the tree is still broadcast.
            SydeLioSubsite.SupportDepartment department = Departments().FirstOrDefault(d => d.Name == a);
            switch (command[0])
            {
                case "NEWDEPARTMENT":
                    service.AddDepartment("-", a);
                    break;
                case "RENAMEDEPARTMENT":
                    if (department != null) service.RenameDepartment("-", department.DepartmentId, b);
                    break;
                case "DELETEDEPARTMENT":
                    if (department != null) service.DeleteDepartment("-", department.DepartmentId);
                    break;
                case "ADDAGENT":
                    SydeLioAgent agent = ((SydeLioPortal)Portal).GetAgentWithCache(b, true);
                    // An unknown user is reported to the sender only.
                    if (agent == null) Send(user, "RAWSTCMSG", "COMMAND_RETURN", "MESSAGE_ADDAGENT_NOUSER");
                    else if (department != null) service.AddDepartmentAgent("-", department.DepartmentId, agent.UserId);
                    break;
                case "REMOVEAGENT":
                    SydeLioAgent removed = ((SydeLioPortal)Portal).GetAgent(b);
                    if (removed != null && department != null) service.RemoveDepartmentAgent("-", department.DepartmentId, removed.UserId);
                    break;
                case "CHANGETOOFFLINE":
                    ChatPlaceUser offline = FindUser(a);
                    if (offline != null)
                    {
                        // Puts another agent into APPEAROFFLINE and returns before the tree
                        // broadcast.
                        offline.OnlineStatus = "APPEAROFFLINE";
                        UserUpdated(offline);
                    }
                    return true;
                default:
                    return false;
            }
            // Every connection gets the new department tree after a department or agent change.
            Send(null, DepartmentTree());
            return true;
        }

        /// <summary>LSAGENT_COMMAND: SENDMAIL, SEARCHAGENTSESSIONS, DELETEAGENTSESSIONS, LOADCUSTOMERDATA, ANNOUNCEMENT, DELETESESSIONBYID.</summary>
        void AgentCommand(ChatPlaceUser user, string[] args)
        {
            SubsiteService service = new SubsiteService();
            // An empty argument list matches no case and does nothing.
            switch (args.Length == 0 ? null : args[0])
            {
                case "SENDMAIL":
                    // With "Session" the fourth argument is one session id; otherwise it is a
                    // customer id whose stored sessions are all mailed.
                    IEnumerable<SupportSession> sessions = args[2] == "Session"
                        ? new[] { service.SelectSession(int.Parse(args[3])) } : SubsiteService.LoadCustomerSessions(args[3]);
                    try
                    {
                        // Sessions not found are skipped; a failing mail stops the loop after the
                        // earlier ones were sent, and the agent gets its message.
                        foreach (SupportSession session in sessions.Where(s => s != null)) SupportSessionChannel.MailTranscript(Portal, args[1], session);
                        Send(user, "SYSMSG", "INFO", "The transcript is sent to " + args[1] + ".");
                    }
                    catch (Exception x)
                    {
                        Send(user, "SYSMSG", "ERROR", x.Message);
                    }
                    break;
                case "SEARCHAGENTSESSIONS":
                case "DELETEAGENTSESSIONS":
                    // A day is added to the end so the whole last day is included; DateTime.Parse
                    // reads the dates in the server's culture.
                    DateTime from = DateTime.Parse(args[1]), to = DateTime.Parse(args[2]).AddDays(1);
                    if (args[0] == "DELETEAGENTSESSIONS")
                    {
                        // A non-admin's delete does nothing and gets no reply.
                        if (user.Agent.IsAdmin) service.DeleteSessions("-", from, to, args[3], args[4], args[5], args[6], args[7], args[8]);
                        break;
                    }
                    int total = 0;
                    Send(user, "AGENTSESSION", "START");
                    // At most 10000 sessions are sent, from the first one.
                    foreach (SupportSession session in service.LoadSessions("-", from, to, args[3], args[4], args[5], args[6], args[7], args[8], 10000, 0, ref total))
                        Send(user, SessionItem("AGENTSESSION", session));
                    break;
                case "LOADCUSTOMERDATA":
                    // The reply goes to the asking agent only.
                    Send(user, "RAWSTCMSG", "LSAGENT_COMMAND", "CUSTOMERDATA", args[1], SubsiteService.LoadCustomerData(args[1]));
                    break;
                case "ANNOUNCEMENT":
                    // Only an admin's announcement reaches every connection.
                    if (user.Agent.IsAdmin) Send(null, "SYSMSG", "ANNOUNCEMENT", args[1]);
                    break;
                case "DELETESESSIONBYID":
                    if (user.Agent.IsAdmin) SubsiteService.DeleteSession(int.Parse(args[1]));
                    break;
            }
        }

        /// <summary>A stored chat in the order of the client's SupportSession.FromArgs.</summary>
        static string[] SessionItem(string name, SupportSession s)
        {
            // Times go as UTC ticks, and every position, empty ones included, must line up with
            // what the client reads.
            return new[] { name, "NEW", s.SessionId.ToString(), s.BeginTime.ToUniversalTime().Ticks.ToString(), s.DepartmentId.ToString(), s.AgentUserId,
                s.CustomerId, s.DisplayName, s.ActiveTime.ToUniversalTime().Ticks.ToString(), s.Email, s.IPAddress, s.Culture, s.Platform, s.Browser,
                s.AgentRating.ToString(), s.SessionData, s.Question, s.CustomData, s.ProductName, s.ProductKey, s.ContextData, "", s.PageTitle,
                s.PageUrl, s.Referrer, s.OAuthKey, s.OAuthInfo };
        }

        /// <summary>An offline message in the order of the client's SupportFeedback.FromArgs.</summary>
        internal static string[] FeedbackItem(string name, string type, DataRow r)
        {
            // Database nulls become null; the name column fills two positions, and the null and
            // empty entries keep the client's positions.
            Func<string, string> text = column => r[column] as string;
            return new[] { name, type, r["FeedbackId"].ToString(), ((DateTime)r["FbTime"]).ToUniversalTime().Ticks.ToString(), null,
                text("Name"), text("Name"), text("Email"), text("Title"), text("Content"), text("Comment"), text("CommentBy"), text("IPAddress"),
                text("Culture"), text("Browser"), text("Platform"), text("CustomData"), null, null, null, "", text("PageTitle"), text("PageUrl"),
                text("Referrer"), null, text("OAuthInfo") };
        }
    }

    /// <summary>The SupportAgent place of the site, which also takes the visitors' offline messages.</summary>
    public partial class SydeLioSupportAgentChannel : SupportAgentChannel
    {
    }

    /// <summary>An agent's request that another agent join (or take over) a chat: the item GOSESSION.</summary>
    class GoSessionItem : ChatPlaceItem
    {
        /// <summary>
        /// The inviting agent and the agent asked to join or take over.
        /// </summary>
        internal ChatPlaceUser Invitor, Target;
        internal SupportCustomerItem Customer;
        /// <summary>
        /// True for a takeover: an accepted answer moves the chat to the target.
        /// </summary>
        internal bool IsTransfer;

        internal string[] ToItem(string type)
        {
            // The item's Guid is the id ANSWERGOSESSION matches against.
            return new[] { "ITEM", type, "GOSESSION", Invitor.Identity.UniqueId, Guid.ToString(), Customer.UniqueId, Customer.DisplayName,
                Target.Identity.UniqueId, Target.DisplayName, IsTransfer ? "1" : "0", Invitor.DisplayName };
        }
    }

    /// <summary>A visitor of the site in the SupportAgent place.</summary>
    public partial class SupportCustomerItem : ChatPlaceItem
    {
        public ChatIdentity Identity { get; set; }
        public string UniqueId { get; set; }
        public string DisplayName { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// VISIT, INVITE, SERVERINVITE, WAIT or SERVICE.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// The inviting agent, then the agent of the chat.
        /// </summary>
        public ChatIdentity Agent { get; set; }
        /// <summary>
        /// The agent Route chose, only shown to agents; the visitor may still be taken by another.
        /// </summary>
        public ChatPlaceUser RoutingAgent { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Each page the visitor moved to, in order.
        /// </summary>
        public string[] Urls { get; set; } = new string[0];
        public string Url { get; set; }
        public string EntryUrl { get; set; }
        public string Referrer { get; set; }
        public DateTime BeginTime { get; set; }
        public string Email { get; set; }
        public string Question { get; set; }
        public string Culture { get; set; }
        public string Platform { get; set; }
        public string Browser { get; set; }
        public string CustomData { get; set; }
        public string ProductName { get; set; }
        public string ProductKey { get; set; }
        public string ContextData { get; set; }
        public string UserAgent { get; set; }
        public string ScreenSize { get; set; }
        public string PageTitle { get; set; }
        public string OAuthInfo { get; set; }
        /// <summary>
        /// The stored session's id as text, set by StartSession.
        /// </summary>
        public string SessionId { get; set; }
        /// <summary>
        /// The visitor's stored chats, counted on its first request.
        /// </summary>
        internal int SessionCount;
        internal string InviteText;
        /// <summary>
        /// When the visitor began waiting; the queue place is counted from it.
        /// </summary>
        internal DateTime WaitTime;
        /// <summary>
        /// Sweep compares this with VisitorTimeout.
        /// </summary>
        internal DateTime LastActive;

        /// <summary>The visitor's page asked just now.</summary>
        public void SetActive()
        {
            LastActive = DateTime.Now;
        }

        internal void Fill(string name, string ipaddr, string culture, string platform, string browser, string url, string referrer, string email,
            string question, string customdata)
        {
            // An empty name keeps the one already known.
            DisplayName = string.IsNullOrEmpty(name) ? DisplayName : name;
            IPAddress = ipaddr;
            Culture = culture;
            Platform = platform;
            Browser = browser;
            // A page is added only when it differs from the current one, so visiting A, B and A
            // again gives three entries.
            if (!string.IsNullOrEmpty(url) && url != Url) Urls = Urls.Concat(new[] { url }).ToArray();
            Url = string.IsNullOrEmpty(url) ? Url : url;
            Referrer = string.IsNullOrEmpty(referrer) ? Referrer : referrer;
            Email = string.IsNullOrEmpty(email) ? Email : email;
            Question = string.IsNullOrEmpty(question) ? Question : question;
            CustomData = string.IsNullOrEmpty(customdata) ? CustomData : customdata;
        }

        /// <summary>The visitor as a CUSTOMER item, in the order of the client's ChatCustomer.FromItemArgs.</summary>
        internal string[] ToItem(string type)
        {
            // The third entry is the whole seconds since the last request; the order must match
            // the client's reader.
            return new[] { "CUSTOMER", type, ((int)(DateTime.Now - LastActive).TotalSeconds).ToString(), Url, string.Join("|", Urls), UniqueId,
                Identity.DisplayName, Identity.IsAnonymous ? "1" : "0", DisplayName, Agent == null ? null : Agent.UniqueId,
                Agent == null ? null : Agent.DisplayName, Status, ChatWebUtility.FormatTime(BeginTime), Email, Department, Question, Culture, Browser,
                Platform, IPAddress, Referrer, SessionCount.ToString(), CustomData, ProductName, ProductKey, ContextData, "", UserAgent, ScreenSize,
                PageTitle, SessionId, RoutingAgent == null ? null : RoutingAgent.Identity.UniqueId, OAuthInfo };
        }
    }
}
