/*
 * Serves a chat file-upload page. OnInit first redirects to carry an HCCID value from the referrer
 * when needed. It then resolves the place and user from the PlaceName and MyGuid query values,
 * checks that user against the logged-on identity and sets the uploader's size and extension
 * limits. Any lookup failure sends the browser to uploadernotready.htm. On upload, the handler
 * re-checks the file, stores it under a dated GUID name and posts a file message with its download
 * URL into the place.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Microsoft.Win32;
using SydeLio;

partial class webconsole_uploader_aspx : SubsitePageBase, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Label Label_PictureUpload;
    protected CuteWebUI.Uploader uploader1;
    protected System.Web.UI.WebControls.Label result;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected bool isMessenger;
    protected string contactid;
    protected string placename;
    protected string myguid;
    protected SydeLio.ChatIdentity identity;
    protected SydeLio.ChatPortal portal;
    protected SydeLio.ChatPlace place;
    protected SydeLio.ChatPlaceUser contact;
    protected SydeLio.ChatPlaceUser myself;
    protected bool filesendok;

    /// <summary>
    /// Default limit in bytes, replaced by the configured value once the place and user check
    /// succeeds.
    /// </summary>
    protected long setting_maxfilesize = 1024000;
    protected string setting_filetype = "";

    /// <summary>
    /// Returns early if either cookie exists or HCCID is already in the request; otherwise copies
    /// HCCID from the referrer's query and redirects back to this path with it placed first in the
    /// query.
    /// </summary>
    private void TryRedirect()
    {
        HttpCookie c = Request.Cookies["HCCID"];
        if (c != null) return;
        c = Request.Cookies["CuteSupportQuery"];
        if (c != null) return;

        if (Request["HCCID"] == null || Request["HCCID"] == "")
        {
            Uri referrerUri = Request.UrlReferrer;
            if (referrerUri == null) return;

            string query = referrerUri.Query.ToUpper();
            int index = query.IndexOf("HCCID=");
            if (index < 0) return;
            int end = query.IndexOf("&", index);
            // Example with no '&': query "?HCCID=AB" has length 9, index 1, end 8; after skipping
            // the six characters of "HCCID=", Substring(7, 2) gives "AB". The value is upper-cased
            // because the whole query was.
            if (end < 0) end = query.Length - 1;

            index = index + 6;
            string csid = query.Substring(index, end - index + 1);

            Response.Redirect(ShareUtility.GetUrl(Request).AbsolutePath + "?HCCID=" + csid + "&" + ShareUtility.GetUrlQuery(Request).TrimStart('?'));
        }
    }

    protected override void OnInit(EventArgs e)
    {
        // Runs before base.OnInit so a redirect ends the request before any page setup.
        TryRedirect();
        base.OnInit(e);

        try
        {
            // A non-empty ContactId marks messenger mode, which requires a logged-on identity.
            contactid=Request.QueryString["ContactId"];
            if(contactid!=null && contactid!="")
            {
                isMessenger=true;
            }
        }
        catch
        {
        }

        identity=SydeLio.ChatWebUtility.GetLogonIdentity();
        if(isMessenger)
        {
            if(identity==null)
            {
                Response.Redirect(ChatWebUtility.ResolveResource(this.Context,
					  ChatWebUtility.LoginUrl));
            }
        }
        placename=Request.QueryString["PlaceName"];
        myguid=Request.QueryString["MyGuid"];

        portal=SydeLio.ChatSystem.Instance.GetCurrentPortal();

        try
        {
            if(!portal.IsPlaceStarted(placename))
            {
                throw new Exception("Invalid Place:"+placename);
            }

            place=portal.GetPlace(placename);

            myself=place.FindItem(new SydeLio.ChatGuid(myguid)) as SydeLio.ChatPlaceUser;

            if(myself==null)
            {
                throw new Exception("Invalid User");
            }

            // Without a logged-on identity the place user must be anonymous; with one, it must
            // match the user's identity via !=.
            if(identity==null)
            {
                if(myself.Identity.IsAnonymous==false) throw new Exception("Invalid User");
            }
            else if(identity!=myself.Identity) throw new Exception("Invalid User");

            setting_maxfilesize=SydeLio.ChatWebUtility.SupportSendFileSize;

            setting_filetype=SydeLio.ChatWebUtility.SupportSendFileType;
        }
        catch(Exception)
        {
            Response.Redirect("uploadernotready.htm");
            return;
        }

        result.Text = "[[UI_AllowedFiles]]"+"<br>"+setting_filetype;

        uploader1.FileUploaded += new CuteWebUI.UploaderEventHandler(uploader1_FileUploaded);
        // Bytes to whole kilobytes, e.g. the default 1024000 / 1024 = 1000.
        uploader1.ValidateOption.MaxSizeKB = Convert.ToInt32(setting_maxfilesize/1024);
        uploader1.ValidateOption.AllowedFileExtensions = setting_filetype;

        uploader1.InsertText="[[UI_SendFile]]";
        // Mac WebKit browsers other than Chrome, per CheckIsMacClient, get the uploader's focus
        // option.
        if (this.CheckIsMacClient()) {
            uploader1.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.RemoveJavaCustomUITakesFocusAway, "True");
        }
    }

    private bool CheckIsMacClient()
    {
        string userAgent = Request.UserAgent;
        if (string.IsNullOrEmpty(userAgent)) return false;
        if (!userAgent.Contains("Macintosh")) return false;
        if (!userAgent.Contains("AppleWebKit")) return false;
        if (userAgent.Contains("Chrome")) return false;

        return true;
    }


    private bool CheckExt(string ext)
    {
        // Accepts entries separated by ',' or '|', with or without a leading dot: for
        // "jpg,.png|gif", the extension "PNG" matches "png" case-insensitively.
        string[] exts = setting_filetype.Split(",|".ToCharArray());
        foreach(string each in exts)
        {
            if(string.Compare(ext, each.Trim('.'), true)==0)
            {
                return true;
            }
        }

        return false;
    }

        private void uploader1_FileUploaded(object sender, CuteWebUI.UploaderEventArgs args)
          {
              // The upload event repeats the extension and size checks server-side; ".PNG" from
              // "photo.PNG" is trimmed to "PNG" before CheckExt.
              string ext = Path.GetExtension(args.FileName);
              ext = ext.Trim('.');
              if (!CheckExt(ext))
              {
                result.Text = "[[FileformatNotsupported]]: " + HttpUtility.HtmlEncode(ext);
                  return;
              }

              if (args.FileSize > this.setting_maxfilesize)
              {
                result.Text = "[[MaxFileSizeMustBeLessThan]] " + ChatWebUtility.FormatSize(setting_maxfilesize) + '.';
                  return;
              }

              string filename = Path.GetFileName(args.FileName);

              string mime = SubsiteUtility.GetMimeType(filename);
              if(mime == null) mime = "application/octet-stream";

              // Server-local date and a new GUID name the stored .licx file, and the same values
              // go into the download URL.
              string date = DateTime.Now.ToString("yyyy-MM-dd");
              string guid = Guid.NewGuid().ToString();

              string licx = "~/SydeLioSendFiles/" + date + "-" + guid + ".licx";
              licx = ChatWebUtility.ProcessWebPath(Context, null, licx);

              string url = ResolveUrl("DownloadFile.ashx?" +
                  "date="+date+
                  "&guid="+guid+
                  "&filename="+HttpUtility.UrlEncode(filename)+
                  "&mime="+mime);

              string path = Server.MapPath(licx);
              string folder = Path.GetDirectoryName(path);

              try
              {
                  // Locking the portal serializes folder creation, the move and the send among
                  // requests holding the same portal instance.
                  lock(this.portal)
                  {
                      if (!Directory.Exists(folder))
                      {
                          Directory.CreateDirectory(folder);
                      }

                      args.MoveTo(path);

                    // The loop breaks after the first connection, so the message goes out once;
                    // with no connections nothing is sent and the success text is still set.
                    foreach(ChatConnection con in ((SydeLio.ChatPlaceUser)this.myself).GetConnections())
                    {
                      this.place.SendFileMessage(con, this.contact, filename, args.FileSize, url, mime);
                      break;
                    }
                  }
              }
              catch (Exception e)
              {
                  // The message is HTML-encoded for the label; the full exception text goes into
                  // the tooltip.
                  result.Text = "Failed ! " + HttpUtility.HtmlEncode(e.Message);
                  result.ToolTip = e.ToString();
                  return;
              }

              result.Text = "[[UI_Send_UploadSuccessfully]]";
              filesendok = true;
          }

}
