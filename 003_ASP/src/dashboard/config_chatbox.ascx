<%@ Control Language="C#" ClassName="dashboard_config_chatbox_ascx" Inherits="SydeLioController" %>
<%@ Import Namespace="System.IO" %>
<script runat="server">
		
		private string _siteid ;
		private string subsitepath ;
		Account acc ;
		public string TemplateCode
		{
		    get {
		    	return _code;}
		}
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            Title = "Chat Box";
            acc = SiteUtility.GetCurrentAccount(true);
			subsitepath = acc.Customer.GetSubsiteRoot(true);
			_siteid = acc.Customer.CustomerId.ToString();
			SydeLio.SydeLioAjax.Register(this) ;
			upload_online.ValidateOption.MaxSizeKB = 200;
			upload_online.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
        }
        
        string _urlbase ;
        string _code ;
        protected override void OnPreRender(EventArgs e) {
        	Customer cust = acc.Customer;
           _urlbase = SiteUtility.MakeUrlBase();
			StreamReader sr;
			using (sr = new StreamReader(Server.MapPath("template_script1.txt"))) {
				string template = sr.ReadToEnd();
				template = template.Replace("chatbutton.aspx","chatbox.aspx");
				_code = template.Replace("#URLBASE#", _urlbase)
					.Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
			}
        }
        
        [Serializable]
        public class ConfigParam {
			public string BoxVisible ;
			public string MonitorShowOffline ;
			public string BoxTemplate ;
			public string BoxOnlineCode ;
			public string BoxOfflineCode ;
			public string BoxOnlinePhoto ;
			public string BoxOfflinePhoto ;
			public string BoxOnlineTooltip ;
			public string BoxOfflineTooltip ;
			public string BoxMessage ;
			public string ButtonOpenNewWindow ;
		}
		
		[Serializable]
		public class ConfigResult {
			public bool Ready ;
			public string Field ;
			public string ErrCode ;
			public string Message ;
		}
		
		#region use SydeLioAjax
		
		[SydeLio.SydeLioAjaxMethodAttribute]
		public ConfigParam LoadConfig()
		{
			ConfigParam result = new ConfigParam();
			SiteUtility.LoadConfig(result) ;
			
			return result;
		}
		
		static string TrimToNull(string str) {
			if (String.IsNullOrEmpty(str)) {
				return null;
			}
			str = str.Trim();
			if (str.Length == 0) {
				return null;
			}
			
			return str;
		}
		
		static void TrimToNull(ref string str, string defval) {
			str = TrimToNull(str);
			if (str == defval) {
				str = null;
			}
		}
		
		[SydeLio.SydeLioAjaxMethodAttribute]
		public ConfigResult SaveConfig(ConfigParam param)
		{
			ConfigResult result = new ConfigResult();
			TrimToNull(ref param.BoxVisible, "1");
			TrimToNull(ref param.MonitorShowOffline, "1");
			TrimToNull(ref param.BoxTemplate, "1");
			TrimToNull(ref param.BoxOnlinePhoto, "");
			TrimToNull(ref param.BoxOfflinePhoto, "");
			TrimToNull(ref param.BoxOnlineCode, "");
			TrimToNull(ref param.BoxOfflineCode, "");
			TrimToNull(ref param.BoxOnlineTooltip, "");
			TrimToNull(ref param.BoxOfflineTooltip, "");
			TrimToNull(ref param.BoxMessage, "");
			
			
			if (param.BoxOnlinePhoto == "uploading") {
				SiteUtility.CommitCustomizationFile("BoxOnlinePhoto.uploading.gif", "BoxOnlinePhoto.gif");
				param.BoxOnlinePhoto = "upload";
			}
			if (param.BoxOfflinePhoto == "uploading") {
				SiteUtility.CommitCustomizationFile("BoxOfflinePhoto.uploading.gif", "BoxOfflinePhoto.gif");
				param.BoxOfflinePhoto = "upload";
			}
			
			SiteUtility.SaveConfig(param);
			result.Ready = true;
			result.Message = "Your configuration has been successfully saved!";
			
			
			return result;
		}
		
		[SydeLio.SydeLioAjaxMethodAttribute]
		public ConfigParam UploadFile()
		{
			ConfigParam result = new ConfigParam();
		
			if (upload_online.File != null) {
				ProcessFile(upload_online.File, "BoxOnlinePhoto");
				result.BoxOnlinePhoto = "uploading";
				upload_online.File.Delete();
			}
			if (upload_offline.File != null) {
				ProcessFile(upload_offline.File, "BoxOfflinePhoto");
				result.BoxOfflinePhoto = "uploading";
				upload_offline.File.Delete();
			}

			
			return result;
		}
		
		void ProcessFile(CuteWebUI.PersistedFile file, string name)
		{
			SiteUtility.UploadCustomizationFile(name + ".uploading.gif" , file.OpenStream());
		}
		
		
		
		
		
		#endregion
</script>

<%$ Include:
dashboard\config_chatbox_code.html%>
