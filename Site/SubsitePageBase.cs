using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;

/// <summary>
/// Base of the pages around a chat (the send-file dialogs, the web console's settings script): each
/// [[Name]] of their text is the site's text of that name in the language of the request
/// (SubsiteUtility.CurrentCulture), or the name when the language has none.
/// </summary>
public class SubsitePageBase : Page
{
    protected override void Render(HtmlTextWriter writer)
    {
        StringWriter text = new StringWriter();
        base.Render(new HtmlTextWriter(text));
        NameValueCollection texts = SydeLio.ChatApi.GetStrings(SubsiteUtility.CurrentCulture).GetValues();
        writer.Write(Regex.Replace(text.ToString(), @"\[\[(\w+)\]\]", m => texts[m.Groups[1].Value] ?? m.Groups[1].Value));
    }
}
