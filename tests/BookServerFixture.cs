using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>The book server stand-in (bin/BookServer.exe) on a free loopback port, with an empty data folder.</summary>
public sealed class BookServerFixture : IDisposable
{
    public int Port { get; } = FreePort();
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "bookserver-" + Guid.NewGuid().ToString("N"));
    private readonly Process process;

    public BookServerFixture()
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, "books.json"), "[]");
        File.WriteAllText(Path.Combine(Folder, "users.json"), "[]");
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BookServer.exe");
        process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" http://127.0.0.1:{Port}/ \"{Folder}\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        process.StandardOutput.ReadLine(); // listening
    }

    /// <summary>A loopback port that nothing listens on.</summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        Directory.Delete(Folder, true);
    }
}
