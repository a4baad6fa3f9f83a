/*
 * User control that lists a customer's past support sessions and offers notes and email actions.
 * On Load it subscribes to CUSTOMERSESSION chat events, unsubscribes when disposed, and requests
 * the sessions for the customer's UserId. A START event clears the list and each NEW event adds
 * one SupportSession. Email addresses come from the customer and the listed sessions. With exactly
 * one address, a click on the email button opens the mail form; with two or more, the dropdown
 * lists them and the click does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SydeLio
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class CustomerLognote : UserControl
    {
        private ChatCustomer _customer;
        public string NoMailAddressFound = "No email address was found!";

        /// <summary>
        /// A null customer throws, so every later use of _customer can assume an instance.
        /// </summary>
        public CustomerLognote(ChatCustomer customer)
        {
            if (customer == null)
                throw new ArgumentNullException("customer");

            this._customer = customer;

            InitializeComponent();

            Localizer.Instance.Register(this);

            this.sessionList1.SetForChatMode();
        }

        private void CustomerDetailsForm_Load(object sender, EventArgs e)
        {
            // The subscription is made on Load and removed on Disposed, so the handler stays
            // attached only while the control exists.
            MyApp.AppClient.AttachChatEvent("CUSTOMERSESSION", HandleChatEvent);

            this.Disposed += (ob, ea) =>
                MyApp.AppClient.DetachChatEvent("CUSTOMERSESSION", HandleChatEvent);

            MyApp.AppClient.LoadCustomerSessions(_customer.UserId);
        }

        /// <summary>
        /// Other names and types are ignored; for NEW, info1 must be a SupportSession or the cast
        /// throws.
        /// </summary>
        private void HandleChatEvent(string name, string type, object info1, object info2, object info3)
        {
            if (name == "CUSTOMERSESSION")
            {
                if (type == "START")
                {
                    this.sessionList1.ClearRows();
                }

                if (type == "NEW")
                {
                    SupportSession ss = (SupportSession)info1;
                    this.sessionList1.AddSession(ss);
                }
            }
        }

        private void customerNotesButton_Click(object sender, EventArgs e)
        {
            using (var dlg = new Forms.CustomerDataForm())
            {
                dlg.LoadCustomer(_customer);
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// The customer's own address comes first, then each session address that contains '@'.
        /// Duplicates are skipped by exact, case-sensitive comparison.
        /// </summary>
        private string[] CollectEmails()
        {
            var list = new List<string>();

            if (!string.IsNullOrEmpty(_customer.Email) && _customer.Email.Contains("@"))
            {
                list.Add(_customer.Email);
            }

            foreach (SupportSession ss in this.sessionList1.GetSessions())
            {
                if (string.IsNullOrEmpty(ss.Email) || !ss.Email.Contains("@"))
                    continue;

                if (list.Contains(ss.Email) == false)
                    list.Add(ss.Email);
            }

            return list.ToArray();
        }

        private void sendmailButton_DropDownOpening(object sender, EventArgs e)
        {
            var emails = CollectEmails();

            this.sendmailButton.DropDownItems.Clear();

            // With fewer than two addresses the dropdown stays empty, and the click handler deals
            // with that case.
            if (emails.Length < 2)
                return;

            foreach (string mail in emails)
            {
                var item = new ToolStripMenuItem();
                item.Text = mail;
                this.sendmailButton.DropDownItems.Add(item);

                string currentmail = mail;

                item.Click += (ob, ea) =>
                {
                    using (var dlg = new Forms.SendMailForm())
                    {
                        dlg.SendTo = currentmail;
                        dlg.ShowDialog(this);
                    }
                };
            }
        }

        private void sendmailButton_Click(object sender, EventArgs e)
        {
            var emails = CollectEmails();

            // With two or more addresses, clicking does nothing and the choice is made from the
            // dropdown.
            if (emails.Length < 2)
            {
                if (emails.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show(NoMailAddressFound);
                    return;
                }

                using (var dlg = new Forms.SendMailForm())
                {
                    dlg.SendTo = emails[0];
                    dlg.ShowDialog(this);
                }
            }
        }
    }
}
