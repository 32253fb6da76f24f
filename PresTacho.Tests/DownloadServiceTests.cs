/*
 * Runs DownloadService and VehicleDownloader against a real RawServer on a loopback port. Its
 * answers come from a TALVELIA instance through Recorder, which also keeps every request text for
 * later checks. Each test gets its own instance, so the constructor starts a fresh server and temp
 * folder. Dispose stops the server, disposes any card reader, clears the reader environment
 * variable and deletes the folder. Services come from ServiceWithCard, which only sets a card
 * number, or from ServiceWithReader, which reads a sample card through a reader configured by
 * environment variable. Host records the status codes and the session end that VehicleDownloader
 * reports.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Almero.Colloquium.Client;
using Almero.Colloquium.Server;
using Almero.DSRC.NCore.Communication;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.DSRC.NCore.RTM;
using Almero.Quick;
using Almero.Reader;
using Almero.Reader.Cards;
using Almero.Utils;
using Almero.Utils.Time;
using PresTacho.Views.Login.Models;
using PresTacho.AppInfo;
using PresTacho.Controls;
using PresTacho.Models;
using Xunit;

namespace PresTacho.Tests
{
    /// <summary>006 start screen jobs: DownloadService.Connect, the saved configuration and servers, VehicleDownloader's poll;
    /// the monitoring screen's jobs with the PC/SC stand-in's sample card and the DSRC stand-in's sample vehicles.</summary>
    [Collection("PC/SC stand-in")]
    public class DownloadServiceTests : IDisposable
    {
        /// <summary>
        /// The card number that Connect must send along with AUTHENTICATE.
        /// </summary>
        private const string CardNumber = "PL00000012345001";
        /// <summary>
        /// A unique temp folder per test instance, so runs never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "prestacho-006-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Recorder fills this from server threads while the tests read it, which is why it is a
        /// concurrent queue.
        /// </summary>
        private readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();
        /// <summary>
        /// Shared with TALVELIA, so a test can unregister a session on the server side directly.
        /// </summary>
        private readonly SessionResolver sessions = new SessionResolver(2, TimeSpan.FromMinutes(5));
        private readonly RawServer server;
        private readonly TALVELIA talvelia;
        private readonly int port;
        /// <summary>
        /// Set by ServiceWithReader and disposed in Dispose; it stays null in the card-only tests.
        /// </summary>
        private TachoReader reader;

        public DownloadServiceTests()
        {
            Directory.CreateDirectory(folder);
            // The version 2.5.1 passed here is the one the service must report after Connect, and
            // the antenna status is set to connected.
            talvelia = new TALVELIA(new AppData(new NoVehicles(), new ApplicationInfo(new System.Version(2, 5, 1))) { AntennaStatus = AntennaStatus.CONNECTED }, sessions);
            // A temporary listener on port 0 picks a free port, which is released before RawServer
            // binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Recorder turns each request into text, keeps that text and answers with TALVELIA's
            // response.
            server = new RawServer(new IPEndPoint(IPAddress.Loopback, port), new Recorder(requests, talvelia), StringClient.FD01_FRAME_ID);
            server.StartListening();
        }

        public void Dispose()
        {
            server.Dispose();
            reader?.Dispose();
            // Clearing the variable keeps this reader configuration from leaking into later tests.
            Environment.SetEnvironmentVariable("PRESTACHO_PCSC_READERS", null);
            Directory.Delete(folder, true);
        }

        /// <summary>The service as the start screen leaves it: the stand-in reader's sample card read.</summary>
        private DownloadService ServiceWithReader()
        {
            // The variable pairs one reader name with the path of a card file in the test output
            // folder, in the form name=path.
            Environment.SetEnvironmentVariable("PRESTACHO_PCSC_READERS", "Sample Reader=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "control-card.txt"));
            IReaderDetector detector = DetectorFactory.Create(ReaderType.PCSC.ToString());
            // Single() fails unless exactly one device is listed, which the one-entry variable
            // provides.
            reader = new TachoReader(detector.GetReader(detector.Devices.Single()));
            reader.Init(Almero.Reader.Protocol.T1);
            var service = new DownloadService();
            service.SetReader(reader);
            service.PrepareCard();
            service.SetSleep(5000);
            return service;
        }

        /// <summary>The DSRC stand-in's sample vehicles as recorded: the stand-in moves every time in a vehicle by as much as
        /// its passing time, and the RTM values are judged against that passing time, so the recorded one serves.</summary>
        private static List<Vehicle> SampleVehicles()
        {
            // Lines starting with # are skipped, and every other line is split on ';'. Only fields
            // 0, 1, 4 and 5 are used: the time is parsed with the invariant culture and adjusted
            // to UTC, and the last two fields are read as hex bytes.
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vehicles.txt")).Where(line => !line.StartsWith("#"))
                .Select(line => line.Split(';'))
                .Select(f => new Vehicle.Builder(f[0], new UnixTime(DateTime.Parse(f[1], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal)), Hex.ToBytes(f[4]), Hex.ToBytes(f[5])).Build())
                .ToList();
        }

        private DownloadService ServiceWithCard()
        {
            // Only the card identification is set, so no reader is needed, and that is enough for
            // Connect to authenticate.
            var service = new DownloadService();
            service.SetCardIdentification(new CardIdentification { CardNumber = CardNumber });
            service.SetSleep(5000);
            return service;
        }

        [Fact]
        public void ConnectRefusesABadAddressAndABadPort()
        {
            var service = ServiceWithCard();

            // A host name and an octet above 255 are both refused as addresses; ports 0 and 65536
            // lie just outside the 1 to 65535 range, so both are refused.
            Assert.Throws<InvalidAddressException>(() => service.Connect("server.example", port));
            Assert.Throws<InvalidAddressException>(() => service.Connect("127.0.0.256", port));
            Assert.Throws<InvalidPortException>(() => service.Connect("127.0.0.1", 0));
            Assert.Throws<InvalidPortException>(() => service.Connect("127.0.0.1", 65536));
        }

        [Fact]
        public void ConnectAuthenticatesWithTheCardNumberAndReadsTheServerVersion()
        {
            var service = ServiceWithCard();

            Assert.True(service.Connect("127.0.0.1", port));

            // Recorder kept every request, so the test looks for one that carries both
            // AUTHENTICATE and the card number.
            Assert.Contains(requests, request => request.Contains("AUTHENTICATE") && request.Contains(CardNumber));
            // The expected version is the 2.5.1 that TALVELIA was built with in the constructor.
            Assert.Equal(new System.Version(2, 5, 1), service.GetAppInfo().Version);
            Assert.True(service.IsClientConnected());
        }

        [Fact]
        public void ConnectWithoutACardIsRefused()
        {
            var service = new DownloadService();

            Assert.False(service.Connect("127.0.0.1", port));
            Assert.Null(service.GetAppInfo());
        }

        [Fact]
        public void PollWithAnEmptyAnswerAuthenticatesAgain()
        {
            var service = ServiceWithCard();
            Assert.True(service.Connect("127.0.0.1", port));
            // The concrete client type is needed to read SessionId.
            var client = (VehicleClientTalvelia)service.vehicleClient;
            string firstSession = client.SessionId;
            // Unregistering the session in the shared resolver makes the next poll get the empty
            // answer this test is about.
            sessions.Unregister(Guid.Parse(firstSession));
            var host = new Host();

            new VehicleDownloader(host, service).PollVehicles();

            // Exactly one status, 4, must be recorded during the poll.
            Assert.Equal(new[] { 4 }, host.Statuses);
            // A new session must replace the dropped one, and its id must still parse as a GUID.
            Assert.NotEqual(firstSession, client.SessionId);
            Assert.True(Guid.TryParse(client.SessionId, out _));
        }

        [Fact]
        public void PollOfAnUnreachableServerShowsNoConnection()
        {
            var service = ServiceWithCard();
            Assert.True(service.Connect("127.0.0.1", port));
            // With the server disposed and the client logged out, the poll has no server to reach,
            // and exactly one status, 3, must be recorded.
            server.Dispose();
            service.vehicleClient.Logout(1000);
            var host = new Host();

            new VehicleDownloader(host, service).PollVehicles();

            Assert.Equal(new[] { 3 }, host.Statuses);
        }

        [Fact]
        public void SampleVehiclesGetTheirTransitStatusAndTheInvalidOneIsCounted()
        {
            var service = ServiceWithReader();
            // the officer sets element 3 (driving without a valid card) to ALERT in the RTM list
            new VehicleDownloader(new Host(), service).SetFilterLevel(FilterLevels.ALERT, 2);

            // The vehicles are processed in file order, so the statuses line up with the lines of
            // vehicles.txt.
            var statuses = SampleVehicles().Select(vehicle => service.ProcessVehicle(vehicle).Status);

            Assert.Equal("PASS PASS ALERT STOP UNKNOWN", string.Join(" ", statuses));
            var counters = service.GetCounters();
            // Five vehicles are processed, and the counters must show four successes, no failures
            // and one invalid reading.
            Assert.Equal(new[] { 4, 0, 1 }, new[] { counters.SuccessCount, counters.FailedCount, counters.InvalidCount });
        }

        [Fact]
        public void ConfirmingAVehicleWritesItsPdfReport()
        {
            var service = ServiceWithReader();
            var reading = service.ProcessVehicle(SampleVehicles()[3]);
            // The report path is a Reports folder next to the DownloadService assembly, then a
            // folder named after the reading's local date as yyyy_MM_dd, then BuildFileName plus
            // .pdf.
            string reports = Path.Combine(Path.GetDirectoryName(typeof(DownloadService).Assembly.Location), "Reports");
            string pdf = Path.Combine(reports, ((DateTime)reading.Time).ToLocalTime().ToString("yyyy_MM_dd"), service.BuildFileName(reading) + ".pdf");
            try
            {
                // what VehicleGridView's confirm calls through StatusView
                new VehicleDownloader(new Host(), service).QueueRecord(reading);

                // The file is polled for up to 30 s rather than checked once, so a report that is
                // still being written is waited for.
                Assert.True(SpinWait.SpinUntil(() => IsCompletePdf(pdf), TimeSpan.FromSeconds(30)));
                Assert.StartsWith("KR 9876C", Path.GetFileName(pdf));
            }
            finally
            {
                // Deleting in finally removes the reports from the assembly folder even when an
                // assertion fails.
                if (Directory.Exists(reports)) Directory.Delete(reports, true);
            }
        }

        /// <summary>
        /// A PDF whose text, trimmed at the end, ends with %%EOF counts as complete. An
        /// IOException, which covers a missing file or one the writer still holds open, returns
        /// false so SpinUntil keeps trying.
        /// </summary>
        private static bool IsCompletePdf(string file)
        {
            try
            {
                return File.ReadAllText(file).TrimEnd().EndsWith("%%EOF");
            }
            catch (IOException)
            {
                return false;
            }
        }

        [Fact]
        public void PermissionErrorReachesTheSessionEnd()
        {
            var service = ServiceWithReader();
            Assert.True(service.Connect("127.0.0.1", port));
            var host = new Host();
            var downloader = new VehicleDownloader(host, service);
            // Start runs before the super user takes over, so the poll below is the first to meet
            // the refusal.
            downloader.Start();
            talvelia.IsSuperUser = true; // a super user takes the server over: the other sessions get NOPERMISSION

            downloader.PollVehicles();

            // (the start screen the Navigator opens next is a Control: no display here, the test stops at the host)
            Assert.True(host.Ended);
        }

        [Fact]
        public void SettingsStoreSavesAndLoadsTheConfiguration()
        {
            // The store writes into this test's temp folder, so Dispose removes the file.
            var store = new SettingsStore(Path.Combine(folder, "config.json"));
            var configuration = Configuration.Default;
            configuration.FilterLevels[3] = FilterLevels.ALERT;
            configuration.Limiter.Speed = 85;
            configuration.SortingOrder = new HashSet<int>(Enumerable.Range(0, 25).Reverse());
            configuration.NotificationSoundSet = "Siren";

            store.Save(configuration);
            var loaded = store.Load();

            Assert.Equal(configuration.FilterLevels, loaded.FilterLevels);
            Assert.Equal(85, loaded.Limiter.Speed);
            // GnssAuth keeps its default value and must also survive the round trip.
            Assert.Equal(configuration.Limiter.GnssAuth, loaded.Limiter.GnssAuth);
            Assert.Equal(configuration.SortingOrder, loaded.SortingOrder);
            Assert.Equal("Siren", loaded.NotificationSoundSet);
        }

        [Fact]
        public void SavedLocationsLoadBack()
        {
            string file = Path.Combine(folder, "Locations");
            // The two locations have different ports and only the second is marked LastActive, so
            // Load must keep that flag on the right entry.
            var locations = new[] { new DSRCLocation("Border A", "127.0.0.1", 9000), new DSRCLocation("Border B", "127.0.0.1", 9001) { LastActive = true } };

            DSRCLocation.Save(file, locations);
            var loaded = DSRCLocation.Load(file);

            // Comparing the ToObjectArray forms checks every saved field, in order.
            Assert.Equal(locations.Select(l => l.ToObjectArray()), loaded.Select(l => l.ToObjectArray()));
            // Single throws unless exactly one loaded location is LastActive.
            Assert.Equal("Border B", loaded.Single(l => l.LastActive).Name);
        }

        /// <summary>
        /// Answers RawServer requests by decoding them as UTF-8, queuing the text for assertions
        /// and returning TALVELIA's response bytes.
        /// </summary>
        private class Recorder : IResponseProvider<byte[], byte[]>
        {
            private readonly ConcurrentQueue<string> requests;
            private readonly TALVELIA talvelia;

            public Recorder(ConcurrentQueue<string> requests, TALVELIA talvelia)
            {
                this.requests = requests;
                this.talvelia = talvelia;
            }

            public byte[] GetResponse(byte[] request)
            {
                string text = Encoding.UTF8.GetString(request);
                requests.Enqueue(text);
                return talvelia.CreateResponse(text);
            }
        }

        /// <summary>
        /// A storage that keeps nothing: saves are dropped and every lookup returns null, an empty
        /// sequence or zero.
        /// </summary>
        private class NoVehicles : IStorageProvider
        {
            public void Save(Vehicle vehicle) { }
            public Vehicle GetOrDefault(uint id) => null;
            public Task<IEnumerable<Vehicle>> GetVehiclesAsync(UnixTime begin, UnixTime end, int count) => Task.FromResult(Enumerable.Empty<Vehicle>());
            public IEnumerable<Vehicle> GetVehicles(UnixTime begin, UnixTime end, int count) => Enumerable.Empty<Vehicle>();
            public void Init() { }
            public void RemoveObsolete() { }
            public int ImagesCount => 0;
            public int VehicleCount => 0;
        }

        /// <summary>The monitoring screen as VehicleDownloader sees it; records the status codes.</summary>
        private class Host : ApplicationHost
        {
            /// <summary>
            /// Every SetStatus call is appended in order, so tests can check the exact statuses of
            /// one poll.
            /// </summary>
            public readonly List<int> Statuses = new List<int>();
            /// <summary>
            /// Becomes true once EndSession is called.
            /// </summary>
            public bool Ended;
            public Navigator Navigator => null;
            public void CloseApplication() { }
            public void SetStatus(int status) => Statuses.Add(status);
            public void SetConfiguration(Configuration configuration) { }
            public void ShowReading(TachoReading reading) { }
            public void SetCounters(CounterSet counters) { }
            public void SetFilterLevels(List<FilterLevels> filterLevels) { }
            public void SetSortingOrder(HashSet<int> sortingOrder) { }
            public void ShowImages(string title, Image[] images) { }
            public void SetVehicles(ObservableCollection<TachoReading> vehicles) { }
            public void SetServerVersion(System.Version version) { }
            public void EndSession() => Ended = true;
            public void ShowSessionLimit(int limit) { }
            public void AddLayoutChangeHandler(Action<HashSet<int>> handler) { }
            public void RemoveLayoutChangeHandler(Action<HashSet<int>> handler) { }
        }
    }
}
