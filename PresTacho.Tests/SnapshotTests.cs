/*
 * Tests SnapshotManager against a local HttpListener that answers like cameras. StartCameras
 * serves the given bytes for the channel 1 snapshot path and the second camera type's image path,
 * and answers 500 to anything else, so the "broken" camera, set to channel 2, always fails.
 * ConfigJson builds three cameras in the order broken, front, side, all at one address, each with
 * its own snapshot size and a 16 by 12 thumbnail. The tests cover rescaling, skipping a failing or
 * undecodable camera, the JSON round trip through ShowSnapshots, and saving an image to disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Almero.DSRC.Snapshot;
using Almero.DSRC.Snapshot.Axis;
using Almero.DSRC.Snapshot.Cameras.Dahua;
using Almero.DSRC.Snapshot.Images;
using Newtonsoft.Json;
using Xunit;

namespace PresTacho.Tests
{
    public class SnapshotTests
    {
        private static byte[] Jpeg(int width, int height)
        {
            // Encodes a blank bitmap through IntoBytes.
            using (var bitmap = new System.Drawing.Bitmap(width, height))
            {
                return bitmap.IntoBytes();
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is released again for the HTTP
            // listener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // cameras: Dahua channel 1 and Axis answer with an image, Dahua channel 2 fails
        private static HttpListener StartCameras(int port, byte[] image)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // A background thread does not keep the test process alive.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is closed, which ends the thread.
                    try { context = listener.GetContext(); } catch { return; }
                    // RawUrl includes the query string, so only channel 1 matches exactly.
                    var url = context.Request.RawUrl;
                    if (url == "/cgi-bin/snapshot.cgi?channel=1" || url.StartsWith("/axis-cgi/jpg/image.cgi"))
                    {
                        context.Response.OutputStream.Write(image, 0, image.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 500;
                    }
                    // Closing sends the response, with either the 500 status or the image.
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static string ConfigJson(int port)
        {
            // The SpecificData key holds the full type name of a config class, and the round-trip
            // test checks that the value loads as that class.
            string Camera(string name, string type, string source, string data, int w, int h) =>
                "{\"Name\":\"" + name + "\",\"Type\":\"" + type + "\",\"Timeout\":5000," +
                "\"SnapshotSize\":{\"Width\":" + w + ",\"Height\":" + h + "}," +
                "\"ThumbnailSize\":{\"Width\":16,\"Height\":12}," +
                "\"SpecificData\":{\"image-source: " + source + "\":" + data + "}}";
            // All cameras point at the same listener.
            var address = "\"Address\":\"127.0.0.1:" + port + "\"";
            return "{\"SnapshotConfig\":[" +
                   Camera("broken", "Dahua", typeof(DahuaConfig).FullName, "{" + address + ",\"Channel\":2}", 32, 24) + "," +
                   Camera("front", "Dahua", typeof(DahuaConfig).FullName, "{" + address + ",\"User\":\"u\",\"Password\":\"p\"}", 32, 24) + "," +
                   Camera("side", "Axis", typeof(AxisConfig).FullName, "{" + address + "}", 40, 30) + "]}";
        }

        [Fact]
        public void SnapshotManagerRescalesAnsweringCamerasAndSkipsFailingOne()
        {
            var port = FreePort();
            var listener = StartCameras(port, Jpeg(64, 48));
            try
            {
                var manager = new SnapshotManager(ConfigJson(port));
                // Camera names come back in config order.
                Assert.Equal(new[] {"broken", "front", "side"}, manager.Cameras);

                var data = manager.GetData();

                // Two of three cameras answer; slot 0 stays null for the broken camera, and the
                // others keep their config positions.
                Assert.Equal(2, data.ImageCount);
                Assert.Null(data.Image[0]);
                using (var thumbnail = data.Thumbnail.FromBytes())
                using (var front = data.Image[1].FromBytes())
                using (var side = data.Image[2].FromBytes())
                {
                    // The 64 by 48 source is rescaled to each camera's configured size, and the
                    // thumbnail to 16 by 12.
                    Assert.Equal(new System.Drawing.Size(16, 12), thumbnail.Size);
                    Assert.Equal(new System.Drawing.Size(32, 24), front.Size);
                    Assert.Equal(new System.Drawing.Size(40, 30), side.Size);
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void UndecodableImageOfOneCameraLeavesTheOthers()
        {
            var port = FreePort();
            var listener = StartCameras(port, Jpeg(64, 48));
            var garbagePort = FreePort();
            // This listener serves three bytes that do not decode as an image.
            var garbage = StartCameras(garbagePort, new byte[] { 1, 2, 3 });
            try
            {
                // After loading, the side camera is pointed at the second listener.
                var config = JsonConvert.DeserializeObject<ManagerConfig>(ConfigJson(port));
                ((AxisConfig) config.SnapshotConfig[2].SpecificData).Address = "127.0.0.1:" + garbagePort;

                var data = new SnapshotManager(config).GetData();

                // Only the front image remains, and a thumbnail is still made.
                Assert.Equal(1, data.ImageCount);
                Assert.NotNull(data.Image[1]);
                Assert.NotNull(data.Thumbnail);
            }
            finally
            {
                listener.Close();
                garbage.Close();
            }
        }

        [Fact]
        public void ManagerConfigWithBothCameraTypesLoadsAndRoundTrips()
        {
            // Port 8080 is never contacted, since the test only shows the configuration and takes
            // no snapshot.
            var config = JsonConvert.DeserializeObject<ManagerConfig>(ConfigJson(8080));
            var shown = new SnapshotManager(config).ShowSnapshots();

            // Checks the loaded config and the one parsed back from ShowSnapshots in the same way.
            foreach (var loaded in new[] {config, JsonConvert.DeserializeObject<ManagerConfig>(shown)})
            {
                var dahua = Assert.IsType<DahuaConfig>(loaded.SnapshotConfig[1].SpecificData);
                var axis = Assert.IsType<AxisConfig>(loaded.SnapshotConfig[2].SpecificData);
                Assert.Equal("127.0.0.1:8080", dahua.Address);
                Assert.Equal("p", dahua.Password);
                // The broken camera's channel 2 also survives the round trip.
                Assert.Equal(2, ((DahuaConfig) loaded.SnapshotConfig[0].SpecificData).Channel);
                Assert.Equal("127.0.0.1:8080", axis.Address);
                Assert.Equal(Almero.DSRC.Snapshot.Type.Axis, loaded.SnapshotConfig[2].Type);
                Assert.Equal(40, loaded.SnapshotConfig[2].SnapshotSize.Width);
                Assert.Equal(12, loaded.SnapshotConfig[2].ThumbnailSize.Height);
            }
        }

        [Fact]
        public void SaveEnabledCameraLeavesItsImageInPath()
        {
            var port = FreePort();
            var listener = StartCameras(port, Jpeg(20, 10));
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                var config = JsonConvert.DeserializeObject<ManagerConfig>(ConfigJson(port));
                // Only the side camera saves its image.
                config.SnapshotConfig[2].SaveEnabled = true;
                config.SnapshotConfig[2].Path = folder;

                var before = DateTime.UtcNow;
                new SnapshotManager(config).GetData();

                var saved = Directory.GetFiles(folder);
                Assert.Single(saved);
                Assert.StartsWith("side_", Path.GetFileName(saved[0]));
                // After "side_", the rest of the file name must be exactly the capture time in
                // this format.
                var taken = DateTime.ParseExact(Path.GetFileName(saved[0]).Substring(5), "yyyy-M-d H-m-s-fff", CultureInfo.InvariantCulture);
                // The name is compared with UtcNow, so it holds UTC time; the time must fall
                // between a millisecond before the call and now.
                Assert.InRange(taken, before.AddMilliseconds(-1), DateTime.UtcNow);
                using (var image = File.ReadAllBytes(saved[0]).FromBytes())
                {
                    // The saved file keeps the camera's 20 by 10 image, not the 40 by 30 rescale.
                    Assert.Equal(new System.Drawing.Size(20, 10), image.Size);
                }
            }
            finally
            {
                listener.Close();
                // Removes the folder together with the saved file.
                Directory.Delete(folder, true);
            }
        }
    }
}
