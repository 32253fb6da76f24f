/*
 * Builds camera capture sessions from configuration and turns one round of camera requests into
 * resized snapshot data. SnapshotManager reads a JSON or object config, drops Dummy entries and
 * asks SnapshotFactory for one CaptureSession per camera. Each session pairs a type-specific
 * camera service, a resizing SnapshotProvider and an optional file saver. GetData asks all cameras
 * for images in parallel, saves the ones that arrived, then rescales them into one thumbnail plus
 * one image per camera. A failed camera becomes a null entry, so every list position keeps
 * matching the captures array.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;

namespace SnapshotInternals
{
  using Almero.DSRC.Snapshot;
  using Almero.DSRC.Snapshot.Axis;
  using Almero.DSRC.Snapshot.Cameras;
  using Almero.DSRC.Snapshot.Cameras.Dahua;
  using Almero.DSRC.Snapshot.Images;
  using Almero.DSRC.Snapshot.Providers;

  internal static class SnapshotFactory
  {
    /// <summary>
    /// Maps each supported camera type to a constructor delegate; the untyped SpecificData is cast
    /// to the concrete config class, so a config of the wrong class fails at that cast, and any
    /// type missing here falls through to the ArgumentException below.
    /// </summary>
    private static readonly Dictionary<Almero.DSRC.Snapshot.Type, Func<object, string, ICameraService>> map =
      new Dictionary<Almero.DSRC.Snapshot.Type, Func<object, string, ICameraService>>()
      {
        {Almero.DSRC.Snapshot.Type.Dahua, (config, name) => new DahuaService((DahuaConfig) config, name)},
        {Almero.DSRC.Snapshot.Type.Axis, (config, name) => new AxisService((AxisConfig) config, name)},
      };

    public static CaptureSession Create(string configData, string imageFormat)
    {
      // Deserializes with default settings and delegates to the object overload.
      return Create(JsonConvert.DeserializeObject<SnapshotConfig>(configData), imageFormat);
    }

    public static CaptureSession Create(SnapshotConfig snapshotConfig, string imageFormat)
    {
      var specificData = snapshotConfig.SpecificData;

      if (map.TryGetValue(snapshotConfig.Type, out var func))
      {
        // The camera gets the config name, which later identifies it in GetSystemInfo, Cameras and
        // the saver's log messages.
        var camera = func(specificData, snapshotConfig.Name);
        camera.Timeout = snapshotConfig.Timeout;
        var capture = new CaptureSession();

        // providers are the same for all types currently
        var provider = new SnapshotProvider()
        {
          ImageSize = snapshotConfig.SnapshotSize,
          ThumbnailSize = snapshotConfig.ThumbnailSize,
          ImageFormat = imageFormat
        };

        capture.SetProvider(provider);
        capture.SetCamera(camera);

        // Stays null when saving is disabled; SaveImages skips sessions whose saver is null.
        ImageFileSaver saver = null;
        if (snapshotConfig.SaveEnabled)
        {
          // The name is built on each save, so every file gets the time of its own save: camera
          // name, then unpadded month, day, hour, minute and second plus three-digit milliseconds,
          // with no file extension added.
          saver = new ImageFileSaver(() =>
          {
            return snapshotConfig.Name + DateTime.UtcNow.ToString("_yyyy-M-d H-m-s-fff");
          });
          saver.SetSavePath(snapshotConfig.Path);
        }

        capture.SetSaver(saver);

        return capture;
      }

      throw new ArgumentException(String.Format(Strings.Lib_Camera_Type_Unknown, snapshotConfig.Type));
    }
  }

  /// <summary>
  /// Plain holder for one camera's service, provider and saver; the factory fills all three before
  /// the session is used.
  /// </summary>
  internal class CaptureSession
  {
    private ISnapshotProvider provider;
    private ICameraService camera;
    private ICameraSaver saver;

    public ISnapshotProvider GetProvider()
    {
      return provider;
    }

    public void SetProvider(ISnapshotProvider provider)
    {
      this.provider = provider;
    }

    public ICameraService GetCamera()
    {
      return camera;
    }

    public void SetCamera(ICameraService camera)
    {
      this.camera = camera;
    }

    public ICameraSaver GetSaver()
    {
      return saver;
    }

    public void SetSaver(ICameraSaver saver)
    {
      this.saver = saver;
    }
  }

  /// <summary>
  /// CanConvert returns false, so this converter is only used where it is attached to a member or
  /// type explicitly.
  /// </summary>
  internal class PolymorphicConfigConverter : JsonConverter
  {
    public override bool CanConvert(System.Type objectType)
    {
      return false;
    }

    public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
    {
      // Expects an object whose first property name is the prefix followed by a type's full name,
      // and whose value is that type's serialized config.
      var jToken = Newtonsoft.Json.Linq.JToken.Load(reader);
      if (jToken.HasValues)
      {
        var prop = ((Newtonsoft.Json.Linq.JObject) jToken).Properties().First();
        var typeName = prop.Name;
        // Removes only the first occurrence of the prefix, leaving the type name for lookup.
        typeName = TypePrefix.Replace(typeName, string.Empty, 1);
        
        // Type.GetType with a name that is not assembly-qualified only finds types in the calling
        // assembly or the core library.
        var type = System.Type.GetType(typeName);
        if (type != null)
        {
          // Only types marked with the CameraConfig attribute are deserialized; any other case,
          // including an empty object, yields null.
          if (Attribute.IsDefined(type, typeof(CameraConfig)))
          {
            jToken = prop.Value;
            reader = jToken.CreateReader();
            return serializer.Deserialize(reader, type);
          }
        }
      }

      return null;
    }

    private static readonly Regex TypePrefix = new Regex("image-source: ",RegexOptions.Compiled);
    
    /// <summary>
    /// Mirrors ReadJson by wrapping the serialized value in a single property named with the prefix
    /// and the type's full name.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      var type = value.GetType();
      if (Attribute.IsDefined(type, typeof(CameraConfig))) 
      {
        var valueAsJson = Newtonsoft.Json.Linq.JObject.FromObject(value, serializer);
        var wrapper = new Newtonsoft.Json.Linq.JObject();

        var propertyName = "image-source: " + type.FullName;
        wrapper.AddFirst(new Newtonsoft.Json.Linq.JProperty(propertyName, valueAsJson));

        wrapper.WriteTo(writer);
      }
    }
  }
  
  /// <summary>
  /// WebClient whose requests use a per-request timeout in milliseconds, defaulting to 60000, that
  /// is 60 seconds.
  /// </summary>
  internal class TimeoutWebClient : WebClient
  {
    private int timeout;

    public int GetTimeout()
    {
      return timeout;
    }

    public void SetTimeout(int timeout)
    {
      this.timeout = timeout;
    }

    public TimeoutWebClient() : this(60000)
    {
    }

    public TimeoutWebClient(int timeout)
    {
      SetTimeout(timeout);
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
      // The timeout is set on each request as it is created, so a SetTimeout call affects later
      // requests only.
      var request = base.GetWebRequest(address);
      if (request != null)
      {
        request.Timeout = GetTimeout();
      }
      return request;
    }

    protected override WebResponse GetWebResponse(WebRequest request)
    {
      return base.GetWebResponse(request);
    }
  }

  /// <summary>
  /// Saves decoded images to disk under a name produced by the supplied delegate.
  /// </summary>
  internal class ImageFileSaver : ICameraSaver
  {
    private readonly Func<string> fileName;

    public string GetSavePath()
    {
      return savePath;
    }

    public void SetSavePath(string savePath)
    {
      this.savePath = savePath;
    }

    /// <summary>
    /// Defaults to the user profile folder until SetSavePath replaces it.
    /// </summary>
    private string savePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    
    public ImageFileSaver(Func<string> fileName)
    {
      this.fileName = fileName;
    }

    public void Save(System.Drawing.Image img)
    {
      var path = fileName.Invoke();
      // With a null or empty path the bare file name is used, which resolves against the current
      // directory.
      if (!string.IsNullOrEmpty(savePath))
      {
        path = System.IO.Path.Combine(savePath, path);
      }
      // Uses the image's RawFormat, so the file keeps the encoding the bytes were decoded from.
      img.Save(path, img.RawFormat);
    }
  }
  
  internal class SnapshotProvider : ISnapshotProvider
  {
    public Size ImageSize { get; set; }
    public Size ThumbnailSize { get; set; }

    public string ImageFormat { get; set; }

    /// <summary>
    /// Decodes the bytes, rescales to the requested size and re-encodes; the decoded original is
    /// disposed when the method returns.
    /// </summary>
    private byte[] GenerateImage(byte[] image, Size size)
    {
      using var rawOriginal = ImagesExtensions.FromBytes(image);
      var rescaled = rawOriginal.Rescale(size);
      return rescaled.IntoBytes();
    }
    
    public byte[] GetImage(byte[] image)
    {
      return GenerateImage(image, ImageSize);
    }

    public Task<byte[]> GetImageAsync(byte[] image)
    {
      // The async variants run the same synchronous work on a task started through Task.Factory.
      return Task.Factory.StartNew(() => GetImage(image));
    }

    public byte[] GetThumbnail(byte[] image)
    {
      return GenerateImage(image, ThumbnailSize);
    }

    public Task<byte[]> GetThumbnailAsync(byte[] image)
    {
      return Task.Factory.StartNew(() => GetThumbnail(image));
    }
  }
}

namespace Almero.DSRC.Snapshot
{
  using Almero.DSRC.Snapshot.Cameras;
  using Almero.DSRC.Snapshot.Images;
  using SnapshotInternals;

  /// <summary>
  /// Reads and writes Size as an object with Height and Width properties.
  /// </summary>
  public class SizeJsonConverter : JsonConverter<Size>
  {
    public override Size ReadJson(JsonReader reader, System.Type objectType, Size existingValue, bool hasExistingValue,
      JsonSerializer serializer)
    {
      var jToken = Newtonsoft.Json.Linq.JToken.Load(reader);
      return new Size()
      {
        Height  = jToken.Value<int>("Height"), Width = jToken.Value<int>("Width")
      };
    }

    public override void WriteJson(JsonWriter writer, Size value, JsonSerializer serializer)
    {
      var dicSettings = new Dictionary<string, int>()
      {
        {"Height", value.Height},
        {"Width", value.Width}
      };
      serializer.Serialize(writer, dicSettings);
    }
  }

  public class SnapshotManager : ISnapshotManager
  {
    public static Logger Logger = LogManager.GetCurrentClassLogger();
    public string ImageFormat { get; private set; } = "image/jpeg";

    private CaptureSession[] captures;
    private ManagerConfig config;

    internal CaptureSession[] GetCaptures()
    {
      return captures;
    }

    private void SetCaptures(CaptureSession[] captures)
    {
      this.captures = captures;
    }

    internal ManagerConfig GetConfig()
    {
      return config;
    }

    internal void SetConfig(ManagerConfig config)
    {
      this.config = config;
    }

    public bool Active { get; private set; }

    /// <summary>
    /// Tolerates null entries in the array.
    /// </summary>
    private void Dispose(params IDisposable[] disposable)
    {
      foreach (var d in disposable)
      {
        d?.Dispose();
      }
    }

    /// <summary>
    /// Walks the InnerException chain recursively, logging the outer exception as #0, its inner one
    /// as #1 and so on until null.
    /// </summary>
    private void LogException(Exception e, int count = 0)
    {
      if (e == null)
      {
        return;
      }
      
      Logger.Warn(e,$"Camera exception #{count}");
      LogException(e.InnerException, count + 1);
    }

    /// <summary>
    /// Returns one entry per capture in captures order; a camera whose task faulted or was canceled
    /// contributes null.
    /// </summary>
    private List<byte[]> GetImages()
    {
      List<byte[]> rawImages = default;
      var tasks = new Task<byte[]>[GetCaptures().Length];
      for (int i = 0; i < GetCaptures().Length; i++)
      {
        var capture = GetCaptures()[i];
        tasks[i] = capture.GetCamera().GetImageAsync(TaskCreationOptions.PreferFairness);
      }

      try
      {
        // WaitAll throws an AggregateException if any task faulted, but only after all tasks have
        // finished.
        Task.WaitAll(tasks);
      }
      catch (AggregateException e)
      {
        // Logging runs on a separate task so the capture path does not wait for it.
        Task.Factory.StartNew(() =>
        {
          Logger.Warn(e,$"Aggregated Exceptions thrown by the following cameras: {e.Message}");
          foreach (var ie in e.InnerExceptions)
          {
            LogException(ie);
          }
        });
      }
      finally
      {
        // For example, with three cameras where the second times out, the list is [bytes, null,
        // bytes].
        rawImages = tasks.Select(v=>
          {
            if (v.IsFaulted || v.IsCanceled)
            {
              return null;
            }
            return v.Result;
          })
          .ToList();

        // Every task has completed at this point, which Task.Dispose requires.
        Dispose(tasks);
      }

      return rawImages;
    }

    /// <summary>
    /// Index i of images matches index i of captures; each save failure is logged and the loop
    /// continues with the next camera.
    /// </summary>
    private void SaveImages(List<byte[]> images)
    {
      for (int i = 0; i < images.Count; i++)
      {
        var saver = GetCaptures()[i].GetSaver();
        if (saver == null || images[i] == null)
        {
          continue;
        }

        try
        {
          using var img = images[i].FromBytes();
          saver.Save(img);
        }
        catch (Exception e)
        {
          Logger.Warn(e, $"Cannot save the image of camera {GetCaptures()[i].GetCamera().Name}");
        }
      }
    }

    /// <summary>
    /// Index 0 of the task list holds the thumbnail, made from the first non-null image, and the
    /// remaining entries follow images one to one. With images [null, A, B] the list ends as
    /// [thumb(A), placeholder, image(A), image(B)], so Skip(1) lines up with images again.
    /// </summary>
    private SnapshotData PreprocessImages(List<byte[]> images)
    {
      // need to pre-wait all in order to sequece requests to provider in order, otherwise race condition could occur on client side
      List<Task<byte[]>> preprocessTasks = new List<Task<byte[]>>();
      bool hasThumbnail = false;
      for (int i = 0; i < images.Count; i++)
      {
        var capture = GetCaptures()[i];
        var provider = capture.GetProvider();
        var img = images[i];

        if (img == null)
        {
          // Missing images get an already completed task with a null result, keeping the positions
          // aligned.
          var placeholderTask = new TaskCompletionSource<byte[]>();
          placeholderTask.SetResult(null);
          
          preprocessTasks.Add(placeholderTask.Task);
          
          continue;
        }
        
        // using generated thumbnail instead of image thumbnail
        if (!hasThumbnail)
        {
          hasThumbnail = true;
          // Inserted at the front, which shifts every task already added one place to the right.
          preprocessTasks.Insert(0, provider.GetThumbnailAsync(img));
        }

        preprocessTasks.Add(provider.GetImageAsync(img));
        
      }

      var preprocessTasksArr = preprocessTasks.ToArray();
      try
      {
        // A failure is only logged; faulted tasks then read as null in the result lists.
        Task.WaitAll(preprocessTasksArr);
      }
      catch (AggregateException e)
      {
        Logger.Warn(e, "Cannot preprocess the image of a camera");
      }
      var snapshotData = new SnapshotData()
      {
        Thumbnail = preprocessTasks.Select(v => v.IsFaulted ? null : v.Result).FirstOrDefault(),
        Image = (preprocessTasks.Any()
          ? preprocessTasks.Skip(1).Select(v => v.IsFaulted ? null : v.Result)
          : Enumerable.Repeat<byte[]>(null, images.Count)).ToList()
      };
      Dispose(preprocessTasksArr);

      return snapshotData;
    }

    /// <summary>
    /// When inactive, or when every camera failed, the result is an empty SnapshotData with DataOk
    /// true and no images.
    /// </summary>
    public SnapshotData GetData()
    {
      var data = new SnapshotData();
      if (Active)
      {
        var sw = new Stopwatch();
        sw.Start();
        var images = GetImages();
        // The stopwatch keeps running, so the second log shows the total time for capture, saving
        // and preprocessing.
        Logger.Debug($"Got images from cameras in {sw.Elapsed}");
        SaveImages(images);
        if (images.Any(v => v != null))
        {
          data = PreprocessImages(images);
        }

        Logger.Debug($"Preprocessed images in {sw.Elapsed}");
      }

      return data;
    }

    public SnapshotManager(string ConfigData) : this(JsonConvert.DeserializeObject<ManagerConfig>(ConfigData))
    {
    }

    /// <summary>
    /// Takes prebuilt sessions; config stays null here, so ShowSnapshots serializes null.
    /// </summary>
    internal SnapshotManager(CaptureSession[] captures)
    {
      SetCaptures(captures);
      Active = GetCaptures().Any();
      
      Logger.Debug($"Loaded {GetCaptures().Length} cameras from config");
      Logger.Debug("SnapshotManager is up!");
    }
    public SnapshotManager(ManagerConfig config)
    {
      SetConfig(config);
      // Dummy entries are dropped before creation; any other type the factory does not know makes
      // this constructor throw ArgumentException.
      SetCaptures(config.SnapshotConfig.Where(v => !(v.Type == Type.Dummy)).Select(CreateCaptureSession)
        .ToArray());

      // Active is false when no camera remains, and GetData then skips all camera work.
      Active = GetCaptures().Any();
      
      Logger.Debug($"Loaded {GetCaptures().Length} cameras from config");
      Logger.Debug("SnapshotManager is up!");
    }

    private CaptureSession CreateCaptureSession(SnapshotConfig singleConfig)
    {
      return SnapshotFactory.Create(singleConfig,ImageFormat);
    }

    public CameraSystemInfo GetSystemInfo(string cameraId)
    {
      // Case-sensitive exact match on the camera name; the first match wins, and an unknown id
      // returns null.
      var first = GetCaptures().FirstOrDefault(v => v.GetCamera().Name.Equals(cameraId));
      if (first == null)
      {
        return null;
      }
      
      return first.GetCamera().GetCameraSystemInfo();
    }

    /// <summary>
    /// Names are returned in capture order, which is also the order of SnapshotData.Image.
    /// </summary>
    public string[] Cameras => GetCaptures().Select(v => v.GetCamera().Name).ToArray();

    public string ShowSnapshots()
    {
      return  JsonConvert.SerializeObject(GetConfig(), Formatting.Indented);
    }
  }

  /// <summary>
  /// Wrapper class for storing snapshots
  /// </summary>
  public class SnapshotData
  {
    public static Logger Logger = LogManager.GetCurrentClassLogger();
    public bool DataOk { get; private set; }

    private string[] names;

    internal string[] GetNamesArray()
    {
      return names;
    }

    internal void SetNamesArray(string[] names)
    {
      this.names = names;
    }
    
    /// <summary>
    /// Counts only non-null images, so failed cameras are excluded; with no list the count is 0.
    /// </summary>
    public int ImageCount => _Image?.Where(v=> !(v is null)).Count() ?? 0;

    private List<byte[]> _Image;
    public List<byte[]> Image
    {
      get => _Image;
      set => _Image = value;
    }

    private byte[] _Thumbnail;

    public byte[] Thumbnail
    {
      get => _Thumbnail;
      set => _Thumbnail = value;
    }

    public string ImageFormat { get; set; } = "image/jpeg";

    public string GetImageType()
    {
      return ImageFormat.ToString();
    }

    public SnapshotData()
    {
      DataOk = true;
    }

    /// <summary>
    /// Copies byte arrays element by element, while the names array is shared by reference; a null
    /// argument yields DataOk false and empty data.
    /// </summary>
    public SnapshotData(SnapshotData Data)
    {
      //Data must not be null
      if (Data != null)
      {
        DataOk = Data.DataOk;
        names = Data.names;
        ImageFormat = Data.ImageFormat;

        //Clone arrays
        Thumbnail = Data.Thumbnail?.Clone() as byte[];

        if (Data.Image != null)
        {
          Image = new List<byte[]>(Data.Image.Count);
          foreach (var singleimage in Data.Image)
          {
            Image.Add(singleimage?.Clone() as byte[]);
          }
        }
      }
      else
      {
        DataOk = false;
      }
    }

    /// <summary>
    /// The list is stored by reference, not copied.
    /// </summary>
    public SnapshotData(List<byte[]> Image) : this()
    {
      this.Image = Image;
    }

    public void SetNames(string[] names)
    {
      // string.Join throws ArgumentNullException when names is null, so the assignment is not
      // reached in that case.
      Logger.Info("Assigning names: {0}", string.Join(";",names));
      this.names = names;
    }
  }
}
