/*
 * Adds panel_1 while the page's control tree is built and renders it through a delegate. That
 * delegate writes a details table of the chat, one Row per field, and then a table of its
 * messages. It reads _session, _msgs, _comment and GetRating.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The view of /webconsole/aspx/sessionitem.aspx (its markup is missing): panel_1, the chat's details
/// and messages, which the page renders into the HTML file it answers.
/// </summary>
public partial class webconsole_aspx_sessionitem
{
    protected Panel panel_1;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        panel_1 = new Panel();
        // The delegate writes the panel's content, so the panel needs no child controls.
        panel_1.SetRenderMethodDelegate(RenderTranscript);
        Controls.Add(panel_1);
    }

    void RenderTranscript(HtmlTextWriter w, Control container)
    {
        w.Write("<h2>Chat transcript</h2>\r\n<table>");
        Row(w, "Customer", _session.DisplayName);
        Row(w, "E-mail", _session.Email);
        Row(w, "IP address", _session.IPAddress);
        Row(w, "Agent", _session.AgentUserId);
        Row(w, "Began", _session.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"));
        Row(w, "Question", _session.Question);
        // A rating of 0 leaves the cell empty.
        Row(w, "Rating", _session.AgentRating == 0 ? "" : GetRating(_session.AgentRating));
        Row(w, "Comment", _comment);
        w.Write("</table>\r\n<h3>Messages</h3>\r\n<table border='1' cellpadding='4'>");
        foreach (SydeLio.ChatMsgData msg in _msgs)
        {
            // Sender and plain text are HTML-encoded. When Html is non-empty it is written as it
            // stands instead of Text.
            w.Write("<tr><td>" + msg.Time.ToString("HH:mm:ss") + "</td><td>" + HttpUtility.HtmlEncode(msg.Sender) + "</td><td>"
                + (string.IsNullOrEmpty(msg.Html) ? HttpUtility.HtmlEncode(msg.Text) : msg.Html) + "</td></tr>\r\n");
        }
        w.Write("</table>");
    }

    static void Row(HtmlTextWriter w, string name, string value)
    {
        // The label is written as given; only the value is encoded.
        w.Write("<tr><td>" + name + "</td><td>" + HttpUtility.HtmlEncode(value) + "</td></tr>\r\n");
    }
}
