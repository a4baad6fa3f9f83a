// The client's SOAP proxies (System.Web.Services), as wsdl.exe writes them, for what the site's
// services publish (namespace http://tempuri.org/): /livechat2/SupportService.asmx
// (SydeLioSupportService), /mlcws.asmx (mlcws), /update/service.asmx (service).
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace SydeLio.Subsite
{
	/// <summary>
	/// The proxy sets no Url of its own, so a caller sets the Url inherited from
	/// SoapHttpClientProtocol before the first call.
	/// </summary>
	[WebServiceBinding(Name = "SydeLioSupportServiceSoap", Namespace = "http://tempuri.org/")]
	public class SydeLioSupportService : SoapHttpClientProtocol
	{
		public event AsyncCompletedEventHandler PostLogsCompleted;

		[SoapDocumentMethod("http://tempuri.org/LoginSydeLio")]
		public int LoginSydeLio(string username, string password, out string errorMessage)
		{
			// Invoke gives the return value first and then each out parameter in order, so
			// results[0] is the int result and results[1] is the error message.
			object[] results = Invoke("LoginSydeLio", new object[] { username, password });
			errorMessage = (string)results[1];
			return (int)results[0];
		}

		[SoapDocumentMethod("http://tempuri.org/SupportIsLogon")]
		public bool SupportIsLogon()
		{
			// With no arguments an empty array is sent; the reply holds one value, which is cast
			// to bool.
			return (bool)Invoke("SupportIsLogon", new object[0])[0];
		}

		[SoapDocumentMethod("http://tempuri.org/GetServerTime")]
		public DateTime GetServerTime()
		{
			return (DateTime)Invoke("GetServerTime", new object[0])[0];
		}

		[SoapDocumentMethod("http://tempuri.org/PostLogs")]
		public void PostLogs(string logs)
		{
			Invoke("PostLogs", new object[] { logs });
		}

		/// <summary>
		/// Returns at once. When the call ends, the delegate raises PostLogsCompleted if any
		/// handler is attached, carrying a failure in Error rather than throwing it. UserState is
		/// null because null is passed as the user state.
		/// </summary>
		public void PostLogsAsync(string logs)
		{
			InvokeAsync("PostLogs", new object[] { logs }, delegate(object arg)
			{
				var e = (InvokeCompletedEventArgs)arg;
				if (PostLogsCompleted != null) PostLogsCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}, null);
		}
	}

	/// <summary>The event data that 029's async completion delegates name; nothing raises those events.</summary>
	public class CompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// Every instance reports no error, no cancellation and no user state.
		/// </summary>
		internal CompletedEventArgs() : base(null, false, null) { }
	}

	public class HelloWorldCompletedEventArgs : CompletedEventArgs { }
	public class GetServerTimeCompletedEventArgs : CompletedEventArgs { }
}

namespace SydeLio.Mainsite
{
	[WebServiceBinding(Name = "mlcwsSoap", Namespace = "http://tempuri.org/")]
	public class mlcws : SoapHttpClientProtocol
	{
		[SoapDocumentMethod("http://tempuri.org/LoadSettings")]
		public void LoadSettings(string siteId, string username, string password, out string[] names, out string[] values)
		{
			// The reply has no return value, so its two entries fill the out parameters in order:
			// names from results[0] and values from results[1].
			object[] results = Invoke("LoadSettings", new object[] { siteId, username, password });
			names = (string[])results[0];
			values = (string[])results[1];
		}
	}

	public class LoadSettingsCompletedEventArgs : Subsite.CompletedEventArgs { }
	public class LoadXmlFileCompletedEventArgs : Subsite.CompletedEventArgs { }
	public class GetCustomerSubsiteCompletedEventArgs : Subsite.CompletedEventArgs { }
	public class GetCustomerHCCIDCompletedEventArgs : Subsite.CompletedEventArgs { }
	public class LoadLicenseCompletedEventArgs : Subsite.CompletedEventArgs { }
}

namespace SydeLio.mainsitesetup
{
	[WebServiceBinding(Name = "serviceSoap", Namespace = "http://tempuri.org/")]
	public class mlcsetupsvc : SoapHttpClientProtocol
	{
		[SoapDocumentMethod("http://tempuri.org/GetVersionXml")]
		public string GetVersionXml()
		{
			// The reply's single string is returned as it is.
			return (string)Invoke("GetVersionXml", new object[0])[0];
		}

		[SoapDocumentMethod("http://tempuri.org/GetFile")]
		public byte[] GetFile(string filename)
		{
			// The file's bytes come back as one array in the reply body.
			return (byte[])Invoke("GetFile", new object[] { filename })[0];
		}
	}
}
