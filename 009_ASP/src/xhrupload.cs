/*
 * Accepts file uploads from chat guests over POST. It checks the place and the user's identity,
 * then the file name, extension and size, and throws an exception at the first failure. A file
 * that passes is saved under a date-and-GUID name, a file message with a download URL is sent to
 * the place, and the reply is DONE.
 */
using System;
using System.IO;
using System.Web;
using SydeLio;

public class xhrupload : IHttpHandler 
{	
	protected string placename;
	protected string myguid;
	
	protected ChatPortal portal;
	protected ChatPlace place;
	protected ChatPlaceUser myself;

	/// <summary>
	/// Default of 1024000 bytes; ProcessRequest replaces it from ChatWebUtility before the size
	/// check.
	/// </summary>
	protected long setting_maxfilesize = 1024000L;
	protected string setting_filetype = "";
	
	private bool CheckExt(string ext)
	{
		// Entries are split on ',' or '|', their dots trimmed, and compared ignoring case, so
		// ".jpg|png" accepts "JPG".
		foreach( string name in setting_filetype.Split(",|".ToCharArray()) )
		{
			if(String.Compare(ext,name.Trim(new char[]{'.'}),true)==0)
				return true;
		}
		return false;
	}
	
	public void ProcessRequest (HttpContext context) {
		if(context.Request.HttpMethod!="POST")
		{
			// Non-POST requests get only a plain-text marker.
			context.Response.ContentType = "text/plain";
			context.Response.Write("xhrupload");
			return;
		}
		
		placename = context.Request.Form["place"];
		myguid = context.Request.Form["myguid"];
		string myname = context.Request.Form["userid"];

		portal = ChatSystem.Instance.GetCurrentPortal();

		if(!portal.IsPlaceStarted(placename))
		{
			throw new Exception("Invalid Place:"+placename);
		}
		
		place = portal.GetPlace(placename);

		myself = place.FindItem(new ChatGuid(myguid)) as ChatPlaceUser;
		// The GUID must name a user in this place whose identity is "Guest:" plus the posted
		// userid.
		if(myself==null || myself.Identity.UniqueId!="Guest:" + myname)
			throw new Exception("Invalid User");

		setting_maxfilesize = ChatWebUtility.SupportSendFileSize;
		setting_filetype = ChatWebUtility.SupportSendFileType;
			
		string filename = context.Request.Form["name"];
		HttpPostedFile uploadedFile = context.Request.Files["file"];
		
		//检测文件名
		if(filename.IndexOfAny(Path.GetInvalidFileNameChars())!=-1)
		{
			throw new Exception("invalid file");
		}
		
		
		// Only the last extension counts, without its dot: "a.tar.gz" gives "gz".
		string fileext =  Path.GetExtension(filename).Trim(new char[]{'.'});
		
		//检测扩展名
		if(!CheckExt(fileext))
		{
				throw new Exception("[[FileformatNotsupported]]: " + fileext);
		}
		
		//检测文件大小
		if(uploadedFile.ContentLength>setting_maxfilesize)
		{
				// The size limit is compared in bytes against the posted content length.
				throw new Exception("[[MaxFileSizeMustBeLessThan]]: " +ChatWebUtility.FormatSize(setting_maxfilesize)+ ".");
		}
		

		string contenttype = SubsiteUtility.GetMimeType(filename);
		if(contenttype==null)
			contenttype = "application/octet-stream";
		
		DateTime dt = DateTime.Now;
		
		
		string sdate = dt.ToString( "yyyy-MM-dd" );
		
		Guid guid  = Guid.NewGuid();
		string sguid = guid.ToString();
		
			
		// The stored name uses only the date and a fresh GUID with a .licx extension; the client's
		// file name never reaches the disk path.
		string relpath = 
				"~/SydeLioSendFiles/" 
				+sdate
				+ "-" 
				+ sguid
	        	+ ".licx";

		relpath = ChatWebUtility.ProcessWebPath(context,null, relpath);
		
		// The download URL is built relative to the current request and carries date, guid, name
		// and MIME type, so the stored file can be found and served under its original name and
		// type.
		string fileurl = new Uri(context.Request.Url,"DownloadFile.ashx/"+Uri.EscapeDataString(filename)+ "?date="+sdate+"&guid="+sguid+"&filename="+HttpUtility.UrlEncode(filename)+"&mime="+HttpUtility.UrlEncode(contenttype)).ToString();
		
		string fullpath = context.Server.MapPath(relpath);
		//文件夹不存在 - 创建文件夹
		string parpath = Path.GetDirectoryName(fullpath);
		bool lockTaken  =false;
		
		try
		{
			// Locking the portal object serializes folder creation, saving and message sending
			// across uploads to the same portal.
			System.Threading.Monitor.Enter(portal,ref lockTaken);
			if (!Directory.Exists(parpath))
			    Directory.CreateDirectory(parpath);
			uploadedFile.SaveAs(fullpath);
		
			ChatConnection[] conns = myself.GetConnections();
			foreach(ChatConnection conn in conns)
			{
				// Because of the break, only the first connection sends the message; a user with
				// no connections gets the file saved but no message.
				place.SendFileMessage(conn,null,filename,uploadedFile.ContentLength,fileurl,contenttype);
				break;
			}
			
		}
		catch(Exception ex)
		{
			throw;
		}
		finally
		{
			if(lockTaken)
				System.Threading.Monitor.Exit(portal);
		}
		
		
		
		context.Response.Write("DONE");
	}
	
	public bool IsReusable {
		get {
			// Not reusable, since the fields hold state for each request.
			return false;
		}
	}
}
