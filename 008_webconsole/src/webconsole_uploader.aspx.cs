/*
 * Code-behind for a page where a chat place user uploads a file and sends it to the place as a
 * file message. OnInit may first redirect to carry an HCCID value over from the referrer. It then
 * resolves the place and the current user from the PlaceName and MyGuid query values and checks
 * them against the logged-on identity. It also loads the size and type limits into the uploader,
 * and any failure in these checks redirects to uploadernotready.htm. The FileUploaded handler
 * checks the file again, stores it under a dated GUID name and sends a download link.
 */
using System;
using System.IO;
using System.Web;
using SydeLio;
using CuteWebUI;

public partial class webconsole_uploader : SubsitePageBase
{
	#region Vars

	protected bool isMessenger = false;
	protected string contactid;
	protected string placename;
	protected string myguid;
	
	protected ChatIdentity identity;
	
	protected ChatPortal portal;
	protected ChatPlace place;
	protected ChatPlaceUser contact;
	protected ChatPlaceUser myself;
	protected bool filesendok = false;

	protected long setting_maxfilesize = 1024000;
	protected string setting_filetype = "";

	/// <summary>
	/// Does nothing if an HCCID or CuteSupportQuery cookie exists or the request already has a
	/// non-empty HCCID; otherwise copies HCCID from the referrer's query onto this page's URL and
	/// redirects.
	/// </summary>
	void TryRedirect()
	{
		HttpCookie cookie = Request.Cookies["HCCID"];
		if (cookie != null)
			return;
		cookie = Request.Cookies["CuteSupportQuery"];
		if (cookie != null)
			return;
		
		if (Request["HCCID"] == null || Request["HCCID"] == "")
		{
			Uri uri = Request.UrlReferrer;
			if (uri == null)
				return;
			// Upper-casing makes the search case-insensitive, so the copied value is upper-cased
			// as well.
			string query = uri.Query.ToUpper();
			int pos = query.IndexOf("HCCID=");
			if (pos < 0)
				return;
			int end = query.IndexOf("&", pos);
			// With no later '&' the value runs to the end: for "?HCCID=AB", pos is 1 then 7, end
			// is 8, and Substring(7, 2) gives "AB".
			if (end < 0)
				end = query.Length - 1;
			pos += 6;
			string str = query.Substring(pos, end - pos + 1);
			Response.Redirect(ShareUtility.GetUrl(Request).AbsolutePath + "?HCCID=" + str + "&" + ShareUtility.GetUrlQuery(Request).TrimStart('?'));
		}
	}
	
	#endregion
	
	#region Init

