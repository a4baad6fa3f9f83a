namespace SydeLio.Controls
{
	partial class MyVisitorQueue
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
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonAcceptFirst = new System.Windows.Forms.Button();
			this.buttonAutoOption = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonAcceptFirst);
			this.panel1.Controls.Add(this.buttonAutoOption);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 292);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(287, 43);
			this.panel1.TabIndex = 1;
			// 
			// buttonAcceptFirst
			// 
			this.buttonAcceptFirst.Image = global::SydeLio.Properties.Resources.accept;
			this.buttonAcceptFirst.Location = new System.Drawing.Point(3, 6);
			this.buttonAcceptFirst.Name = "buttonAcceptFirst";
			this.buttonAcceptFirst.Size = new System.Drawing.Size(156, 30);
			this.buttonAcceptFirst.TabIndex = 1;
			this.buttonAcceptFirst.Text = "Accept First One";
			this.buttonAcceptFirst.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonAcceptFirst.UseVisualStyleBackColor = true;
			this.buttonAcceptFirst.Click += new System.EventHandler(this.buttonAcceptFirst_Click);
			// 
			// buttonAutoOption
			// 
			this.buttonAutoOption.Image = global::SydeLio.Properties.Resources.user_go;
			this.buttonAutoOption.Location = new System.Drawing.Point(165, 6);
			this.buttonAutoOption.Name = "buttonAutoOption";
			this.buttonAutoOption.Size = new System.Drawing.Size(119, 30);
			this.buttonAutoOption.TabIndex = 6;
			this.buttonAutoOption.Text = "Auto Accept";
			this.buttonAutoOption.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonAutoOption.UseVisualStyleBackColor = true;
			this.buttonAutoOption.Click += new System.EventHandler(this.buttonAutoOption_Click);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 20000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MyVisitorQueue
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "MyVisitorQueue";
			this.Size = new System.Drawing.Size(287, 335);
			this.Load += new System.EventHandler(this.MyVisitorQueue_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonAcceptFirst;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button buttonAutoOption;
	}
}
