// Stand-in servers' console start: dotnet run --project stubs/Server [-- ROOM_PORT [WEB_PORT]]
// Serves until standard input ends (unless it is /dev/null, as for a background job), Ctrl-C or SIGTERM.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int nRoomPort = args.Length > 0 ? int.Parse(args[0]) : 0;
        int nWebPort = args.Length > 1 ? int.Parse(args[1]) : StandInServers.c_nWebPort;
        using (StandInServers servers = StandInServers.Start(Constant.c_uPort, Constant.c_uHelpServerPort, nRoomPort, nWebPort))
        {
            Console.WriteLine("hall " + servers.HallPort + " help " + servers.HelpPort + " room " + servers.RoomPort + " web " + servers.WebPort);
            Console.WriteLine("http_proxy=http://127.0.0.1:" + servers.WebPort);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
            {
                if (!StdinIsNull())
                    new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
        }
        return 0;
    }

    static bool StdinIsNull()
    {
        try { return new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null"; }
        catch (Exception) { return false; }
    }
}
