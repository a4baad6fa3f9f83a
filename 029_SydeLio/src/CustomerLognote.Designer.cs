namespace SydeLio
{
    partial class CustomerLognote
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sessionList1 = new SydeLio.Controls.SessionList();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.customerNotesButton = new System.Windows.Forms.ToolStripButton();
            this.sendmailButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.Date = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.sessionList1);
            this.groupBox1.Location = new System.Drawing.Point(0, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(739, 402);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sessions";
            // 
            // sessionList1
            // 
            this.sessionList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sessionList1.Location = new System.Drawing.Point(6, 20);
            this.sessionList1.Name = "sessionList1";
            this.sessionList1.Size = new System.Drawing.Size(727, 376);
            this.sessionList1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customerNotesButton,
            this.sendmailButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(739, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // customerNotesButton
            // 
            this.customerNotesButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customerNotesButton.Image = global::SydeLio.Properties.Resources.smallnote;
            this.customerNotesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.customerNotesButton.Name = "customerNotesButton";
            this.customerNotesButton.Size = new System.Drawing.Size(109, 22);
            this.customerNotesButton.Text = "Customer Notes";
            this.customerNotesButton.Click += new System.EventHandler(this.customerNotesButton_Click);
            // 
            // sendmailButton
            // 
            this.sendmailButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sendmailButton.Image = global::SydeLio.Properties.Resources.mail;
            this.sendmailButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sendmailButton.Name = "sendmailButton";
            this.sendmailButton.Size = new System.Drawing.Size(92, 22);
            this.sendmailButton.Text = "Send Email";
            this.sendmailButton.DropDownOpening += new System.EventHandler(this.sendmailButton_DropDownOpening);
            this.sendmailButton.Click += new System.EventHandler(this.sendmailButton_Click);
            // 
            // Date
            // 
            this.Date.DisplayIndex = 5;
            // 
            // CustomerLognote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CustomerLognote";
            this.Size = new System.Drawing.Size(739, 425);
            this.Load += new System.EventHandler(this.CustomerDetailsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton customerNotesButton;
        private System.Windows.Forms.ToolStripDropDownButton sendmailButton;
        private System.Windows.Forms.ColumnHeader Date;
        private SydeLio.Controls.SessionList sessionList1;
    }
}
