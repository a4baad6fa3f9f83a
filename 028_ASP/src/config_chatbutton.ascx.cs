/*
 * Backs the chat button settings panel by building an embed snippet and serving Ajax calls that
 * load, save and upload button settings. OnInit resolves the current account and registers the
 * control for Ajax, and OnPreRender fills the snippet from a template file for TemplateCode. Image
 * uploads take two steps: UploadFile stores each image under a temporary name and returns the
 * marker "uploading", and SaveConfig commits that file when the marker comes back.
 */
using System;

using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using SydeLio;

public class dashboard_config_chatbutton_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public string ButtonVisible;
		public string MonitorShowOffline;
		public string ButtonOnlineImage;
		public string ButtonOfflineImage;
		public string ButtonOnlineTooltip;
		public string ButtonOfflineTooltip;
		public string ButtonOpenNewWindow;
	}

	[Serializable]
	public class ConfigResult
	{
		public bool Ready;
		public string Field;
		public string ErrCode;
		public string Message;
	}

	protected CuteWebUI.UploadPersistedFile upload_online;
	protected CuteWebUI.UploadPersistedFile upload_offline;

    private string _siteid;
	private string subsitepath;
	private Account acc;
	private string _urlbase;
	private string _code;


	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		this.Title = "Chat Button";

		acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);

		// FrameworkInitialize runs before OnInit in the ASP.NET control lifecycle, so both
		// uploaders exist here; each accepts only jpg, gif or png files up to 200 KB.
		upload_online.ValidateOption.MaxSizeKB = 200;
		upload_online.ValidateOption.AllowedFileExtensions = "jpg,gif,png";

		upload_offline.ValidateOption.MaxSizeKB = 200;
		upload_offline.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
	}

	protected override void OnPreRender(EventArgs e)
	{
		//generate template code
		Customer cust = acc.Customer;

		_urlbase = SiteUtility.MakeUrlBase();

        //read template
        string code;
        using (StreamReader sr = new StreamReader(this.Server.MapPath("template_script1.txt")))
        {
            code = sr.ReadToEnd();
        }

        // Swaps the placeholders for the site's URL base and the upper-cased customer id;
        // TemplateCode returns null until this has run.
        _code = code.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
	}

	public string TemplateCode
	{
		get { return _code; }
	}

	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam param = new ConfigParam();
		SiteUtility.LoadConfig(param);

		return param;
	}

	static string TrimToNull(string str)
	{
		if (string.IsNullOrEmpty(str))
			return null;

		str = str.Trim();

		if (str.Length == 0)
			return null;
		else
			return str;
	}

	/// <summary>
	/// Trims to null, then also nulls a value equal to defval, so "  1 " with defval "1" becomes
	/// null. With defval "" the second check never matches, because the first step never returns an
	/// empty string.
	/// </summary>
	static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval)
			str = null;
	}

	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult result = new ConfigResult();

		// For the visibility and image fields a value of "1" is stored as null, while the tooltips
		// are only trimmed.
		TrimToNull(ref param.ButtonVisible, "1");

		TrimToNull(ref param.MonitorShowOffline, "1");

		TrimToNull(ref param.ButtonOnlineImage, "1");

		TrimToNull(ref param.ButtonOfflineImage, "1");

		TrimToNull(ref param.ButtonOnlineTooltip, "");

		TrimToNull(ref param.ButtonOfflineTooltip, "");

		// "uploading" is the marker UploadFile returns; the temporary image is committed to its
		// final name, and the field is stored as "upload" instead.
		if (param.ButtonOnlineImage == "uploading")
		{
			SiteUtility.CommitCustomizationFile("ButtonOnlineImage.uploading.gif", "ButtonOnlineImage.gif");
			param.ButtonOnlineImage = "upload";
		}

		if (param.ButtonOfflineImage == "uploading")
		{
			SiteUtility.CommitCustomizationFile("ButtonOfflineImage.uploading.gif", "ButtonOfflineImage.gif");
			param.ButtonOfflineImage = "upload";
		}

		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}

	[SydeLioAjaxMethod]
	public ConfigParam UploadFile()
	{
		ConfigParam result = new ConfigParam();

		// Each uploader is handled on its own, so the result marks only the images that were sent.
		// The persisted file is deleted once its stream has been stored.
		if (upload_online.File != null)
		{
			ProcessFile(upload_online.File, "ButtonOnlineImage");
			result.ButtonOnlineImage = "uploading";
			upload_online.File.Delete();
		}

		if (upload_offline.File != null)
		{
			ProcessFile(upload_offline.File, "ButtonOfflineImage");
			result.ButtonOfflineImage = "uploading";
			upload_offline.File.Delete();
		}

		return result;
	}

	void ProcessFile(CuteWebUI.PersistedFile file, string name)
	{
		// The stored name always ends in .uploading.gif, whatever the upload's extension, which is
		// the name SaveConfig commits from.
		SiteUtility.UploadCustomizationFile(name + ".uploading.gif", file.OpenStream());
	}

	protected override void FrameworkInitialize()
	{
		base.FrameworkInitialize();

		upload_online = CreateUploader("upload_online", "upload_ctl_online");
		Controls.Add(upload_online);

		upload_offline = CreateUploader("upload_offline", "upload_ctl_offline");
		Controls.Add(upload_offline);
	}

	CuteWebUI.UploadPersistedFile CreateUploader(string id, string insertButtonId)
	{
		CuteWebUI.UploadPersistedFile uploader = new CuteWebUI.UploadPersistedFile();
		uploader.ApplyStyleSheetSkin(this.Page);
		uploader.ID = id;
		uploader.InsertText = "Upload your own image";
		uploader.InsertButtonID = insertButtonId;
		return uploader;
	}
}
