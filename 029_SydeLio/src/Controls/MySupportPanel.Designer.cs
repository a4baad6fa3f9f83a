namespace SydeLio.Controls
{
    partial class MySupportPanel
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private HtmlControl htmlControl1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage detailsPage;
        private System.Windows.Forms.TabPage geomapPage;
        private System.Windows.Forms.TabPage pushurlPage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonStartPushUrl;
        private System.Windows.Forms.TabPage lognotePage;
        private System.Windows.Forms.TabPage cannedmsgpage;
        private System.Windows.Forms.TextBox tb_cobrowseurl;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.detailsPage = new System.Windows.Forms.TabPage();
            this.htmlControl1 = new SydeLio.HtmlControl();
            this.geomapPage = new System.Windows.Forms.TabPage();
            this.pushurlPage = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonStartPushUrl = new System.Windows.Forms.Button();
            this.lognotePage = new System.Windows.Forms.TabPage();
            this.cannedmsgpage = new System.Windows.Forms.TabPage();
            this.tb_cobrowseurl = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.detailsPage.SuspendLayout();
            this.pushurlPage.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.detailsPage);
            this.tabControl1.Controls.Add(this.geomapPage);
            this.tabControl1.Controls.Add(this.pushurlPage);
            this.tabControl1.Controls.Add(this.lognotePage);
            this.tabControl1.Controls.Add(this.cannedmsgpage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(1, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(589, 475);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // detailsPage
            // 
            this.detailsPage.Controls.Add(this.htmlControl1);
            this.detailsPage.Location = new System.Drawing.Point(4, 22);
            this.detailsPage.Name = "detailsPage";
            this.detailsPage.Padding = new System.Windows.Forms.Padding(3);
            this.detailsPage.Size = new System.Drawing.Size(581, 449);
            this.detailsPage.TabIndex = 0;
            this.detailsPage.Text = "Info";
            this.detailsPage.UseVisualStyleBackColor = true;
            // 
            // htmlControl1
            // 
            this.htmlControl1.ApplyControlStyle = true;
            this.htmlControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlControl1.Location = new System.Drawing.Point(3, 3);
            this.htmlControl1.Margin = new System.Windows.Forms.Padding(0);
            this.htmlControl1.Name = "htmlControl1";
            this.htmlControl1.Size = new System.Drawing.Size(575, 443);
            this.htmlControl1.TabIndex = 1;
            // 
            // geomapPage
            // 
            this.geomapPage.Location = new System.Drawing.Point(4, 22);
            this.geomapPage.Name = "geomapPage";
            this.geomapPage.Padding = new System.Windows.Forms.Padding(3);
            this.geomapPage.Size = new System.Drawing.Size(581, 449);
            this.geomapPage.TabIndex = 1;
            this.geomapPage.Text = "GeoMap";
            this.geomapPage.UseVisualStyleBackColor = true;
            // 
            // pushurlPage
            // 
            this.pushurlPage.Controls.Add(this.panel1);
            this.pushurlPage.Location = new System.Drawing.Point(4, 22);
            this.pushurlPage.Name = "pushurlPage";
            this.pushurlPage.Size = new System.Drawing.Size(581, 449);
            this.pushurlPage.TabIndex = 2;
            this.pushurlPage.Text = "Push URL";
            this.pushurlPage.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tb_cobrowseurl);
            this.panel1.Controls.Add(this.buttonStartPushUrl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(581, 449);
            this.panel1.TabIndex = 0;
            // 
            // buttonStartPushUrl
            // 
            this.buttonStartPushUrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonStartPushUrl.Location = new System.Drawing.Point(222, 217);
            this.buttonStartPushUrl.Name = "buttonStartPushUrl";
            this.buttonStartPushUrl.Size = new System.Drawing.Size(119, 27);
            this.buttonStartPushUrl.TabIndex = 0;
            this.buttonStartPushUrl.Text = "Start Push";
            this.buttonStartPushUrl.UseVisualStyleBackColor = true;
            this.buttonStartPushUrl.Click += new System.EventHandler(this.buttonStartPushUrl_Click);
            // 
            // lognotePage
            // 
            this.lognotePage.Location = new System.Drawing.Point(4, 22);
            this.lognotePage.Name = "lognotePage";
            this.lognotePage.Padding = new System.Windows.Forms.Padding(3);
            this.lognotePage.Size = new System.Drawing.Size(581, 449);
            this.lognotePage.TabIndex = 3;
            this.lognotePage.Text = "Transcripts";
            this.lognotePage.UseVisualStyleBackColor = true;
            // 
            // cannedmsgpage
            // 
            this.cannedmsgpage.Location = new System.Drawing.Point(4, 22);
            this.cannedmsgpage.Name = "cannedmsgpage";
            this.cannedmsgpage.Padding = new System.Windows.Forms.Padding(3);
            this.cannedmsgpage.Size = new System.Drawing.Size(581, 449);
            this.cannedmsgpage.TabIndex = 4;
            this.cannedmsgpage.Text = "Canned Messages";
            this.cannedmsgpage.UseVisualStyleBackColor = true;
            // 
            // tb_cobrowseurl
            // 
            this.tb_cobrowseurl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_cobrowseurl.Location = new System.Drawing.Point(28, 180);
            this.tb_cobrowseurl.Name = "tb_cobrowseurl";
            this.tb_cobrowseurl.Size = new System.Drawing.Size(536, 21);
            this.tb_cobrowseurl.TabIndex = 1;
            // 
            // MySupportPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabControl1);
            this.Name = "MySupportPanel";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(591, 477);
            this.Load += new System.EventHandler(this.MySupportPanel_Load);
            this.tabControl1.ResumeLayout(false);
            this.detailsPage.ResumeLayout(false);
            this.pushurlPage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
