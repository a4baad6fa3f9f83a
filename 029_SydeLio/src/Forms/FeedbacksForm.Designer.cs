namespace SydeLio.Forms
{
	partial class FeedbacksForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonHistory;
		private System.Windows.Forms.ToolStripButton readallToolStripButton;
		private System.Windows.Forms.ToolStripButton deleteallToolStripButton;
		private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedbacksForm));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonHistory = new System.Windows.Forms.ToolStripButton();
			this.readallToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.deleteallToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.SystemColors.Menu;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonHistory,
			this.readallToolStripButton,
			this.deleteallToolStripButton,
			this.toolStripTextBox1,
			this.toolStripLabel1});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(1080, 25);
			this.toolStrip1.TabIndex = 8;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonHistory
			// 
			this.toolStripButtonHistory.Image = global::SydeLio.Properties.Resources.mails_stack;
			this.toolStripButtonHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonHistory.Name = "toolStripButtonHistory";
			this.toolStripButtonHistory.Size = new System.Drawing.Size(69, 22);
			this.toolStripButtonHistory.Text = "History";
			this.toolStripButtonHistory.Click += new System.EventHandler(this.toolStripButtonHistory_Click);
			// 
			// readallToolStripButton
			// 
			this.readallToolStripButton.Image = global::SydeLio.Properties.Resources.read;
			this.readallToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.readallToolStripButton.Name = "readallToolStripButton";
			this.readallToolStripButton.Size = new System.Drawing.Size(124, 22);
			this.readallToolStripButton.Text = "Mark all as read";
			this.readallToolStripButton.Click += new System.EventHandler(this.readallToolStripButton_Click);
			// 
			// deleteallToolStripButton
			// 
			this.deleteallToolStripButton.Image = global::SydeLio.Properties.Resources.delete;
			this.deleteallToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteallToolStripButton.Name = "deleteallToolStripButton";
			this.deleteallToolStripButton.Size = new System.Drawing.Size(82, 22);
			this.deleteallToolStripButton.Text = "Delete all";
			this.deleteallToolStripButton.Click += new System.EventHandler(this.deleteallToolStripButton_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(50, 22);
			this.toolStripLabel1.Text = "Search:";
			// 
			// toolStripTextBox1
			// 
			this.toolStripTextBox1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripTextBox1.Name = "toolStripTextBox1";
			this.toolStripTextBox1.Size = new System.Drawing.Size(100, 25);
			this.toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
			// 
			// FeedbacksForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1080, 567);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FeedbacksForm";
			this.Text = "Offline Message List";
			this.Load += new System.EventHandler(this.FeedbacksForm_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
