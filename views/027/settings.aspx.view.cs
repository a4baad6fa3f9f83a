using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using Newtonsoft.Json;

/// <summary>
/// The view of /webconsole/settings.aspx (its markup is missing): the script the console loads, which
/// gives it the site's texts of the agent's language as ConsoleStrings.
/// </summary>
public partial class webconsole_settings_aspx
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        SetRenderMethodDelegate(delegate (HtmlTextWriter w, Control container)
        {
            NameValueCollection texts = strinlist.GetValues();
            w.Write("var ConsoleStrings = " + JsonConvert.SerializeObject(texts.AllKeys.ToDictionary(k => k, k => texts[k])) + ";\r\n");
        });
    }
}
