/*
 * Hosts a channel message control and counts the events that arrive while the window is not
 * active, showing the count after the saved title. Activating the window clears the count and
 * restores the title.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydeLio {
    public class ChannelForm : Form {
        string oldtext;
        bool activated;
        int newitemcount;
        private ChannelMsg channelMsg1;
        private System.ComponentModel.IContainer components;
        public ChannelForm() {
            InitializeComponent();
            Localizer.Instance.Register(this);
        }

        private void ChannelForm_Load(object sender, EventArgs e) {
            // Saves the base title once the form loads, so later suffixes are built from it rather
            // than stacked on the current text.
            this.oldtext = this.Text;
        }

        public void LoadChannel(string location) {
            oldtext = this.Text;
        }

        private void channelMsg1_NewEvent(object sender, EventArgs e) {
            if(activated) {
                return;
            }
            this.newitemcount++;
            // For a saved title "Channel", three events while the window is inactive give
            // "Channel(3)".
            this.Text = oldtext + "(" + this.newitemcount + ")";
        }
        protected override void OnActivated(EventArgs e) {
            activated = true;
            // The count is reset before the title is restored, so the next inactive period starts
            // again from (1).
            this.newitemcount = 0;
            this.Text = oldtext;
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e) {
            this.activated = false;
            base.OnDeactivate(e);
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelForm));
            this.channelMsg1 = new SydeLio.ChannelMsg();
            this.SuspendLayout();
            // 
            // channelMsg1
            // 
            this.channelMsg1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.channelMsg1.Location = new System.Drawing.Point(0, 0);
            this.channelMsg1.Name = "channelMsg1";
            this.channelMsg1.Size = new System.Drawing.Size(428, 278);
            this.channelMsg1.TabIndex = 2;
            this.channelMsg1.NewEvent += new System.EventHandler(this.channelMsg1_NewEvent);
            // 
            // ChannelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(428, 278);
            this.Controls.Add(this.channelMsg1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChannelForm";
            this.RightToLeftLayout = true;
            this.Text = "Channel";
            this.Load += new System.EventHandler(this.ChannelForm_Load);
            this.ResumeLayout(false);

        }
    }
}
