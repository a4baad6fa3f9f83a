/*
 * Builds a per-customer script snippet while the control initialises: it reads a text template
 * from beside the page, fills in the site URL base and the customer id, and exposes the result
 * through ScriptCode. It also loads the site configuration and, when the configured mode is
 * "Basic", runs the product key through Utility.BasicEncrypt with the configured key.
 */
using System;
using System.IO;
using System.Web;
using Newtonsoft.Json;
using SydeLio;

public class dashboard_chatapi_productkey_demo_ascx : SydeLioController {

    Account _acc = null;
    Customer _cust = null;
    string _urlbase = null;
    string _scriptcode = null;

    [Serializable]
    public class MyConfig {
        public string UserKeyEncryptMode;
        public string UserKeyEncryptBasicKey;
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        Title = "Set Product Key Demo";
        _acc = SiteUtility.GetCurrentAccount(true);
        _cust = _acc.Customer;
        _urlbase = SiteUtility.MakeUrlBase();

        string url = Server.MapPath("template_script1.txt");
        string template; using ( StreamReader sr = new StreamReader(url) ) {
            template = sr.ReadToEnd();
        }

        // The customer id is upper-cased, so #HCCID# always receives its capitalised text form.
        string hccid = _cust.CustomerId.ToString().ToUpper();
        // Each Replace substitutes every occurrence of its placeholder, and a placeholder missing
        // from the template is simply skipped.
        _scriptcode = template.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", hccid);

        string pkey = CurrentProductKey;
        MyConfig cfg = new MyConfig();
        SiteUtility.LoadConfig(cfg);
        // Only "Basic" changes pkey; any other mode, including null, leaves the CurrentProductKey
        // value as it is.
        switch ( cfg.UserKeyEncryptMode ) {
        case "Basic":
            pkey = Utility.BasicEncrypt(pkey, cfg.UserKeyEncryptBasicKey);
            break;
        }
    }

    public string CurrentProductKey {
        get { return "R439"; }
    }
    public string ScriptCode {
        get { return _scriptcode; }
    }

}
