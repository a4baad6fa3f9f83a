/*
 * Builds a three-pane layout: splitContainer1 splits left from right and keeps the left width
 * fixed. The left side stacks an agent tree over a visitor queue, and the right stacks a customer
 * list over chat tabs. LoadControls fills the panes 400 ms after Load, each through AddInto, which
 * reserves a 22-pixel title strip that panel_Paint draws. An arrow image collapses and restores
 * the customer pane, and SplitterMoved keeps the list visibility and the arrow in step with the
 * splitter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SydeLio.Controls;
using System.Drawing;

namespace SydeLio
{
	public class MainLayout : UserControl
	{
		public MainLayout() {
			InitializeComponent();
			Localizer.Instance.Register(this);
			this.DoubleBuffered = true;
		}

		public string DepartmentTitle = "Departments/Agents";
		public string RequestTitle = "Request Queue";
		public string CustomerTitle = "Current Visitors";
		public string ConversationTitle = "Conversations";

		/// <summary>
		/// Splitter distance restored on expand. It starts at 240 and is overwritten with the
		/// current distance at every collapse, so 240 is used only if the list was dragged below 36
		/// before any click.
		/// </summary>
		private int _lastdist =  240;

		PictureBox pb = new PictureBox();
		MyCustomerList custlist = new MyCustomerList();
		MyChatTabGroup tabgroup = new MyChatTabGroup();

		void MainLayout_Load(object sender, EventArgs e) {
			AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(400), LoadControls);
		}
	
		void LoadControls() {
			var nn = new MyNotifyList();
			Controls.Add(nn);
			// Reading Handle creates the window handle of the notify list even though the control
			// is hidden right after.
			var ni = nn.Handle.ToInt32();
			nn.Visible = false;

			AddInto(splitContainer2.Panel1, new MyAgentTree(), DepartmentTitle, Properties.Resources.task_da);
			AddInto(splitContainer2.Panel2, new MyVisitorQueue(), RequestTitle, Properties.Resources.task_rq);
			AddInto(splitContainer3.Panel1, custlist, CustomerTitle, Properties.Resources.task_cl);
			AddInto(splitContainer3.Panel2, tabgroup, ConversationTitle, Properties.Resources.task_cs);


			custlist.Focus();

			// customer list toggle
			{
				pb.BackColor = Color.Transparent;
				pb.SizeMode = PictureBoxSizeMode.CenterImage;
				pb.Dock = DockStyle.None;
				pb.Anchor = AnchorStyles.Right | AnchorStyles.Top;
				pb.Image = Properties.Resources.up;
				splitContainer3.Panel1.Controls.Add(pb);
				// Placed 20 pixels in from the right edge and anchored right and top, so it stays
				// in the title strip as the panel resizes.
				pb.Left = splitContainer3.Panel1.ClientSize.Width - 20;
				pb.Top = 3;
				pb.Width = 16;
				pb.Height = 16;
				pb.Cursor = Cursors.Hand;
				var tt = new ToolTip();
                tt.SetToolTip(pb, "Collapse/Expand visitor list");
				pb.Paint += delegate {
				    tt.ToString();
				};
				pb.Click += delegate {
					ToggleCustomerList();
				};
			}
		}

		/// <summary>
		/// A distance under 36 counts as collapsed. For example, at 221 a click saves 221 and drops
		/// the splitter to the 22-pixel padding, lowering Panel1MinSize first so that is allowed.
		/// The next click sees 22 and restores 221.
		/// </summary>
		void ToggleCustomerList() {
			if(splitContainer3.SplitterDistance < 36) {
				splitContainer3.SplitterDistance = _lastdist;
			} else {
				_lastdist = splitContainer3.SplitterDistance;
				splitContainer3.Panel1MinSize = splitContainer3.Panel1.Padding.Top;
				splitContainer3.SplitterDistance = splitContainer3.Panel1.Padding.Top;
			}
		}


		/// <summary>
		/// Fires for drags as well as toggles. The same 36 threshold either hides the list and
		/// shows the down arrow, or shows the list and the up arrow.
		/// </summary>
		private void splitContainer3_SplitterMoved(object sender, SplitterEventArgs e) {
			if(splitContainer3.SplitterDistance < 36) {
				custlist.Visible = false;
				pb.Image = Properties.Resources.down;
			} else {
				custlist.Visible = true;
				pb.Image = Properties.Resources.up;
			}
		}

		/// <summary>
		/// ConvertFromString returns an object, so it is unboxed with as Color? and falls back to
		/// black if that yields null.
		/// </summary>
		Brush titlecolor = new SolidBrush(new ColorConverter().ConvertFromString("#555555") as Color? ?? Color.Black);

		Font titlefont = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);

		void AddInto(Control panel, Control child, string title, Icon boxicon) {
			panel.Text = title;
			child.BackColor = SystemColors.Control;
			// A top padding of 22 leaves room for the title strip, and the child docks to fill the
			// rest.
			var hh = 22;
			var left = 1;
			var bottom = 1;
			var right = 1;
			panel.Padding = new System.Windows.Forms.Padding(left, hh, right, bottom);
			child.Dock = DockStyle.Fill;
			panel.Controls.Add(child);
			panel.Paint += new PaintEventHandler(panel_Paint);
		}

		void panel_Paint(object sender, PaintEventArgs e) {
			var panel = sender as Control;
			var area = panel.ClientRectangle;
			// The background is painted 28 pixels high, but the filled child covers everything
			// below the 22-pixel padding, so only the strip shows. The separator line goes at
			// Padding.Top - 1, which is y 21.
			var hh = new Rectangle(area.Left, area.Top, area.Width, 28);
			ColorSet.Current.Paint(e.Graphics, hh, ColorTarget.Title);
			// line
			{
				var p2 = new Pen(ColorSet.Current.Border, 1);
				var y = panel.Padding.Top;
				e.Graphics.DrawLine(p2, area.Left, area.Top + y - 1, area.Left + area.Width, area.Top + y - 1);
				p2.Dispose();
			}
			ColorSet.Current.PaintBorder(e.Graphics, area, 1);
			e.Graphics.DrawString(panel.Text, titlefont, titlecolor, new Point(8, 2));
		}


		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.SplitContainer splitContainer3;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(4, 4);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
			this.splitContainer1.Size = new System.Drawing.Size(638, 456);
			this.splitContainer1.SplitterDistance = 266;
			this.splitContainer1.TabIndex = 0;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer2.Size = new System.Drawing.Size(266, 456);
			this.splitContainer2.SplitterDistance = 221;
			this.splitContainer2.TabIndex = 0;
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer3.Size = new System.Drawing.Size(368, 456);
			this.splitContainer3.SplitterDistance = 221;
			this.splitContainer3.TabIndex = 0;
			this.splitContainer3.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer3_SplitterMoved);
			// 
			// MainLayout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.splitContainer1);
			this.Name = "MainLayout";
			this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Size = new System.Drawing.Size(646, 464);
			this.Load += new System.EventHandler(this.MainLayout_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
