// Stand-in for Microsoft SQL Server for this project: own code, speaks TDS 7.4, runs on SQLite.
// This file: settings (App.config, overridable by --port --login --password --data) and the listener.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        public static string Login, Password, DataFolder;

        static void Main(string[] args)
        {
            string Setting(string option, string key, string fallback)
            {
                int i = Array.IndexOf(args, option);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : ConfigurationManager.AppSettings[key] ?? fallback;
            }
            int port = int.Parse(Setting("--port", "Port", "1433"));
            Login = Setting("--login", "Login", "sa");
            Password = Setting("--password", "Password", "sydelio");
            DataFolder = Path.GetFullPath(Setting("--data", "DataFolder", ".data/sqlserver"));
            Directory.CreateDirectory(DataFolder);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"listening on 127.0.0.1:{port}");
            Console.Out.Flush();
            // Session ids count up from 51, one for each connection, and are never reused, unlike
            // SQL Server, which hands freed ones out again.
            for (int spid = 51; ; spid++)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new Session(client, spid);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
