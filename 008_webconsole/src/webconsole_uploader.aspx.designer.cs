public partial class webconsole_uploader
{
	protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

	protected global::System.Web.UI.WebControls.Label Label_PictureUpload;

	protected global::CuteWebUI.Uploader uploader1;

	protected global::System.Web.UI.WebControls.Label result;
}
