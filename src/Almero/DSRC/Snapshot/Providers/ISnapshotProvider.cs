using System.Threading.Tasks;

namespace Almero.DSRC.Snapshot.Providers
{
  /// <summary>
  /// Both methods take image bytes and deliver their result asynchronously.
  /// </summary>
  public interface ISnapshotProvider
  {
    Task<byte[]> GetThumbnailAsync(byte[] image);
    Task<byte[]> GetImageAsync(byte[] image);
  }
}
