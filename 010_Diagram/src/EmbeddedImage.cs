using System;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Diagram;

internal sealed class EmbeddedImage : GeometrySegment
{
  /// <summary>
  /// Only the constructors pass these bytes through PixelImage.CorrectBmpOrientation. SetImageData
  /// stores its argument unchanged, and GetImageType re-detects the format from whatever bytes are
  /// held.
  /// </summary>
  private byte[] imageData;
  private ImageCrop parent;
  private ShapeHyperlink options;
  private ColorRange context;

  /// <summary>
  /// Defaults to SourceCopy until SetTransform is called.
  /// </summary>
  private RasterOperation transform = RasterOperation.SourceCopy;
  private PointF location = PointF.Empty;
  private SizeF size = SizeF.Empty;
  /// <summary>
  /// Stays an empty rectangle until SetClipBounds assigns one.
  /// </summary>
  private RectangleF clipBounds;

  /// <summary>
  /// Delegates with a null crop and leaves context null.
  /// </summary>
  public EmbeddedImage(PointF pos, SizeF size, byte[] data)
    : this(pos, size, data, null)
  {
  }

  /// <summary>
  /// The chained constructor runs first, so the bytes are corrected and the crop is stored before
  /// the context is assigned.
  /// </summary>
  public EmbeddedImage(PointF pos, SizeF size, byte[] data, ImageCrop cropInfo, ColorRange objectSettings)
    : this(pos, size, data, cropInfo)
  {
    this.context = objectSettings;
  }

  public EmbeddedImage(PointF pos, SizeF size, byte[] data, ImageCrop cropInfo)
  {
    this.location = pos;
    this.size = size;
    this.parent = cropInfo;
    this.imageData = PixelImage.CorrectBmpOrientation(data);
  }

  /// <summary>
  /// MemberwiseClone copies every field, so the copy keeps the location, size, clip bounds,
  /// transform, options and context. Its image bytes are then replaced with whatever
  /// DataConversionHelper.ReadResourceBytes returns, and its crop reference is cleared.
  /// </summary>
  public static EmbeddedImage CloneDetached(EmbeddedImage value)
  {
    EmbeddedImage image = value.ShallowClone();
    image.SetImageData(DataConversionHelper.ReadResourceBytes());
    image.SetParent((ImageCrop) null);
    return image;
  }

  private EmbeddedImage ShallowClone()
  {
    return (EmbeddedImage) this.MemberwiseClone();
  }

  public static EmbeddedImage LoadFromFile(PointF pos, SizeF size, string filename)
  {
    FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
    try
    {
      byte[] data = DataConversionHelper.ReadAllBytes((Stream) fileStream);
      return new EmbeddedImage(pos, size, data);
    }
    finally
    {
      // Runs even when reading throws, so the file handle is released on both paths.
      fileStream.Close();
    }
  }

  public override void Apply(NodeVisitor visitor)
  {
    visitor.Visit(this);
  }

  /// <summary>
  /// ConvertImage has three outcomes. Unknown and the listed raster formats return this instance
  /// unchanged. Emf and Wmf go through RenderMetafile. Every other detected format raises an
  /// optional warning and returns a detached copy.
  /// </summary>
  internal EmbeddedImage ConvertImage(NodeVisitor visitor, RenderSettings settings, bool vertFlip, bool illegalArgExpected, bool throws, IWarningCallback warningCallback)
  {
    switch (this.GetImageType())
    {
      case ImageFormat2.Unknown:
      case ImageFormat2.Jpeg:
      case ImageFormat2.Png:
      case ImageFormat2.Bmp:
      case ImageFormat2.Gif:
      case ImageFormat2.Tiff:
        return this;
      case ImageFormat2.Emf:
      case ImageFormat2.Wmf:
        // Metafiles are drawn through the visitor as a side effect; RenderMetafile returns null
        // once drawn, so callers must treat null as handled here.
        return this.RenderMetafile(illegalArgExpected, settings, vertFlip, visitor, throws);
      default:
        if (warningCallback != null)
        {
          // Appending the enum uses its name. For example, a value named X produces "Type that is
          // recognized as X".
          string details = FormatImageType(this.GetImageType());
          warningCallback.Warning(new WarningInfo(WarningType.UnsupportedImageType, details));
        }

        return CloneDetached(this);
    }
  }

  internal static string FormatImageType(ImageFormat2 fileType)
  {
    StringBuilder stringBuilder = new StringBuilder("Type that is recognized as ");
    stringBuilder.Append(fileType);
    return stringBuilder.ToString();
  }

  private EmbeddedImage RenderMetafile(bool illegalArgExpected, RenderSettings settings, bool vertFlip, NodeVisitor visitor, bool throws)
  {
    try
    {
      Drawing2 drawing = DrawingLoader.LoadDrawing(this, throws);
      drawing.Apply(visitor);
    }
    catch (Exception)
    {
      return CloneDetached(this);
    }

    return null;
  }

  public PointF GetLocation()
  {
    return this.location;
  }

  public void SetLocation(PointF pos)
  {
    this.location = pos;
  }

  public SizeF GetSize()
  {
    return this.size;
  }

  public void SetSize(SizeF size)
  {
    this.size = size;
  }

  /// <summary>
  /// Built from the stored corner and size. For example, location (10,20) with size (30,40) spans x
  /// 10 to 40 and y 20 to 60.
  /// </summary>
  public RectangleF GetBounds()
  {
    return new RectangleF(this.location, this.size);
  }

  public byte[] GetImageData()
  {
    return this.imageData;
  }

  public void SetImageData(byte[] data)
  {
    this.imageData = data;
  }

  public ImageFormat2 GetImageType()
  {
    // Detection is not cached, so each call scans the current bytes again.
    return ImageFormatDetector.DetectFormat(this.imageData);
  }

  public ImageCrop GetParent()
  {
    return this.parent;
  }

  public void SetParent(ImageCrop cropInfo)
  {
    this.parent = cropInfo;
  }

  public RectangleF GetClipBounds()
  {
    return this.clipBounds;
  }

  public void SetClipBounds(RectangleF boundingRect)
  {
    this.clipBounds = boundingRect;
  }

  public RasterOperation GetTransform()
  {
    return this.transform;
  }

  public void SetTransform(RasterOperation operation)
  {
    this.transform = operation;
  }

  public ShapeHyperlink GetOptions()
  {
    return this.options;
  }

  public void SetOptions(ShapeHyperlink rop3)
  {
    this.options = rop3;
  }

  public ColorRange GetContext()
  {
    return this.context;
  }

  public void SetContext(ColorRange settings)
  {
    this.context = settings;
  }
}
