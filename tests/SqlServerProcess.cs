// Starts the stand-in for Microsoft SQL Server (stubs/SqlServer: own code, speaks TDS, runs on SQLite) for tests.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// An xunit fixture: the SQL Server stand-in on a free port with an empty data folder, killed on Dispose.
/// Build it first (dotnet build BackEnd.slnx); each database of a connection string is a SQLite file.
/// </summary>
public class SqlServerProcess : IDisposable
{
    public const string Password = "test-password";
    public readonly int Port;
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "sqlserver-test-" + Guid.NewGuid().ToString("N"));
    readonly Process _process;

    public SqlServerProcess()
    {
        // CodeBase, not Location: xunit may run a shadow copy of the test assembly.
        string dir = Path.GetDirectoryName(new Uri(typeof(SqlServerProcess).Assembly.CodeBase).LocalPath);
        while (!File.Exists(Path.Combine(dir, "BackEnd.slnx"))) dir = Path.GetDirectoryName(dir);
        string exe = Path.Combine(dir, "stubs", "SqlServer", "bin", "Debug", "SqlServer.exe");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var psi = new ProcessStartInfo("mono", $"\"{exe}\" --port {Port} --password {Password} --data \"{DataFolder}\"")
        { UseShellExecute = false, RedirectStandardOutput = true };
        _process = Process.Start(psi);
        var line = _process.StandardOutput.ReadLineAsync();
        if (!line.Wait(60000) || line.Result == null || !line.Result.StartsWith("listening"))
        {
            Dispose();
            throw new InvalidOperationException("the SQL Server stand-in did not start: " + exe);
        }
    }

    public string ConnectionString(string database = "SYDELIO") =>
        $"server=127.0.0.1,{Port};database={database};uid=sa;pwd={Password}";

    public void Dispose()
    {
        try { _process.Kill(); _process.WaitForExit(10000); } catch (InvalidOperationException) { }
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}
