using System;
using System.Reflection;
using System.Windows.Forms;

namespace SydeLio
{
	/// <summary>
	/// The program's start: the single-threaded AsyncManager, pumped on the UI thread by a WinForms
	/// timer (so it runs inside modal dialogs too), the update check, then MyApp.Run.
	/// </summary>
	public static class Program
	{
		static DateTime _lastActivity = DateTime.Now;
		static Timer _pump;

		[STAThread]
		static void Main(string[] args)
		{
			AsyncManager.Initialize();
			MyApp.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			StartAsyncPump();
			if (UpdateForm.CheckInstallState())
				return;
			MyApp.Run();
		}

		/// <summary>Runs AsyncManager.Process every 10 ms on the calling (UI) thread.</summary>
		public static void StartAsyncPump()
		{
			_pump = new Timer { Interval = 10 };
			_pump.Tick += delegate { AsyncManager.Process(true, TimeSpan.FromMilliseconds(100)); };
			_pump.Start();
		}

		/// <summary>The user did something (a key in the main window).</summary>
		public static void SetActivity()
		{
			_lastActivity = DateTime.Now;
		}

		/// <summary>Whether the user has been idle for at least the given seconds; a policy of 0 or less is off.</summary>
		public static bool UseIdlePolicy(int seconds)
		{
			if (seconds <= 0)
				return false;
			return (DateTime.Now - _lastActivity).TotalSeconds >= seconds;
		}

		/// <summary>Runs what is queued on AsyncManager now.</summary>
		public static void FlushAsyncQueue()
		{
			AsyncManager.Process(true, TimeSpan.FromSeconds(5));
		}
	}
}
