using System.Collections.Generic;
using Newtonsoft.Json;

namespace Almero.DSRC.Snapshot
{
  using Almero.DSRC.Snapshot.Cameras;
  using SnapshotInternals;

  /// <summary>
  /// Inside this namespace the name Type refers to this enum and hides System.Type.
  /// </summary>
  public enum Type
  {
    Dahua,
    Axis,
    Dummy
  }

  [JsonConverter(typeof(SizeJsonConverter))]
  public struct Size
  {
    public int Width { get; set; }
    public int Height { get; set; }
  }

  public class SnapshotConfig
  {
    /// <summary>
    /// PolymorphicConfigConverter picks the concrete type, creating only classes marked with
    /// CameraConfig.
    /// </summary>
    [JsonConverter(typeof(PolymorphicConfigConverter))]
    public object SpecificData { get; set; }
    public Type Type { get; set; }
    public string Name { get; set; }
    public int Timeout { get; set; }
    public Size SnapshotSize { get; set; }
    public Size ThumbnailSize { get; set; }
    public bool SaveEnabled { get; set; }
    public string Path { get; set; }
  }

  public class ManagerConfig
  {
    public List<SnapshotConfig> SnapshotConfig { get; set; } = new List<SnapshotConfig>();
  }

  public interface ISnapshotManager
  {
    bool Active { get; }
    string ImageFormat { get; }
    string[] Cameras { get; }
    SnapshotData GetData();
    CameraSystemInfo GetSystemInfo(string cameraId);
    string ShowSnapshots();
  }
}
