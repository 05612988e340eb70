/*
 * Turns XPS brush elements into drawing brushes for a given object rectangle. CreateBrush picks a
 * path from the element's runtime type. Linear and radial gradients get converted, normalized
 * stops and are then rasterized over the object rectangle. Image brushes are decoded and either
 * placed as they are or cropped to the viewbox, and can be cached by a content hash. Visual
 * brushes are rendered into a bitmap first, and anything else becomes a solid color. All non-solid
 * results pass through BrushFactory.CreateBrush, and the cache flag and dictionary are the only
 * state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Aspose.Page.XPS.XpsModel;
using GradientSpreadMethod = Aspose.Foundation.Drawing.GradientSpreadMethod;

internal sealed class BrushFactory3
{
  /// <summary>
  /// When true, CreateImageBrush both looks up and stores results in memoredBrushes; toggling it
  /// does not clear entries already stored.
  /// </summary>
  private bool isBrushesMemored;
  /// <summary>
  /// Image brushes keyed by GetBrushHashCode alone; entries are only ever added here.
  /// </summary>
  private Dictionary<int, Brush> memoredBrushes = new Dictionary<int, Brush>();

  internal bool GetCacheEnabled() => this.isBrushesMemored;

  internal void SetCacheEnabled(bool value) => this.isBrushesMemored = value;

  /// <summary>
  /// The type tests run in order and the first match wins; an element matching none of the four is
  /// treated as a solid color brush, and a null element yields null.
  /// </summary>
  internal Brush CreateBrush(OpacityElement brush, RectangleF objectRect)
  {
    if (brush == null)
      return (Brush) null;
    if ((object) brush is ElementNodeC)
      return this.CreateLinearGradientBrush(brush, objectRect);
    if ((object) brush is CurveSegment2)
      return this.CreateRadialGradientBrush(brush, objectRect);
    if ((object) brush is ElementNodeA)
      return this.CreateImageBrush(brush);
    if ((object) brush is BoundedGroup)
      return this.CreateVisualBrush(brush);
    return this.CreateSolidBrush(brush);
  }

  private Brush CreateSolidBrush(OpacityElement brush)
  {
    // The cast throws InvalidCastException if the element is not a Brush3.
    Color color = ((Brush3) (object) brush).GetColor().GetSystemColor();
    // Opacity scales only the alpha channel: A = 200 with opacity 0.5 gives alpha 100.
    color = Color.FromArgb((int) ((float) color.A * brush.GetOpacity()), (int) color.R, (int) color.G, (int) color.B);
    return (Brush) new SolidBrush(color);
  }

  private Brush CreateLinearGradientBrush(OpacityElement brush, RectangleF objectRect)
  {
    ElementNodeC linearGradientBrush1 = (ElementNodeC) (object) brush;
    LinearGradientPaint gradientBrush = new LinearGradientPaint(linearGradientBrush1.GetStartPoint(), linearGradientBrush1.GetEndPoint(), ColorValue6.DefaultStart, ColorValue6.DefaultEnd);
    // The spread method is converted by member name, so both enums must share names or Enum.Parse
    // throws ArgumentException.
    gradientBrush.SetSpreadMethod((GradientSpreadMethod) Enum.Parse(typeof (GradientSpreadMethod), linearGradientBrush1.GetSpreadMethod().ToString()));
    // Tile is the fallback for any spread value the switch does not list; Pad clamps, Repeat tiles
    // and Reflect mirrors along X.
    gradientBrush.SetWrapMode(WrapMode.Tile);
    switch (gradientBrush.GetSpreadMethod())
    {
      case GradientSpreadMethod.Pad:
        gradientBrush.SetWrapMode(WrapMode.Clamp);
        break;
      case GradientSpreadMethod.Repeat:
        gradientBrush.SetWrapMode(WrapMode.Tile);
        break;
      case GradientSpreadMethod.Reflect:
        gradientBrush.SetWrapMode(WrapMode.TileFlipX);
        break;
    }
    gradientBrush.SetOpacity(linearGradientBrush1.GetOpacity());
    // Gamma correction is switched on only for linear scRGB interpolation.
    gradientBrush.SetGammaCorrection(linearGradientBrush1.GetColorInterpolationMode() == XpsColorInterpolationMode.ScRgbLinearInterpolation);
    // Without stops the paint keeps the default start and end colors passed to its constructor.
    if (linearGradientBrush1.GetGradientStops() != null)
      gradientBrush.SetStops(BrushFactory3.ConvertGradientStops(linearGradientBrush1.GetGradientStops(), linearGradientBrush1.GetOpacity(), false));
    // An identity transform is skipped, so no matrix is set at all.
    if (linearGradientBrush1.GetTransform() != null && !linearGradientBrush1.GetTransform().IsIdentity())
      gradientBrush.SetTransform(linearGradientBrush1.GetTransform().GetValue().ToMatrix());
    // ResolveGradient rasterizes the gradient over objectRect before it is wrapped.
    return BrushFactory.CreateBrush(this.ResolveGradient(gradientBrush, objectRect), true);
  }

  private Brush CreateRadialGradientBrush(OpacityElement brush, RectangleF objectRect)
  {
    CurveSegment2 radialGradient = (CurveSegment2) (object) brush;
    // The spread method is parsed by name while the wrap mode below is chosen from the XPS enum
    // directly; both switch on the same source value.
    GradientSpreadMethod gradientSpreadMethod = (GradientSpreadMethod) Enum.Parse(typeof (GradientSpreadMethod), radialGradient.GetSpreadMethod().ToString());
    WrapMode wrapMode = WrapMode.Tile;
    switch (radialGradient.GetSpreadMethod())
    {
      case XpsSpreadMethod.Pad:
        wrapMode = WrapMode.Clamp;
        break;
      case XpsSpreadMethod.Repeat:
        wrapMode = WrapMode.Tile;
        break;
      case XpsSpreadMethod.Reflect:
        wrapMode = WrapMode.TileFlipX;
        break;
    }
    RadialGradientBrush shaper = new RadialGradientBrush(radialGradient.GetCenterX(), radialGradient.GetCenterY(), radialGradient.GetRadiusX(), radialGradient.GetRadiusY(), ColorValue6.RadialDefaultStart, ColorValue6.RadialDefaultEnd);
    shaper.SetSpreadMethod(gradientSpreadMethod);
    shaper.SetOpacity(radialGradient.GetOpacity());
    if (radialGradient.GetGradientStops() != null)
      shaper.SetStops(BrushFactory3.ConvertGradientStops(radialGradient.GetGradientStops(), radialGradient.GetOpacity(), true));
    if (radialGradient.GetTransform() != null && !radialGradient.GetTransform().IsIdentity())
      shaper.SetTransform(radialGradient.GetTransform().GetValue().ToMatrix());
    shaper.SetWrapMode(wrapMode);
    return BrushFactory.CreateBrush(this.ResolveGradient(shaper, objectRect), true);
  }

  /// <summary>
  /// Each stop's alpha is multiplied by the brush opacity, then the list is sorted by offset,
  /// normalized to span exactly 0 to 1, and optionally mirrored.
  /// </summary>
  private static FontSpec[] ConvertGradientStops(List<Pen2> xpsGradientStops, float opacity, bool inverse)
  {
    List<FontSpec> source = new List<FontSpec>();
    foreach (Pen2 xpsGradientStop in xpsGradientStops)
    {
      Color systemColor = xpsGradientStop.GetColor().GetSystemColor();
      // Opacity is folded into each stop's alpha; alpha 255 at opacity 0.4 becomes 102.
      ColorValue6 sColor = new ColorValue6((int) ((float) systemColor.A * opacity), (int) systemColor.R, (int) systemColor.G, (int) systemColor.B);
      source.Add(new FontSpec(sColor, xpsGradientStop.GetOffset()));
    }
    // Sorting first matters: when stops already sit at 0 and 1, NormalizeStops returns them in the
    // order it received them.
    source.Sort((IComparer<FontSpec>) new BrushFactory3.StopOffsetAscComparer());
    FontSpec[] array = BrushFactory3.NormalizeStops(source);
    if (inverse)
      array = BrushFactory3.InvertStops(array);
    return array;
  }

  private static FontSpec[] InvertStops(FontSpec[] stops)
  {
    // Reverses the array and maps each offset x to 1 - x; stops a at 0, b at 0.3 and c at 1 become
    // c at 0, b at 0.7 and a at 1.
    FontSpec[] stopArray = new FontSpec[stops.Length];
    for (int index = stops.Length - 1; index >= 0; --index)
      stopArray[stops.Length - 1 - index] = new FontSpec(stops[index].GetStyle(), 1f - stops[index].GetSize());
    return stopArray;
  }

  /// <summary>
  /// Stops outside 0 to 1 are dropped. If stops sit at exactly 0 and 1, the rest is returned as is.
  /// Otherwise the missing end stop is synthesized.
  /// </summary>
  private static FontSpec[] NormalizeStops(List<FontSpec> stops)
  {
    // flag1 and flag2 record whether some stop sits exactly at 0 and exactly at 1.
    bool flag1 = false;
    bool flag2 = false;
    // num1 and color1 track the closest stop below 0, num2 and color2 the lowest stop above 0,
    // num3 and color3 the highest stop between 0 and 1, and num4 and color4 the lowest stop above
    // 1.
    float num1 = float.MinValue;
    ColorValue6 color1 = (ColorValue6) null;
    float num2 = float.MaxValue;
    ColorValue6 color2 = (ColorValue6) null;
    float num3 = float.MinValue;
    ColorValue6 color3 = (ColorValue6) null;
    float num4 = float.MaxValue;
    ColorValue6 color4 = (ColorValue6) null;
    List<FontSpec> stopList1 = new List<FontSpec>();
    foreach (FontSpec stop in stops)
    {
      if (stop.GetSize() == 0f)
        flag1 = true;
      if (stop.GetSize() == 1f)
        flag2 = true;
      if (stop.GetSize() < 0f && stop.GetSize() > num1)
      {
        num1 = stop.GetSize();
        color1 = stop.GetStyle();
      }
      if (stop.GetSize() > 0f)
      {
        if (stop.GetSize() < num2)
        {
          num2 = stop.GetSize();
          color2 = stop.GetStyle();
        }
        if (stop.GetSize() < 1f && stop.GetSize() > num3)
        {
          num3 = stop.GetSize();
          color3 = stop.GetStyle();
        }
        if (stop.GetSize() > 1f && stop.GetSize() < num4)
        {
          num4 = stop.GetSize();
          color4 = stop.GetStyle();
        }
      }
      // Only offsets from 0 to 1 inclusive are kept; stops outside that range serve only to
      // compute the synthesized end colors.
      if (stop.GetSize() >= 0f && stop.GetSize() <= 1f)
        stopList1.Add(stop);
    }
    // With both ends present the in-range stops are returned as they are.
    if (flag1 && flag2)
      return stopList1.ToArray();
    List<FontSpec> stopList2 = new List<FontSpec>();
    // Missing 0 stop: use the lowest positive stop's color if nothing lies below 0, blend the
    // neighbors across 0 if both exist, or take the nearest negative stop otherwise. Stops c1 at
    // -0.5 and c2 at 0.5 give GetPosition(0, -0.5, 0.5) = 0.5, so the new 0 stop is halfway
    // between c1 and c2.
    if (!flag1)
    {
      if (color1 == null && color2 != null)
        stopList2.Add(new FontSpec(color2, 0.0f));
      else if (color1 != null && color2 != null)
        stopList2.Add(new FontSpec(BrushFactory3.InterpolateColor(color1, color2, BrushFactory3.GetPosition(0.0f, num1, num2)), 0.0f));
      else if (color1 != null)
        stopList2.Add(new FontSpec(color1, 0.0f));
    }
    stopList2.AddRange((IEnumerable<FontSpec>) stopList1);
    // The re-sort puts the synthesized 0 stop ahead of the in-range stops.
    stopList2.Sort((IComparer<FontSpec>) new BrushFactory3.StopOffsetSortComparer());
    List<FontSpec> stopList3 = new List<FontSpec>();
    stopList3.AddRange((IEnumerable<FontSpec>) stopList2);
    stopList2.Clear();
    // Keeps only the stops at offset 0 or above from the merged list.
    foreach (FontSpec stop in stopList3)
    {
      if (!(stop.GetSize() < 0f))
        stopList2.Add(stop);
    }
    // Missing 1 stop: use the highest stop between 0 and 1 if nothing lies above 1, blend across 1
    // when both exist, take the lowest stop above 1 if nothing lies below, and otherwise repeat
    // the last stop's color. Red at 0.2 and blue at 0.8 end up as red at 0, red at 0.2, blue at
    // 0.8 and blue at 1.
    if (!flag2)
    {
      if (color3 != null && color4 == null)
        stopList2.Add(new FontSpec(color3, 1f));
      else if (color3 != null)
        stopList2.Add(new FontSpec(BrushFactory3.InterpolateColor(color3, color4, BrushFactory3.GetPosition(1f, num3, num4)), 1f));
      else if (color4 != null)
        stopList2.Add(new FontSpec(color4, 1f));
      else if (stopList2.Count > 0)
        stopList2.Add(new FontSpec(stopList2[stopList2.Count - 1].GetStyle(), 1f));
    }
    // An empty input yields an empty array, since no branch adds a stop.
    return stopList2.ToArray();
  }

  /// <summary>
  /// Blends each channel linearly and truncates the result; i equal to 0 or 1 returns the endpoint
  /// color unchanged. Red 0 to 255 at i = 0.5 gives 127, and any channel above 255 is capped.
  /// </summary>
  private static ColorValue6 InterpolateColor(ColorValue6 c1, ColorValue6 c2, float i)
  {
    if (i == 1f)
      return c2;
    if (i == 0f)
      return c1;
    float num1 = ((float) c2.GetRed() - (float) c1.GetRed()) * i + (float) c1.GetRed();
    float num2 = ((float) c2.GetGreen() - (float) c1.GetGreen()) * i + (float) c1.GetGreen();
    float num3 = ((float) c2.GetBlue() - (float) c1.GetBlue()) * i + (float) c1.GetBlue();
    float num4 = ((float) c2.GetAlpha() - (float) c1.GetAlpha()) * i + (float) c1.GetAlpha();
    if (num1 > 255f)
      num1 = 255f;
    if (num2 > 255f)
      num2 = 255f;
    if (num3 > 255f)
      num3 = 255f;
    if (num4 > 255f)
      num4 = 255f;
    return ColorValue6.FromArgb((int) num4, (int) num1, (int) num2, (int) num3);
  }

  /// <summary>
  /// Fraction of the way from start to end, limited to 0 through 1. NormalizeStops always passes a
  /// start below i and an end above it, so the result falls strictly inside that range.
  /// </summary>
  private static float GetPosition(float i, float start, float end)
  {
    if (i < start)
      return 0.0f;
    return i > end ? 1f : (i - start) / (end - start);
  }

  /// <summary>
  /// Returns the part's bytes as a read-only MemoryStream; one content type is converted through
  /// ConvertWmpToBmp and anything else is copied whole.
  /// </summary>
  private MemoryStream GetImageStream(AssemblySource obj)
  {
    if (obj.GetContentType() == StringTable5.Lookup(-844221174))
      return BrushFactory3.ConvertWmpToBmp(obj.GetStream());
    byte[] buffer = new byte[obj.GetStream().Length];
    // Rewinding before the read and again after it leaves the part's stream at its start for the
    // next reader.
    obj.GetStream().Seek(0L, SeekOrigin.Begin);
    obj.GetStream().Read(buffer, 0, buffer.Length);
    obj.GetStream().Seek(0L, SeekOrigin.Begin);
    // writable false blocks changes to the copy, and publiclyVisible true allows GetBuffer.
    return new MemoryStream(buffer, 0, (int) obj.GetStream().Length, false, true);
  }

  /// <summary>
  /// Mixes the content hash with the viewbox, viewport, opacity, tile mode and transform using
  /// factor 31, then folds 64 bits to 32 by XOR-ing the halves.
  /// </summary>
  private int GetBrushHashCode(ElementNodeA brush)
  {
    // The cache keys on this value alone, so any property that changes how an image brush renders
    // must be mixed in here, or a different brush with the same hash gets the cached result.
    long hash = brush.GetImagePart().GetContentHash();
    // Long arithmetic wraps silently on overflow in the default unchecked context.
    hash = hash * 31L + (long) brush.GetViewbox().X.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewbox().Y.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewbox().Width.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewbox().Height.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewport().X.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewport().Y.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewport().Width.GetHashCode();
    hash = hash * 31L + (long) brush.GetViewport().Height.GetHashCode();
    hash = hash * 31L + (long) brush.GetOpacity().GetHashCode();
    hash = hash * 31L + (long) brush.GetTileMode().GetHashCode();
    hash = hash * 31L + (long) (brush.GetTransform() == null ? ChildElement.EmptyHashCode : brush.GetTransform().GetValue().GetHashCode());
    return (int) hash ^ (int) (hash >> 32);
  }

  /// <summary>
  /// Builds an image brush from the part's bitmap and returns the cached brush instead when caching
  /// is on and the hash is already stored.
  /// </summary>
  private Brush CreateImageBrush(OpacityElement brush)
  {
    ElementNodeA imageBrush1 = (ElementNodeA) (object) brush;
    int brushHashCode = this.GetBrushHashCode(imageBrush1);
    Brush cachedBrush;
    if (this.isBrushesMemored && this.memoredBrushes.TryGetValue(brushHashCode, out cachedBrush))
      return cachedBrush;
    TransformMatrix2 matrix = (TransformMatrix2) null;
    if (imageBrush1.GetTransform() != null && !imageBrush1.GetTransform().IsIdentity())
      matrix = imageBrush1.GetTransform().GetValue().ToMatrix();
    RectangleF viewbox = imageBrush1.GetViewbox();
    RectangleF viewport = imageBrush1.GetViewport();
    Bitmap bitmap1 = new Bitmap((Stream) this.GetImageStream(imageBrush1.GetImagePart()));
    int width1 = bitmap1.Width;
    int height1 = bitmap1.Height;
    SizeF resolution = new SizeF(bitmap1.HorizontalResolution, bitmap1.VerticalResolution);
    // x and y convert 96-per-inch units to image pixels: a 192 dpi image gives x = 2, so a
    // 100-unit viewbox spans 200 pixels.
    float x = resolution.Width / 96f;
    float y = resolution.Height / 96f;
    // rect is the viewbox size in pixels, anchored at the origin.
    RectangleF rect = new RectangleF(0.0f, 0.0f, viewbox.Width * x, viewbox.Height * y);
    TransformMatrix2 imageTransform;
    ImageAsset imageBrush;
    // With no tiling, if the whole image shifted by the viewbox offset fits inside rect, nothing
    // needs cropping and the loaded bitmap is used directly.
    if (imageBrush1.GetTileMode() == XpsTileMode.None && rect.Contains(new RectangleF(-viewbox.Left * x, -viewbox.Top * y, (float) width1, (float) height1)))
    {
      // The scale maps the viewbox's pixel extent onto the viewport, so a viewport of 200 over a
      // viewbox of 100 at 96 dpi gives 2. The translation includes the viewbox offset because the
      // image is not cropped.
      imageTransform = new TransformMatrix2(viewport.Width * 96f / viewbox.Width / resolution.Width, 0.0f, 0.0f, viewport.Height * 96f / viewbox.Height / resolution.Height, viewport.Left - viewbox.Left * x, viewport.Top - viewbox.Top * y);
      imageBrush = new ImageAsset((Image) bitmap1, BrushFactory3.ConvertToWrapMode(imageBrush1.GetTileMode()));
    }
    else
    {
      try
      {
        // Otherwise the viewbox region is copied into a new bitmap of rect's size, drawn at the
        // negative viewbox offset so that the region lands at the origin.
        Bitmap bitmap2 = new Bitmap((int) Math.Round((double) rect.Width), (int) Math.Round((double) rect.Height));
        // Matching the source resolution keeps DrawImage from rescaling pixels between the two
        // bitmaps.
        bitmap2.SetResolution(resolution.Width, resolution.Height);
        Graphics graphics = Graphics.FromImage((Image) bitmap2);
        try
        {
          graphics.Transform = new Matrix(bitmap1.HorizontalResolution / resolution.Width, 0.0f, 0.0f, bitmap1.VerticalResolution / resolution.Height, 0.0f, 0.0f);
          graphics.DrawImage((Image) bitmap1, new PointF(-viewbox.Left * x, -viewbox.Top * y));
          imageBrush = new ImageAsset((Image) bitmap2, BrushFactory3.ConvertToWrapMode(imageBrush1.GetTileMode()));
        }
        finally
        {
          if (graphics != null)
            ((IDisposable) graphics).Dispose();
        }
        // The crop has already removed the viewbox offset, so only the viewport origin is
        // translated.
        imageTransform = new TransformMatrix2(viewport.Width * 96f / viewbox.Width / resolution.Width, 0.0f, 0.0f, viewport.Height * 96f / viewbox.Height / resolution.Height, viewport.Left, viewport.Top);
      }
      finally
      {
        // The loaded bitmap is disposed only on this path, because the fast path hands it to the
        // ImageAsset.
        if (bitmap1 != null)
          ((IDisposable) bitmap1).Dispose();
      }
    }
    // When an XPS transform exists it is set on the brush and then Multiply is called on it with
    // the placement transform; without one, the placement transform is used alone.
    if (matrix != null)
    {
      imageBrush.SetTransform(matrix);
      matrix.Multiply(imageTransform);
    }
    else
      imageBrush.SetTransform(imageTransform);
    imageBrush.SetOpacity(imageBrush1.GetOpacity());
    Brush brush2 = BrushFactory.CreateBrush(imageBrush, true);
    // Dictionary.Add throws on a duplicate key; the TryGetValue miss above, under the same flag,
    // means the key is absent here.
    if (this.isBrushesMemored)
      this.memoredBrushes.Add(brushHashCode, brush2);
    return brush2;
  }

  internal static MemoryStream ConvertWmpToBmp(Stream stream)
  {
    // Decodes only the first frame of the Windows Media Photo stream, keeping its pixel format,
    // and re-encodes it as BMP.
    BitmapSource frame = new WmpBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default).Frames[0];
    BmpBitmapEncoder bmpBitmapEncoder = new BmpBitmapEncoder();
    bmpBitmapEncoder.Frames.Add(BitmapFrame.Create(frame));
    MemoryStream memoryStream = new MemoryStream();
    bmpBitmapEncoder.Save((Stream) memoryStream);
    // Rewound so callers read the BMP from its start.
    memoryStream.Position = 0L;
    return memoryStream;
  }

  /// <summary>
  /// Renders the brush's visual tree into a bitmap sized by the viewport and wraps it as an image
  /// brush; a missing visual throws ArgumentException.
  /// </summary>
  private Brush CreateVisualBrush(OpacityElement brush)
  {
    BoundedGroup visualBrush1 = (BoundedGroup) (object) brush;
    WrapMode wrapMode = BrushFactory3.ConvertToWrapMode(visualBrush1.GetTileMode());
    TransformMatrix2 matrix = (TransformMatrix2) null;
    if (visualBrush1.GetTransform() != null && !visualBrush1.GetTransform().IsIdentity())
      matrix = visualBrush1.GetTransform().GetValue().ToMatrix();
    RectangleF viewbox = visualBrush1.GetViewbox();
    RectangleF viewport = visualBrush1.GetViewport();
    if (visualBrush1.GetVisual() == null)
      throw new ArgumentException(StringTable5.Lookup(-844221153));
    // Built at scale 1, so sizing comes only from CreateVisualImage.
    Element4 visual = this.BuildVisual(visualBrush1.GetVisual(), 1f);
    return BrushFactory.CreateBrush(this.CreateVisualImage(visual, viewbox, viewport, wrapMode, matrix, visualBrush1.GetOpacity()), true);
  }

  /// <summary>
  /// Scans the installed decoders for one whose FormatID equals the format's Guid, returning null
  /// when none matches.
  /// </summary>
  internal static ImageCodecInfo FindImageCodec(ImageFormat format)
  {
    foreach (ImageCodecInfo imageDecoder in ImageCodecInfo.GetImageDecoders())
    {
      if (imageDecoder.FormatID == format.Guid)
        return imageDecoder;
    }
    return (ImageCodecInfo) null;
  }

  private Element4 BuildVisual(BuildItem visual, float scale)
  {
    // A new renderer with default shape settings is made on every call, so nothing is shared
    // between visual brushes.
    PageRenderer6 renderer = new PageRenderer6(scale, new ShapeSettings2());
    return renderer.BuildGroup(visual);
  }

  /// <summary>
  /// CreateVisualBrush passes the viewbox as bounds and the viewport as imageBounds.
  /// </summary>
  private ImageAsset CreateVisualImage(
    Element4 visual,
    RectangleF bounds,
    RectangleF imageBounds,
    WrapMode wrapMode,
    TransformMatrix2 xpsTransform,
    float opacity)
  {
    // The viewport size is rounded up to whole pixels: 10.2 by 5.5 gives an 11 by 6 bitmap.
    Bitmap bitmap = new Bitmap((int) Math.Ceiling((double) imageBounds.Width), (int) Math.Ceiling((double) imageBounds.Height), PixelFormat.Format32bppArgb);
    bitmap.SetResolution(96f, 96f);
    Graphics graphics = Graphics.FromImage((Image) bitmap);
    try
    {
      graphics.SmoothingMode = SmoothingMode.HighQuality;
      graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      // Scales the viewbox onto the viewport with a fixed 0.75 factor; a viewport of 200 over a
      // viewbox of 100 gives sx = 1.5, and the offset in the matrix moves the viewbox origin to
      // the bitmap origin.
      float sx = imageBounds.Width / bounds.Width * 0.75f;
      float sy = imageBounds.Height / bounds.Height * 0.75f;
      graphics.Transform = new Matrix(sx, 0.0f, 0.0f, sy, -bounds.X * sx, -bounds.Y * sy);
      new PageImageWriter().Render(visual, graphics, (Bitmap) null);
      ImageAsset imageBrush = new ImageAsset((Image) bitmap, wrapMode);
      imageBrush.SetImageFormat(ImageFormat.Png);
      // Translation that places the bitmap at the viewport origin.
      TransformMatrix2 matrix = new TransformMatrix2(1f, 0.0f, 0.0f, 1f, imageBounds.X, imageBounds.Y);
      imageBrush.SetTransform(xpsTransform ?? matrix);
      if (xpsTransform != null)
      {
        imageBrush.SetTransform(xpsTransform);
        xpsTransform.Multiply(matrix);
      }
      else
        imageBrush.SetTransform(matrix);
      imageBrush.SetOpacity(opacity);
      return imageBrush;
    }
    finally
    {
      // Only the Graphics is disposed; the bitmap stays alive inside the returned asset.
      if (graphics != null)
        ((IDisposable) graphics).Dispose();
    }
  }

  /// <summary>
  /// None and any value not listed map to Clamp, Tile maps to Tile, and each flip mode maps to the
  /// matching TileFlip mode.
  /// </summary>
  private static WrapMode ConvertToWrapMode(XpsTileMode xpsTileMode)
  {
    WrapMode wrapMode = WrapMode.Clamp;
    switch (xpsTileMode)
    {
      case XpsTileMode.FlipX:
        wrapMode = WrapMode.TileFlipX;
        break;
      case XpsTileMode.FlipY:
        wrapMode = WrapMode.TileFlipY;
        break;
      case XpsTileMode.FlipXY:
        wrapMode = WrapMode.TileFlipXY;
        break;
      case XpsTileMode.None:
        wrapMode = WrapMode.Clamp;
        break;
      case XpsTileMode.Tile:
        wrapMode = WrapMode.Tile;
        break;
    }
    return wrapMode;
  }

  /// <summary>
  /// Linear and radial paints are rasterized over objRect; any other brush is returned unchanged.
  /// </summary>
  private BrushBase3 ResolveGradient(BrushBase3 brush, RectangleF objRect)
  {
    if ((object) brush is LinearGradientPaint)
      return ((LinearGradientPaint) (object) brush).RenderToImage(objRect);
    if ((object) brush is RadialGradientBrush)
      return ((RadialGradientBrush) (object) brush).RenderToImage(objRect);
    return brush;
  }

  /// <summary>
  /// Orders stops by ascending offset; List.Sort is not stable, so stops with equal offsets may
  /// swap.
  /// </summary>
  private sealed class StopOffsetAscComparer : IComparer<FontSpec>
  {
    public int Compare(FontSpec x, FontSpec y)
    {
      return x.GetSize().CompareTo(y.GetSize());
    }
  }

  /// <summary>
  /// Same ascending offset order, used for the re-sort inside NormalizeStops.
  /// </summary>
  private sealed class StopOffsetSortComparer : IComparer<FontSpec>
  {
    public int Compare(FontSpec x, FontSpec y)
    {
      return x.GetSize().CompareTo(y.GetSize());
    }
  }
}
