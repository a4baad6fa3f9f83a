/*
 * Keeps process-wide lists of ignored user ids and banned IP addresses in static dictionaries
 * shared by every dialog instance. ShowIgnoreDialog sets Customer, which fills the labels and
 * pre-checks each box from current membership. OK writes both checkbox states back, adding or
 * removing entries. IsIgnore is the lookup other code uses to test a customer against either list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace SydeLio.Forms
{
    public partial class IgnoreForm : Form
    {
        /// <summary>
        /// Ids match case-insensitively and map to the customer; IPs match exactly and map to an
        /// empty string, so they act as a set.
        /// </summary>
        private static Dictionary<string, ChatCustomer> ignoreIds = new Dictionary<string, ChatCustomer>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, string> ignoreIps = new Dictionary<string, string>();
           private ChatCustomer _customer=null;
        public IgnoreForm()
        {
            InitializeComponent();
			Localizer.Instance.Register(this);
		}
        /// <summary>
        /// Set after InitializeComponent so the labels and checkboxes exist; null leaves the
        /// controls as designed.
        /// </summary>
        public ChatCustomer Customer
        {
            get { return this._customer; }
            set 
            {
                this._customer = value;
                if (this._customer != null)
                {
                    this.labelID.Text = this._customer.DisplayName;
                    this.labelIP.Text = this._customer.IPAddress;
                    this.checkboxID.Checked = ignoreIds.ContainsKey(this._customer.UserId);
                    this.checkboxIPAddr.Checked = ignoreIps.ContainsKey(this._customer.IPAddress);
                }
            }
        }

        private void IgnoreForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies both checkboxes; with no customer it closes without changes. Setting
        /// DialogResult closes the modal dialog.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this._customer != null)
            {
                if (this.checkboxID.Checked)
                {
                    ignoreIds[this._customer.UserId] = this._customer;
                }
                else
                {
                    ignoreIds.Remove(this._customer.UserId);
                }

                if (this.checkboxIPAddr.Checked)
                {
                    ignoreIps[this._customer.IPAddress] = string.Empty;
                }
                else
                {
                    ignoreIps.Remove(this._customer.IPAddress);
                }
               
            }
            this.DialogResult = DialogResult.OK;
        }

        public static void ShowIgnoreDialog(ChatCustomer customer)
        {
            using (IgnoreForm dialog = new IgnoreForm())
            {
                dialog.Customer = customer;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog();
            }
        }
        /// <summary>
        /// True when either the user id or the IP address is listed.
        /// </summary>
        public static bool IsIgnore(ChatCustomer customer)
        {
            if (ignoreIds.ContainsKey(customer.UserId)) return true;
            if (ignoreIps.ContainsKey(customer.IPAddress)) return true;
            return false;
        }
    }
}
