/*
 * Devices that turn pages into output. Image devices render a page through PageRenderer into a
 * RenderedImage, then encode it as JPEG, PNG or a PNG thumbnail. TextDevice runs a TextAbsorber
 * over the page and writes the encoded text. TiffDevice renders a range of document pages into the
 * frames of one TIFF stream through TiffFrameWriter, with encoding options built from
 * TiffSettings. Where a PageSize is given, the pixel size is the resolution times the size in
 * points divided by 72.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text;
using DraneZo.Text;
namespace DraneZo.Devices
{
/// <summary>
/// Holds render geometry that is fixed at construction. The public constructors set only size and
/// resolution. The internal constructor also sets origin, offsets, clip area, zoom, rotation and
/// alignment, and only the Graphics overload of Render passes those on.
/// </summary>
public abstract class ImageDevice : PageDevice
{
private readonly Point renderOrigin = new Point(0.0, 0.0);
private readonly int imageWidth;
private readonly int imageHeight;
/// <summary>
/// Stays 1 for every public constructor; only the internal constructor changes it.
/// </summary>
private readonly float zoomFactor = 1f;
private bool outputScaleUsed;
private readonly Resolution imageResolution;
private readonly int offsetX;
private readonly int offsetY;
private readonly int rotation;
private System.Drawing.Rectangle area;
private bool resizeAllowed;
private VerticalAlignment verticalAlignment;
private HorizontalAlignment horizontalAlignment;
private RenderingOptions renderingOptions = new RenderingOptions();
private PageCoordinateType coordinateType = PageCoordinateType.CropBox;
private FormPresentationMode formPresentationMode;
public PageCoordinateType CoordinateType
{
get
{
return coordinateType;
}
set
{
coordinateType = value;
}
}
public RenderingOptions RenderingOptions
{
get
{
return renderingOptions;
}
set
{
renderingOptions = value;
}
}
public FormPresentationMode FormPresentationMode
{
get
{
return formPresentationMode;
}
set
{
formPresentationMode = value;
}
}
public Resolution Resolution
{
get
{
return imageResolution;
}
}
public int Width
{
get
{
return imageWidth;
}
}
public int Height
{
get
{
return imageHeight;
}
}
/// <summary>
/// Both axes are set to 150, and Width and Height stay 0.
/// </summary>
public ImageDevice()
{
imageResolution = new Resolution(150);
}
public ImageDevice(Resolution resolution)
{
imageResolution = resolution;
}
public ImageDevice(int width, int height, Resolution resolution)
{
imageWidth = width;
imageHeight = height;
imageResolution = resolution;
}
public ImageDevice(PageSize pageSize, Resolution resolution)
{
float width = pageSize.Width;
float height = pageSize.Height;
// The float product is rounded with Math.Round, which rounds halves to even. For example, a width
// of 595 at 150 gives 150*595/72 = 1239.58, which becomes 1240 pixels.
imageWidth = (int)System.Math.Round((double)(resolution.X * width / 72f));
imageHeight = (int)System.Math.Round((double)(resolution.Y * height / 72f));
imageResolution = resolution;
}
internal ImageDevice(Point origin, int x, int y, System.Drawing.Rectangle r, float zoom, Resolution reso, int rot, bool isOutputScaleUsed, VerticalAlignment vAlign, HorizontalAlignment hAlign, bool isResizeAllowed)
{
outputScaleUsed = isOutputScaleUsed;
renderOrigin = origin;
imageResolution = reso;
zoomFactor = zoom;
offsetX = x;
offsetY = y;
rotation = rot;
area = r;
resizeAllowed = isResizeAllowed;
verticalAlignment = vAlign;
horizontalAlignment = hAlign;
}
/// <summary>
/// Builds a renderer from origin, size, resolution and the three option properties only. Offsets,
/// zoom, rotation and alignment are not used on this path.
/// </summary>
internal RenderedImage Render(Page page)
{
if (page == null)
{
// A null page fails here, before any renderer is built.
throw new System.NullReferenceException("page can't be null!");
}
return new PageRenderer(page, renderOrigin, Width, Height, Resolution, FormPresentationMode, RenderingOptions, coordinateType).Render();
}
/// <summary>
/// Passes every stored geometry field plus the caller's Graphics.
/// </summary>
internal RenderedImage Render(Page page, Graphics g)
{
if (page == null)
{
throw new System.NullReferenceException("page can't be null!");
}
return new PageRenderer(page, renderOrigin, Width, Height, offsetX, offsetY, area, zoomFactor, Resolution, rotation, g, outputScaleUsed, verticalAlignment, horizontalAlignment, resizeAllowed, FormPresentationMode, RenderingOptions, coordinateType).Render();
}
}
public sealed class JpegDevice : ImageDevice
{
/// <summary>
/// Defaults to 100. Process casts it to byte, so in an unchecked context a value above 255 wraps;
/// 300 becomes 44.
/// </summary>
private int jpegQuality = 100;
public JpegDevice()
{
}
public JpegDevice(Resolution resolution) : base(resolution)
{
}
/// <summary>
/// Chains to the base default constructor: 150 resolution, width and height 0.
/// </summary>
public JpegDevice(int quality)
{
jpegQuality = quality;
}
public JpegDevice(Resolution resolution, int quality) : base(resolution)
{
jpegQuality = quality;
}
public JpegDevice(int width, int height) : base(width, height, new Resolution(150))
{
}
public JpegDevice(PageSize pageSize) : base(pageSize, new Resolution(150))
{
}
public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
{
jpegQuality = quality;
}
public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
{
jpegQuality = quality;
}
public override void Process(Page page, System.IO.Stream output)
{
using (RenderedImage image = Render(page))
{
ImageEncoder encoder = new ImageEncoder(image.GetImage());
encoder.Save(output, new RasterSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)jpegQuality));
// Runs after Save, so the encoder has finished with the image before the one returned by GetImage
// is disposed.
image.GetImage().Dispose();
}
}
}
/// <summary>
/// Four plain integers that CreateEncodingOptions copies into a PageMargins for the TIFF writer.
/// </summary>
public sealed class Margins
{
private int leftMargin;
private int rightMargin;
private int topMargin;
private int bottomMargin;
public int Left
{
get
{
return leftMargin;
}
set
{
leftMargin = value;
}
}
public int Right
{
get
{
return rightMargin;
}
set
{
rightMargin = value;
}
}
public int Top
{
get
{
return topMargin;
}
set
{
topMargin = value;
}
}
public int Bottom
{
get
{
return bottomMargin;
}
set
{
bottomMargin = value;
}
}
public Margins(int left, int right, int top, int bottom)
{
leftMargin = left;
rightMargin = right;
topMargin = top;
bottomMargin = bottom;
}
}
public abstract class PageDevice : Device
{
/// <summary>
/// FileMode.Create makes or truncates the file. The stream is closed when the stream overload
/// returns or throws.
/// </summary>
public void Process(Page page, string outputFileName)
{
using (FileStream FileStream = new FileStream(outputFileName, FileMode.Create))
{
Process(page, FileStream);
}
}
public abstract void Process(Page page, System.IO.Stream output);
/// <summary>
/// Empty virtual hook that subclasses may override.
/// </summary>
internal virtual void OnPageDrawing(Page page, Graphics g)
{
}
}
public sealed class PngDevice : ImageDevice
{
private bool transparentBackground;
public bool TransparentBackground
{
get
{
return transparentBackground;
}
set
{
transparentBackground = value;
}
}
public override void Process(Page page, System.IO.Stream output)
{
using (RenderedImage image = Render(page))
{
// The transparent variant is used only when the flag is set and the rendered image is an
// AlphaImage. Otherwise the flag has no effect and the plain image is encoded.
ImageEncoder encoder = new ImageEncoder(TransparentBackground && image is AlphaImage ? ((AlphaImage)image).GetTransparentImage() : image.GetImage());
encoder.Save(output, new RasterSaveOptions(DraneZo.Drawing.ImageFormat.Png));
image.GetImage().Dispose();
}
}
}
/// <summary>
/// Mutable X and Y values. The devices divide them by 72 points per inch, so they act as pixels per
/// inch.
/// </summary>
public sealed class Resolution
{
private int x;
private int y;
public int X
{
get
{
return x;
}
set
{
x = value;
}
}
public int Y
{
get
{
return y;
}
set
{
y = value;
}
}
public Resolution(int value)
{
// One value sets both axes.
y = x = value;
}
public Resolution(int valueX, int valueY)
{
x = valueX;
y = valueY;
}
}
public sealed class TextDevice : PageDevice
{
private TextExtractionOptions options;
private Encoding textEncoding;
public TextExtractionOptions ExtractionOptions
{
get
{
return options;
}
set
{
options = value;
}
}
public Encoding Encoding
{
get
{
return textEncoding;
}
set
{
textEncoding = value;
}
}
public TextDevice(TextExtractionOptions extractionOptions)
{
Initialize(extractionOptions, Encoding.Unicode);
}
/// <summary>
/// Defaults to Pure formatting and Encoding.Unicode, which is UTF-16 little-endian.
/// </summary>
public TextDevice()
{
Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
}
public TextDevice(Encoding encoding)
{
Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
}
public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
{
Initialize(extractionOptions, encoding);
}
private void Initialize(TextExtractionOptions extractionOptions, Encoding encoding)
{
options = extractionOptions;
textEncoding = encoding;
}
public override void Process(Page page, System.IO.Stream output)
{
if (page == null)
{
throw new System.NullReferenceException("page can't be null!");
}
// A fresh absorber per call means that text from pages processed earlier never carries over.
TextAbsorber textAbsorber = new TextAbsorber(options);
textAbsorber.Visit(page);
// GetBytes emits no byte-order mark, so the output holds only the encoded text.
byte[] bytes = textEncoding.GetBytes(textAbsorber.Text);
output.Write(bytes, 0, bytes.Length);
}
}
/// <summary>
/// Chains to the base default constructor, so rendering uses 150 resolution and a width and height
/// of 0.
/// </summary>
public sealed class ThumbnailDevice : ImageDevice
{
private readonly int thumbnailWidth;
private readonly int thumbnailHeight;
public ThumbnailDevice()
{
thumbnailHeight = thumbnailWidth = 200;
}
public ThumbnailDevice(int width, int height)
{
thumbnailWidth = width;
thumbnailHeight = height;
}
public override void Process(Page page, Stream output)
{
using (RenderedImage image = Render(page))
{
using (Bitmap bitmap = image.GetImage().ToBitmap())
{
// Each side is capped on its own, so the aspect ratio is not kept. A 1240x1754 render with 200x200
// limits becomes 200x200, while a 150x100 render stays 150x100.
int imageWidth = ((bitmap.Width > thumbnailWidth) ? thumbnailWidth : bitmap.Width);
int imageHeight = ((bitmap.Height > thumbnailHeight) ? thumbnailHeight : bitmap.Height);
using (System.Drawing.Image thumbnail = bitmap.GetThumbnailImage(imageWidth, imageHeight, null, IntPtr.Zero))
{
// The output is PNG no matter which device settings are used.
thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
}
}
image.GetImage().Dispose();
}
}
}
/// <summary>
/// Repeats the resolution, size and option fields of ImageDevice without deriving from it, and
/// writes every rendered page as a frame of one TIFF.
/// </summary>
public sealed class TiffDevice : DocumentDevice
{
private Resolution outputResolution;
private TiffSettings tiffSettings;
/// <summary>
/// Null unless a constructor receives one; it is passed straight to TiffFrameWriter.
/// </summary>
private IIndexBitmapConverter bitmapConverter;
private int outputWidth;
private int outputHeight;
private FormPresentationMode formPresentationMode;
private RenderingOptions renderingOptions = new RenderingOptions();
public RenderingOptions RenderingOptions
{
get
{
return renderingOptions;
}
set
{
renderingOptions = value;
}
}
public FormPresentationMode FormPresentationMode
{
get
{
return formPresentationMode;
}
set
{
formPresentationMode = value;
}
}
public TiffSettings Settings
{
get
{
return tiffSettings;
}
}
public Resolution Resolution
{
get
{
return outputResolution;
}
}
public int Width
{
get
{
return outputWidth;
}
}
public int Height
{
get
{
return outputHeight;
}
}
public TiffDevice(Resolution resolution)
{
outputResolution = resolution;
tiffSettings = new TiffSettings();
}
public TiffDevice(Resolution resolution, TiffSettings settings)
{
outputResolution = resolution;
tiffSettings = settings;
}
public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
{
outputResolution = resolution;
tiffSettings = settings;
bitmapConverter = converter;
}
public TiffDevice(TiffSettings settings)
{
outputResolution = new Resolution(150);
tiffSettings = settings;
}
public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
{
outputResolution = new Resolution(150);
tiffSettings = settings;
bitmapConverter = converter;
}
public TiffDevice()
{
outputResolution = new Resolution(150);
tiffSettings = new TiffSettings();
}
public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
{
outputWidth = width;
outputHeight = height;
outputResolution = resolution;
tiffSettings = settings;
}
public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
{
outputWidth = width;
outputHeight = height;
outputResolution = resolution;
tiffSettings = settings;
bitmapConverter = converter;
}
public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
{
float width = pageSize.Width;
float height = pageSize.Height;
outputWidth = (int)System.Math.Round((double)(resolution.X * width / 72f));
outputHeight = (int)System.Math.Round((double)(resolution.Y * height / 72f));
outputResolution = resolution;
tiffSettings = settings;
}
public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
{
float width = pageSize.Width;
float height = pageSize.Height;
outputWidth = (int)System.Math.Round((double)(resolution.X * width / 72f));
outputHeight = (int)System.Math.Round((double)(resolution.Y * height / 72f));
outputResolution = resolution;
tiffSettings = settings;
bitmapConverter = converter;
}
/// <summary>
/// Does not use any device state. Both streams must be non-null, and the threshold must lie between
/// 0 and 1 inclusive, or the method throws before anything is read.
/// </summary>
public void BinarizeBradley(System.IO.Stream inputImageStream, System.IO.Stream outputImageStream, double threshold)
{
if (inputImageStream == null)
{
throw new System.ArgumentNullException("inputImageStream");
}
if (outputImageStream == null)
{
throw new System.ArgumentNullException("outputImageStream");
}
if (threshold < 0.0 || threshold > 1.0)
{
throw new PdfException("threshold should be between 0 and 1.");
}
// The stream must hold an image that SelneNo can load. The result is written to the output
// in the format chosen by Save.
using (SelneNo.Image loadedImage = SelneNo.Image.Load(inputImageStream))
{
SelneNo.RasterImage rasterImage = loadedImage as SelneNo.RasterImage;
if (rasterImage == null)
{
throw new PdfException("Input image is not a raster image!");
}
ImageDisposer.Register(rasterImage);
rasterImage.BinarizeBradley(threshold);
rasterImage.Save(outputImageStream);
}
}
/// <summary>
/// Sets the inherited Document property before rendering the inclusive page range.
/// </summary>
public override void Process(Document document, int fromPage, int toPage, System.IO.Stream output)
{
if (document == null)
{
throw new System.NullReferenceException("document can't be null!");
}
Document = document;
RenderPages(document, GetPageNumbers(fromPage, toPage), output);
}
internal void RenderPages(Document document, System.Collections.Generic.IList<int> pageNumbers, System.IO.Stream output)
{
// The writer gets the encoding options built from the current settings. An unknown compression
// value throws before any bytes are written to the output.
// The writer keeps the first frame it gets until it is finished and disposed, so that bitmap is
// released after the writer; every other bitmap is released once handled.
System.Drawing.Bitmap firstFrame = null;
try
{
using (TiffFrameWriter compoundTiffStream = new TiffFrameWriter(output, CreateEncodingOptions(), outputResolution.X, outputResolution.Y, bitmapConverter))
{
try
{
foreach (int pageNumber in pageNumbers)
{
System.Drawing.Bitmap bitmap = null;
// A page that comes back null is skipped without producing a frame.
Page page = document.Pages[pageNumber];
if (page == null)
{
continue;
}
using (RenderedImage image = CreateRenderer(page).Render(out ContextRef pdfRenderingContext))
{
// The cast assumes the renderer returns an AlphaImage; any other type throws InvalidCastException.
bitmap = ((AlphaImage)image).GetImage().ToBitmap();
// The blank check with tolerance 1E-05 runs only when SkipBlankPages is set. The short-circuit
// means the analyzer is not consulted otherwise.
if (!tiffSettings.SkipBlankPages || !pdfRenderingContext.GetAnalyzer().IsBlank(1E-05, bitmap))
{
compoundTiffStream.AddFrame(bitmap);
if (firstFrame == null)
{
firstFrame = bitmap;
}
}
// Skipped pages and every frame after the first are released at once.
if (bitmap != firstFrame)
{
bitmap.Dispose();
}
}
}
}
finally
{
// Runs in a finally block so that the writer is finished even when rendering throws, and before
// the using block disposes it.
compoundTiffStream.Finish();
}
}
}
finally
{
if (firstFrame != null)
{
firstFrame.Dispose();
}
}
}
/// <summary>
/// Both ends are inclusive: 2 and 4 give [2, 3, 4]. When fromPage is greater than toPage the list
/// is empty, and the writer is finished with no frames.
/// </summary>
private System.Collections.Generic.List<int> GetPageNumbers(int fromPage, int toPage)
{
System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
for (int i = fromPage; i <= toPage; i++)
{
list.Add(i);
}
return list;
}
/// <summary>
/// Called when the writer is constructed, before any page is rendered. The 24-bpp branch can
/// therefore switch RenderingOptions in time for the renderers built afterwards.
/// </summary>
private TiffEncodingOptions CreateEncodingOptions()
{
CompressionType compression = tiffSettings.Compression;
TiffCompressionCode compressionType;
switch (compression)
{
case CompressionType.LZW:
compressionType = TiffCompressionCode.Lzw;
break;
case CompressionType.CCITT4:
compressionType = TiffCompressionCode.Ccitt4;
break;
case CompressionType.CCITT3:
compressionType = TiffCompressionCode.Ccitt3;
break;
case CompressionType.RLE:
compressionType = TiffCompressionCode.Rle;
break;
case CompressionType.None:
compressionType = TiffCompressionCode.None;
break;
default:
// An unrecognised compression value throws here, before the writer receives any options.
throw new System.ArgumentOutOfRangeException();
}
PageMargins marginsF = new PageMargins(tiffSettings.Margins.Left, tiffSettings.Margins.Right, tiffSettings.Margins.Top, tiffSettings.Margins.Bottom);
ColorDepthCode bitsPerSample = ColorDepthCode.Default;
// This switch has no default case, so an unrecognised depth leaves ColorDepthCode.Default in
// place.
switch (tiffSettings.Depth)
{
case ColorDepth.Default:
bitsPerSample = ColorDepthCode.Default;
break;
case ColorDepth.Format24bpp:
bitsPerSample = ColorDepthCode.Format24bpp;
// Changes the shared RenderingOptions instance. Nothing here sets the flag back to false, so it
// stays set for later renders.
RenderingOptions.SetForce24Bpp(true);
break;
case ColorDepth.Format1bpp:
bitsPerSample = ColorDepthCode.Format1bppIndexed;
break;
case ColorDepth.Format4bpp:
bitsPerSample = ColorDepthCode.Format4bppIndexed;
break;
case ColorDepth.Format8bpp:
bitsPerSample = ColorDepthCode.Format8bppIndexed;
break;
}
// Converts by underlying numeric value, so the two enums must line up member for member.
ShapeOption shape = (ShapeOption)tiffSettings.Shape;
TiffEncodingOptions options = new TiffEncodingOptions(compressionType, bitsPerSample, marginsF, tiffSettings.SkipBlankPages, shape);
options.SetBrightness(tiffSettings.Brightness);
return options;
}
private PageRenderer CreateRenderer(Page page)
{
// Hands the renderer a fresh Resolution copy and a (0,0) origin. The coordinate type comes from
// the settings, not from a device property.
return new PageRenderer(page, new Point(0.0, 0.0), outputWidth, outputHeight, new Resolution(outputResolution.X, outputResolution.Y), FormPresentationMode, RenderingOptions, tiffSettings.CoordinateType);
}
/// <summary>
/// Writes one page as one TIFF frame.
/// </summary>
public override void Process(Page page, System.IO.Stream output)
{
if (page == null)
{
throw new System.NullReferenceException("page can't be null!");
}
// This writes one page as one frame. SkipBlankPages is not checked here, so even a blank page is
// written. The writer keeps the frame until it is finished and disposed, so the bitmap is released
// after the writer.
Bitmap bitmap = null;
try
{
using (TiffFrameWriter tiffWriter = new TiffFrameWriter(output, CreateEncodingOptions(), outputResolution.X, outputResolution.Y, bitmapConverter))
{
try
{
RenderedImage image = null;
using (image = CreateRenderer(page).Render(out ContextRef pdfRenderingContext))
{
bitmap = ((AlphaImage)image).GetImage().ToBitmap();
tiffWriter.AddFrame(bitmap);
}
}
finally
{
tiffWriter.Finish();
}
}
}
finally
{
if (bitmap != null)
{
bitmap.Dispose();
}
}
}
}
/// <summary>
/// Defaults: no blank skipping, Compression and Depth at their zero enum values, brightness 0.33,
/// CropBox coordinates and zero margins.
/// </summary>
public sealed class TiffSettings
{
private bool skipBlank;
private CompressionType compression;
private ColorDepth depth;
private ShapeType shape;
/// <summary>
/// The reference is readonly, but the Margins object can still be changed. The second constructor
/// keeps the caller's instance, so the caller's later edits show up here. A null argument makes
/// CreateEncodingOptions throw when it reads Margins.Left.
/// </summary>
private readonly Margins pageMargins = new Margins(0, 0, 0, 0);
private float brightness = 0.33f;
private PageCoordinateType coordinateType = PageCoordinateType.CropBox;
public Margins Margins
{
get
{
return pageMargins;
}
}
public bool SkipBlankPages
{
get
{
return skipBlank;
}
set
{
skipBlank = value;
}
}
public CompressionType Compression
{
get
{
return compression;
}
set
{
compression = value;
}
}
public ColorDepth Depth
{
get
{
return depth;
}
set
{
depth = value;
}
}
public ShapeType Shape
{
get
{
return shape;
}
set
{
shape = value;
}
}
public float Brightness
{
get
{
return brightness;
}
set
{
brightness = value;
}
}
public PageCoordinateType CoordinateType
{
get
{
return coordinateType;
}
set
{
coordinateType = value;
}
}
public TiffSettings()
{
pageMargins = new Margins(0, 0, 0, 0);
}
/// <summary>
/// Brightness and CoordinateType keep their field defaults.
/// </summary>
public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
{
compression = compressionType;
depth = colorDepth;
pageMargins = margins;
skipBlank = skipBlankPages;
shape = shapeType;
}
}
}
