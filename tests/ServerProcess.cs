// The game server stand-in (stubs/GameServer) started as a process on a free loopback port; the game's
// NetworkSglt.ServerUrl is pointed at it.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Starts the newest GameServer.dll build with dotnet. The build is found by walking up from the
/// test output directory, and the port is picked by binding a TcpListener to port 0 and then
/// releasing it. The constructor blocks on the first output line, kills the process unless that
/// line announces the server, then drains the rest of the output on a background task and sets the
/// game's server URL. Dispose kills the process and waits for it to exit.
/// </summary>
public sealed class ServerProcess : IDisposable
{
    readonly Process process;
    public readonly string Url;

    public ServerProcess(string iosAV = "99")
    {
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "GameServer"))) root = root.Parent;
        var dll = Directory.GetFiles(Path.Combine(root.FullName, "stubs", "GameServer", "bin"), "GameServer.dll", SearchOption.AllDirectories)
            .OrderByDescending(File.GetLastWriteTimeUtc).First();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {port} {iosAV}") { RedirectStandardOutput = true, UseShellExecute = false });
        if (process.StandardOutput.ReadLine()?.StartsWith("game server on") != true)
        {
            Dispose();
            throw new Exception("the server didn't start");
        }
        Task.Run(() => process.StandardOutput.ReadToEnd());
        Url = $"http://127.0.0.1:{port}/";
        NetworkSglt.ServerUrl = Url;
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}
