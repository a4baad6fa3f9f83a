using System;
using System.Windows.Forms;
using SydeLio;

namespace TestSpeed
{
	static class Program
	{
		/// <summary>Shows Form1; its ChatClients answer through AsyncManager, pumped on this (UI) thread.</summary>
		[STAThread]
		static void Main()
		{
			AsyncManager.Initialize();
			SydeLio.Program.StartAsyncPump();
			Application.Run(new Form1());
		}
	}
}
