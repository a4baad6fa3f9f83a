/*
 * Shows a chat client's departments, agents and the customers each agent is serving as a tree, and
 * lets the user act on them through context menus chosen by node type. Department XML, either
 * cached on the client or pushed in an event, is parsed by LoadDepartments and FillNodes into
 * nodes whose Tag holds the source XmlElement. Agent and customer nodes are then decorated from
 * the client's live user and customer lists. AppClient_AllEvent is the single entry point for
 * client events and re-runs the matching refresh. Every menu handler reads treeView1.SelectedNode,
 * which the MouseDown handler sets, and forwards a request to MyApp.AppClient rather than editing
 * the tree itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SydeLio.Controls;
using SydeLio.Forms;
using SydeLio.Properties;

namespace SydeLio.Controls
{
	/// <summary>
	/// Agent tree.
	/// </summary>
	public class MyAgentTree : UserControl
	{
		/// <summary>
		/// Creates agent tree.
		/// </summary>
		public MyAgentTree()
		{
			InitializeComponent();
			Localizer.Instance.Register(this);
			// Removes the fixed nodes InitializeComponent adds, so the tree stays empty until
			// department XML is loaded.
			this.treeView1.Nodes.Clear();
			// Selects the node under the pointer on any mouse button, including right-click, so
			// the menu handlers, which all read SelectedNode, act on the clicked node rather than
			// the previously selected one.
			this.treeView1.MouseDown += delegate (Object tree, MouseEventArgs me)
			{
				treeView1.SelectedNode = treeView1.GetNodeAt(me.X, me.Y);
			};
			// The keys registered here are the ImageKey strings that FillNodes and
			// UpdateCustomerNode assign to department, agent and customer nodes.
			ImageList list = new ImageList();
			list.Images.Add("department", Resources.group);
			list.Images.Add("agent", Resources.defaultavatar);
			list.Images.Add("customer", Resources.customer);
			treeView1.ImageList = list;
		}

		/// <summary>
		/// User-facing texts for prompts, confirmations and status suffixes; the {0} placeholders
		/// are filled by String.Format with a department name, agent name or display name.
		/// </summary>
		public String DepartmentNameMessage = "Please input the new department name";
		public String CreateDepartmentTitle = "Create a department";
		public String RenameDepartmentTitle = "Rename";
		public String DeleteDepartmentMessage = "Are you sure you want to delete this department: {0}?";
		public String DeleteDepartmentTitle = "Delete";
		public String AgentNameMessage = "Please input the agent name";
		public String CreateAgentTitle = "New Agent";
		public String DeleteAgentMessage = "Are you sure you want to remove this agent: {0}?";
		public String DeleteAgentTitle = "Delete";
		public String AgentNotReadyMessage = "Agent {0} is not ready, continue?";
		public String AgentNotReadyTitle = "Warning";
		public String AddAgentNotFoundMessage = "Unable to add user - user not found";
		public String TextAppearOffline = "appear offline";
		public String TextAway = "away";
		public String TextBusy = "busy";

		private void MyAgentTree_Load(object sender, EventArgs e)
		{
			// If there is a saved treeview to use, then use it
			if (!String.IsNullOrEmpty(MyApp.AppClient.LastDepartmentXml))
			{
				// Uses LastDepartmentXml when it is non-empty, so the tree is filled before any
				// LSDEPARTMENTTREE event arrives.
				LoadDepartments(MyApp.AppClient.LastDepartmentXml);
			}

			// Subscribes only once the control loads; the Disposed handler removes the same
			// delegate so the client stops calling into this control after disposal.
			MyApp.AppClient.AllEvent += this.AppClient_AllEvent;
			Disposed += delegate
			{
				MyApp.AppClient.AllEvent -= this.AppClient_AllEvent;
			};

			// Updates the admin-only menu items.
			UpdateMenuItems();
		}

		/// <summary>
		/// Dispatches client events by name and type. RAWSTCMSG events carry a string array in
		/// info1 whose first element is the payload: department XML for LSDEPARTMENTTREE, or a
		/// result code for COMMAND_RETURN. MYINFO refreshes node text and admin menus, USER only
		/// agent nodes, and CUSTOMER a single customer, with type REMOVED meaning detach it
		/// everywhere. The checks are separate ifs, so an event matching several runs each.
		/// </summary>
		private void AppClient_AllEvent(string name, string type, object info1, object info2, object info3)
		{
			if (name == "RAWSTCMSG" && type == "LSDEPARTMENTTREE")
			{
				// Load department
				string xml = ((string[])info1)[0];
				LoadDepartments(xml);
			}
			// Only the MESSAGE_ADDAGENT_NOUSER result is shown; other COMMAND_RETURN codes are
			// ignored here.
			if (name == "RAWSTCMSG" && type == "COMMAND_RETURN" && ((string[])info1)[0] == "MESSAGE_ADDAGENT_NOUSER")
			{
				// User not found
				MyApp.Alert(AddAgentNotFoundMessage, "Error");
			}
			if (name == "MYINFO")
			{
				// Update info
				UpdateAgentNodes();
				UpdateMenuItems();
			}
			if (name == "USER")
			{
				// Update agent node
				UpdateAgentNodes();
			}
			if (name == "CUSTOMER")
			{
				ChatCustomer customer = info1 as ChatCustomer;
				if (customer != null)
				{
					// Update customer node
					UpdateCustomerNodes(customer, type=="REMOVED");
				}
			}
		}

		/// <summary>
		/// Replaces the whole tree from department XML. The current top-level nodes are captured
		/// before Clear so FillNodes can look up each department's previous expansion state. Agent
		/// labels and customer children are then reapplied, since the fresh nodes carry only raw
		/// XML names. LoadXml runs before Clear, so malformed XML throws while the old tree is
		/// still intact.
		/// </summary>
		private void LoadDepartments(string xml)
		{
			// Fill the nodes
			List<TreeNode> oldnodes = new List<TreeNode>();
			foreach (TreeNode node in this.treeView1.Nodes)
			{
				oldnodes.Add(node);
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			this.treeView1.BeginUpdate();
			this.treeView1.Nodes.Clear();
			FillNodes(doc.DocumentElement, this.treeView1.Nodes, oldnodes);
			UpdateAgentNodes();
			// Reattaches each customer the client knows; UpdateCustomerNodes drops any whose
			// status is not SERVICE.
			foreach (ChatCustomer customer in MyApp.AppClient.Customers)
			{
				UpdateCustomerNodes(customer, false);
			}
			this.treeView1.EndUpdate();
		}

		/// <summary>
		/// Adds one node per department child of parent, recursing into subdepartments, then
		/// appends that department's agents after them. oldnodes is the previous node list at the
		/// same depth, or null when there is none, and only serves to carry over expansion: a
		/// department opens when it has no earlier counterpart or its counterpart was expanded. For
		/// example, a collapsed "Sales" that is present again stays collapsed, while a new
		/// "Support" opens expanded.
		/// </summary>
		private void FillNodes(XmlElement parent, TreeNodeCollection nodecoll, IList oldnodes)
		{
			foreach (XmlElement element in parent.SelectNodes("department"))
			{
				TreeNode node = new TreeNode();
				node.Tag = element;
				node.Text = element.GetAttribute("name");
				node.ImageKey = node.SelectedImageKey = "department";
				node.ContextMenuStrip = this.departmentMenu;
				nodecoll.Add(node);
				// Find old node
				TreeNode oldnode = null;
				// A previous node matches when either its name or its departmentid attribute
				// equals the new element's, and the first match in list order wins, so a renamed
				// department keeps its state through its departmentid.
				if (oldnodes != null)
				{
					foreach (TreeNode testnode in oldnodes)
					{
						// Old nodes whose Tag is not an XmlElement, such as customer nodes, are
						// skipped.
						XmlElement testel = testnode.Tag as XmlElement;
						if (testel != null)
						{
							if (element.GetAttribute("name") == testel.GetAttribute("name"))
							{
								oldnode = testnode;
								break;
							}
							if (element.GetAttribute("departmentid") == testel.GetAttribute("departmentid"))
							{
								oldnode = testnode;
								break;
							}
						}
					}
				}
				// Add subdepartments
				FillNodes(element, node.Nodes, (oldnode==null ? null : oldnode.Nodes));
				// Add agents
				foreach (XmlElement agent in element.SelectNodes("agent"))
				{
					// Agent nodes keep their XmlElement in Tag; the text set here is only the XML
					// name until UpdateAgentNode adds status.
					TreeNode nodeAgent = new TreeNode();
					nodeAgent.Tag = agent;
					nodeAgent.Text = agent.GetAttribute("name");
					nodeAgent.ImageKey = nodeAgent.SelectedImageKey = "agent";
					nodeAgent.ContextMenuStrip = this.agentMenu;
					node.Nodes.Add(nodeAgent);
				}
				// Expand if needed
				if (oldnode==null || oldnode.IsExpanded)
				{
					node.Expand();
				}
			}
		}

		private void UpdateAgentNodes()
		{
			foreach (TreeNode child in treeView1.Nodes)
			{
				UpdateAgentNode(child);
			}
		}

		/// <summary>
		/// For an agent node, looks up the live user by the userid attribute and sets colour and
		/// label. For the signed-in user it also sets a bold font and the myinfo menu. It then
		/// recurses into every child, whatever its type. The checks run in order, so AppearOffline
		/// outranks OnlineStatus.
		/// </summary>
		private void UpdateAgentNode(TreeNode node)
		{
			XmlElement element = node.Tag as XmlElement;
			if (element != null && element.LocalName == "agent")
			{
				string useridAgent = element.GetAttribute("userid");
				// A null result from FindUser is the only condition that produces the gray
				// "(offline)" label.
				ChatUser agent = MyApp.AppClient.FindUser(useridAgent);
				if (agent == null)
				{
					// Offline
					node.ForeColor = Color.Gray;
					node.Text = element.GetAttribute("name") + " (offline)";
				}
				else if (MyApp.AppClient.IsMyInfo(agent))
				{
					// Update MyInfo
					node.ContextMenuStrip = this.myinfoMenu;
					// The own node gets myinfoMenu instead of agentMenu, so right-clicking
					// yourself offers status changes and Remove Me instead of whisper or removal.
					node.ForeColor = Color.Red;
					node.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
					// Own-node text comes from MyInfo rather than the looked-up user and uses the
					// localizable suffix fields; an unknown status is shown as sent, e.g. "Ann
					// (DND)".
					if (MyApp.AppClient.MyInfo.AppearOffline)
					{
						node.Text = MyApp.AppClient.MyInfo.DisplayName + " (" + TextAppearOffline + ")";
					}
					else if (MyApp.AppClient.MyInfo.OnlineStatus == "ONLINE")
					{
						node.Text = MyApp.AppClient.MyInfo.DisplayName;
					}
					else if (MyApp.AppClient.MyInfo.OnlineStatus == "AWAY")
					{
						node.Text = MyApp.AppClient.MyInfo.DisplayName + " (" + TextAway + ")";
					}
					else if (MyApp.AppClient.MyInfo.OnlineStatus == "BUSY")
					{
						node.Text = MyApp.AppClient.MyInfo.DisplayName + " (" + TextBusy + ")";
					}
					else
					{
						node.Text = MyApp.AppClient.MyInfo.DisplayName + " (" + MyApp.AppClient.MyInfo.OnlineStatus + ")";
					}
				}
				else
				{
					// Other agents
					if (agent.AppearOffline)
					{
						// Appear offline
						node.ForeColor = Color.Black;
						node.Text = agent.DisplayName + " (appear offline)";
					}
					else if (agent.OnlineStatus == "ONLINE")
					{
						node.ForeColor = Color.Blue;
						node.Text = agent.DisplayName;
					}
					else if (agent.OnlineStatus == "AWAY")
					{
						node.ForeColor = Color.Black;
						node.Text = agent.DisplayName + " (away)";
					}
					else if (agent.OnlineStatus == "BUSY")
					{
						node.ForeColor = Color.Black;
						node.Text = agent.DisplayName + " (busy)";
					}
					else
					{
						node.ForeColor = Color.Black;
						// Unknown statuses are lowercased for display, so "DND" gives "Bob (dnd)"
						// and a null status gives "Bob ()".
						node.Text = agent.DisplayName + " (" + Convert.ToString(agent.OnlineStatus ?? "").ToLower() + ")";
					}
				}
			}
			// Recursion reaches nested departments and also walks customer children, which the
			// check above ignores because their Tag is a ChatCustomer.
			foreach (TreeNode child in node.Nodes)
			{
				UpdateAgentNode(child);
			}
		}

		/// <summary>
		/// Applies one customer's change to every agent node. Any status other than SERVICE counts
		/// as a removal, so only customers in service appear in the tree.
		/// </summary>
		private void UpdateCustomerNodes(ChatCustomer customer, bool remove)
		{
			if (customer.Status!="SERVICE")
			{
				remove = true;
			}
			foreach (TreeNode child in treeView1.Nodes)
			{
				UpdateCustomerNode(customer, remove, child);
			}
		}

		/// <summary>
		/// On an agent node, removes this customer's child if it is being removed or no longer
		/// belongs to this agent, and otherwise finds or creates it and refreshes it. Non-agent
		/// nodes pass the call to their children. Ids are compared ignoring case. For example, when
		/// a customer moves from agent A to agent B, the pass over A removes its child and the pass
		/// over B adds one. An agent listed in several departments gets the customer under each of
		/// its nodes.
		/// </summary>
		private void UpdateCustomerNode(ChatCustomer customer, bool remove, TreeNode node)
		{
			XmlElement element = node.Tag as XmlElement;
			if (element != null && element.LocalName=="agent")
			{
				//
				// An agent
				// Find customer to add child to
				//
				string useridAgent = element.GetAttribute("userid");
				bool isMyCustomer = String.Equals(customer.AgentUserId, useridAgent, StringComparison.InvariantCultureIgnoreCase);
				TreeNode nodeCustomer = null;
				// Remove old ones
				foreach (TreeNode child in new ArrayList(node.Nodes))
				{
					// The loop runs over an ArrayList copy because child.Remove alters node.Nodes
					// during iteration.
					ChatCustomer cust = child.Tag as ChatCustomer;
					if (cust != null)
					{
						if (String.Equals(cust.UserId, customer.UserId, StringComparison.InvariantCultureIgnoreCase))
						{
							if (remove || !isMyCustomer)
							{
								child.Remove();
							}
							else
							{
								nodeCustomer = child;
							}
						}
					}
				}
				if (!remove)
				{
					if (isMyCustomer && nodeCustomer == null)
					{
						nodeCustomer = new TreeNode();
						nodeCustomer.SelectedImageKey = nodeCustomer.ImageKey = "customer";
						nodeCustomer.ContextMenuStrip = this.customerMenu;
						node.Nodes.Add(nodeCustomer);
						// Expands the agent only when the new customer is its first child, so
						// agents the user collapsed while serving others stay collapsed.
						if (node.Nodes.Count==1)
						{
							// Expand
							node.Expand();
						}
					}
					if (nodeCustomer != null)
					{
						// Tag is replaced with the latest ChatCustomer on every update, and menu
						// handlers read the customer from it.
						nodeCustomer.Tag = customer;
						nodeCustomer.Text = customer.DisplayName;
					}
				}
			}
			else
			{
				foreach (TreeNode child in node.Nodes)
				{
					UpdateCustomerNode(customer, remove, child);
				}
			}
		}

		/// <summary>
		/// Opens details for a customer node and a whisper window for any agent node other than the
		/// user's own; department nodes do nothing. The menu handlers it calls re-read SelectedNode
		/// themselves.
		/// </summary>
		private void treeView1_DoubleClick(object sender, EventArgs e)
		{
			// If customer, show details
			// If agent, whisper
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			if (node.Tag is ChatCustomer)
			{
				detailsToolStripMenuItem_Click(sender, e);
			}
			else
			{
				XmlElement element = node.Tag as XmlElement;
				if (element!=null && element.LocalName=="agent")
				{
					string want_userid = element.GetAttribute("userid");
					if (!String.Equals(MyApp.AppClient.MyInfo.UserId, want_userid, StringComparison.InvariantCultureIgnoreCase))
					{
						// Whisper
						whisperToolStripMenuItem_Click(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides the admin-only items from MyInfo.IsAdmin. Returns unchanged while MyInfo
		/// is null and runs again on each MYINFO event, so visibility follows later changes of
		/// rights.
		/// </summary>
		private void UpdateMenuItems()
		{
			if (MyApp.AppClient.MyInfo==null)
			{
				return;
			}
			// Show the admin-only menu items
			bool admin = MyApp.AppClient.MyInfo.IsAdmin;
			this.newDepartmentToolStripMenuItem.Visible = admin;
			this.renameToolStripMenuItem.Visible = admin;
			this.addAgentToolStripMenuItem.Visible = admin;
			this.removeAgentToolStripMenuItem.Visible = admin;
			this.setCustomerLimitToolStripMenuItem.Visible = admin;
			this.changeToOfflineToolStripMenuItem.Visible = admin;
			this.monitorToolStripMenuItem.Visible = admin;
			this.deleteDepartmentToolStripMenuItem.Visible = admin;
		}

		/// <summary>
		/// Enables Whisper and Change To Offline only when the agent's userid resolves to a known
		/// user, matching the "(offline)" labelling; for other selections the previous state is
		/// left as it was.
		/// </summary>
		private void agentMenu_Opening(object sender, CancelEventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			ChatUser user = MyApp.AppClient.FindUser(element.GetAttribute("userid"));
			if (user == null)
			{
				this.whisperToolStripMenuItem.Enabled = false;
				this.changeToOfflineToolStripMenuItem.Enabled = false;
			}
			else
			{
				this.whisperToolStripMenuItem.Enabled = true;
				this.changeToOfflineToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Rebuilds the Invite and Transfer submenus on every opening. Candidates are all known
		/// users except the customer's current agent. The submenus are enabled only when the user
		/// is that agent or an admin and at least one candidate exists.
		/// </summary>
		private void customerMenu_Opening(object sender, CancelEventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			ChatCustomer customer = node.Tag as ChatCustomer;
			if (customer == null)
			{
				return;
			}
			bool isMine = String.Equals(customer.AgentUserId, MyApp.AppClient.MyInfo.UserId, StringComparison.InvariantCultureIgnoreCase);
			List<ChatUser> useridsUsers = new List<ChatUser>();
			foreach (ChatUser user in MyApp.AppClient.Users)
			{
				if (!String.Equals(customer.AgentUserId, user.UserId, StringComparison.InvariantCultureIgnoreCase))
				{
					useridsUsers.Add(user);
				}
			}
			// Clearing first stops entries from an earlier opening, possibly for another customer,
			// from piling up.
			this.inviteToolStripMenuItem.DropDownItems.Clear();
			this.transferToolStripMenuItem.DropDownItems.Clear();
			if (isMine || MyApp.AppClient.MyInfo.IsAdmin)
			{
				// Can do invite/transfer
				if (useridsUsers.Count>0)
				{
					this.inviteToolStripMenuItem.Enabled = true;
					this.transferToolStripMenuItem.Enabled = true;
					// Sort
					useridsUsers.Sort(delegate(ChatUser u1, ChatUser u2) 
					{
						// Puts the user's own entry first and sorts the rest by DisplayName with
						// String.Compare; equal UserId returns 0 before the own-user checks so a
						// user is never ordered before itself.
						if (u1.UserId == u2.UserId)
						{
							return 0;
						}
						if (u1.UserId == MyApp.AppClient.MyInfo.UserId)
						{
							// Me first
							return -1;
						}
						if (u2.UserId == MyApp.AppClient.MyInfo.UserId)
						{
							// Me first
							return 1;
						}
						return String.Compare(u1.DisplayName, u2.DisplayName);
					});
					foreach (ChatUser user in useridsUsers)
					{
						string text = user.DisplayName;
						// Users not ONLINE get their lowercased status appended without a space,
						// e.g. "Bob(away)".
						if (user.OnlineStatus != "ONLINE")
						{
							text += "(" + (user.OnlineStatus ?? "").ToLower() + ")";
						}
						// Each user gets two separate items, one per submenu, both tagged with the
						// ChatUser and sharing InviteTransferAgent_Click, which tells them apart
						// by OwnerItem.
						ToolStripMenuItem menuitem = new ToolStripMenuItem(text, Resources.agent, this.InviteTransferAgent_Click);
						menuitem.Tag = user;
						this.inviteToolStripMenuItem.DropDownItems.Add(menuitem);
						menuitem = new ToolStripMenuItem(text, menuitem.Image, this.InviteTransferAgent_Click);
						menuitem.Tag = user;
						this.transferToolStripMenuItem.DropDownItems.Add(menuitem);
					}
				}
				else
				{
					// No one
					this.inviteToolStripMenuItem.Enabled = false;
					this.transferToolStripMenuItem.Enabled = false;
				}
			}
			else
			{
				// Can't invite/transfer
				this.inviteToolStripMenuItem.Enabled = false;
				this.transferToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Only sends the status; the tree is not touched here, and labels follow later MYINFO or
		/// USER events.
		/// </summary>
		private void readyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Set to ONLINE
			MyApp.AppClient.SetOnlineStatus("ONLINE");
		}

		private void awayToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Set to AWAY
			MyApp.AppClient.SetOnlineStatus("AWAY");
		}

		private void busyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Set to BUSY
			MyApp.AppClient.SetOnlineStatus("BUSY");
		}

		/// <summary>
		/// Appear offline is sent as the status string APPEAROFFLINE, while the labels read the
		/// separate AppearOffline flag.
		/// </summary>
		private void appearOfflineToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Set to APPEAROFFLINE
			MyApp.AppClient.SetOnlineStatus("APPEAROFFLINE");
		}

		/// <summary>
		/// Removes the user's own agent entry from the department containing the selected node,
		/// after confirmation; myinfoMenu_Opening enables this only when the user appears more than
		/// once.
		/// </summary>
		private void removeMeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			// Confirm
			if (!MyApp.Confirm(this, String.Format(DeleteAgentMessage, element.GetAttribute("name")), DeleteAgentTitle))
			{
				return;
			}
			// The agent element still belongs to the loaded document, so ParentNode is its
			// department element, whose name is passed to RemoveAgent.
			XmlElement parentdept = (XmlElement)element.ParentNode;
			MyApp.AppClient.RemoveAgent(parentdept.GetAttribute("name"), element.GetAttribute("userid"));
		}

		/// <summary>
		/// For admins, counts agent entries with the user's own id, ignoring case, among the direct
		/// children of top-level nodes; Remove Me is enabled only above one, so at least one entry
		/// remains. Agents in nested subdepartments are not counted. Non-admins always get it
		/// disabled.
		/// </summary>
		private void myinfoMenu_Opening(object sender, CancelEventArgs e)
		{
			if (MyApp.AppClient.MyInfo.IsAdmin)
			{
				// If admin see how many times logged in
				int count = 0;
				foreach (TreeNode child in treeView1.Nodes)
				{
					foreach (TreeNode schild in child.Nodes)
					{
						XmlElement element = schild.Tag as XmlElement;
						if (element != null && element.LocalName == "agent" && String.Equals(element.GetAttribute("userid"), MyApp.AppClient.MyInfo.UserId, StringComparison.OrdinalIgnoreCase))
						{
							count++;
						}
					}
				}
				this.removeMeToolStripMenuItem.Enabled = (count > 1);
			}
			else
			{
				this.removeMeToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Trims the prompt result and sends nothing when it is null, empty or only whitespace; the
		/// rename and add-agent prompts follow the same rule.
		/// </summary>
		private void newDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// New department
			string name = MyApp.Prompt(this, this.DepartmentNameMessage, this.CreateDepartmentTitle, null);
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			name = name.Trim();
			if (name.Length==0)
			{
				return;
			}
			MyApp.AppClient.NewDepartment(name);
		}

		/// <summary>
		/// The prompt is prefilled with the current name, and the department is identified to
		/// RenameDepartment by that old name.
		/// </summary>
		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "department")
			{
				return;
			}
			string name = MyApp.Prompt(this, this.DepartmentNameMessage, this.RenameDepartmentTitle, element.GetAttribute("name"));
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			name = name.Trim();
			if (name.Length == 0)
			{
				return;
			}
			MyApp.AppClient.RenameDepartment(element.GetAttribute("name"), name);
		}

		/// <summary>
		/// Deletes by department name after confirmation; the tree is not edited here.
		/// </summary>
		private void deleteDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "department")
			{
				return;
			}
			// Confirm
			if (!MyApp.Confirm(this, String.Format(DeleteDepartmentMessage, element.GetAttribute("name")), DeleteDepartmentTitle))
			{
				return;
			}
			MyApp.AppClient.DeleteDepartment(element.GetAttribute("name"));
		}

		/// <summary>
		/// Opens SetAgentForm modally for the selected agent; the using block disposes it once
		/// ShowDialog returns.
		/// </summary>
		private void setCustomerLimitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			//
			// Prompt
			//
			using (SetAgentForm frm = new SetAgentForm())
			{
				frm.SetAgent(element.GetAttribute("userid"), element.GetAttribute("name"));
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Sends the department name and the typed agent name; a MESSAGE_ADDAGENT_NOUSER reply is
		/// reported in AppClient_AllEvent.
		/// </summary>
		private void addAgentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "department")
			{
				return;
			}
			// New agent
			string name = MyApp.Prompt(this, AgentNameMessage, CreateAgentTitle, null);
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			name = name.Trim();
			if (name.Length == 0)
			{
				return;
			}
			MyApp.AppClient.AddAgent(element.GetAttribute("name"), name);
		}

		/// <summary>
		/// Same confirmation and request as removeMeToolStripMenuItem_Click, reached from agentMenu
		/// for any agent.
		/// </summary>
		private void removeAgentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			// Confirm
			if (!MyApp.Confirm(this, String.Format(DeleteAgentMessage, element.GetAttribute("name")), DeleteAgentTitle))
			{
				return;
			}
			XmlElement parentdept = (XmlElement)element.ParentNode;
			MyApp.AppClient.RemoveAgent(parentdept.GetAttribute("name"), element.GetAttribute("userid"));
		}


		/// <summary>
		/// Sends the selected agent's userid to ChangeToOffline without confirmation.
		/// </summary>
		private void changeToOfflineToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			MyApp.AppClient.ChangeToOffline(element.GetAttribute("userid"));
		}

		/// <summary>
		/// Monitor and Join both call ChatWith and differ only in its second argument, true here
		/// and false for Join; nothing happens while ChatTabGroup is null.
		/// </summary>
		private void monitorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Find customer
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			ChatCustomer customer = node.Tag as ChatCustomer;
			if (customer == null)
			{
				return;
			}
			if (MyApp.ChatTabGroup!=null)
			{
				// Monitor customer
				MyApp.ChatTabGroup.ChatWith(customer, true);
			}
		}

		/// <summary>
		/// Shows the customer's details centred on screen as a modal dialog, disposed after it
		/// closes.
		/// </summary>
		private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Find customer
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			ChatCustomer customer = node.Tag as ChatCustomer;
			if (customer == null)
			{
				return;
			}
			using (CustomerDetailsForm frm = new CustomerDetailsForm(customer))
			{
				frm.StartPosition = FormStartPosition.CenterScreen;
				frm.ShowDialog(this);
			}
		}

		private void joinToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Find customer
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			ChatCustomer customer = node.Tag as ChatCustomer;
			if (customer == null)
			{
				return;
			}
			if (MyApp.ChatTabGroup!=null)
			{
				// Join customer chat
				MyApp.ChatTabGroup.ChatWith(customer, false);
			}
		}

		/// <summary>
		/// Opens a whisper window only if the agent resolves to a known user other than the
		/// signed-in user.
		/// </summary>
		private void whisperToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// See who selected item is
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			XmlElement element = node.Tag as XmlElement;
			if (element == null || element.LocalName != "agent")
			{
				return;
			}
			ChatUser user = MyApp.AppClient.FindUser(element.GetAttribute("userid"));
			if (user != null && !MyApp.AppClient.IsMyInfo(user))
			{
				// Show whisper
				AgentInstantForm.ActiveAgentInstantForm(user);
			}
		}

		/// <summary>
		/// This is handled in the sub menu item.
		/// </summary>
		private void inviteToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// This is handled in the sub menu item.
		/// </summary>
		private void transferToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shared Click handler of every generated Invite and Transfer entry. The customer comes
		/// from the selected node and the target agent from the item's Tag set in
		/// customerMenu_Opening. A target that is not ONLINE needs confirmation unless it is the
		/// user. OwnerItem tells which submenu holds the item, choosing InviteToSession or
		/// TransferToSession.
		/// </summary>
		private void InviteTransferAgent_Click(object sender, EventArgs e)
		{
			// Find customer
			TreeNode node = this.treeView1.SelectedNode;
			if (node == null)
			{
				return;
			}
			ChatCustomer customer = node.Tag as ChatCustomer;
			if (customer == null)
			{
				return;
			}
			// Find user
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			ChatUser user = (ChatUser)menuItem.Tag;
			if (user.OnlineStatus != "ONLINE" && !MyApp.AppClient.IsMyInfo(user))
			{
				// Confirm
				if (!MyApp.Confirm(this, String.Format(AgentNotReadyMessage, user.DisplayName), AgentNotReadyTitle))
				{
					return;
				}
			}
			if (menuItem.OwnerItem == this.inviteToolStripMenuItem)
			{
				// Invite
				MyApp.AppClient.InviteToSession(customer.UserId, user.UserId);
			}
			if (menuItem.OwnerItem == this.transferToolStripMenuItem)
			{
				// Transfer
				MyApp.AppClient.TransferToSession(customer.UserId, user.UserId);
			}
		}

		/// <summary>
		/// Disposing components also disposes the context menus created with it in
		/// InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Container passed to each ContextMenuStrip constructor so the menus are disposed with the
		/// control.
		/// </summary>
		private IContainer components;
		private TreeView treeView1;
		/// <summary>
		/// Menu for the tree control itself, holding only Create a department.
		/// </summary>
		private ContextMenuStrip treeMenu;
		/// <summary>
		/// Node menus: FillNodes gives departments departmentMenu and agents agentMenu,
		/// UpdateCustomerNode gives customers customerMenu, and UpdateAgentNode gives the user's
		/// own node myinfoMenu.
		/// </summary>
		private ContextMenuStrip departmentMenu;
		private ContextMenuStrip agentMenu;
		private ContextMenuStrip customerMenu;
		private ContextMenuStrip myinfoMenu;
		private ToolStripMenuItem readyToolStripMenuItem;
		private ToolStripMenuItem awayToolStripMenuItem;
		private ToolStripMenuItem busyToolStripMenuItem;
		private ToolStripMenuItem appearOfflineToolStripMenuItem;
		private ToolStripMenuItem detailsToolStripMenuItem;
		private ToolStripMenuItem newDepartmentToolStripMenuItem;
		private ToolStripMenuItem renameToolStripMenuItem;
		private ToolStripMenuItem addAgentToolStripMenuItem;
		private ToolStripMenuItem removeAgentToolStripMenuItem;
		private ToolStripMenuItem deleteDepartmentToolStripMenuItem;
		private ToolStripMenuItem inviteToolStripMenuItem;
		private ToolStripMenuItem transferToolStripMenuItem;
		private ToolStripMenuItem monitorToolStripMenuItem;
		private ToolStripMenuItem whisperToolStripMenuItem;
		private ToolStripMenuItem joinToolStripMenuItem;
		private ToolStripMenuItem removeMeToolStripMenuItem;
		private ToolStripMenuItem changeToOfflineToolStripMenuItem;
		private ToolStripMenuItem setCustomerLimitToolStripMenuItem;

		/// <summary>
		/// Creates the tree, the five context menus and their items, wires each Click and Opening
		/// handler and hooks Load to MyAgentTree_Load; the fixed nodes it adds to treeView1 are
		/// cleared in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node3");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node4");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
			treeNode1,
			treeNode2});
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Node5");
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Node6");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Node1", new System.Windows.Forms.TreeNode[] {
			treeNode4,
			treeNode5});
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Node2");
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.treeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.departmentMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addAgentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.agentMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.whisperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeAgentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeToOfflineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setCustomerLimitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.customerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.joinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.inviteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.transferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myinfoMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.readyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.awayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.busyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.appearOfflineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeMeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.treeMenu.SuspendLayout();
			this.departmentMenu.SuspendLayout();
			this.agentMenu.SuspendLayout();
			this.customerMenu.SuspendLayout();
			this.myinfoMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.ContextMenuStrip = this.treeMenu;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			treeNode1.Name = "Node3";
			treeNode1.Text = "Node3";
			treeNode2.Name = "Node4";
			treeNode2.Text = "Node4";
			treeNode3.Name = "Node0";
			treeNode3.Text = "Node0";
			treeNode4.Name = "Node5";
			treeNode4.Text = "Node5";
			treeNode5.Name = "Node6";
			treeNode5.Text = "Node6";
			treeNode6.Name = "Node1";
			treeNode6.Text = "Node1";
			treeNode7.Name = "Node2";
			treeNode7.Text = "Node2";
			this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode3,
			treeNode6,
			treeNode7});
			this.treeView1.ShowNodeToolTips = true;
			this.treeView1.Size = new System.Drawing.Size(307, 335);
			this.treeView1.TabIndex = 0;
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			// 
			// treeMenu
			// 
			this.treeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newDepartmentToolStripMenuItem});
			this.treeMenu.Name = "treeMenu";
			this.treeMenu.Size = new System.Drawing.Size(183, 26);
			// 
			// newDepartmentToolStripMenuItem
			// 
			this.newDepartmentToolStripMenuItem.Image = global::SydeLio.Properties.Resources.group;
			this.newDepartmentToolStripMenuItem.Name = "newDepartmentToolStripMenuItem";
			this.newDepartmentToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.newDepartmentToolStripMenuItem.Text = "Create a department";
			this.newDepartmentToolStripMenuItem.Click += new System.EventHandler(this.newDepartmentToolStripMenuItem_Click);
			// 
			// departmentMenu
			// 
			this.departmentMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.addAgentToolStripMenuItem,
			this.renameToolStripMenuItem,
			this.deleteDepartmentToolStripMenuItem});
			this.departmentMenu.Name = "departmentMenu";
			this.departmentMenu.Size = new System.Drawing.Size(236, 70);
			// 
			// addAgentToolStripMenuItem
			// 
			this.addAgentToolStripMenuItem.Image = global::SydeLio.Properties.Resources.group_add;
			this.addAgentToolStripMenuItem.Name = "addAgentToolStripMenuItem";
			this.addAgentToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.addAgentToolStripMenuItem.Text = "Add agents to this department";
			this.addAgentToolStripMenuItem.Click += new System.EventHandler(this.addAgentToolStripMenuItem_Click);
			// 
			// renameToolStripMenuItem
			// 
			this.renameToolStripMenuItem.Image = global::SydeLio.Properties.Resources.group_edit;
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			this.renameToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.renameToolStripMenuItem.Text = "Rename this department";
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			// 
			// deleteDepartmentToolStripMenuItem
			// 
			this.deleteDepartmentToolStripMenuItem.Image = global::SydeLio.Properties.Resources.group_delete;
			this.deleteDepartmentToolStripMenuItem.Name = "deleteDepartmentToolStripMenuItem";
			this.deleteDepartmentToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.deleteDepartmentToolStripMenuItem.Text = "Delete this department";
			this.deleteDepartmentToolStripMenuItem.Click += new System.EventHandler(this.deleteDepartmentToolStripMenuItem_Click);
			// 
			// agentMenu
			// 
			this.agentMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.whisperToolStripMenuItem,
			this.removeAgentToolStripMenuItem,
			this.changeToOfflineToolStripMenuItem,
			this.setCustomerLimitToolStripMenuItem});
			this.agentMenu.Name = "agentMenu";
			this.agentMenu.Size = new System.Drawing.Size(173, 114);
			this.agentMenu.Opening += new System.ComponentModel.CancelEventHandler(this.agentMenu_Opening);
			// 
			// whisperToolStripMenuItem
			// 
			this.whisperToolStripMenuItem.Image = global::SydeLio.Properties.Resources.agent_chat;
			this.whisperToolStripMenuItem.Name = "whisperToolStripMenuItem";
			this.whisperToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.whisperToolStripMenuItem.Text = "Whisper";
			this.whisperToolStripMenuItem.Click += new System.EventHandler(this.whisperToolStripMenuItem_Click);
			// 
			// removeAgentToolStripMenuItem
			// 
			this.removeAgentToolStripMenuItem.Image = global::SydeLio.Properties.Resources.agent_delete;
			this.removeAgentToolStripMenuItem.Name = "removeAgentToolStripMenuItem";
			this.removeAgentToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.removeAgentToolStripMenuItem.Text = "Remove Agent";
			this.removeAgentToolStripMenuItem.Click += new System.EventHandler(this.removeAgentToolStripMenuItem_Click);
			// 
			// changeToOfflineToolStripMenuItem
			// 
			this.changeToOfflineToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_blocked_busy;
			this.changeToOfflineToolStripMenuItem.Name = "changeToOfflineToolStripMenuItem";
			this.changeToOfflineToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.changeToOfflineToolStripMenuItem.Text = "Change To Offline";
			this.changeToOfflineToolStripMenuItem.Click += new System.EventHandler(this.changeToOfflineToolStripMenuItem_Click);
			// 
			// setCustomerLimitToolStripMenuItem
			// 
			this.setCustomerLimitToolStripMenuItem.Name = "setCustomerLimitToolStripMenuItem";
			this.setCustomerLimitToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.setCustomerLimitToolStripMenuItem.Text = "Set Max # of Chats";
			this.setCustomerLimitToolStripMenuItem.Click += new System.EventHandler(this.setCustomerLimitToolStripMenuItem_Click);
			// 
			// customerMenu
			// 
			this.customerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.detailsToolStripMenuItem,
			this.joinToolStripMenuItem,
			this.monitorToolStripMenuItem,
			this.inviteToolStripMenuItem,
			this.transferToolStripMenuItem});
			this.customerMenu.Name = "customerMenu";
			this.customerMenu.Size = new System.Drawing.Size(118, 114);
			this.customerMenu.Opening += new System.ComponentModel.CancelEventHandler(this.customerMenu_Opening);
			// 
			// detailsToolStripMenuItem
			// 
			this.detailsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.option;
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			this.detailsToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.detailsToolStripMenuItem.Text = "Details";
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
			// 
			// joinToolStripMenuItem
			// 
			this.joinToolStripMenuItem.Image = global::SydeLio.Properties.Resources.icon_members;
			this.joinToolStripMenuItem.Name = "joinToolStripMenuItem";
			this.joinToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.joinToolStripMenuItem.Text = "Join";
			this.joinToolStripMenuItem.Click += new System.EventHandler(this.joinToolStripMenuItem_Click);
			// 
			// monitorToolStripMenuItem
			// 
			this.monitorToolStripMenuItem.Image = global::SydeLio.Properties.Resources.search;
			this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
			this.monitorToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.monitorToolStripMenuItem.Text = "Monitor";
			this.monitorToolStripMenuItem.Click += new System.EventHandler(this.monitorToolStripMenuItem_Click);
			// 
			// inviteToolStripMenuItem
			// 
			this.inviteToolStripMenuItem.Image = global::SydeLio.Properties.Resources.invite;
			this.inviteToolStripMenuItem.Name = "inviteToolStripMenuItem";
			this.inviteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.inviteToolStripMenuItem.Text = "Invite";
			this.inviteToolStripMenuItem.Click += new System.EventHandler(this.inviteToolStripMenuItem_Click);
			// 
			// transferToolStripMenuItem
			// 
			this.transferToolStripMenuItem.Image = global::SydeLio.Properties.Resources.transfer;
			this.transferToolStripMenuItem.Name = "transferToolStripMenuItem";
			this.transferToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.transferToolStripMenuItem.Text = "Transfer";
			this.transferToolStripMenuItem.Click += new System.EventHandler(this.transferToolStripMenuItem_Click);
			// 
			// myinfoMenu
			// 
			this.myinfoMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.readyToolStripMenuItem,
			this.awayToolStripMenuItem,
			this.busyToolStripMenuItem,
			this.appearOfflineToolStripMenuItem,
			this.removeMeToolStripMenuItem});
			this.myinfoMenu.Name = "myinfoMenu";
			this.myinfoMenu.Size = new System.Drawing.Size(152, 114);
			this.myinfoMenu.Opening += new System.ComponentModel.CancelEventHandler(this.myinfoMenu_Opening);
			// 
			// readyToolStripMenuItem
			// 
			this.readyToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_online;
			this.readyToolStripMenuItem.Name = "readyToolStripMenuItem";
			this.readyToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.readyToolStripMenuItem.Text = "Ready";
			this.readyToolStripMenuItem.Click += new System.EventHandler(this.readyToolStripMenuItem_Click);
			// 
			// awayToolStripMenuItem
			// 
			this.awayToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_away;
			this.awayToolStripMenuItem.Name = "awayToolStripMenuItem";
			this.awayToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.awayToolStripMenuItem.Text = "Away";
			this.awayToolStripMenuItem.Click += new System.EventHandler(this.awayToolStripMenuItem_Click);
			// 
			// busyToolStripMenuItem
			// 
			this.busyToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_blocked;
			this.busyToolStripMenuItem.Name = "busyToolStripMenuItem";
			this.busyToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.busyToolStripMenuItem.Text = "Busy";
			this.busyToolStripMenuItem.Click += new System.EventHandler(this.busyToolStripMenuItem_Click);
			// 
			// appearOfflineToolStripMenuItem
			// 
			this.appearOfflineToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_offline;
			this.appearOfflineToolStripMenuItem.Name = "appearOfflineToolStripMenuItem";
			this.appearOfflineToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.appearOfflineToolStripMenuItem.Text = "Appear Offline";
			this.appearOfflineToolStripMenuItem.Click += new System.EventHandler(this.appearOfflineToolStripMenuItem_Click);
			// 
			// removeMeToolStripMenuItem
			// 
			this.removeMeToolStripMenuItem.Image = global::SydeLio.Properties.Resources.delete;
			this.removeMeToolStripMenuItem.Name = "removeMeToolStripMenuItem";
			this.removeMeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.removeMeToolStripMenuItem.Text = "Remove Me";
			this.removeMeToolStripMenuItem.Click += new System.EventHandler(this.removeMeToolStripMenuItem_Click);
			// 
			// MyAgentTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.treeView1);
			this.Name = "MyAgentTree";
			this.Size = new System.Drawing.Size(307, 335);
			this.Load += new System.EventHandler(this.MyAgentTree_Load);
			this.treeMenu.ResumeLayout(false);
			this.departmentMenu.ResumeLayout(false);
			this.agentMenu.ResumeLayout(false);
			this.customerMenu.ResumeLayout(false);
			this.myinfoMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