	protected override void OnInit(EventArgs e)
	{
		// Runs before base.OnInit, so a redirect ends the request before any place lookup.
		TryRedirect();
	
		base.OnInit(e);
		
		try
		{
			this.contactid = Request.QueryString["ContactId"];
			if (this.contactid != null && this.contactid != "")
			{
				this.isMessenger = true;
			}
		}
		catch
		{
		}
			
		identity = ChatWebUtility.GetLogonIdentity();
		// A login is demanded only in messenger mode, which is set when ContactId is non-empty.
		if (isMessenger)
		{
			if (identity == null)
			{
				Response.Redirect(ChatWebUtility.ResolveResource(Context, ChatWebUtility.LoginUrl));
			}
		}
		placename = Request.QueryString["PlaceName"];
		this.myguid = Request.QueryString["MyGuid"];
		
		portal = ChatSystem.Instance.GetCurrentPortal();
		try
		{
			if (!portal.IsPlaceStarted(placename))
				throw new Exception("Invalid Place:" + placename);

			place = portal.GetPlace(placename);
				
			myself = place.FindItem(new ChatGuid(myguid)) as ChatPlaceUser;
			if (myself == null)
				throw new Exception("Invalid User");
			// Without a logged-on identity, only an anonymous place user is accepted; with one, it
			// must equal the place user's identity.
			if (identity == null)
			{
				if (!myself.Identity.IsAnonymous)
				{
					throw new Exception("Invalid User");
				}
			}
			else
			{
				if (identity != myself.Identity)
					throw new Exception("Invalid User");
			}
			
			this.setting_maxfilesize = ChatWebUtility.SupportSendFileSize;
			this.setting_filetype = ChatWebUtility.SupportSendFileType;
		}
		catch (Exception)
		{
			Response.Redirect("uploadernotready.htm");
			return;
		}
		
		result.Text = "[[UI_AllowedFiles]]<br>" + this.setting_filetype; //允许的文件类型, 查看,
		
		uploader1.FileUploaded += new UploaderEventHandler(uploader1_FileUploaded);
		// The setting is in bytes and the uploader takes KB: the default 1024000 gives 1000.
		uploader1.ValidateOption.MaxSizeKB = Convert.ToInt32(this.setting_maxfilesize / 1024);
		uploader1.ValidateOption.AllowedFileExtensions = setting_filetype;
		uploader1.InsertText = "[[UI_SendFile]]";
		
		if (this.CheckIsMacClient())
		{
			uploader1.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.AddFlashVars, "True");
		}
	}
	
	
	/// <summary>
	/// True for agents naming Macintosh and AppleWebKit but not Chrome.
	/// </summary>
	bool CheckIsMacClient()
	{
		string agent = Request.UserAgent;
		if (String.IsNullOrEmpty(agent))
			return false;
		if (!agent.Contains("Macintosh"))
			return false;
		if (!agent.Contains("AppleWebKit"))
			return false;
		if (agent.Contains("Chrome"))
			return false;
		return true;
	}
	
	#endregion
	
	#region OnPage

	bool CheckExt(string ext)
	{
		// Entries may be split by ',' or '|' and may start with a dot; spaces are not trimmed, so
		// "jpg, png" will not match "png".
		string[] types = setting_filetype.Split(",|".ToCharArray());
		foreach (string str in types)
		{
			if (String.Compare(ext, str.Trim('.'), true) == 0)
			{
				return true;
			}
		}
		return false;
	}
	
	void uploader1_FileUploaded(object sender, UploaderEventArgs args)
	{
		string ext = Path.GetExtension(args.FileName);
		string ext2 = ext.Trim('.');
		
		if (!CheckExt(ext2))
		{
			result.Text = "[[FileformatNotsupported]]: " + HttpUtility.HtmlEncode(ext2);
			return;
		}
			
		// The size is checked on the server as well, because the uploader's KB limit is rounded
		// down.
		if (args.FileSize > setting_maxfilesize)
		{
			result.Text = "[[MaxFileSizeMustBeLessThan]] " + ChatWebUtility.FormatSize(setting_maxfilesize) + ".";
			return;
		}

		string filename = Path.GetFileName(args.FileName);
		
		string mime = SubsiteUtility.GetMimeType(filename);
		if (mime == null)
			mime = "application/octet-stream";

        DateTime dt = DateTime.Now;
		string date = dt.ToString("yyyy-MM-dd");
		string guid = System.Guid.NewGuid().ToString();

		// The stored name uses only the date and a new GUID, never the uploaded name;
		// DownloadFile.ashx gets the date and GUID to find the file, and the name and MIME type as
		// parameters.
		string file = "~/SydeLioSendFiles/" + date + "-" + guid + ".licx";
		file = ChatWebUtility.ProcessWebPath(Context, null, file);
		string url = ResolveUrl("DownloadFile.ashx?date=" + date + "&guid=" + guid + "&filename=" + HttpUtility.UrlEncode(filename) + "&mime=" + mime);

		string realfile = Server.MapPath(file);
		string dir = Path.GetDirectoryName(realfile);

		try
		{
			// Locking the portal serializes directory creation, the move and the send across
			// requests that share it.
			lock (portal)
			{
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				args.MoveTo(realfile);

				// Sends through the first connection only; if the user has none, no message is
				// sent but success is still shown.
				foreach (ChatConnection cnnfrom in myself.GetConnections())
				{
					place.SendFileMessage(cnnfrom, contact, filename, args.FileSize, url, mime);
					break;
				}
			}
		}
		catch (System.Exception exp)
		{
			result.Text = "Failed ! " + exp.Message;
			result.ToolTip = exp.ToString();
			return;
		}
		result.Text = "[[UI_Send_UploadSuccessfully]]";
		filesendok = true;
	}
	#endregion
}
