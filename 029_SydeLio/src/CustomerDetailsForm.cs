/*
 * Shows one chat customer's details in an embedded HTML template, with that customer's support
 * sessions listed below. The constructor queues a callback that loads the template and writes each
 * field into the page through SetHtmlText, which runs a page script with arguments escaped by
 * EncodeJScript. On Load the form subscribes to CUSTOMERSESSION chat events and then requests the
 * sessions; those events clear and refill the session list. The mail button gathers distinct
 * addresses from the customer and the listed sessions. One address opens the mail form directly,
 * two or more are offered as a drop-down menu, and none shows a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using SydeLio.Properties;
using SydeLio.Forms;
using SydeLio.Controls;
using mshtml;

namespace SydeLio {
  [ComVisible(true)]
  public class CustomerDetailsForm : Form {

    private ChatCustomer _customer;

    private IContainer components;
    private GroupBox groupBox1;
    private ToolStrip toolStrip1;
    private ToolStripButton customerNotesButton;
    private ToolStripDropDownButton sendmailButton;
    private HtmlControl hc_info;
    private SessionList sessionList1;

    /// <summary>
    /// Message shown by sendmailButton_Click when CollectEmails finds no address.
    /// </summary>
    public string NoMailAddressFound = "No email address was found!";

    /// <summary>
    /// Throws before any control is built if customer is null.
    /// </summary>
    public CustomerDetailsForm(ChatCustomer customer) {
      if (customer == null) {
        throw new ArgumentNullException("customer");
      }
      _customer = customer;
      InitializeComponent();
      Localizer.Instance.Register(this);
      // Set after InitializeComponent, which would otherwise overwrite the title with "Customer
      // Profile".
      Text = _customer.DisplayName;
      AsyncManager.AddCallback(delegate() {
        hc_info.LoadDocument(MyApp.CombineBaseDir("templates/customerdetails.html"), true);
        SetHtmlText("Subsite", MyApp.SiteUrl);
        SetHtmlText("Mainsite", MyApp.SydeLioWebsite);
        SetHtmlText("UserId", customer.UserId);
        SetHtmlText("UserName", customer.UserName);
        SetHtmlText("DisplayName", customer.DisplayName);
        SetHtmlText("Email", customer.Email);
        SetHtmlText("SessionCount", customer.SessionCount.ToString());
        SetHtmlText("Question", customer.Question);
        SetHtmlText("Platform", customer.Platform);
        SetHtmlText("Browser", customer.Browser);
        SetHtmlText("Culture", customer.Culture);
        SetHtmlText("IPAddress", customer.IPAddress);
        SetHtmlText("Url", customer.Url);
        SetHtmlText("Hostname", customer.CalcHostname());
        SetHtmlText("Referrer", customer.Referrer);
        SetHtmlText("UserAgent", customer.UserAgent);
        SetHtmlText("ScreenSize", customer.ScreenSize);
        SetHtmlText("PageTitle", customer.PageTitle);
        SetHtmlText("ProductKey", customer.ProductKey);
        SetHtmlText("ProductName", customer.ProductName);
        SetHtmlText("ContextData", customer.ContextData);
        SetHtmlText("CustomData", customer.CustomData);
        // Without IP data these location placeholders are not written at all.
        if (customer.IPData != null) {
          SetHtmlText("CountryCode", customer.IPData.CountryCode);
          SetHtmlText("CountryName", customer.IPData.CountryName);
          SetHtmlText("RegionCode", customer.IPData.RegionCode);
          SetHtmlText("RegionName", customer.IPData.RegionName);
          SetHtmlText("City", customer.IPData.City);
          SetHtmlText("Latitude", customer.IPData.Latitude);
          SetHtmlText("Longitude", customer.IPData.Longitude);
        }
        SetHtmlText("BeginTime", customer.BeginTime.ToString("HH:mm:ss"));
        // Numbers the URLs in reverse. With three entries, Urls[0] goes to "Url2", Urls[1] to
        // "Url1" and Urls[2] to "Url0". A single entry is skipped here, since the current URL is
        // already sent as "Url".
        if (customer.Urls != null && customer.Urls.Length > 1) {
          for (var i = 0; i < customer.Urls.Length; i++) {
            SetHtmlText("Url" + (customer.Urls.Length - i - 1).ToString(), customer.Urls[i]);
          }
        }
        // These writes run after the customer fields. A setting whose key matches a field name
        // therefore sends its value to the page last.
        foreach (var pair in MyApp.Settings) {
          SetHtmlText(pair.Key, pair.Value);
        }
        var ip = new IPInfo(customer.IPAddress, customer.IPData);
        // "Done" is written last, after the looked-up location, hostname and map URL.
        ip.RunUpdateHandler(delegate(object s, EventArgs e) {
          SetHtmlText("Location", ip.CountryAndCity);
          SetHtmlText("IPHostname", ip.Hostname);
          SetHtmlText("MapUrl", ip.GetMapPageUrl());
          SetHtmlText("Done", "Done");
        }, true);
      });
    }

    private void SetHtmlText(string name, string text) {
      // Needs the template to be loaded already, so that its window defines _set_property.
      var win = ((DispHTMLDocument)hc_info.Document).parentWindow;
      // Both arguments are placed inside single-quoted script literals, so each must pass through
      // EncodeJScript.
      win.execScript("_set_property('" + EncodeJScript(name) + "','" + EncodeJScript(text) + "')", "JavaScript");
    }

    /// <summary>
    /// Returns "" for null and the same instance when nothing needs escaping. The builder is
    /// created at the first special character at index i, and the first i characters are copied
    /// into it. For example, "a'b" becomes a\x27b. Each escape is a \xNN sequence that JavaScript
    /// decodes back to the original character.
    /// </summary>
    public static string EncodeJScript(string str) {
      if (str == null) {
        return "";
      }
      string hex = "0123456789ABCDEF";
      System.Text.StringBuilder builder = null;
      for (var i = 0; i < str.Length; i++ ) {
        var c = str[i];
        if (c == '\\' || c == '"' || c == '\'' || c == '>' || c == '<' || c == '&' || c == '\r' || c == '\n') {
          if (builder == null) {
            builder = new System.Text.StringBuilder();
            if (i > 0) {
              builder.Append(str, 0, i);
            }
          }
          if (c == '\\') {
            builder.Append("\\x5C");
          } else if (c == '"') {
            builder.Append("\\x22");
          } else if (c == '\'') {
            builder.Append("\\x27");
          } else if (c == '\r') {
            builder.Append("\\x0D");
          } else if (c == '\n') {
            builder.Append("\\x0A");
          } else if (c == '<') {
            builder.Append("\\x3C");
          } else if (c == '>') {
            builder.Append("\\x3E");
          } else if (c == '&') {
            builder.Append("\\x26");
          } else {
            var c2 = (int)c;
            int c2_0 = c2 & 0x0F;
            int c2_1 = (c2 & 0xF0) / 0x10;
            builder.Append("\\x");
            builder.Append(hex[c2_1]);
            builder.Append(hex[c2_0]);
          }
        } else {
          if (builder != null) {
            builder.Append(c);
          }
        }
      }
      if (builder != null) {
        return builder.ToString();
      }
      return str;
    }

    private void CustomerDetailsForm_Load(object sender, EventArgs e) {
      // The handler is attached before the sessions are requested, so events produced by that
      // request are not missed.
      MyApp.AppClient.AttachChatEvent("CUSTOMERSESSION", HandleChatEvent);
      // Detaching on dispose stops the shared client from calling into a closed form.
      Disposed+= delegate {
        MyApp.AppClient.DetachChatEvent("CUSTOMERSESSION", HandleChatEvent);
      };
      MyApp.AppClient.LoadCustomerSessions(_customer.UserId);
    }

    /// <summary>
    /// "START" empties the list and "NEW" appends the session passed in info1. Other types are
    /// ignored.
    /// </summary>
    void HandleChatEvent(string name, string type, object info1, object info2, object info3) {
      if (name == "CUSTOMERSESSION") {
        if (type == "START") {
          sessionList1.ClearRows();
        }
        if (type == "NEW") {
          var session = (SupportSession)info1;
          sessionList1.AddSession(session);
        }
      }
    }

    private void customerNotesButton_Click(object sender, EventArgs e) {
      // The notes dialog is modal and is disposed when it closes.
      using (var form = new CustomerDataForm()) {
        form.LoadCustomer(_customer);
        form.ShowDialog(this);
      }
    }

    /// <summary>
    /// Puts the customer's own address first, then session addresses in list order. Empty values,
    /// values without "@" and exact duplicates are skipped, using case-sensitive comparison.
    /// </summary>
    string[] CollectEmails() {
      var emails = new List<string>();
      if (!String.IsNullOrEmpty(_customer.Email) && (_customer.Email.Contains("@"))) {
        emails.Add(_customer.Email);
      }
      foreach (SupportSession session in sessionList1.GetSessions()) {
        if (!String.IsNullOrEmpty(session.Email) && (session.Email.Contains("@") && !emails.Contains(session.Email))) {
          emails.Add(session.Email);
        }
      }
      return emails.ToArray();
    }

    /// <summary>
    /// The menu is rebuilt on every opening. With fewer than two addresses it stays empty, and
    /// sendmailButton_Click handles the button instead.
    /// </summary>
    private void sendmailButton_DropDownOpening(object sender, EventArgs e) {
      var emails = CollectEmails();
      sendmailButton.DropDownItems.Clear();
      if (emails.Length < 2) {
        return;
      }
      foreach (var email in emails) {
        var item = new ToolStripMenuItem();
        item.Text = email;
        sendmailButton.DropDownItems.Add(item);
        // A per-iteration copy, so each item's handler keeps its own address.
        var currentmail = email;
        item.Click += delegate {
          using (var form = new SendMailForm()) {
            form.SendTo = currentmail;
            form.ShowDialog(this);
          }
        };
      }
    }

    /// <summary>
    /// Pairs with the drop-down handler: this path acts only for zero or one address.
    /// </summary>
    private void sendmailButton_Click(object sender, EventArgs e) {
      var emails = CollectEmails();
      if (emails.Length >= 2) {
        // dropdown button supports menu
        return;
      }
      if (emails.Length == 0) {
        MessageBox.Show(NoMailAddressFound);
        return;
      }
      using (var form = new SendMailForm()) {
        form.SendTo = emails[0];
        form.ShowDialog(this);
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Docked controls are laid out in reverse order of adding. The tool strip takes the top, the
    /// HTML panel sits below it, and the sessions group fills the rest.
    /// </summary>
    private void InitializeComponent() {
      var resources = new ComponentResourceManager(typeof(CustomerDetailsForm));
      groupBox1 = new GroupBox();
      sessionList1 = new SessionList();
      toolStrip1 = new ToolStrip();
      customerNotesButton = new ToolStripButton();
      sendmailButton = new ToolStripDropDownButton();
      hc_info = new HtmlControl();
      groupBox1.SuspendLayout();
      toolStrip1.SuspendLayout();
      SuspendLayout();
      // groupBox1
      groupBox1.Controls.Add(sessionList1);
      groupBox1.Dock = DockStyle.Fill;
      groupBox1.Location = new Point(0, 190);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(950, 412);
      groupBox1.TabIndex = 1;
      groupBox1.TabStop = false;
      groupBox1.Text = "Sessions";
      // sessionList1
      sessionList1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      sessionList1.Location = new Point(6, 20);
      sessionList1.Name = "sessionList1";
      sessionList1.Size = new Size(938, 386);
      sessionList1.TabIndex = 0;
      // toolStrip1
      toolStrip1.BackColor = SystemColors.MenuBar;
      toolStrip1.Items.AddRange(new ToolStripItem[] { customerNotesButton, sendmailButton });
      toolStrip1.Location = new Point(0, 0);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.RenderMode = ToolStripRenderMode.System;
      toolStrip1.Size = new Size(950, 25);
      toolStrip1.TabIndex = 3;
      toolStrip1.Text = "toolStrip1";
      // customerNotesButton
      customerNotesButton.Image = Resources.note;
      customerNotesButton.ImageTransparentColor = Color.Magenta;
      customerNotesButton.Name = "customerNotesButton";
      customerNotesButton.Size = new Size(123, 22);
      customerNotesButton.Text = "Customer Notes";
      customerNotesButton.Click += new EventHandler(customerNotesButton_Click);
      // sendmailButton
      sendmailButton.Image = Resources.mail;
      sendmailButton.ImageTransparentColor = Color.Magenta;
      sendmailButton.Name = "sendmailButton";
      sendmailButton.Size = new Size(101, 22);
      sendmailButton.Text = "Send Email";
      sendmailButton.DropDownOpening += new EventHandler(sendmailButton_DropDownOpening);
      sendmailButton.Click += new EventHandler(sendmailButton_Click);
      // hc_info
      hc_info.Dock = DockStyle.Top;
      hc_info.Location = new Point(0, 25);
      hc_info.Name = "hc_info";
      hc_info.Size = new Size(950, 165);
      hc_info.TabIndex = 5;
      // CustomerDetailsForm
      AutoScaleDimensions = new SizeF(6F, 12F);
      AutoScaleMode = AutoScaleMode.None;
      ClientSize = new Size(950, 602);
      Controls.Add(groupBox1);
      Controls.Add(hc_info);
      Controls.Add(toolStrip1);
      Icon = (Icon)resources.GetObject("$this.Icon");
      Name = "CustomerDetailsForm";
      Text = "Customer Profile";
      Load += new EventHandler(CustomerDetailsForm_Load);
      groupBox1.ResumeLayout(false);
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

  }
}
