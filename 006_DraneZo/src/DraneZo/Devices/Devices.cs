namespace DraneZo.Devices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DraneZo;
    using DraneZo.Text;

    /// <summary>
    /// Device for converting PDF pages to images
    /// </summary>
    public abstract partial class ImageDevice : PageDevice
    {
        /// <summary>
        /// Offset and scale keep these defaults in every constructor except the internal one. Width
        /// and Height stay 0 unless a size or a page size is given.
        /// </summary>
        private readonly Point offset = new Point(0, 0);
        private readonly int widthPixels;
        private readonly int heightPixels;
        private bool resizeCanvas;
        private readonly float scale = 1;
        private readonly Resolution resolution;
        private readonly int bitmapWidth;
        private readonly int bitmapHeight;
        private readonly int bitmapHeightCrop;
        private System.Drawing.Rectangle clip;
        private bool autoAdjustRect;
        private VerticalAlignment verticalAlignment;
        private HorizontalAlignment horizontalAlignment;
        private RenderingOptions options = new RenderingOptions();
        private FormPresentationMode formPresentationMode;
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Device uses default settings for size 
        /// and resolution values
        /// </summary>
        public ImageDevice()
        {
            // With no resolution given, pages render at 150 dpi on both axes.
            this.resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="resolution">Resolution settings</param>
        public ImageDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        /// <summary>
        /// Creates a device for converting PDF pages to images
        /// </summary>
        /// <param name="width">Width of image page</param>
        /// <param name="height">Height of image page</param>
        /// <param name="resolution">Resolution of image</param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            this.widthPixels = width;
            this.heightPixels = height;
            this.resolution = resolution;
        }

        /// <summary>
        /// Creates a device for converting PDF pages to images
        /// </summary>
        /// <param name="pageSize">
        /// The relation between size of image and its
        /// resolution is defined by dpi value in resolution parameter.
        /// Note that result depends on video adapter settings.
        /// To get the more predictable results you can use
        /// Adjust method to adapt rendering results to available paper
        /// </param>
        /// <param name="resolution">Adjusts Image quality.
        /// The better quality the bigger image size.
        /// To be independent from your video adapter set dpi
        /// to 72</param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Page size is taken in 1/72-inch units, so pixels = dpi * size / 72. For example, 595
            // x 842 at 150 dpi gives 1239.58 x 1754.17, which rounds to 1240 x 1754. Math.Round
            // sends exact halves to the even neighbour.
            this.widthPixels = (int)System.Math.Round((resolution.X * width) / 72);
            this.heightPixels = (int)System.Math.Round((resolution.Y * height) / 72);
            this.resolution = resolution;
        }

        /// <summary>
        /// The pixel sizes go to the bitmap fields here, not to Width and Height, which stay 0.
        /// Clip, scale, s and the alignments reach the renderer only through the RenderPage
        /// overload that takes a Graphics.
        /// </summary>
        internal ImageDevice(Point offset, int widthPixels, int heightPixels, System.Drawing.Rectangle clip, float scale, Resolution resolution, int s, bool autoAdjustRect, VerticalAlignment v, HorizontalAlignment h, bool resizeCanvas)
        {
            this.autoAdjustRect = autoAdjustRect;
            this.offset = offset;
            this.resolution = resolution;
            this.scale = scale;
            this.bitmapWidth = widthPixels;
            this.bitmapHeight = heightPixels;
            this.bitmapHeightCrop = s;
            this.clip = clip;
            this.resizeCanvas = resizeCanvas;
            this.verticalAlignment = v;
            this.horizontalAlignment = h;
        }

        /// <summary>
        /// Gets or sets the coordinate type
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get
            {
                return this.coordinateType;
            }

            set
            {
                this.coordinateType = value;
            }
        }

        /// <summary>
        /// Gets or sets RenderingOptions
        /// </summary>
        public RenderingOptions RenderingOptions
        {
            get
            {
                return this.options;
            }

            set
            {
                this.options = value;
            }
        }

        /// <summary>
        /// Gets or sets FormPresentationMode
        /// </summary>
        public FormPresentationMode FormPresentationMode
        {
            get
            {
                return this.formPresentationMode;
            }

            set
            {
                this.formPresentationMode = value;
            }
        }

        /// <summary>
        /// Gets the image resolution
        /// </summary>
        public Resolution Resolution => this.resolution;
        /// <summary>
        /// Gets the image width
        /// </summary>
        public int Width => this.widthPixels;
        /// <summary>
        /// Gets the image height
        /// </summary>
        public int Height => this.heightPixels;

        /// <summary>
        /// This overload passes only offset, size, resolution, presentation mode, options and
        /// coordinate type. Clip, scale, alignment and bitmap sizes from the internal constructor
        /// are not used.
        /// </summary>
        internal IGraphicsContext6 RenderPage(DraneZo.Page page)
        {
            // A null page is rejected before any renderer is built.
            if (page == null)
            {
                throw new NullReferenceException("page");
            }

            return new PageRenderer(page, this.offset, this.Width, this.Height, this.Resolution, this.FormPresentationMode, this.RenderingOptions, this.coordinateType).Convert();
        }

        internal IGraphicsContext6 RenderPage(DraneZo.Page page, System.Drawing.Graphics dummyGraphic)
        {
            if (page == null)
            {
                throw new NullReferenceException("page");
            }

            // The argument order must match the PageRenderer overload exactly. Several
            // neighbouring arguments are ints or bools, so a swap would still compile.
            return new PageRenderer(page, this.offset, this.Width, this.Height, this.bitmapWidth, this.bitmapHeight, this.clip,
                                     this.scale, this.Resolution, this.bitmapHeightCrop, dummyGraphic, this.autoAdjustRect, this.verticalAlignment, this.horizontalAlignment, this.resizeCanvas, this.FormPresentationMode, this.RenderingOptions, this.coordinateType).Convert();
        }

        /// <summary>
        /// Returns an image object of the page in jpeg format
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <returns>Image object</returns>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_GetBitmap" lang="cs" />
        /// </example>
        public System.Drawing.Bitmap GetBitmap(Page page)
        {
            System.Drawing.Bitmap b = null;

            // The render context is disposed when this block ends. The returned bitmap belongs to
            // the caller, who must dispose it.
            using (var image = this.RenderPage(page))
            {
                b = image.GetImage().ToBitmap();
            }

            return b;
        }
    }

    /// <summary>
    /// Device for converting PDF pages to jpeg images
    /// </summary>
    public sealed class JpegDevice : ImageDevice
    {
        /// <summary>
        /// Quality is 100 unless a constructor sets it.
        /// </summary>
        private int quality = 100;

        /// <summary>
        /// Device uses default settings for size and resolution values
        /// </summary>
        public JpegDevice()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class.
        /// </summary>
        /// <param name="resolution">Resolution settings</param>
        public JpegDevice(Resolution resolution) : base(resolution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class.
        /// </summary>
        /// <param name="quality">Jpeg quality</param>
        public JpegDevice(int quality)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class.
        /// </summary>
        /// <param name="resolution">Resolution settings</param>
        /// <param name="quality">Jpeg quality</param>
        public JpegDevice(Resolution resolution, int quality) : base(resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Creates a device for converting PDF pages to jpeg images
        /// </summary>
        /// <param name="width">Width of image page</param>
        /// <param name="height">Height of image page</param>
        public JpegDevice(int width, int height) : base(width, height, new Resolution(150))
        {
        }

        /// <summary>
        /// Creates a device for converting PDF pages to jpeg images
        /// </summary>
        /// <param name="pageSize">
        /// The relation between size of image and its
        /// resolution is defined by dpi value in resolution paramater.
        /// Note that result depends on video adapter settings.
        /// To get the more predictable results you can use
        /// Adjust method to adapt rendering results to available paper
        /// </param>
        public JpegDevice(PageSize pageSize) : base(pageSize, new Resolution(150))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class.
        /// </summary>
        /// <param name="width">Width of stream</param>
        /// <param name="height">Height of stream</param>
        /// <param name="resolution">Resolution settings</param>
        /// <param name="quality">Jpeg quality</param>
        public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Creates a device for converting PDF pages to jpeg images
        /// </summary>
        /// <param name="pageSize">The size of paper for the image</param>
        /// <param name="resolution">Image resolution</param>
        /// <param name="quality">Jpeg image quality</param>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Converts a PDF page to a jpeg image and saves it to the output stream
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <param name="output">Output stream</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_DeviceProcess" lang="cs" />
        /// </example>
        public override void Process(Page page, Stream output)
        {
            using (var image = this.RenderPage(page))
            {
                ImageEncoder saver = new ImageEncoder(image.GetImage());
                // The cast to byte keeps only the low 8 bits in an unchecked context, so a quality
                // of 300 arrives as 44. Only values from 0 to 255 pass unchanged.
                saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)this.quality));
                // This runs after Save returns, so the encoder has finished with the image before
                // it is released. The context itself is disposed afterwards by the using block.
                image.GetImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Defines image margins for device
    /// </summary>
    public sealed partial class Margins
    {
        /// <summary>
        /// These are plain integer margins with no checks, so negative values are accepted and
        /// passed on as given.
        /// </summary>
        private int left;
        private int right;
        private int top;
        private int bottom;

        /// <summary>
        /// Initializes a new instance of the <see cref="Margins"/> class.
        /// </summary>
        /// <param name="left">Left margins</param>
        /// <param name="right">Right margins</param>
        /// <param name="top">Top margins</param>
        /// <param name="bottom">Bottom margins</param>
        public Margins(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>
        /// Gets or sets the left margin
        /// </summary>
        public int Left
        {
            get
            {
                return this.left;
            }

            set
            {
                this.left = value;
            }
        }

        /// <summary>
        /// Gets or sets the right margin
        /// </summary>
        public int Right
        {
            get
            {
                return this.right;
            }

            set
            {
                this.right = value;
            }
        }

        /// <summary>
        /// Gets or sets the top margin
        /// </summary>
        public int Top
        {
            get
            {
                return this.top;
            }

            set
            {
                this.top = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin
        /// </summary>
        public int Bottom
        {
            get
            {
                return this.bottom;
            }

            set
            {
                this.bottom = value;
            }
        }
    }

    /// <summary>
    /// Abstract base page device class. This class must be inherited by
    /// the classes that implements conversion of some PDF page contents
    /// to some device
    /// </summary>
    public abstract class PageDevice : Device
    {
        /// <summary>
        /// Converts the page specified in a MediaBox to an output format and save the result in the output stream
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <param name="output">Output stream</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_DeviceProcess" lang="cs" />
        /// </example>
        public abstract void Process(Page page, Stream output);

        /// <summary>
        /// Converts the page specified in a MediaBox to an output format and save the result in the file specified in an <paramref name="outputFileName"/> argument
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <param name="outputFileName">Output file name</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_DeviceProcess" lang="cs" />
        /// </example>
        public void Process(Page page, string outputFileName)
        {
            // FileMode.Create truncates an existing file of the same name. The stream is closed
            // even when processing throws, which can leave an empty or partial file behind.
            using (FileStream stream = new FileStream(outputFileName, FileMode.Create))
            {
                // This calls the stream overload of the concrete device.
                this.Process(page, stream);
            }
        }

        /// <summary>
        /// Does nothing by default. Only devices that override it draw into the given Graphics.
        /// </summary>
        internal virtual void RenderToGraphics(Page page, System.Drawing.Graphics graphics)
        {
        }
    }

    /// <summary>
    /// Device for converting PDF pages to png images
    /// </summary>
    public sealed class PngDevice : ImageDevice
    {
        /// <summary>
        /// False by default, so PNG output is opaque unless this is set.
        /// </summary>
        private bool transparentBackground;

        /// <summary>
        /// Gets or sets transparent image backgound
        /// </summary>
        public bool TransparentBackground
        {
            get
            {
                return this.transparentBackground;
            }

            set
            {
                this.transparentBackground = value;
            }
        }

        /// <summary>
        /// Converts a PDF page to a png image and saves it to the output stream
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <param name="output">Output stream</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_DeviceProcess" lang="cs" />
        /// </example>
        public override void Process(Page page, Stream output)
        {
            using (var image = RenderPage(page))
            {
                // Transparency is applied only when the render result is an IRenderedBitmap. For
                // any other result the flag has no effect and the plain image is written.
                ImageEncoder saver = new ImageEncoder((this.TransparentBackground && (image is IRenderedBitmap)) ? ((IRenderedBitmap)image).GetWhiteTransparentImage() : image.GetImage());
                saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Png));
                // Same release order as in JpegDevice: after Save, and before the context is
                // disposed.
                image.GetImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Defines device resolution
    /// </summary>
    public sealed class Resolution
    {
        private int valueX;
        private int valueY;

        /// <summary>
        /// Device uses default settings for resolution values
        /// </summary>
        public Resolution(int value)
        {
            // One value sets both axes, so new Resolution(150) matches new Resolution(150, 150).
            this.valueY = this.valueX = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution"/> class.
        /// </summary>
        /// <param name="valueX">Image resolution</param>
        /// <param name="valueY">Image resolution</param>
        public Resolution(int valueX, int valueY)
        {
            this.valueX = valueX;
            this.valueY = valueY;
        }

        /// <summary>
        /// Gets or sets the value of X resolution
        /// </summary>
        public int X
        {
            get
            {
                return this.valueX;
            }

            set
            {
                this.valueX = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of Y resolution
        /// </summary>
        public int Y
        {
            get
            {
                return this.valueY;
            }

            set
            {
                this.valueY = value;
            }
        }
    }

    /// <summary>
    /// Converts PDF page to text format
    /// </summary>
    public sealed class TextDevice : PageDevice
    {
        /// <summary>
        /// Both fields are set only through Initialize, so each holds whatever the chosen
        /// constructor passed in.
        /// </summary>
        private TextExtractionOptions extractionOptions;
        private System.Text.Encoding encoding;

        /// <summary>
        /// Initializes a new instance of TextDevice class
        /// </summary>
        /// <param name="extractionOptions">Options of text extraction</param>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character in the Basic
            // Multilingual Plane.
            Initialize(extractionOptions, System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of TextDevice class
        /// </summary>
        public TextDevice()
        {
            // Pure formatting mode is used when no extraction options are given.
            Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of TextDevice class
        /// </summary>
        /// <param name="encoding">Encoding for serialized text output</param>
        public TextDevice(System.Text.Encoding encoding)
        {
            Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of TextDevice class
        /// </summary>
        /// <param name="extractionOptions">Options of text extraction</param>
        /// <param name="encoding">Encoding for serialized text output</param>
        public TextDevice(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
        {
            Initialize(extractionOptions, encoding);
        }

        private void Initialize(TextExtractionOptions options, System.Text.Encoding textEncoding)
        {
            this.extractionOptions = options;
            this.encoding = textEncoding;
        }

        /// <summary>
        /// Gets or sets <see cref="TextExtractionOptions">options</see> for text extraction
        /// </summary>
        public TextExtractionOptions ExtractionOptions
        {
            get
            {
                return this.extractionOptions;
            }

            set
            {
                this.extractionOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets Encoding
        /// </summary>
        public System.Text.Encoding Encoding
        {
            get
            {
                return this.encoding;
            }

            set
            {
                this.encoding = value;
            }
        }

        /// <summary>
        /// Processes the page and extract text from it to output stream
        /// </summary>
        /// <param name="page">Instance of <see cref="Page">Page</see> object</param>
        /// <param name="output">Instance of <see cref="Stream">Stream</see> object</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\Rendering\RenderingToText.cs" region="Sample_TextDevice_Process" lang="cs" />
        /// </example>
        public override void Process(Page page, Stream output)
        {
            // Only the page is checked here.
            if (page == null)
            {
                throw new NullReferenceException("page");
            }

            // A new absorber is created on every call, so no text carries over from an earlier
            // page.
            TextAbsorber ta = new TextAbsorber(this.extractionOptions);
            ta.Visit(page);
            // GetBytes writes no byte-order mark, so by default the stream receives raw UTF-16
            // bytes and the reader must know the encoding. The whole page text is held in memory
            // at once.
            byte[] data = this.encoding.GetBytes(ta.Text);
            // The stream is neither flushed nor closed. The caller owns it and can write several
            // pages into it in turn.
            output.Write(data, 0, data.Length);
        }
    }

    /// <summary>
    /// Converts a PDF page to a png thumbnail image
    /// </summary>
    public sealed class ThumbnailDevice : ImageDevice
    {
        /// <summary>
        /// These are upper bounds for the thumbnail in pixels. The page itself renders with the
        /// base defaults, at 150 dpi.
        /// </summary>
        private readonly int width;
        private readonly int height;

        /// <summary>
        /// Initializes a new instance of the ThumbnailDevice class
        /// </summary>
        public ThumbnailDevice()
        {
            // The default bound is 200 x 200 pixels.
            this.width = 200;
            this.height = 200;
        }

        /// <summary>
        /// Initializes a new instance of the ThumbnailDevice class
        /// </summary>
        /// <param name="width">Sets the thumbnail width</param>
        /// <param name="height">Sets the thumbnail height</param>
        public ThumbnailDevice(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Converts a PDF page to a png thumbnail image and saves it in the output stream
        /// </summary>
        /// <param name="page">PDF page</param>
        /// <param name="output">Output stream</param>
        /// <example>
        /// <para><strong>Sample Code</strong></para>
        /// <code source="..\ClassLibraryExamples\Pdf\RenderingImageDevice.cs" region="Sample_DeviceProcess" lang="cs" />
        /// </example>
        public override void Process(Page page, Stream output)
        {
            using (var image = RenderPage(page))
            {
                using (System.Drawing.Bitmap b = image.GetImage().ToBitmap())
                {
                    // Each side is capped on its own and never enlarged, so the aspect ratio is not
                    // kept. A 1275 x 1650 render with a 200 x 200 bound gives 200 x 200, while a 150 x
                    // 100 render stays 150 x 100.
                    int w = (b.Width > this.width) ? this.width : b.Width;
                    int h = (b.Height > this.height) ? this.height : b.Height;

                    // No abort callback is used, so null and IntPtr.Zero fill the callback parameters
                    // of GetThumbnailImage.
                    using (System.Drawing.Image thumb = b.GetThumbnailImage(w, h, null, IntPtr.Zero))
                    {
                        thumb.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }

                image.GetImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Device generates a single TIFF file that contains one or more pages, that are the PDF file pages. To generate multiple TIFF files from a PDF file
    /// use the ImageDevice.
    /// </summary>
    public sealed class TiffDevice : DocumentDevice
    {
        /// <summary>
        /// Width and height stay 0 unless a size or page-size constructor sets them. The converter
        /// stays null unless one is supplied.
        /// </summary>
        private Resolution resolution;
        private TiffSettings settings;
        private IIndexBitmapConverter converter;
        private readonly int width;
        private readonly int height;
        private FormPresentationMode formPresentationMode;
        private RenderingOptions options = new RenderingOptions();

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="resolution">Sets the device resolution</param>
        public TiffDevice(Resolution resolution)
        {
            this.resolution = resolution;
            this.settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        /// <param name="converter">Sets the device IndexBitmapConverter</param>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="settings">Sets the device parameters</param>
        public TiffDevice(TiffSettings settings)
        {
            // Without a resolution, 150 dpi is used, as in ImageDevice.
            this.resolution = new Resolution(150);
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="settings">Sets the device parameters</param>
        /// <param name="converter">Sets the device IndexBitmapConverter</param>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = new Resolution(150);
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        public TiffDevice()
        {
            this.resolution = new Resolution(150);
            this.settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="width">Sets the device width</param>
        /// <param name="height">Sets the device height</param>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="width">Sets the device width</param>
        /// <param name="height">Sets the device height</param>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        /// <param name="converter">Sets the device IndexBitmapConverter</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="pageSize">Page size</param>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Same rule as ImageDevice: pixels = dpi * size / 72. For example, 612 at 200 dpi
            // gives exactly 1700.
            this.width = (int)System.Math.Round((resolution.X * width) / 72);
            this.height = (int)System.Math.Round((resolution.Y * height) / 72);
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the TiffDevice class
        /// </summary>
        /// <param name="pageSize">Page size</param>
        /// <param name="resolution">Sets the device resolution</param>
        /// <param name="settings">Sets the device parameters</param>
        /// <param name="converter">Sets the device IndexBitmapConverter</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            this.width = (int)System.Math.Round((resolution.X * width) / 72);
            this.height = (int)System.Math.Round((resolution.Y * height) / 72);
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Gets or sets RenderingOptions
        /// </summary>
        public RenderingOptions RenderingOptions
        {
            get
            {
                return this.options;
            }

            set
            {
                this.options = value;
            }
        }

        /// <summary>
        /// Gets or sets FormPresentationMode
        /// </summary>
        public FormPresentationMode FormPresentationMode
        {
            get
            {
                return this.formPresentationMode;
            }

            set
            {
                this.formPresentationMode = value;
            }
        }

        /// <summary>
        /// Gets the TIFF settings
        /// </summary>
        public TiffSettings Settings => this.settings;
        /// <summary>
        /// Gets the device resolution
        /// </summary>
        public Resolution Resolution => this.resolution;
        /// <summary>
        /// Applies the adaptive Bradley binarization algorithm
        /// </summary>
        /// <param name="inputImageStream">Stream with input image</param>
        /// <param name="outputImageStream">Stream for save result</param>
        /// <param name="threshold">Threshold value from 0.0f to 1.0f</param>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            // Both streams are checked before anything is loaded, so nothing is read when an
            // argument is null.
            if (inputImageStream == null)
            {
                throw new ArgumentNullException("inputImageStream");
            }

            if (outputImageStream == null)
            {
                throw new ArgumentNullException("outputImageStream");
            }

            // Both bounds are inclusive, so 0 and 1 are accepted.
            if (threshold < 0.0f || threshold > 1.0f)
            {
                throw new PdfException("Argument value should be in the range between 0.0f and 1.0f.");
            }

            // SelneNo detects the format from the stream content. The loaded image is
            // disposed when the block ends, and both streams are left open.
            using (var loaded = SelneNo.Image.Load(inputImageStream))
            {
                var image = loaded as SelneNo.RasterImage;
                if (image == null)
                {
                    throw new PdfException("Input image is not a raster image!");
                }
                RasterReleaser.Apply(image);
                // Binarization changes the image in place. It must run before Save so that the
                // binarized pixels are what gets written.
                image.BinarizeBradley(threshold);
                image.Save(outputImageStream);
            }
        }

        /// <summary>
        /// Processes the PDF file and save the results to a stream.
        /// </summary>
        /// <param name="document">PDF document to process</param>
        /// <param name="fromPage">The starting document page.</param>
        /// <param name="toPage">The ending document page.</param>
        /// <param name="output">Stream for save result</param>
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (document == null)
            {
                throw new NullReferenceException("document");
            }

            this.Document = document;
            // Both page numbers are inclusive. If fromPage is greater than toPage, the list is
            // empty and a TIFF with no frames is still finished.
            this.WritePages(document, this.GetPageRange(fromPage, toPage), output);
        }

        internal void WritePages(Document doc, IList<int> pageNumbers, Stream output)
        {
            // This must run before any page is rendered. For 24-bit depth it also switches
            // RenderingOptions to text as shapes, and GetPageBitmap then passes those options on.
            var imageOptions = this.CreateImageOptions();

            System.Drawing.Bitmap bitmap = null;
            IGraphicsContext6 image = null;
            // The writer keeps the first frame it gets until it is finished and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            System.Drawing.Bitmap firstFrame = null;
            try
            {
            using (var tiffCreator = new TiffFrameWriter(output, imageOptions, this.resolution.X, this.resolution.Y, this.converter))
            {
                try
                {
                    foreach (var pageIndex in pageNumbers)
                    {
                        // Reset on every pass so a skipped or failed page does not leave the
                        // previous page's bitmap in this variable.
                        bitmap = null;
                        var page = doc.Pages[pageIndex];
                        // Missing pages are skipped without error and produce no frame.
                        if (page == null)
                        {
                            continue;
                        }

                        using (image = this.GetPageBitmap(page).Convert(out RenderInfo renderInfo))
                        {
                            bitmap = image.GetImage().ToBitmap();
                            // With blank skipping on, a page whose colour is uniform within 1e-05
                            // is left out. The frame count can therefore be lower than the page
                            // count, even zero.
                            if (!this.settings.SkipBlankPages ||
                                !renderInfo.GetPageColor().IsUniform(1e-05, bitmap))
                            {
                                // Frames are added in the order of pageNumbers.
                                tiffCreator.AddFrame(bitmap);
                                if (firstFrame == null)
                                {
                                    firstFrame = bitmap;
                                }
                            }
                            if (bitmap != firstFrame)
                            {
                                bitmap.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    // Finish runs even when a page fails, so frames already added are finalized.
                    // It runs before the using block disposes the writer.
                    tiffCreator.Finish();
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
        /// The range is inclusive: 3 to 5 yields 3, 4 and 5. There is no check against the
        /// document's page count.
        /// </summary>
        private List<int> GetPageRange(int start, int end)
        {
            List<int> pageNumbers = new List<int>();
            for (int pageIndex = start; pageIndex <= end; pageIndex++)
            {
                pageNumbers.Add(pageIndex);
            }

            return pageNumbers;
        }

        /// <summary>
        /// Builds encoder options from the TIFF settings on every Process call, so settings changed
        /// between calls take effect on the next call.
        /// </summary>
        private TiffEncodingOptions CreateImageOptions()
        {
            TiffCompressionMethod expectedFormat;
            switch (this.settings.Compression)
            {
                case CompressionType.LZW:
                    expectedFormat = TiffCompressionMethod.Lzw;
                    break;
                case CompressionType.CCITT4:
                    expectedFormat = TiffCompressionMethod.CcittFax4;
                    break;
                case CompressionType.CCITT3:
                    expectedFormat = TiffCompressionMethod.CcittFax3;
                    break;
                case CompressionType.RLE:
                    expectedFormat = TiffCompressionMethod.Rle;
                    break;
                case CompressionType.None:
                    expectedFormat = TiffCompressionMethod.None;
                    break;
                // Any compression value outside the five cases, such as an int cast to the enum,
                // throws here before any output is written.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Margins are copied value by value, so later changes to settings.Margins do not
            // affect options already built.
            ImageMargins margin = new ImageMargins(this.settings.Margins.Left, this.settings.Margins.Right, this.settings.Margins.Top, this.settings.Margins.Bottom);
            TiffPixelFormat pixelFormat = default(TiffPixelFormat);
            // There is no default branch. A depth outside these cases leaves pixelFormat at
            // default(TiffPixelFormat).
            switch (this.settings.Depth)
            {
                case ColorDepth.Default:
                    pixelFormat = TiffPixelFormat.Undefined;
                    break;
                case ColorDepth.Format24bpp:
                    pixelFormat = TiffPixelFormat.Format24bppRgb;
                    // This changes the device's own RenderingOptions object. The change stays
                    // after this call, even if Depth is later set to another value.
                    this.RenderingOptions.SetTextAlwaysAsShape(true);
                    break;
                case ColorDepth.Format1bpp:
                    pixelFormat = TiffPixelFormat.Format1bppIndexed;
                    break;
                case ColorDepth.Format4bpp:
                    pixelFormat = TiffPixelFormat.Format4bppIndexed;
                    break;
                case ColorDepth.Format8bpp:
                    pixelFormat = TiffPixelFormat.Format8bppIndexed;
                    break;
            }

            // The cast relies on ShapeType and ImageShape sharing the same underlying values.
            ImageShape shape = (ImageShape)this.settings.Shape;
            // SkipBlankPages is passed to the encoder as well as checked in WritePages.
            var imageOptions = new TiffEncodingOptions(expectedFormat, pixelFormat, margin, this.settings.SkipBlankPages, shape);
            // Brightness is passed on unchanged. TiffSettings sets it to 0.33 by default.
            imageOptions.SetBrightness(this.settings.Brightness);

            return imageOptions;
        }

        private PageRenderer GetPageBitmap(Page page)
        {
            var offset = new Point(0, 0);
            // This is 0 when no size was given to the constructor.
            int widthPixels = this.width;
            int heightPixels = this.height;

            // A new Resolution is built, so the renderer does not share the device's instance. The
            // coordinate type comes from the TIFF settings, not from the device.
            return new PageRenderer(
                page, offset, widthPixels, heightPixels,
                new Resolution(this.resolution.X, this.resolution.Y),
                this.FormPresentationMode, this.RenderingOptions, this.settings.CoordinateType);
        }

        /// <summary>
        /// Processes the page and save the results to a stream.
        /// </summary>
        /// <param name="page">Page of document to process</param>
        /// <param name="output">Stream for save result</param>
        public override void Process(Page page, Stream output)
        {
            if (page == null)
            {
                throw new NullReferenceException("page");
            }

            // Options are built before rendering, for the same reason as in WritePages.
            var imageOptions = this.CreateImageOptions();

            TiffFrameWriter tiffCreator = null;
            System.Drawing.Bitmap bitmap = null;
            IGraphicsContext6 image = null;
            {
                tiffCreator = new TiffFrameWriter(output, imageOptions, this.resolution.X, this.resolution.Y, this.converter);
                try
                {
                    try
                    {
                        // This overload always writes the page as a single frame. SkipBlankPages
                        // is not checked, so a blank page is still written.
                        bitmap = null;
                        var pageConverter = this.GetPageBitmap(page);
                        using (image = pageConverter.Convert(out RenderInfo renderInfo))
                        {
                            bitmap = image.GetImage().ToBitmap();
                            tiffCreator.AddFrame(bitmap);
                        }
                    }
                    finally
                    {
                        // Finish runs before Dispose, even when rendering fails, so the writer is
                        // always finalized and then released.
                        tiffCreator.Finish();
                    }
                }
                finally
                {
                    tiffCreator?.Dispose();
                    // The writer keeps the frame until it is disposed, so the bitmap is released
                    // after it.
                    bitmap?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the Device image width.
        /// </summary>
        public int Width => this.width;
        /// <summary>
        /// Gets the Device image height.
        /// </summary>
        public int Height => this.height;
    }

    /// <summary>
    /// Represent TIFF settings
    /// </summary>
    public sealed class TiffSettings
    {
        private readonly Margins margins = new Margins(0, 0, 0, 0);
        private bool skipBlankPages;
        private CompressionType compressionType;
        private ColorDepth colorDepth;
        private ShapeType shapeType;
        /// <summary>
        /// 0.33 unless changed through Brightness.
        /// </summary>
        private float brightness = 0.33f;
        /// <summary>
        /// CropBox is the default coordinate type, the same as in ImageDevice.
        /// </summary>
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initialize a new instance of the TiffSettings class
        /// </summary>
        public TiffSettings()
        {
            this.margins = new Margins();
        }

        /// <summary>
        /// Initialize a new instance of the TiffSettings class
        /// </summary>
        /// <param name="compressionType">Compression type for image</param>
        /// <param name="colorDepth">Color depth for image</param>
        /// <param name="margins">Image margins</param>
        /// <param name="skipBlankPages">True to skip blank pages; false to save all pages</param>
        /// <param name="shapeType">Shape type</param>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            this.compressionType = compressionType;
            this.colorDepth = colorDepth;
            // The given Margins instance is kept, not copied, so later changes to it show through
            // these settings.
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            this.shapeType = shapeType;
        }

        /// <summary>
        /// Gets the image margins
        /// </summary>
        public Margins Margins => this.margins;
        /// <summary>
        /// Gets or sets a value indicating whether to skip blank pages
        /// </summary>
        public bool SkipBlankPages
        {
            get
            {
                return this.skipBlankPages;
            }

            set
            {
                this.skipBlankPages = value;
            }
        }

        /// <summary>
        /// Gets or sets the compression type of the image
        /// </summary>
        public CompressionType Compression
        {
            get
            {
                return this.compressionType;
            }

            set
            {
                this.compressionType = value;
            }
        }

        /// <summary>
        /// Gets or sets the color depth of the image
        /// </summary>
        public ColorDepth Depth
        {
            get
            {
                return this.colorDepth;
            }

            set
            {
                this.colorDepth = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape of the image
        /// </summary>
        public ShapeType Shape
        {
            get
            {
                return this.shapeType;
            }

            set
            {
                this.shapeType = value;
            }
        }

        /// <summary>
        /// Tiff 1-bit image brightness optimization coefficient.
        /// </summary>
        public float Brightness
        {
            get
            {
                return this.brightness;
            }

            set
            {
                this.brightness = value;
            }
        }

        /// <summary>
        /// Gets or sets the coordinate type
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get
            {
                return this.coordinateType;
            }

            set
            {
                this.coordinateType = value;
            }
        }
    }
}
