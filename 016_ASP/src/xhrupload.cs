/*
 * Accepts a file posted by a chat guest. The handler checks that the poster is the place user
 * named by myguid, validates the extension and size against the portal's send-file settings, saves
 * the file under a date-and-GUID name, and posts a file message with a download link through the
 * user's first connection. A non-POST request only gets a marker text. Any failure throws out of
 * the handler; success writes DONE.
 */
using System;
using System.Web;
using System.IO;
using System.Threading;
using SydeLio;


public class xhrupload: IHttpHandler
{
    protected string placename;
    protected string myguid;
    /// <summary>
    /// Defaults that are replaced by the configured values before either check runs.
    /// </summary>
    protected long setting_maxfilesize= 1024000;
    protected string setting_filetype= "";

    protected SydeLio.ChatPortal portal;
    protected SydeLio.ChatPlace place;
    protected SydeLio.ChatPlaceUser myself;

    /// <summary>
    /// Splits the allowed list on ',' or '|', trims dots from each entry and compares without
    /// regard to case. For example, "jpg|.PNG" accepts "png". An empty list splits into one empty
    /// entry, which matches only a name with no extension.
    /// </summary>
    private bool CheckExt(string ext)
    {
        foreach(string e in setting_filetype.Split(",|".ToCharArray()))
	{
		if(String.Compare(ext,e.Trim(".".ToCharArray()),true)==0)
			return true;            
	}
        return false;

    }

    public void ProcessRequest (HttpContext context) {

	// A non-POST request gets a fixed text and nothing is saved.
	if(context.Request.HttpMethod!="POST")
	{
		context.Response.ContentType="text/plain";
		context.Response.Write("xhrupload");
		return;
	}

	placename=context.Request.Form["place"];
	myguid=context.Request.Form["myguid"];
	string userid=context.Request.Form["userid"];

	portal=ChatSystem.Instance.GetCurrentPortal();

        try
        {
		if(!portal.IsPlaceStarted(placename))
			throw new Exception("Invalid Place:"+placename);

		place=portal.GetPlace(placename);
		myself=place.FindItem(new ChatGuid(myguid)) as SydeLio.ChatPlaceUser;

		// The item found by myguid must be a place user whose identity id equals "Guest:" plus the
		// posted userid.
		if(myself==null || myself.Identity.UniqueId!="Guest:"+userid)
			throw new Exception("Invalid User");


		setting_maxfilesize= ChatWebUtility.SupportSendFileSize;
		setting_filetype= ChatWebUtility.SupportSendFileType;

		string name=context.Request.Form["name"];
		var file=context.Request.Files["file"];

		// Rejects names with path separators or other invalid file-name characters; the name
		// appears only in the link and the message, never in the stored path.
		if(name.IndexOfAny(Path.GetInvalidFileNameChars())!=-1)
			throw new Exception("invalid file");

		// Only the last extension counts: "a.tar.gz" gives "gz".
		string ext=Path.GetExtension(name).Trim('.');
		  
		if(!CheckExt(ext))
			throw new Exception("[[FileformatNotsupported]]: "+ext);

		// The size check compares bytes.
		if(file.ContentLength > setting_maxfilesize)
			throw new Exception("[[MaxFileSizeMustBeLessThan]]: "+ChatWebUtility.FormatSize(setting_maxfilesize)+".");

		string mime=SubsiteUtility.GetMimeType(name);
		if(mime==null)
			mime="application/octet-stream";

		DateTime now=DateTime.Now;
		string datestr=now.ToString("yyyy-MM-dd");
		Guid guid=Guid.NewGuid();
		string guidstr=guid.ToString();
		// The stored name is built only from the date in yyyy-MM-dd form and a new GUID, so
		// uploads with the same name do not collide.
		string webpath="~/SydeLioSendFiles/"+datestr+"-"+guidstr+".licx";
		webpath=ChatWebUtility.ProcessWebPath(context,null,webpath);
		
		var uri=context.Request.Url;
		// The link is resolved against the request URL; the name is escaped in both the path and
		// the query.
		string downpath = new Uri(uri,"DownloadFile.ashx/"+Uri.EscapeDataString(name)+"?date="+datestr+"&guid="+guidstr+"&filename="+HttpUtility.UrlEncode(name)+"&mime="+HttpUtility.UrlEncode(mime)).ToString();

		string filepath=context.Server.MapPath(webpath);
		string dirpath=Path.GetDirectoryName(filepath);

		bool lockTaken=false;
		try
		{
			// Locking the portal serializes directory creation, the save and the message send with
			// other code that locks the portal.
			Monitor.Enter(portal,ref lockTaken);

			if(!Directory.Exists(dirpath))
				Directory.CreateDirectory(dirpath);

			file.SaveAs(filepath);

			// Sends through the first connection only; with no connections the file is saved but
			// no message is sent.
			foreach(var connection in (myself as ChatPlaceUser).GetConnections())
			{
				place.SendFileMessage(connection,null,name,file.ContentLength,downpath,mime);
				break;
			}
		}
		finally
		{
			// Releases the lock only when Enter actually took it.
			if(lockTaken) Monitor.Exit(portal);
		}

        }
        catch(Exception e)
        {
                // Rethrown unchanged, so the error reaches the ASP.NET pipeline.
                throw;
        }
        // Written only when every check and the save have succeeded.
        context.Response.Write("DONE");              

  }
 
	public bool IsReusable {
		get {
			return false;
		}
	}

}
