using System;
using System.Drawing;
using System.Collections.Generic;


using Microsoft.Win32;

using System.Reflection;


using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace SydeLio {
    public class AboutForm : System.Windows.Forms.Form {
        private PictureBox pictureBox1;
        internal LinkLabel linkCompany;
        internal Label lblPartner;
        internal Button butOK;
        internal ListView listComponents;
        internal ColumnHeader ColumnHeader1;
        internal ColumnHeader ColumnHeader2;
        internal Label Label1;
        internal Label lblDescription;
        internal Label lblCopyright;
        internal Label lblVersion;

        private Container components = null;
        public AboutForm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, so the form and all its controls already exist when
            // the form is handed to the localizer.
            Localizer.Instance.Register(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only the designer container is released here, and only on the disposing path; the
            // base call runs in both cases.
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.pictureBox1 = new PictureBox();
            this.linkCompany = new LinkLabel();
            this.lblPartner = new Label();
            this.butOK = new Button();
            this.listComponents = new ListView();
            this.ColumnHeader1 = new ColumnHeader();
            this.ColumnHeader2 = new ColumnHeader();
            this.Label1 = new Label();
            this.lblDescription = new Label();
            this.lblCopyright = new Label();
            this.lblVersion = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SydeLio.Properties.Resources.livechat;
            this.pictureBox1.Location = new System.Drawing.Point(14, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(381, 79);
            this.pictureBox1.TabIndex = 28;
            this.pictureBox1.TabStop = false;
            // 
            // linkCompany
            // 
            this.linkCompany.AccessibleDescription = "Link to LorriVex Components Inc";
            this.linkCompany.AccessibleName = "LorriVex Link";
            this.linkCompany.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkCompany.LinkArea = new System.Windows.Forms.LinkArea(0, 26);
            this.linkCompany.Location = new System.Drawing.Point(104, 316);
            this.linkCompany.Name = "linkCompany";
            this.linkCompany.Size = new System.Drawing.Size(164, 17);
            this.linkCompany.TabIndex = 34;
            this.linkCompany.TabStop = true;
            this.linkCompany.Text = "LorriVex Components Inc";
            this.linkCompany.UseCompatibleTextRendering = true;
            this.linkCompany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCompany_LinkClicked);
            // 
            // lblPartner
            // 
            this.lblPartner.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPartner.Location = new System.Drawing.Point(7, 316);
            this.lblPartner.Name = "lblPartner";
            this.lblPartner.Size = new System.Drawing.Size(144, 17);
            this.lblPartner.TabIndex = 33;
            this.lblPartner.Text = "Developed by:";
            // 
            // butOK
            // 
            this.butOK.AccessibleDescription = "OK";
            this.butOK.AccessibleName = "OK";
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(289, 353);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(106, 25);
            this.butOK.TabIndex = 36;
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click_1);
            // 
            // listComponents
            // 
            this.listComponents.AccessibleDescription = "Components List";
            this.listComponents.AccessibleName = "Components List";
            this.listComponents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1,
            this.ColumnHeader2});
            this.listComponents.FullRowSelect = true;
            this.listComponents.GridLines = true;
            this.listComponents.Location = new System.Drawing.Point(14, 167);
            this.listComponents.Name = "listComponents";
            this.listComponents.Size = new System.Drawing.Size(383, 121);
            this.listComponents.TabIndex = 32;
            this.listComponents.UseCompatibleStateImageBehavior = false;
            this.listComponents.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeader1
            // 
            this.ColumnHeader1.Text = "Name";
            this.ColumnHeader1.Width = 175;
            // 
            // ColumnHeader2
            // 
            this.ColumnHeader2.Text = "Version";
            this.ColumnHeader2.Width = 172;
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = "Product components";
            this.Label1.AccessibleName = "Product Components";
            this.Label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Label1.Location = new System.Drawing.Point(11, 146);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(134, 18);
            this.Label1.TabIndex = 31;
            this.Label1.Text = "Product components";
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleDescription = "SydeLio Software";
            this.lblDescription.AccessibleName = "SydeLio Agent Console";
            this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDescription.Location = new System.Drawing.Point(14, 100);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(346, 17);
            this.lblDescription.TabIndex = 29;
            this.lblDescription.Text = "< description >";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AccessibleDescription = "Copyright 2003-2011 LorriVex Components Inc.";
            this.lblCopyright.AccessibleName = "Copyright";
            this.lblCopyright.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCopyright.Location = new System.Drawing.Point(7, 333);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(317, 17);
            this.lblCopyright.TabIndex = 35;
            this.lblCopyright.Text = "< copyright >";
            // 
            // lblVersion
            // 
            this.lblVersion.AccessibleDescription = "1.0.0.0";
            this.lblVersion.AccessibleName = "Version";
            this.lblVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVersion.Location = new System.Drawing.Point(14, 122);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(346, 17);
            this.lblVersion.TabIndex = 30;
            this.lblVersion.Text = "< version >";
            // 
            // AboutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(416, 399);
            this.Controls.Add(this.linkCompany);
            this.Controls.Add(this.lblPartner);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.listComponents);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About SydeLio";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void AboutForm_Load(object sender, System.EventArgs e) {
            AssemblyCopyrightAttribute[] copyr = (AssemblyCopyrightAttribute[])Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            AssemblyDescriptionAttribute[] descr = (AssemblyDescriptionAttribute[])Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute));
            // Takes the first attribute of each kind, replacing the designer placeholders such as
            // "< description >".
            lblDescription.Text = descr[0].Description;
            lblVersion.Text = "Version: " + MyApp.Version;
            lblCopyright.Text = copyr[0].Copyright;
            // The label has a single link, set by LinkArea in InitializeComponent; the string
            // stored here is what linkCompany_LinkClicked passes to Process.Start.
            linkCompany.Links[0].LinkData = "http://LorriVex.net";
            foreach (AssemblyName n in Assembly.GetExecutingAssembly().GetReferencedAssemblies()) {
                // Add returns the new row, whose first column holds the assembly name; the added
                // sub-item fills the Version column.
                listComponents.Items.Add(n.Name).SubItems.Add(n.Version.ToString());
            }
        }

        private void butOK_Click(object sender, System.EventArgs e) {
            Close();
        }

        private void linkCompany_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            try {
                // The cast expects LinkData to hold a string; any exception, including a failed
                // launch, is swallowed and the dialog stays open.
                Process.Start((string)e.Link.LinkData);
            }
            catch { }
        }

        private void linkCS_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start((string)e.Link.LinkData);
            }
            catch { }
        }

        private void butOK_Click_1(object sender, EventArgs e) {
        }
    }
}
