/*
 * Declares the camera contract used for snapshots and a common HTTP base for cameras that serve a
 * still image and a text list of properties at fixed URLs. Each request builds its own web client
 * from the stored timeout and credentials and disposes it afterwards; the image is fetched on a
 * task, the property list synchronously and parsed into key/value pairs. The two config-driven
 * subclasses only supply the two URLs from an address and a channel or camera number.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Almero.DSRC.Snapshot.Cameras
{
  using SnapshotInternals;

  public interface ICameraService
  {
    int Timeout { set; }
    string Name { get; }
    Task<byte[]> GetImageAsync(TaskCreationOptions options);
    CameraSystemInfo GetCameraSystemInfo();
  }

  public interface ICameraSaver
  {
    void Save(System.Drawing.Image img);
  }

  /// <summary>
  /// Marks the camera specific config types PolymorphicConfigConverter may create
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class CameraConfig : Attribute
  {
  }

  /// <summary>
  /// The key=value lines a camera reports about itself
  /// </summary>
  public class CameraSystemInfo
  {
    public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

    internal CameraSystemInfo(string text)
    {
      // Splits on CR and LF and drops blank lines, so CRLF and LF line endings both work.
      foreach (var line in text.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries))
      {
        var i = line.IndexOf('=');
        // Lines without '=' or with an empty key are skipped; the first '=' splits, so "a=b=c"
        // gives key "a" and value "b=c", and a repeated key keeps its last value.
        if (i > 0)
        {
          Values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
        }
      }
    }
  }

  /// <summary>
  /// Camera answering snapshot requests over HTTP
  /// </summary>
  public abstract class HttpCameraService : ICameraService
  {
    private readonly string user;
    private readonly string password;
    private int timeout = 60000;

    protected HttpCameraService(string name, string user, string password)
    {
      Name = name;
      this.user = user;
      this.password = password;
    }

    /// <summary>
    /// Write-only; the value is read each time a client is created, so a change applies to later
    /// requests.
    /// </summary>
    public int Timeout { set => timeout = value; }
    public string Name { get; }

    protected abstract string SnapshotUrl { get; }
    protected abstract string SystemInfoUrl { get; }

    private TimeoutWebClient CreateClient()
    {
      var client = new TimeoutWebClient(timeout);
      // Credentials are attached only when a user name is set; otherwise the request is sent
      // without any.
      if (!string.IsNullOrEmpty(user))
      {
        client.Credentials = new NetworkCredential(user, password);
      }
      return client;
    }

    public Task<byte[]> GetImageAsync(TaskCreationOptions options)
    {
      // A download error surfaces as the task's fault rather than being thrown here.
      return Task.Factory.StartNew(() =>
      {
        using (var client = CreateClient())
        {
          return client.DownloadData(SnapshotUrl);
        }
      }, options);
    }

    public CameraSystemInfo GetCameraSystemInfo()
    {
      using (var client = CreateClient())
      {
        return new CameraSystemInfo(client.DownloadString(SystemInfoUrl));
      }
    }
  }
}

namespace Almero.DSRC.Snapshot.Cameras.Dahua
{
  [CameraConfig]
  public class DahuaConfig
  {
    /// <summary>host or host:port</summary>
    public string Address { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
    public int Channel { get; set; } = 1;
  }

  public class DahuaService : HttpCameraService
  {
    private readonly DahuaConfig config;

    public DahuaService(DahuaConfig config, string name) : base(name, config.User, config.Password)
    {
      this.config = config;
    }

    /// <summary>
    /// Address is inserted as is, so it must hold host or host:port without a scheme; Channel
    /// defaults to 1.
    /// </summary>
    protected override string SnapshotUrl => $"http://{config.Address}/cgi-bin/snapshot.cgi?channel={config.Channel}";
    protected override string SystemInfoUrl => $"http://{config.Address}/cgi-bin/magicBox.cgi?action=getSystemInfo";
  }
}

namespace Almero.DSRC.Snapshot.Axis
{
  using Almero.DSRC.Snapshot.Cameras;

  [CameraConfig]
  public class AxisConfig
  {
    /// <summary>host or host:port</summary>
    public string Address { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
    public int Camera { get; set; } = 1;
  }

  public class AxisService : HttpCameraService
  {
    private readonly AxisConfig config;

    public AxisService(AxisConfig config, string name) : base(name, config.User, config.Password)
    {
      this.config = config;
    }

    /// <summary>
    /// Camera selects the video source in the query string and defaults to 1.
    /// </summary>
    protected override string SnapshotUrl => $"http://{config.Address}/axis-cgi/jpg/image.cgi?camera={config.Camera}";
    protected override string SystemInfoUrl => $"http://{config.Address}/axis-cgi/param.cgi?action=list&group=Properties";
  }
}
