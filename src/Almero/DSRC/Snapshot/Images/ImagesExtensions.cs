using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Almero.DSRC.Snapshot.Images
{
  public static class ImagesExtensions
  {
    /// <summary>
    /// The caller must dispose the returned image.
    /// </summary>
    public static System.Drawing.Image FromBytes(this byte[] data)
    {
      // GDI+ needs the stream for the image's lifetime
      return System.Drawing.Image.FromStream(new MemoryStream(data));
    }

    public static System.Drawing.Image Rescale(this System.Drawing.Image image, Size size)
    {
      // The result is a new bitmap owned by the caller, and the source image is left undisposed.
      var result = new System.Drawing.Bitmap(size.Width, size.Height);
      using (var graphics = System.Drawing.Graphics.FromImage(result))
      {
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.DrawImage(image, 0, 0, size.Width, size.Height);
      }
      return result;
    }

    public static System.Drawing.Image Rescale(this System.Drawing.Image image, double scale)
    {
      // Math.Round rounds halves to even: 1920x1080 at 0.5 gives 960x540, but a width of 5 at 0.5
      // gives 2.
      return image.Rescale(new Size()
      {
        Width = (int) Math.Round(image.Width * scale), Height = (int) Math.Round(image.Height * scale)
      });
    }

    public static byte[] IntoBytes(this System.Drawing.Image image)
    {
      using (var stream = new MemoryStream())
      {
        // Always JPEG, whatever format the source had.
        image.Save(stream, ImageFormat.Jpeg);
        return stream.ToArray();
      }
    }
  }
}
