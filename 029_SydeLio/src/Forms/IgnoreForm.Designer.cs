namespace SydeLio.Forms
{
    partial class IgnoreForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkboxID;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.CheckBox checkboxIPAddr;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IgnoreForm));
            this.checkboxID = new System.Windows.Forms.CheckBox();
            this.labelID = new System.Windows.Forms.Label();
            this.labelIP = new System.Windows.Forms.Label();
            this.checkboxIPAddr = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkboxID
            // 
            this.checkboxID.AutoSize = true;
            this.checkboxID.Checked = true;
            this.checkboxID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxID.Location = new System.Drawing.Point(13, 13);
            this.checkboxID.Name = "checkboxID";
            this.checkboxID.Size = new System.Drawing.Size(95, 17);
            this.checkboxID.TabIndex = 0;
            this.checkboxID.Text = "Ignore User ID";
            this.checkboxID.UseVisualStyleBackColor = true;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(182, 13);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(35, 13);
            this.labelID.TabIndex = 1;
            this.labelID.Text = "label1";
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(182, 36);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(35, 13);
            this.labelIP.TabIndex = 3;
            this.labelIP.Text = "label2";
            // 
            // checkboxIPAddr
            // 
            this.checkboxIPAddr.AutoSize = true;
            this.checkboxIPAddr.Location = new System.Drawing.Point(13, 36);
            this.checkboxIPAddr.Name = "checkboxIPAddr";
            this.checkboxIPAddr.Size = new System.Drawing.Size(83, 17);
            this.checkboxIPAddr.TabIndex = 2;
            this.checkboxIPAddr.Text = "Ban User IP";
            this.checkboxIPAddr.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(53, 82);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(165, 82);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // IgnoreForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 117);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.checkboxIPAddr);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.checkboxID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IgnoreForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ban User";
            this.Load += new System.EventHandler(this.IgnoreForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
