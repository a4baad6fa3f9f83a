/*
 * Declares shared delegate types, the ColorTarget enum and small interfaces for send contexts,
 * confirmation prompts, callback execution and debug runs.
 */
using System;
using System.Drawing.Imaging;
using System.Net.Security;
using System.IO.IsolatedStorage;
using System.Web.Services;
using System.Windows.Forms;
using mshtml;
using Microsoft.Win32;


using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;

using SydeLio.Mainsite;
using SydeLio.Properties;
using SydeLio.Controls;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace SydeLio
{
	public delegate void DelegateDispatcherHandler();
	
	/// <summary>
	/// Carries an event name and type plus three untyped payload values, whose meaning depends on
	/// the event.
	/// </summary>
	public delegate void ChatEventHandler(string name, string type, object info1, object info2, object info3);
	
	
	public delegate void Callback();
	
	public enum ColorTarget
	{
		Panel,
		Title,
		Toolbar,
		Menubar,
	}
	
	public interface ISendContext
	{
		DateTime BeginTime
		{
			get;
		}
		
		bool IsDelay
		{
			get;
		}
		
		void Ignore();
	}

	
	public interface IConfirmProvider
	{
		/// <summary>
		/// The answer comes back through handler rather than a return value.
		/// </summary>
		void Confirm(string message, Action<bool> handler);
	}
	
	public interface ICallbackHandler
	{
		void Execute(Callback callback);
	}
	
	public interface IDebugClass
	{
		void Run();
	}
}
