using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

/// <summary>
/// The dashboard's side menu, read from Dashboard.xml (groups of items: title and URL) and kept until
/// the file changes.
/// </summary>
public class SideMenuCache
{
    XmlDocument _menu;
    DateTime _time;

    public SideMenuControl Load(HttpContext context, string path)
    {
        XmlDocument menu;
        lock (this)
        {
            DateTime time = File.GetLastWriteTimeUtc(path);
            if (_menu == null || time != _time)
            {
                _menu = new XmlDocument();
                _menu.Load(path);
                _time = time;
            }
            menu = _menu;
        }
        return new SideMenuControl(menu, context.Request.Path);
    }
}

/// <summary>
/// The rendered side menu: LeftHTML opens the page's layout, then the menu, then the three blocks of
/// the page's content that Dashboard.master closes; the current page's item is marked active.
/// </summary>
public class SideMenuControl
{
    public string LeftHTML { get; set; }

    public SideMenuControl(XmlDocument menu, string currentPath)
    {
        string current = VirtualPathUtility.GetFileName(currentPath);
        var html = new StringBuilder("\r\n\t<div class=\"wraper\">\r\n\t\t<div class=\"social-sidebar\">\r\n\t\t\t<ul class=\"menu\">");
        foreach (XmlElement group in menu.DocumentElement.SelectNodes("group"))
        {
            html.Append("\r\n\t\t\t\t<li class=\"menu-group\">").Append(HttpUtility.HtmlEncode(group.GetAttribute("title"))).Append("\r\n\t\t\t\t\t<ul>");
            foreach (XmlElement item in group.SelectNodes("item"))
            {
                string url = item.GetAttribute("url");
                html.Append("\r\n\t\t\t\t\t\t<li").Append(string.Equals(url, current, StringComparison.OrdinalIgnoreCase) ? " class=\"active\"" : "")
                    .Append("><a href=\"").Append(HttpUtility.HtmlAttributeEncode(url)).Append("\">")
                    .Append(HttpUtility.HtmlEncode(item.GetAttribute("title"))).Append("</a></li>");
            }
            html.Append("\r\n\t\t\t\t\t</ul>\r\n\t\t\t\t</li>");
        }
        html.Append("\r\n\t\t\t</ul>\r\n\t\t</div>\r\n\t\t<div class=\"main\">\r\n\t\t\t<div class=\"content\">\r\n\t\t\t\t");
        LeftHTML = html.ToString();
    }
}
