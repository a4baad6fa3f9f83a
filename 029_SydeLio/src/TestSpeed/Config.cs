/*
 * Supplies the chat endpoint from the Url app setting, else a built-in default.
 */
namespace TestSpeed
{
	public class Config
	{
		public static string Url
		{
			get { return System.Configuration.ConfigurationManager.AppSettings["Url"] ?? "http://127.0.0.1/livechat/ChatAjax.ashx"; }
		}
	}
}
