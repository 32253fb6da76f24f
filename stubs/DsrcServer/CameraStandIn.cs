// Stand-in for the IP cameras (Dahua, Axis) of the DSRC roadside site: a small HTTP endpoint on each camera address of
// the ManagerConfig that answers the snapshot requests of DahuaService / AxisService with the image files of a folder,
// one after another.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Almero.DSRC.Snapshot;
using Almero.DSRC.Snapshot.Axis;
using Almero.DSRC.Snapshot.Cameras.Dahua;

namespace DsrcServer
{
    internal class CameraStandIn : IDisposable
    {
        private static readonly string[] SnapshotPaths = { "/cgi-bin/snapshot.cgi", "/axis-cgi/jpg/image.cgi" };

        private readonly HttpListener listener = new HttpListener();
        private readonly byte[][] images;
        private int next;

        public CameraStandIn(ManagerConfig config, string imageFolder)
        {
            images = Directory.GetFiles(imageFolder, "*.jpg").OrderBy(file => file).Select(File.ReadAllBytes).ToArray();
            var addresses = config.SnapshotConfig
                .Select(camera => (camera.SpecificData as DahuaConfig)?.Address ?? (camera.SpecificData as AxisConfig)?.Address)
                .Where(address => address != null)
                .Distinct();
            foreach (var address in addresses)
            {
                listener.Prefixes.Add($"http://{address}/");
                Console.WriteLine($"camera stand-in on http://{address}/");
            }
            if (listener.Prefixes.Count > 0)
            {
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                if (SnapshotPaths.Contains(context.Request.Url.AbsolutePath) && images.Length > 0)
                {
                    // Every configured address draws from one shared rotation of the folder's
                    // images, so unlike real cameras, an address does not return its own live
                    // picture.
                    var image = images[(Interlocked.Increment(ref next) - 1) % images.Length];
                    context.Response.ContentType = "image/jpeg";
                    context.Response.OutputStream.Write(image, 0, image.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Close();
            }
        }
    }
}
