/*
 * Texture brush backed by an image that can be held as encoded bytes, as a decoded Image, or both.
 * Each constructor fills one form and sets a fresh transform and the wrap mode. EncodeImage and
 * DecodeImage derive the missing form on demand and cache it in its field, so later calls return
 * the same object.
 */
#nullable disable
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

#nullable disable

internal sealed class ImageFill2 : WrappedBrush
{
  private RectangleF bounds = RectangleF.Empty;
  private ImageFormat imageFormat;
  private ColorValue9[] points;
  private byte[] data;
  private Image image;

  /// <summary>
  /// Only the byte form is set here; the Image is created on the first DecodeImage call.
  /// </summary>
  public ImageFill2(byte[] bytes, WrapMode wrapMode)
    : base(BrushKind.Texture)
  {
    this.SetData(bytes);
    this.SetTransform(new TransformMatrix4());
    this.SetWrapMode(wrapMode);
  }

  /// <summary>
  /// Only the Image is set here; bytes are produced on the first EncodeImage call.
  /// </summary>
  public ImageFill2(Image image, WrapMode wrapMode)
    : base(BrushKind.Texture)
  {
    this.image = image;
    this.SetTransform(new TransformMatrix4());
    this.SetWrapMode(wrapMode);
  }

  /// <summary>
  /// Bytes already present, whether set or cached, are returned as they are. Otherwise the image is
  /// saved in the chosen format: an explicitly set format first, else PNG when the pixel format
  /// carries alpha, else JPEG.
  /// </summary>
  public byte[] EncodeImage()
  {
    if (this.data == null && this.image != null)
    {
      ImageFormat format = this.GetImageFormat() != null ? this.GetImageFormat() : (!Image.IsAlphaPixelFormat(this.image.PixelFormat) ? ImageFormat.Jpeg : ImageFormat.Png);
      MemoryStream memoryStream = new MemoryStream();
      this.image.Save((Stream) memoryStream, format);
      // Caching the bytes here means a format set later does not re-encode the image.
      this.data = memoryStream.GetBuffer();
    }
    return this.data;
  }

  public void SetData(byte[] value) => this.data = value;

  /// <summary>
  /// The Image is decoded from EncodeImage's bytes once and then kept.
  /// </summary>
  public Image DecodeImage()
  {
    if (this.image == null)
      this.image = Image.FromStream((Stream) new MemoryStream(this.EncodeImage()));
    return this.image;
  }

  public ColorValue9[] GetPoints()
  {
    return this.points;
  }

  public void SetPoints(ColorValue9[] value)
  {
    this.points = value;
  }

  public RectangleF GetBounds()
  {
    return this.bounds;
  }

  public void SetBounds(RectangleF value)
  {
    this.bounds = value;
  }

  public ImageFormat GetImageFormat()
  {
    return this.imageFormat;
  }

  public void SetImageFormat(ImageFormat value)
  {
    this.imageFormat = value;
  }
}
