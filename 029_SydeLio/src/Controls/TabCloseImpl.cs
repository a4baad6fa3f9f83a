/*
 * Turns a WinForms TabControl into owner-drawn tabs that show a close button on the selected tab,
 * except the tab whose Tag is MyApp.AppClient, and calls the supplied handler when that button is
 * clicked. DrawItem saves the button area in closerect, and the mouse handlers read it for hover
 * feedback, the tooltip and click detection. A press counts only if it lands on the selected tab
 * more than 200 ms after the selection changed, so the click that switches tabs cannot also close
 * one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SydeLio.Properties;

namespace SydeLio.Controls
{
	internal class TabCloseImpl
	{
		public TabCloseImpl(TabControl tc, EventHandler handler, ToolTip tooltip)
		{
			tabControl = tc;
			onclose = handler;
			_tooltip = tooltip;
			
			tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
			tabControl.ItemSize = new Size(0, 18);
			tabControl.MouseDown += new MouseEventHandler(tabControl_MouseDown);
			tabControl.MouseUp += new MouseEventHandler(tabControl_MouseUp);
			tabControl.DrawItem += new DrawItemEventHandler(tabControl_DrawItem);
			
			tabControl.MouseMove += new MouseEventHandler(tabControl_MouseMove);
			tabControl.MouseLeave += new EventHandler(tabControl_MouseLeave);
		}
		
		private void tabControl_MouseMove(object sender, MouseEventArgs e)
		{
			this.lastx = e.X;
			this.lasty = e.Y;
			
			this.OnMouseUpdated();
		}
		
		private void OnMouseUpdated()
		{
			// Until a selected tab with a close button has been painted there is no area to track.
			if (this.closerect == Rectangle.Empty) return;
			
			bool value = this.closerect.Contains(this.lastx, this.lasty);
			// closeover is only refreshed during painting, so invalidating the button area
			// repaints it and records the new hover state.
			if (value == this.closeover) return; //No change
			
			this.tabControl.Invalidate(this.closerect);
			
			this.SetTooltipTimeout(value);
		}
		
		public void SetTooltipTimeout(bool show)
		{
			this._tooltipshow = show; //Change value
			
			// Only one timer runs at a time; later calls just update _tooltipshow, and the timer
			// uses the latest value and mouse position.
			if (this._tooltiptimer) return;
			this._tooltiptimer = true;
			
			AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(100), delegate ()
			{
				this._tooltiptimer = false;
				
				if (this._tooltipshow)
				{
					this._tooltip.Show("Click to end chat", this.tabControl, this.lastx, this.lasty + 20);
				}
				else
				{
					this._tooltip.Hide(this.tabControl);
				}
			});
		}
		
		
		private void tabControl_MouseLeave(object sender, EventArgs e)
		{
			// (-1, -1) lies outside any close area, so leaving the control clears the hover state
			// and hides the tooltip.
			this.lastx = -1;
			this.lasty = -1;
			this.OnMouseUpdated();
		}
		
		
		private const int CLOSE_SIZE = 16;
		
		private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
		{
			TabPage page = tabControl.TabPages[e.Index];
			
			Rectangle rect = tabControl.GetTabRect(e.Index);
			bool sel = (e.Index == tabControl.SelectedIndex);
			
			// Unselected tabs are drawn 2 px lower than the selected one.
			if (!sel) rect.Offset(0, 2);
			
			e.Graphics.DrawString(page.Text, MyApp.DefaultFont, Brushes.Black, rect.X + 4, rect.Y);
			
			if (((object)MyApp.AppClient == page.Tag)) return; //Root AppClient, no need for Close Button
			
			
			// For a tab at X=100, Y=0, Width=80 the button becomes 16x16 at (163, 2), leaving a 1
			// px margin at the right edge.
			rect.Offset(rect.Width - (CLOSE_SIZE + 1), 2);
			rect.Width = CLOSE_SIZE;
			rect.Height = CLOSE_SIZE;
			
			if (sel)
			{
				// Only the selected tab's area is kept, so only its button can be hovered or
				// clicked.
				this.closerect = rect; //Save close button area
				this.closeover = rect.Contains(this.lastx, this.lasty);
			}
			
			Image image;
			
			if (sel && this.closeover)
			{
				image = Resources.tabclose2;
			}
			else
			{
				image = Resources.tabclose1;
				
				// The idle image is drawn 9x9, inset by 3 px, so (163, 2) becomes (166, 5).
				rect.Offset(3, 3);
				rect.Width = 9;
				rect.Height = 9;
			}
			
			e.Graphics.DrawImage(image, rect);
		}
		
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.selchangetime = DateTime.Now;
		}
		
		private void tabControl_MouseDown(object sender, MouseEventArgs e)
		{
			Rectangle rect = tabControl.GetTabRect(tabControl.SelectedIndex);
			this.downselected = rect.Contains(e.X, e.Y);
			
			if (this.downselected && (DateTime.Now - this.selchangetime) < TimeSpan.FromMilliseconds(200))
			{
				this.downselected = false; //Do nothing
			}
		}
		
		private void tabControl_MouseUp(object sender, MouseEventArgs e)
		{
			if (!this.downselected) return; //Did not click on the tab
			
			if (e.Button == MouseButtons.Left)
			{
				Rectangle rect = this.closerect;
				// The handler receives the TabControl as sender and the mouse arguments.
				if (rect.Contains(e.X, e.Y) && onclose != null) onclose(tabControl, e);
			}
		}
		
		
		
		
		private TabControl tabControl = null;
		private EventHandler onclose = null;
		
		private ToolTip _tooltip = null;
		
		private Rectangle closerect = Rectangle.Empty;
		private bool closeover = false;
		private int lastx = 0;
		private int lasty = 0;
		
		private bool _tooltiptimer = false;
		private bool _tooltipshow = false;
		
		private DateTime selchangetime = new DateTime();
		private bool downselected = false;
	}
	
}
