/*
 * Exercises the server side of three device protocols, and the vehicle list, by sending them
 * requests built with the matching client code or as hand-built byte frames. Every test builds its
 * own AppData through Data, backed by the list-based MemoryStorage at the end of the class, so no
 * state is shared between tests. Passage gives each vehicle the same Encrypted and Security bytes
 * and a two-byte thumbnail, and the assertions read these back from the replies. Text protocol
 * replies are parsed with Ask and frame protocol replies go through Pdp. One test runs a real
 * loopback TCP server through the provider class.
 */
#pragma warning disable CS0612 // INELO is obsolete, its server half is still served
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Almero.Colloquium.Client;
using Almero.Colloquium.Server;
using Almero.DSRC.NCore.Communication;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.DSRC.NCore.Communication.Serdes;
using Almero.DSRC.Snapshot;
using Almero.DSRC.Snapshot.Images;
using Almero.Utils.Time;
using PresTacho.AppInfo;
using Xunit;

namespace PresTacho.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Passage gives these to every vehicle, and the servers are expected to send them back
        /// joined, Encrypted first, as the vehicle's raw bytes.
        /// </summary>
        private static readonly byte[] Encrypted = { 0x87, 0x36, 0x01, 0x02 };
        private static readonly byte[] Security = { 0x81, 0x10, 0x65, 0x53, 0xF1, 0x00 };

        private static byte[] Jpeg(int width, int height)
        {
            // Encodes a blank bitmap of the given size; the frame test decodes the served image
            // again to read its width.
            using (var bitmap = new System.Drawing.Bitmap(width, height)) return bitmap.IntoBytes();
        }

        private static AppData Data(params Vehicle[] vehicles)
        {
            // Version 2.5.1 is what the "v2.5.1" assertions expect, and the TCP client test reads
            // the CONNECTED status back.
            return new AppData(new MemoryStorage(vehicles), new ApplicationInfo(new System.Version(2, 5, 1))) { AntennaStatus = AntennaStatus.CONNECTED };
        }

        private static Vehicle Passage(string id, uint seconds, List<byte[]> images = null)
        {
            // Images stays null unless a list is given, so only vehicles built with a list have
            // image slots.
            return new Vehicle.Builder(id, new UnixTime(seconds), Encrypted, Security) { Thumbnail = new byte[] { 1, 2 }, Images = images }.Build();
        }

        private static Message Ask(TALVELIA server, string request)
        {
            // Message parsing throws FormatException on empty text, so tests check empty replies
            // through CreateResponse directly, not through this helper.
            return new Message(Encoding.UTF8.GetString(server.CreateResponse(request)));
        }

        [Fact]
        public void TalveliaServerAnswersASession()
        {
            // The session resolver here allows two cards for five minutes; vehicle 42 has two
            // image slots, and the second is null.
            var server = new TALVELIA(Data(Passage("41", 1000), Passage("42", 2000, new List<byte[]> { new byte[] { 9 }, null })),
                new SessionResolver(2, TimeSpan.FromMinutes(5)));
            var client = new TALVELIA();

            // APP_INFO needs no session and answers with the version set in Data.
            Assert.Equal("v2.5.1", Ask(server, client.CreateRequest("APP_INFO", null)).Body.Single());
            var login = Ask(server, client.CreateRequest("AUTHENTICATE", "CARD1"));
            // The first body item of a login reply is the session id, a GUID here.
            var sid = login.Body[0];
            Assert.True(Guid.TryParse(sid, out _));

            // With a start of 1500 only passage 42 at 2000 qualifies; the reply body is "1" plus
            // exactly one serialized vehicle, which the Single call below picks out.
            var data = Ask(server, client.CreateRequest("GET_DATA", sid, "1500", "0"));
            Assert.Equal(Command.GET_DATA, data.Command);
            Assert.Equal("1", data.Body[0]);
            var vehicle = new RtmSerdes(false, null, false).Deserialize(data.Body.Single(b => b != "1"));
            Assert.Equal(2000u, vehicle.CreationTime.TotalSeconds);
            Assert.Equal(Encrypted.Concat(Security), vehicle.Raw);

            // From a start of 0 both passages qualify, giving three body items; the third is a
            // vehicle serialized with its thumbnail.
            var withImages = Ask(server, client.CreateRequest("GET_DATA_AND_IMAGES", sid, "0"));
            Assert.Equal(3, withImages.Body.Length);
            Assert.Equal(new byte[] { 1, 2 }, new RtmSerdes(true, new PictureSerdes(), true).Deserialize(withImages.Body[2]).Thumbnail);

            // The reply holds one body item per image slot of vehicle 42, in slot order, and the
            // null slot deserializes back to null.
            var images = Ask(server, client.CreateRequest("GET_IMAGES", sid, "42")).Body.Select(new PictureSerdes().Deserialize).ToList();
            Assert.Equal(new byte[] { 9 }, images[0]);
            Assert.Null(images[1]);

            var logout = Ask(server, client.CreateRequest("LOGOUT", sid));
            Assert.Equal(Command.LOGOUT, logout.Command);
            Assert.False(logout.ContainsBody);
            // After LOGOUT the old session id is refused with an empty reply.
            Assert.Empty(server.CreateResponse(client.CreateRequest("GET_DATA", sid, "0")));
        }

        [Fact]
        public void TalveliaServerKeepsTheCardLimit()
        {
            // A limit of one card makes a second login fail while the first session is open.
            var server = new TALVELIA(Data(), new SessionResolver(1, TimeSpan.FromMinutes(5)));
            var client = new TALVELIA();

            var first = Ask(server, client.CreateRequest("AUTHENTICATE", "CARD1")).Body[0];
            // The refusal names the limit, 1, after LIMITEXCEEDS.
            Assert.Equal(new[] { "LIMITEXCEEDS", "1" }, Ask(server, client.CreateRequest("AUTHENTICATE", "CARD2")).Body);
            // A GUID that was never issued gets the same empty reply as a closed session.
            Assert.Empty(server.CreateResponse(client.CreateRequest("GET_DATA", Guid.NewGuid().ToString(), "0")));

            // Logging out frees the only slot, so CARD2 then gets a session id.
            Ask(server, client.CreateRequest("LOGOUT", first));
            Assert.True(Guid.TryParse(Ask(server, client.CreateRequest("AUTHENTICATE", "CARD2")).Body[0], out _));
        }

        [Theory]
        [InlineData("")]
        [InlineData("\n")]
        public void IneloServerServesItsClientOverRawServer(string lineEnd)
        {
            var inelo = new INELO(Data(Passage("1", 1000), Passage("2", 2000)));
            // Binding port 0 makes the system pick a free loopback port, which is released again
            // so RawServer can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endpoint = (IPEndPoint)listener.LocalEndpoint;
            listener.Stop();
            // The test runs with and without a trailing newline on the replies, and the client has
            // to read both.
            using (var server = new RawServer(endpoint, new IneloProvider(inelo, lineEnd), StringClient.FD01_FRAME_ID))
            {
                server.StartListening();
                var client = new VehicleClientInelo("127.0.0.1", endpoint.Port);

                Assert.True(client.Authenticate("CARD1", 5000));
                // This protocol's session id is eight upper-case hex digits, not a GUID.
                Assert.Matches("^[0-9A-F]{8}$", client.SessionId);
                // Only the passage at 2000 lies after 1500, hence a single vehicle.
                var data = client.DownloadData((DateTime)new UnixTime(1500u), 5000, false);

                var vehicle = Assert.Single(data.Vehicles);
                Assert.Equal(2000u, vehicle.CreationTime.TotalSeconds);
                Assert.Equal(Security, vehicle.Security);
                Assert.Equal(AntennaStatus.CONNECTED, data.AntennaStatus);
            }
        }

        private static byte[] Pdp(PerfectDriverProtocol protocol, byte command, params byte[] payload)
        {
            // The request is 0x42, the command byte and the payload, followed by an XOR checksum
            // over all of these; the frame codec wraps the request and unwraps the reply. Replies
            // echo 0x42 and the command, or carry 255 as the command on error.
            var codec = new Frames.FrameCodec();
            var request = new byte[] { 0x42, command }.Concat(payload).ToList();
            request.Add(Frames.Checksum.Xor(request));
            return codec.Unwrap(protocol.CreateResponse(codec.Wrap(request.ToArray())));
        }

        [Fact]
        public void PerfectDriverAnswersItsFrames()
        {
            var cameras = new ManagerConfig();
            cameras.SnapshotConfig.Add(new SnapshotConfig { SnapshotSize = new Size { Width = 640, Height = 480 } });
            var vehicle = Passage("42", 2000, new List<byte[]> { Jpeg(8, 8) });
            // The login reply carries the 7 given to this constructor and the configured camera's
            // 640 by 480 snapshot size.
            var protocol = new PerfectDriverProtocol(Data(Passage("41", 1000), vehicle), "123456", 7, cameras);

            var login = Pdp(protocol, 1, Encoding.ASCII.GetBytes("123456"));
            Assert.Equal(new byte[] { 0x42, 1, 1 }, login.Take(3));
            // Bytes 7 to 16 are 7 and 1, then 640 as 0x02 0x80 and 480 as 0x01 0xE0 in big-endian
            // order, then four zeros.
            Assert.Equal(new byte[] { 7, 1, 0x02, 0x80, 0x01, 0xE0, 0, 0, 0, 0 }, login.Skip(7).Take(10));
            // A wrong password gets the error reply.
            Assert.Equal(new byte[] { 0x42, 255, 1, 5 }, Pdp(protocol, 1, Encoding.ASCII.GetBytes("654321")).Take(4));
            // For a protocol built from Data alone, without cameras, byte 8 is 0, where it is 1
            // with the one camera configured above.
            Assert.Equal(0, Pdp(new PerfectDriverProtocol(Data()), 1, Encoding.ASCII.GetBytes("123456"))[8]);

            var list = Pdp(protocol, 3, Almero.Utils.Utils.SetU32Be(1500));
            // The section is 18 bytes: 4 for the id, 4 for the seconds and 10 raw bytes (4
            // Encrypted plus 6 Security).
            var section = 4 + 4 + Encrypted.Length + Security.Length;
            // After 0x42, 3, 1, 1 and the section length 18 come id 42 and creation time 2000
            // (0x07D0), each as four big-endian bytes; the raw bytes follow at offset 13.
            Assert.Equal(new byte[] { 0x42, 3, 1, 1, (byte)section, 0, 0, 0, 42, 0, 0, 0x07, 0xD0 }, list.Take(13));
            Assert.Equal(Encrypted.Concat(Security), list.Skip(13).Take(section - 8));

            // The request names vehicle 42 as four big-endian bytes, and the reply echoes that id
            // at offsets 4 to 7.
            var image = Pdp(protocol, 4, 0, 0, 0, 42, 0, 0x13, 0x88);
            Assert.Equal(new byte[] { 0x42, 4, 1, 0, 0, 0, 0, 42 }, image.Take(8));
            // The image sits between offset 8 and the last byte; the 8 by 8 source comes back 4
            // pixels wide.
            Assert.Equal(4, image.Skip(8).Take(image.Length - 9).ToArray().FromBytes().Width);
            // Id 99 matches no vehicle, so the reply is an error.
            Assert.Equal(new byte[] { 0x42, 255, 1, 6 }, Pdp(protocol, 4, 0, 0, 0, 99, 0, 0x13, 0x88).Take(4));

            var version = Pdp(protocol, 5, 0);
            // Byte 3 gives the length of the version text that starts at byte 4.
            Assert.Equal("v2.5.1", Encoding.UTF8.GetString(version, 4, version[3]));

            protocol.IsSuperUser = true;
            // With IsSuperUser set, the same version request gets an error reply.
            Assert.Equal(new byte[] { 0x42, 255, 1, 16, 0xAC }, Pdp(protocol, 5, 0));
        }

        [Fact]
        public void VehicleListCountsTheImagesOfEveryChange()
        {
            List<byte[]> Images(int count) => Enumerable.Range(1, count).Select(i => new byte[] { (byte)i }).ToList();
            var first = Passage("1", 1000, Images(2));
            // The list starts with three images: two for first and one for passage 2.
            var list = new VehicleList(10) { first, Passage("2", 2000, Images(1)) };

            // Remove(first) still succeeds below, so index 0 held passage 2 with one image: 3 − 1
            // + 2 = 4 images.
            list[0] = Passage("3", 3000, Images(2));
            Assert.Equal(4, list.ImagesStored);
            Assert.True(list.Remove(first));
            // Removing first takes its two images off, leaving 2.
            Assert.Equal(2, list.ImagesStored);
            list.Clear();
            Assert.Equal(0, list.ImagesStored);
        }

        [Fact]
        public void VehicleListEnumeratesWhileAnotherThreadAdds()
        {
            var list = new VehicleList { Passage("1", 1000), Passage("2", 2000) };

            using (var vehicles = list.GetEnumerator())
            {
                Assert.True(vehicles.MoveNext());
                // Wait lets the add finish before the next MoveNext; an Add that blocked on the
                // open enumerator would never let Wait return.
                Task.Run(() => list.Add(Passage("3", 3000))).Wait();
                Assert.True(vehicles.MoveNext());
            }
        }

        /// <summary>
        /// Adapts the obsolete protocol object to RawServer's byte requests and replies by going
        /// through UTF-8 text.
        /// </summary>
        private class IneloProvider : IResponseProvider<byte[], byte[]>
        {
            private readonly INELO inelo;
            private readonly string lineEnd;

            /// <param name="lineEnd">appended to each answer but the login's</param>
            public IneloProvider(INELO inelo, string lineEnd) { this.inelo = inelo; this.lineEnd = lineEnd; }

            public byte[] GetResponse(byte[] request)
            {
                string text = Encoding.UTF8.GetString(request);
                string response = Encoding.UTF8.GetString(inelo.CreateResponse(text));
                return Encoding.UTF8.GetBytes(text.StartsWith(INELO.CMDAuth) ? response : response + lineEnd);
            }
        }

        private class MemoryStorage : IStorageProvider
        {
            private readonly List<Vehicle> vehicles;

            public MemoryStorage(IEnumerable<Vehicle> vehicles) { this.vehicles = vehicles.ToList(); }

            public void Save(Vehicle vehicle) => vehicles.Add(vehicle);

            /// <summary>
            /// Matches on Id cast to uint; with duplicate ids the first stored vehicle wins.
            /// </summary>
            public Vehicle GetOrDefault(uint id) => vehicles.FirstOrDefault(v => (uint)v.Id == id);

            public Task<IEnumerable<Vehicle>> GetVehiclesAsync(UnixTime begin, UnixTime end, int count) => Task.FromResult(GetVehicles(begin, end, count));

            public IEnumerable<Vehicle> GetVehicles(UnixTime begin, UnixTime end, int count) =>
                vehicles.Where(v => v.CreationTime.IsAfter(begin) && !v.CreationTime.IsAfter(end)).OrderBy(v => v.CreationTime).Take(count).ToList();

            public void Init() { }

            public void RemoveObsolete() { }

            /// <summary>
            /// Sums the image counts of all stored vehicles.
            /// </summary>
            public int ImagesCount => vehicles.Sum(v => v.NumberOfImages);

            public int VehicleCount => vehicles.Count;
        }
    }
}
