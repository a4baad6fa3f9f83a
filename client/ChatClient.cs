/*
 * Implements the client side of the chat protocol. ChatClient posts form-encoded requests to the
 * chat handler, parses the JSON answers, and turns each answer's items into changes to its user,
 * customer, message and feedback lists plus events raised by item name. Bag, ItemArgs and
 * ChatUser.FromItem read the string arrays that items carry, and ChatUtility builds the JSON
 * arrays that queued commands are sent as. Pool threads only do the HTTP posts; all state changes
 * run in AsyncManager callbacks. A generation counter discards answers and timers left over from
 * an earlier connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SydeLio
{
	/// <summary>
	/// Properties by name (public or private properties of a user); a missing name gives null.
	/// </summary>
	public class Bag
	{
		/// <summary>
		/// Property names compare case-insensitively, so "Email" and "EMAIL" are the same entry.
		/// </summary>
		readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public string this[string name]
		{
			// A null name gives null instead of the ArgumentNullException the dictionary would
			// throw.
			get { string v; return name != null && _values.TryGetValue(name, out v) ? v : null; }
			// Setting null removes the entry, so a property set to null reads back the same as one
			// never set.
			set { if (value == null) _values.Remove(name); else _values[name] = value; }
		}

		/// <summary>Reads "name=value&amp;..." (URL-encoded), as the protocol sends properties.</summary>
		public static Bag Parse(string query)
		{
			var bag = new Bag();
			// A null query parses as empty and gives an empty bag.
			NameValueCollection nvc = HttpUtility.ParseQueryString(query ?? "");
			foreach (string key in nvc.AllKeys)
				if (key != null) bag[key] = nvc[key];
			return bag;
		}
	}

	public class ChatUser
	{
		public string UserId;
		public string DisplayName;
		public string OnlineStatus;
		public string Guid;
		public bool IsAdmin;
		public bool IsAgent;
		public bool IsAnonymous;
		public Bag PublicProperties = new Bag();
		public Bag PrivateProperties = new Bag();

		/// <summary>
		/// Compares exactly in upper case; SetOnlineStatus upper-cases what it sends.
		/// </summary>
		public bool AppearOffline
		{
			get { return OnlineStatus == "APPEAROFFLINE"; }
		}

		/// <summary>A USER or MYINFO item: UserId, DisplayName, OnlineStatus, Guid, IsAdmin, IsAgent, IsAnonymous, public and private properties.</summary>
		internal static ChatUser FromItem(ItemArgs a)
		{
			// Index 0 is the item's name and 1 its type, so the fields start at 2. Missing
			// positions read as null, which gives false flags and empty bags.
			return new ChatUser
			{
				UserId = a[2], DisplayName = a[3], OnlineStatus = a[4], Guid = a[5],
				IsAdmin = a[6] == "1", IsAgent = a[7] == "1", IsAnonymous = a[8] == "1",
				PublicProperties = Bag.Parse(a[9]), PrivateProperties = Bag.Parse(a[10]),
			};
		}
	}

	public class ChatFont
	{
		public bool Bold;
		public bool Italic;
		public bool Underline;
		public string FontName;
		public string FontSize;
		public string FontColor;
	}

	public class ChatMessage
	{
		public string Type;
		public string Text;
		public string Html;
		public ChatUser Sender;
		public ChatUser Target;
		public bool Whisper;
		/// <summary>
		/// Defaults to the time the object is created; ToMessage overwrites it with the time the
		/// item carries.
		/// </summary>
		public DateTime ClientTime = DateTime.Now;
		public ChatFont Font;
	}

	/// <summary>An ITEM of the place: its type, and Args, the strings after the type (GOSESSION: invitor id, guid, ...).</summary>
	public class ChatItem
	{
		public string Type;
		public string[] Args;
	}

	/// <summary>The strings of one item; an index past the end gives null.</summary>
	public class ItemArgs
	{
		readonly string[] _args;

		public ItemArgs(string[] args)
		{
			// A null array becomes an empty one, so Length and the indexer never fail.
			_args = args ?? new string[0];
		}

		public string this[int index]
		{
			get { return index >= 0 && index < _args.Length ? _args[index] : null; }
		}

		public int Length
		{
			get { return _args.Length; }
		}
	}

	public static class ChatUtility
	{
		/// <summary>A command as the protocol sends it: the JSON array [type, target, option, arg...].</summary>
		public static string JoinToMsg(string type, string target, string option, params string[] args)
		{
			// A null option is sent as JSON null, and null args count as none. Example:
			// ("MESSAGE", null, null, "hi", "<b>hi</b>") gives
			// ["MESSAGE",null,null,"hi","<b>hi</b>"].
			return JsonConvert.SerializeObject(new[] { type, target, option }.Concat(args ?? new string[0]).ToArray());
		}
	}

	/// <summary>
	/// A connection to a chat place over /livechat2/ChatAjax.ashx (README, "Chat protocol"): CONNECT,
	/// then SYNCDATA every SyncInterval with the queued commands, DISCONNECT. Requests run on pool
	/// threads; their answers are handled, and events raised, in AsyncManager.Process on the UI thread.
	/// </summary>
	public class ChatClient : IDisposable
	{
		enum State { None, Connecting, Connected }

		readonly string _url;
		readonly string _place;
		State _state;
		/// <summary>
		/// _busy is true while a request is in flight, and the sync timer skips its turn then.
		/// _init covers the handling of a CONNECT answer's items.
		/// </summary>
		bool _retry, _init, _busy, _disposed;
		/// <summary>
		/// _generation goes up on every connect, disconnect, failure and non-READY answer.
		/// Callbacks compare it with the value they captured and drop themselves when it differs.
		/// _failures counts consecutive SYNCDATA failures.
		/// </summary>
		int _generation, _failures;
		/// <summary>
		/// Remembered across connections and sent as ONLINESTATUS on the next CONNECT.
		/// </summary>
		string _status = "ONLINE";
		/// <summary>
		/// Taken from each answer's Cookie object and echoed back as COOKIE_ fields in every later
		/// request.
		/// </summary>
		string _connectionId, _connectionKey, _responseId;
		/// <summary>
		/// Raw command strings waiting for the next SYNCDATA, which sends them as its ARG fields in
		/// order.
		/// </summary>
		readonly List<string> _queue = new List<string>();
		readonly Dictionary<string, ChatEventHandler> _handlers = new Dictionary<string, ChatEventHandler>();
		readonly List<ChatUser> _users = new List<ChatUser>();
		readonly List<ChatCustomer> _customers = new List<ChatCustomer>();
		readonly List<ChatMessage> _messages = new List<ChatMessage>();
		readonly List<SupportFeedback> _feedbacks = new List<SupportFeedback>();
		readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

		public bool ConnectAppearOffline;
		public CookieContainer CookieContainer = new CookieContainer();
		public TimeSpan SyncInterval = TimeSpan.FromSeconds(1);
		public string GuestName;
		public string LastDepartmentXml;
		public int DebugMessageCount;
		/// <summary>
		/// Synchronized because OperatorSendFile adds to it from a pool thread.
		/// </summary>
		public IList Errors = ArrayList.Synchronized(new ArrayList());

		/// <summary>This user; its Guid is "0" until the server says who it is.</summary>
		public ChatUser MyInfo = new ChatUser { UserId = "", DisplayName = "", OnlineStatus = "ONLINE", Guid = "0" };

		public event ChatEventHandler AllEvent;
		public event EventHandler Connected;

		public ChatClient(string url, string place)
		{
			_url = url;
			_place = place;
		}

		/// <summary>
		/// Each property returns a copy, so callers can enumerate while the lists change.
		/// </summary>
		public ChatCustomer[] Customers { get { return _customers.ToArray(); } }
		public IEnumerable<ChatUser> Users { get { return _users.ToArray(); } }
		public ChatMessage[] Messages { get { return _messages.ToArray(); } }
		public IEnumerable<SupportFeedback> Feedbacks { get { return _feedbacks.ToArray(); } }

		public bool IsConnected() { return _state == State.Connected; }
		public bool IsConnecting() { return _state == State.Connecting; }
		/// <summary>While the first answer of a connection (its initial lists) is handled.</summary>
		public bool IsConnectedInit() { return _init; }
		/// <summary>Connected by a reconnect (Connect(true)).</summary>
		public bool IsConnectedRetry() { return _retry && _state == State.Connected; }
		public bool IsConnectingRetry() { return _retry && _state == State.Connecting; }

		public int GetUserCount() { return _users.Count; }

		public string GetProperty(string name)
		{
			string v;
			return _properties.TryGetValue(name, out v) ? v : null;
		}

		public bool PriPropEquals(string value, string privPropName)
		{
			return string.Equals(MyInfo.PrivateProperties[privPropName], value, StringComparison.OrdinalIgnoreCase);
		}

		public ChatCustomer FindCustomer(string id)
		{
			// Matches ids case-insensitively and returns the first match, or null.
			return _customers.FirstOrDefault(c => string.Equals(c.UserId, id, StringComparison.OrdinalIgnoreCase));
		}

		public ChatUser FindUser(string userId)
		{
			return _users.FirstOrDefault(u => string.Equals(u.UserId, userId, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsMyInfo(ChatUser user) { return user != null && IsMyInfo(user.UserId); }
		public bool IsMyInfo(string userId) { return string.Equals(userId, MyInfo.UserId, StringComparison.OrdinalIgnoreCase); }

		public static bool UserEquals(ChatUser a, ChatUser b)
		{
			return a != null && b != null && string.Equals(a.UserId, b.UserId, StringComparison.OrdinalIgnoreCase);
		}

		#region Events

		public void AttachChatEvent(string name, ChatEventHandler handler)
		{
			ChatEventHandler h;
			_handlers.TryGetValue(name, out h);
			// Combine with a null h returns handler alone, so the first handler of a name needs no
			// special case.
			_handlers[name] = (ChatEventHandler)Delegate.Combine(h, handler);
		}

		public void DetachChatEvent(string name, ChatEventHandler handler)
		{
			ChatEventHandler h;
			// Removing the last handler leaves null under the name, which Raise checks for.
			if (_handlers.TryGetValue(name, out h)) _handlers[name] = (ChatEventHandler)Delegate.Remove(h, handler);
		}

		public void AttachAllEvent(ChatEventHandler handler) { AllEvent += handler; }
		public void DetachAllEvent(ChatEventHandler handler) { AllEvent -= handler; }

		public void _InvokeChatEvent(string name, string type, object info1)
		{
			Raise(name, type, info1, null, null);
		}

		void Raise(string name, string type, object info1, object info2, object info3)
		{
			ChatEventHandler h;
			// Handlers of the item name run first, then AllEvent, with the same arguments.
			if (_handlers.TryGetValue(name, out h) && h != null) h(name, type, info1, info2, info3);
			if (AllEvent != null) AllEvent(name, type, info1, info2, info3);
		}

		#endregion

		#region Connection

		public void Connect() { Connect(false); }

		/// <summary>Connects unless connected or connecting; retry: a reconnect, whose connection events the forms keep quiet.</summary>
		public void Connect(bool retry)
		{
			// Does nothing while connecting or connected, or after Dispose.
			if (_state != State.None || _disposed) return;
			_state = State.Connecting;
			_busy = false;
			_retry = retry;
			_failures = 0;
			// Clears the previous connection's cookies, so the server starts a fresh connection.
			_connectionId = _connectionKey = _responseId = null;
			// Captured here; the answer to CONNECT is dropped if anything bumps the generation
			// before it arrives.
			int generation = ++_generation;
			Raise("CONNECTION", "CONNECTING", null, null, null);
			var nvc = new NameValueCollection { { "ONLINESTATUS", ConnectAppearOffline ? "APPEAROFFLINE" : _status } };
			Send("CONNECT", new string[0], nvc, generation);
		}

		/// <summary>Ends the connection; wait: tell the server before returning, else in the background.</summary>
		public void Disconnect(bool wait)
		{
			bool was = _state != State.None;
			_state = State.None;
			// Bumping the generation drops any answer or sync timer still pending from this
			// connection.
			_generation++;
			if (_connectionId != null)
			{
				// The form is built before _connectionId is cleared, so the DISCONNECT still
				// carries the connection's cookies.
				NameValueCollection form = Form("DISCONNECT", new string[0], new NameValueCollection());
				_connectionId = null;
				// With wait the post runs on the caller's thread. Either way TryPost swallows
				// errors, so a failed DISCONNECT is silent.
				if (wait) TryPost(form);
				else ThreadPool.QueueUserWorkItem(delegate { TryPost(form); });
			}
			// Raised through AsyncManager so handlers run on the UI thread, and only when a
			// connection was connecting or open.
			if (was) AsyncManager.AddCallback(delegate { Raise("CONNECTION", "DISCONNECT", null, null, null); });
		}

		public void Dispose()
		{
			// Disconnects in the background, so Dispose does not block on the network.
			if (_state != State.None) Disconnect(false);
			_disposed = true;
		}

		void TryPost(NameValueCollection form)
		{
			try { Post(form); } catch (Exception) { }
		}

		NameValueCollection Form(string method, string[] args, NameValueCollection options)
		{
			// Example: Form("SYNCDATA", {"a","b"}, empty) gives METHOD=SYNCDATA, PLACE,
			// ARGCOUNT=2, ARG0=a, ARG1=b, NVCCOUNT=0, then whichever COOKIE_ fields are set.
			var form = new NameValueCollection { { "METHOD", method }, { "PLACE", _place }, { "ARGCOUNT", args.Length.ToString() } };
			for (int i = 0; i < args.Length; i++) form.Add("ARG" + i, args[i]);
			form.Add("NVCCOUNT", options.Count.ToString());
			for (int i = 0; i < options.Count; i++) { form.Add("KEY" + i, options.GetKey(i)); form.Add("VAL" + i, options[i]); }
			if (_connectionId != null) form.Add("COOKIE_ConnectionId", _connectionId);
			if (_connectionKey != null) form.Add("COOKIE_ConnectionKey", _connectionKey);
			if (_responseId != null) form.Add("COOKIE_ResponseId", _responseId);
			if (GuestName != null) form.Add("COOKIE_GuestName", GuestName);
			return form;
		}

		JObject Post(NameValueCollection form)
		{
			var req = (HttpWebRequest)WebRequest.Create(_url);
			req.Method = "POST";
			req.ContentType = "application/x-www-form-urlencoded";
			req.CookieContainer = CookieContainer;
			// A 30-second timeout; a timeout or HTTP error throws, and Send turns that into a call
			// to Failed.
			req.Timeout = 30000;
			byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.AllKeys.Select(k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(form[k]))));
			using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
			// An answer that is not a JSON object makes Parse throw, which is handled as a failed
			// request.
			using (var res = (HttpWebResponse)req.GetResponse())
			using (var reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
				return JObject.Parse(reader.ReadToEnd());
		}

		/// <summary>Sends a request on a pool thread; its answer is handled in AsyncManager.Process, unless the connection changed meanwhile.</summary>
		void Send(string method, string[] args, NameValueCollection options, int generation)
		{
			NameValueCollection form = Form(method, args, options);
			// Set before the post starts, so a sync timer firing meanwhile does not send a second
			// request.
			_busy = true;
			ThreadPool.QueueUserWorkItem(delegate
			{
				JObject res = null;
				Exception error = null;
				// Any exception is captured here and handled on the UI thread, never thrown on the
				// pool thread.
				try { res = Post(form); } catch (Exception ex) { error = ex; }
				AsyncManager.AddCallback(delegate
				{
					// A stale answer returns without clearing _busy; Connect resets _busy, so the
					// next connection is not blocked.
					if (generation != _generation) return;
					_busy = false;
					if (error != null) Failed(method, args, error, generation);
					else Answer(method, res, generation);
				});
			});
		}

		void Failed(string method, string[] args, Exception error, int generation)
		{
			Errors.Add(error);
			// A SYNCDATA gets two retries: failures 1 and 2 reschedule, and the third ends the
			// connection. Any success resets the count, and any other method fails at once.
			if (method == "SYNCDATA" && ++_failures < 3)
			{
				// The unsent commands go back to the front of the queue, ahead of any queued
				// since, so their order is kept.
				_queue.InsertRange(0, args);
				ScheduleSync(generation);
				return;
			}
			_state = State.None;
			_generation++;
			Raise("CONNECTION", "ERROR", error, null, null);
		}

		void Answer(string method, JObject res, int generation)
		{
			_failures = 0;
			string code = (string)res["ReturnCode"];
			var cookie = res["Cookie"] as JObject;
			if (cookie != null)
			{
				// A cookie field missing from the answer keeps its previous value.
				_connectionId = (string)cookie["ConnectionId"] ?? _connectionId;
				_connectionKey = (string)cookie["ConnectionKey"] ?? _connectionKey;
				_responseId = (string)cookie["ResponseId"] ?? _responseId;
				// Only a string GuestName is taken, so a null or other token leaves the current
				// name.
				if (cookie["GuestName"] != null && cookie["GuestName"].Type == JTokenType.String) GuestName = (string)cookie["GuestName"];
			}
			if (code != "READY")
			{
				_state = State.None;
				_generation++;
				// _state is set to None first, or Connect would return without doing anything. A
				// DISCONNECT on sync reconnects quietly as a retry instead of raising the code.
				if (method == "SYNCDATA" && code == "DISCONNECT") { Connect(true); return; }
				Raise("CONNECTION", code, null, null, null);
				return;
			}
			var items = res["Items"] as JArray;
			// The initial items rebuild the lists from scratch. The finally clears _init even if a
			// handler throws.
			if (method == "CONNECT")
			{
				_users.Clear();
				_customers.Clear();
				_messages.Clear();
				_feedbacks.Clear();
				_init = true;
				try { HandleItems(items); }
				finally { _init = false; }
				// Set only after the initial items are handled, so IsConnected is still false
				// inside their handlers.
				_state = State.Connected;
				Raise("CONNECTION", "READY", null, null, null);
				if (Connected != null) Connected(this, EventArgs.Empty);
			}
			else
			{
				HandleItems(items);
			}
			// Schedules the next sync only if the handlers did not disconnect or reconnect
			// meanwhile.
			if (_state == State.Connected && generation == _generation) ScheduleSync(generation);
		}

		void ScheduleSync(int generation)
		{
			AsyncManager.SetTimeout(SyncInterval, delegate
			{
				if (generation != _generation || _state == State.None || _busy) return;
				// The queue is drained into this request; if it fails, Failed puts the commands
				// back.
				string[] args = _queue.ToArray();
				_queue.Clear();
				Send("SYNCDATA", args, new NameValueCollection(), generation);
			});
		}

		#endregion

		#region Items

		void HandleItems(JArray items)
		{
			if (items == null) return;
			foreach (JToken token in items)
			{
				// JSON nulls become null strings, and other values, numbers included, are
				// converted to strings.
				string[] item = token.Select(t => t.Type == JTokenType.Null ? null : (string)t).ToArray();
				// Items without both a name and a type are skipped.
				if (item.Length < 2) continue;
				DebugMessageCount++;
				HandleItem(item);
			}
		}

		void HandleItem(string[] item)
		{
			string name = item[0], type = item[1];
			// a keeps the whole item, where the name and type sit at 0 and 1; rest starts at the
			// first field after them.
			var a = new ItemArgs(item);
			var rest = new ItemArgs(item.Skip(2).ToArray());
			switch (name)
			{
				case "MYINFO":
					{
						ChatUser old = MyInfo;
						MyInfo = ChatUser.FromItem(a);
						ReplaceUser(MyInfo);
						// The previous MyInfo is passed as the second argument so handlers can
						// compare the two.
						Raise(name, type, MyInfo, old, null);
						break;
					}
				case "USER":
					{
						if (type == "TYPING")
						{
							// Only the id is looked up, so an unknown user gives a null argument.
							Raise(name, type, FindUser(a[2]), null, null);
							break;
						}
						ChatUser user = ChatUser.FromItem(a);
						ChatUser old = FindUser(user.UserId);
						if (type == "REMOVED")
						{
							// old may be null; Remove(null) finds nothing and changes nothing.
							_users.Remove(old);
							Raise(name, type, old ?? user, null, null);
						}
						else
						{
							// An item about this user keeps the private properties already in
							// MyInfo instead of those it carries.
							if (IsMyInfo(user)) user.PrivateProperties = MyInfo.PrivateProperties;
							ReplaceUser(user);
							if (IsMyInfo(user)) MyInfo = user;
							// The event type depends on whether a user with this id was already
							// known; the second argument is the old user, or the new one when
							// there was none.
							Raise(name, old == null ? "ADDED" : "UPDATED", user, old ?? user, null);
						}
						break;
					}
				case "MESSAGE":
					{
						// Fields in order: type, sender id, sender name, target id, whisper flag
						// "1", text, html, and a UTC time string.
						ChatMessage msg = ToMessage(a[2], a[3], a[4], a[5], a[6] == "1", a[7], a[8], ParseTime(a[9]));
						_messages.Add(msg);
						Raise(name, type, msg, null, null);
						break;
					}
				case "CUSTOMER":
					{
						var cust = new ChatCustomer();
						cust.FromItemArgs(a);
						ChatCustomer old = FindCustomer(cust.UserId);
						if (old != null) _customers.Remove(old);
						if (type != "REMOVED") _customers.Add(cust);
						// REMOVED is passed through; any other type becomes ADDED or UPDATED,
						// depending on whether the customer was already listed.
						Raise(name, type == "REMOVED" ? type : old == null ? "ADDED" : "UPDATED", cust, old, null);
						break;
					}
				case "ITEM":
					// Args takes the item from index 3, after the inner type at index 2.
					Raise(name, type, new ChatItem { Type = a[2], Args = item.Skip(3).ToArray() }, null, null);
					break;
				case "FEEDBACK":
				case "FEEDBACKHISTORY":
					{
						// START carries no feedback, so handlers get null.
						if (type == "START") { Raise(name, type, null, null, null); break; }
						var fb = new SupportFeedback();
						// A DELETE carries only the id; a non-numeric id throws FormatException.
						if (type == "DELETE") fb.FeedbackId = int.Parse(a[2]);
						else fb.FromArgs(rest);
						if (name == "FEEDBACK")
						{
							// Only live FEEDBACK items change the list; FEEDBACKHISTORY items are
							// only raised.
							_feedbacks.RemoveAll(f => f.FeedbackId == fb.FeedbackId);
							if (type != "DELETE") _feedbacks.Add(fb);
						}
						Raise(name, type, fb, null, null);
						break;
					}
				case "AGENTSESSION":
				case "CUSTOMERSESSION":
					{
						SupportSession ss = null;
						// Only NEW carries a session; every other type is raised with null.
						if (type == "NEW")
						{
							ss = new SupportSession();
							ss.FromArgs(rest);
						}
						Raise(name, type, ss, null, null);
						break;
					}
				case "SESSIONMESSAGE":
					{
						object info = a[2];
						// NEW builds a message from the sender id at index 3 (used as its name
						// too), the text, the html and a tick count. Other types pass the string
						// at index 2.
						if (type == "NEW") info = ToMessage("USER", a[3], a[3], null, false, a[4], a[5], FromTicks(a[6]));
						Raise(name, type, info, null, null);
						break;
					}
				case "SYSMSG":
					// Without an html form, the text's HTML-encoded form is sent as the second
					// argument.
					Raise(name, type, a[2], a[3] ?? HttpUtility.HtmlEncode(a[2]), null);
					break;
				case "PROPERTY":
					// Only stored, for GetProperty; no event is raised.
					_properties[type] = a[2];
					break;
				case "RAWSTCMSG":
					{
						string[] args = item.Skip(2).ToArray();
						// Keeps the last department tree XML, or null if the item had no argument.
						if (type == "LSDEPARTMENTTREE") LastDepartmentXml = args.Length > 0 ? args[0] : null;
						Raise(name, type, args, null, null);
						break;
					}
				default:
					Raise(name, type, item.Skip(2).ToArray(), null, null);
					break;
			}
		}

		void ReplaceUser(ChatUser user)
		{
			// Replaces the user in place, so list order stays stable across updates.
			int i = _users.FindIndex(u => UserEquals(u, user));
			if (i >= 0) _users[i] = user; else _users.Add(user);
		}

		ChatMessage ToMessage(string type, string senderId, string senderName, string targetId, bool whisper, string text, string html, DateTime time)
		{
			return new ChatMessage
			{
				Type = type, Text = text, Html = string.IsNullOrEmpty(html) ? HttpUtility.HtmlEncode(text ?? "") : html, Whisper = whisper, ClientTime = time,
				Sender = string.IsNullOrEmpty(senderId) ? null : FindUser(senderId) ?? new ChatUser { UserId = senderId, DisplayName = senderName },
				Target = string.IsNullOrEmpty(targetId) ? null : FindUser(targetId),
			};
		}

		static DateTime ParseTime(string utc)
		{
			DateTime t;
			// The text is read as UTC, then converted to local time and through
			// MyApp.ToClientTime. Text that does not parse gives the current time.
			if (!DateTime.TryParseExact(utc, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out t))
				return DateTime.Now;
			return MyApp.ToClientTime(t.ToLocalTime());
		}

		static DateTime FromTicks(string ticks)
		{
			long n;
			// Ticks are taken as UTC. A non-numeric value gives the current time.
			return long.TryParse(ticks, out n) ? MyApp.ToClientTime(new DateTime(n, DateTimeKind.Utc).ToLocalTime()) : DateTime.Now;
		}

		#endregion

		#region Commands

		public void PushCTSMessage(string rawMsg)
		{
			_queue.Add(rawMsg);
		}

		public void PushCTSMessage(string type, string target, params string[] args)
		{
			_queue.Add(ChatUtility.JoinToMsg(type, target, null, args));
		}

		public bool SendMessage(string text, string html)
		{
			// Returns false instead of queuing when not connected. Other commands queue regardless
			// and go out with the first SYNCDATA after the next connect.
			if (!IsConnected()) return false;
			PushCTSMessage("MESSAGE", null, text, html);
			return true;
		}

		public void SendEmotion(string emotion) { PushCTSMessage("EMOTION", null, emotion); }
		public void SetIsTyping() { if (IsConnected()) PushCTSMessage("TYPING", null); }

		/// <summary>ONLINE, AWAY, BUSY or APPEAROFFLINE, in any case; sent at once when connected, else at the next connect.</summary>
		public void SetOnlineStatus(string status)
		{
			// Null means ONLINE. When disconnected, the status is only stored and is sent as
			// ONLINESTATUS with the next CONNECT.
			_status = (status ?? "ONLINE").ToUpperInvariant();
			if (_state != State.None) PushCTSMessage("SETSTATUS", null, _status);
		}

		public void SetPrivateProperty(string name, string value) { PushCTSMessage("SETPRIVATEPROPERTY", null, name, value); }
		public void SetPublicProperty(string name, string value) { PushCTSMessage("SETPUBLICPROPERTY", null, name, value); }
		public void InviteCustomer(string custId, string text) { PushCTSMessage("INVITECUSTOMER", null, custId, text); }
		public void AcceptCustomer(string custId) { PushCTSMessage("ACCEPTCUSTOMER", null, custId); }
		public void AnswerGoSession(string guid, bool accept) { PushCTSMessage("ANSWERGOSESSION", null, guid, accept ? "1" : "0"); }
		public void InviteToSession(string custId, string agentId) { PushCTSMessage("GOSESSION", null, custId, agentId, "INVITE"); }
		public void TransferToSession(string custId, string agentId) { PushCTSMessage("GOSESSION", null, custId, agentId, "TRANSFER"); }
		public void NewDepartment(string name) { PushCTSMessage("NEWDEPARTMENT", null, name); }
		public void RenameDepartment(string oldName, string newName) { PushCTSMessage("RENAMEDEPARTMENT", null, oldName, newName); }
		public void DeleteDepartment(string name) { PushCTSMessage("DELETEDEPARTMENT", null, name); }
		public void AddAgent(string department, string loginName) { PushCTSMessage("ADDAGENT", null, department, loginName); }
		public void RemoveAgent(string department, string userId) { PushCTSMessage("REMOVEAGENT", null, department, userId); }
		public void ChangeToOffline(string userId) { PushCTSMessage("CHANGETOOFFLINE", null, userId); }
		public void LoadCustomerSessions(string userId) { PushCTSMessage("LOADCUSTOMERSESSIONS", null, userId); }
		public void LoadSessionMessages(int sessionId) { PushCTSMessage("LOADSESSIONMESSAGES", null, sessionId.ToString()); }
		public void LoadFeedbackHistory() { PushCTSMessage("LOADFEEDBACKHISTORY", null); }
		public void SetFeedbackComment(int id, string comment) { PushCTSMessage("SETFEEDBACKCOMMENT", null, id.ToString(), comment); }
		public void DeleteFeedback(int id) { PushCTSMessage("DELETEFEEDBACK", null, id.ToString()); }

		/// <summary>
		/// Posts a file to the chat as the agent: the web console's uploader (/webconsole/uploader.aspx of this
		/// place and connection), which sends it as a FILE message; a refusal is a SYSMSG ERROR.
		/// </summary>
		public void OperatorSendFile(string path)
		{
			// The relative path resolves against the chat handler's address; for example,
			// …/livechat2/ChatAjax.ashx gives …/webconsole/uploader.aspx.
			string url = new Uri(new Uri(_url), "../webconsole/uploader.aspx?PlaceName=" + Uri.EscapeDataString(_place) + "&MyGuid=" + MyInfo.Guid).ToString();
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					// The boundary comes from a new Guid, so it is unlikely to occur inside the
					// file's bytes.
					string boundary = "----" + System.Guid.NewGuid().ToString("N");
					var body = new MemoryStream();
					Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"uploader1\"; filename=\"" + Path.GetFileName(path) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
					// The whole file is read into memory before it is sent.
					byte[] data = File.ReadAllBytes(path);
					body.Write(data, 0, data.Length);
					write("\r\n--" + boundary + "--\r\n");
					var req = (HttpWebRequest)WebRequest.Create(url);
					req.Method = "POST";
					req.ContentType = "multipart/form-data; boundary=" + boundary;
					// Shares the chat's cookies, so the upload carries the agent's sign-in.
					req.CookieContainer = CookieContainer;
					using (Stream s = req.GetRequestStream()) body.WriteTo(s);
					string html;
					using (var resp = req.GetResponse()) html = new StreamReader(resp.GetResponseStream()).ReadToEnd();
					// The page's result label says what became of the file (class "sent" when it was sent); without it, the page did not take the chat.
					Match label = Regex.Match(html, "<span id=\"result\"([^>]*)>(.*?)</span>", RegexOptions.Singleline);
					string result = label.Groups[2].Value;
					// Any label without class "sent" becomes an error. The label's tags are
					// stripped and its text decoded for the message.
					if (!label.Groups[1].Value.Contains("class=\"sent\""))
						throw new Exception(result.Length == 0 ? "The chat does not take files now." : HttpUtility.HtmlDecode(Regex.Replace(result, "<[^>]*>", " ")));
				}
				catch (Exception ex)
				{
					Errors.Add(ex);
					// Failures are reported on the UI thread as a SYSMSG ERROR, the same form the
					// page's refusal takes.
					AsyncManager.AddCallback(delegate { Raise("SYSMSG", "ERROR", ex.Message, HttpUtility.HtmlEncode(ex.Message), null); });
				}
			});
		}

		#endregion
	}
}
