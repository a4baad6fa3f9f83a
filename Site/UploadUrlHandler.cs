/*
 * Takes the files a visitor posts, checks each one's type and size, saves it under a dated GUID
 * name and announces it in the visitor's chat as a file message. ProcessRequest finds the visitor
 * by unique id in the place "SupportSession:" plus that id, and answers 403 when there is no such
 * chat or user. Only files posted under the key "uploader" reach SendFile. A rejected file throws,
 * but the files sent before it stay sent.
 */
using System;
using System.IO;
using System.Web;
using SydeLio;

/// <summary>
/// /livechat2/uploadurl.ashx: where the uploader of ChatAjax2.aspx's LoadUploader posts the visitor's
/// files (field "uploader"). The visitor is the one of the id cookie, in its chat, as ChatAjax2's page
/// methods find it; each file is kept in ~/SydeLioSendFiles/ and sent to the chat as a FILE message
/// that DownloadFile.ashx serves, as xhrupload.ashx does.
/// </summary>
public class UploadUrlHandler : IHttpHandler
{
    public bool IsReusable
    {
        get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string uniqueId = ChatWebUtility.InitUniqueId();
        string placename = "SupportSession:" + uniqueId;
        ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();
        // A place that is not started counts as no chat, which leads to 403.
        ChatPlace place = portal.IsPlaceStarted(placename) ? portal.GetPlace(placename) : null;
        ChatPlaceUser myself = place == null ? null : place.FindUser(uniqueId);
        if (myself == null)
            throw new HttpException(403, "Session has expired.");

        HttpFileCollection files = context.Request.Files;
        // The loop uses an index because GetKey(i) gives each file's field name, and several files
        // may share it.
        for (int i = 0; i < files.Count; i++)
        {
            if (files.GetKey(i) == "uploader")
                SendFile(context, portal, place, myself, files[i]);
        }
        context.Response.Write("DONE");
    }

    static void SendFile(HttpContext context, ChatPortal portal, ChatPlace place, ChatPlaceUser myself, HttpPostedFile file)
    {
        string name = Path.GetFileName(file.FileName);
        string ext = Path.GetExtension(name).Trim('.');
        // Allowed entries are split on commas or bars, trimmed of spaces and dots, and compared
        // ignoring case, so "a.JPG" gives "JPG" and matches an entry ".jpg".
        if (Array.FindIndex(ChatWebUtility.SupportSendFileType.Split(",|".ToCharArray()), e => string.Compare(ext, e.Trim().Trim('.'), true) == 0) == -1)
            throw new HttpException(400, "[[FileformatNotsupported]]: " + ext);
        if (file.ContentLength > ChatWebUtility.SupportSendFileSize)
            throw new HttpException(400, "[[MaxFileSizeMustBeLessThan]]: " + ChatWebUtility.FormatSize(ChatWebUtility.SupportSendFileSize) + ".");

        string mime = SubsiteUtility.GetMimeType(name) ?? "application/octet-stream";
        string date = DateTime.Now.ToString("yyyy-MM-dd");
        string guid = Guid.NewGuid().ToString();
        // The disk name never uses the visitor's file name, while the URL carries date, guid, name
        // and mime for the download.
        string path = context.Server.MapPath(ChatWebUtility.ProcessWebPath(context, null, "~/SydeLioSendFiles/" + date + "-" + guid + ".licx"));
        string url = new Uri(context.Request.Url, "DownloadFile.ashx/" + Uri.EscapeDataString(name) + "?date=" + date + "&guid=" + guid
            + "&filename=" + HttpUtility.UrlEncode(name) + "&mime=" + HttpUtility.UrlEncode(mime)).ToString();
        lock (portal)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            file.SaveAs(path);
            // Only the first connection sends the message; with no connections the file is saved
            // but not announced.
            foreach (ChatConnection connection in myself.GetConnections())
            {
                place.SendFileMessage(connection, null, name, file.ContentLength, url, mime);
                break;
            }
        }
    }
}
