/*
 * Serves the parallel loading dashboard control. During OnInit it reads the current account and
 * customer, loads template_script1.txt and fills the #URLBASE# and #HCCID# placeholders to produce
 * the code returned by TemplateCode. Agents loads the subsite's agents on first access, drops
 * those whose login name starts with "deleted_" and caches the array for this instance.
 * DefaultAgent is the first entry of that array. The control tree builder adds nothing, and
 * FrameworkInitialize attaches the once-per-type string resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Net.Mail;
namespace ASP {
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.DynamicData;
using System.Xml.XPath;
    
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class dashboard_parallel_loading_ascx : global::SydeLioController {
    
    /// <summary>
    /// The template is built during init without the script-attribute rewrite, so TemplateCode is
    /// already set once OnInit has run.
    /// </summary>
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        this.Title = "Parallel Loading";
        this.acc = global::SiteUtility.GetCurrentAccount(true);
        this.cust = this.acc.Customer;
        this._urlbase = global::SiteUtility.MakeUrlBase();
        System.String code;
        using (System.IO.StreamReader sr = new System.IO.StreamReader(this.Server.MapPath("template_script1.txt"))) {
            code = sr.ReadToEnd();
        }
        // Every placeholder occurrence is replaced, and the customer id is upper-cased.
        this._code = code.Replace("#URLBASE#", this._urlbase).Replace("#HCCID#", this.cust.CustomerId.ToString().ToUpper());
    }

    public string TemplateCode {
        get {
            return this._code;
        }
    }

    public global::Customer Customer {
        get {
            return this.cust;
        }
    }

    public global::SydeLioAgent[] Agents {
        get {
            // The null check makes LoadAgents run at most once per instance. An empty result is
            // cached as an empty array and is not reloaded.
            if (this._agents == null) {
                SydeLioSubsite.SubsiteService ss = new SydeLioSubsite.SubsiteService();
                // LoadAgents is called with a null key.
                string dep_ext_key = null;
                List<SydeLioAgent> allAgents = new List<SydeLioAgent>();
                foreach (var t in ss.LoadAgents(dep_ext_key)) {
                    // This is a case-sensitive StartsWith: "deleted_ann" is skipped, but
                    // "Deleted_ann" is kept.
                    if (!t.LoginName.StartsWith("deleted_")) {
                        allAgents.Add(t);
                    }
                }
                this._agents = allAgents.ToArray();
            }
            return this._agents;
        }
    }

    public global::SydeLioAgent DefaultAgent {
        get {
            // Triggers the agent load on first use. Throws IndexOutOfRangeException when no agent
            // remains after filtering.
            return this.Agents[0];
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public dashboard_parallel_loading_ascx() {
        ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/parallel-loading.ascx";
        if ((global::ASP.dashboard_parallel_loading_ascx.@__initialized == false)) {
            global::ASP.dashboard_parallel_loading_ascx.@__stringResource = this.ReadStringResource();
            global::ASP.dashboard_parallel_loading_ascx.@__initialized = true;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Adds no child controls and sets no render method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.dashboard_parallel_loading_ascx @__ctrl) {
    }
    /// <summary>
    /// Static and shared across instances. The string resource is read only by the first
    /// constructor call.
    /// </summary>
    private static bool @__initialized;
    private static object @__stringResource;
    
    private global::Account acc;

    private global::Customer cust;

    private string _urlbase;

    private string _code;

    private global::SydeLioAgent[] _agents;

    /// <summary>
    /// Attaches the shared string resource before calling the empty tree builder.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(global::ASP.dashboard_parallel_loading_ascx.@__stringResource, 0);
        this.@__BuildControlTree(this);
    }
}
}
