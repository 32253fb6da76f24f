// Stand-in for the DSRC roadside server host, which cannot be had here. It does the host's part and no more:
// it creates the project's own server classes and sets them going on 127.0.0.1 - TALVELIA (RawServer, fd01 frame,
// TALVELIA.CreateResponse), INELO's server half and PerfectDriverProtocol - over a storage provider holding the
// vehicles of a data file (the antenna's stand-in, VehicleFeeder) with images taken through SnapshotManager from
// the cameras of a ManagerConfig JSON file (the cameras' stand-in, CameraStandIn).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Almero.Colloquium.Server;
using Almero.DSRC.NCore.Communication;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.DSRC.Snapshot;
using Newtonsoft.Json;
using NLog;
using PresTacho.AppInfo;

namespace DsrcServer
{
    internal static class Program
    {
        // the server version reported by APP_INFO / Version: the first one taking milliseconds in data requests
        private static readonly Version ServerVersion = new Version(2, 5, 0);
        private static readonly TimeSpan SessionLifetime = TimeSpan.FromMinutes(5);

        private static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.Error.WriteLine("usage: DsrcServer.exe <vehicles file> <cameras ManagerConfig json> <images folder> " +
                                        "<TALVELIA port> <INELO port> <PerfectDriver port> [seconds between vehicles, default 10] [session card limit, default 10]");
                return 2;
            }
            LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().FilterMinLevel(LogLevel.Info).WriteToConsole());

            var records = VehicleFeeder.Read(args[0]);
            var cameras = JsonConvert.DeserializeObject<ManagerConfig>(File.ReadAllText(args[1]));
            var ports = args.Skip(3).Take(3).Select(int.Parse).ToArray();
            var interval = TimeSpan.FromSeconds(args.Length > 6 ? double.Parse(args[6]) : 10);
            var sessionLimit = args.Length > 7 ? int.Parse(args[7]) : 10;

            using (new CameraStandIn(cameras, args[2]))
            {
                var storage = new VehicleStorage();
                var data = new AppData(storage, new ApplicationInfo(ServerVersion)) { AntennaStatus = AntennaStatus.CONNECTED };
                var talvelia = new TALVELIA(data, new SessionResolver(sessionLimit, SessionLifetime));
                var inelo = new INELO(data);
                var perfectDriver = new PerfectDriverProtocol(data, snapshotConfigs: cameras);

                Start("TALVELIA", ports[0], "fd01", request => talvelia.CreateResponse(Encoding.UTF8.GetString(request)), Encoding.UTF8.GetString);
                Start("INELO", ports[1], "fd01", request => inelo.CreateResponse(Encoding.UTF8.GetString(request)), Encoding.UTF8.GetString);
                Start("PerfectDriver", ports[2], "dummy", perfectDriver.CreateResponse, BitConverter.ToString);
                new Thread(() => ReadCommands(talvelia, perfectDriver)) { IsBackground = true }.Start();

                new VehicleFeeder(records, storage, new SnapshotManager(cameras), interval).Run();
            }
            return 0;
        }

        /// <summary>
        /// Console commands: "takeover on" / "takeover off" switch the host's take-over (IsSuperUser) of its servers.
        /// </summary>
        private static void ReadCommands(params ISuperUser[] servers)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().ToLowerInvariant();
                if (words == "takeover on" || words == "takeover off")
                {
                    var on = words.EndsWith("on");
                    foreach (var server in servers)
                    {
                        server.IsSuperUser = on;
                    }
                    ServerUserList.Instance.IsSuperUser = on;
                    Console.WriteLine($"take-over {(on ? "on: clients are refused (NOPERMISSION)" : "off")}");
                }
                else if (words.Length > 0)
                {
                    Console.WriteLine("commands: takeover on | takeover off");
                }
            }
        }

        private static void Start(string name, int port, string frameId, Func<byte[], byte[]> respond, Func<byte[], string> show)
        {
            var server = new RawServer(new IPEndPoint(IPAddress.Loopback, port), new LoggingProvider(name, respond, show), frameId, name);
            server.StartListening();
            Console.WriteLine($"{name} listening on {IPAddress.Loopback}:{port}");
        }

        /// <summary>
        /// Hands each request to a protocol's server half and logs it to the console.
        /// </summary>
        private class LoggingProvider : IResponseProvider<byte[], byte[]>
        {
            private readonly string name;
            private readonly Func<byte[], byte[]> respond;
            private readonly Func<byte[], string> show;

            public LoggingProvider(string name, Func<byte[], byte[]> respond, Func<byte[], string> show)
            {
                this.name = name;
                this.respond = respond;
                this.show = show;
            }

            public byte[] GetResponse(byte[] request)
            {
                var text = show(request);
                byte[] response;
                try
                {
                    // no answer goes out as an empty frame
                    response = respond(request) ?? new byte[0];
                }
                catch (Exception e)
                {
                    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {name} <- {Shorten(text)} failed: {e.Message}");
                    return new byte[0];
                }
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {name} <- {Shorten(text)} -> {response.Length} bytes");
                return response;
            }

            private static string Shorten(string text)
            {
                return text.Length > 120 ? text.Substring(0, 120) + "..." : text;
            }
        }
    }
}
