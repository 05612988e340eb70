using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the Gif device which can be used to convert PDF document's pages to Gif Images.
    /// </summary>
    public sealed class GifDevice : ImageDevice
    {
        ///<inheritdoc />
        public override void Process(Page page, Stream output)
        {
            using (var drawing = CreateRenderer(page))
            {
                ImageWriter converter = new ImageWriter(drawing.GetRasterImage());
                converter.Save(output, new FormatSaveOptions(DraneZo.Drawing.ImageFormat.Gif));
                // The raster image is disposed here, before the using block disposes the render
                // result itself.
                drawing.GetRasterImage().Dispose();
            }
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents Pdf Page Image Device.
    /// </summary>
    public abstract class ImageDevice : PageDevice
    {
        private readonly int width;
        private readonly int height;
        private bool transparentBackground;
        private readonly Resolution resolution;
        private readonly int x;
        private readonly int y;
        private readonly int rotation;
        private System.Drawing.Rectangle drawingRectangle;
        private bool parentDocumentIsResized;
        private VerticalAlignment verticalAlignment;
        private HorizontalAlignment horizontalAlignment;
        private readonly Point location = new Point(0, 0);
        private readonly float pageScale = 1;
        RenderingOptions renderingOptions = new RenderingOptions();
        PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        public ImageDevice()
        {
            // Width and height stay 0 with this constructor.
            this.resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        public ImageDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="resolution">The resolution.</param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="resolution">The resolution.</param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;

            // Page size is in points, 72 to the inch, so pixels = dpi × points / 72. A4 at 150
            // dpi: 150 × 595 / 72 = 1239.58, giving 1240 wide, and 150 × 842 / 72 = 1754.17,
            // giving 1754 high. Math.Round sends exact halves to the even neighbour, so a .5
            // result can round down.
            this.width = (int)Math.Round((resolution.X * width)/(72));
            this.height = (int)Math.Round((resolution.Y * height)/(72));
            this.resolution = resolution;
        }

        /// <summary>
        /// These values feed the Graphics overload of CreateRenderer. Width and height stay 0 with
        /// this constructor.
        /// </summary>
        internal ImageDevice(
            Point location, int x, int y,
            System.Drawing.Rectangle drawingRectangle, float pageScale,
            Resolution resolution,
            int rotation, bool transparentBackground,
            VerticalAlignment verticalAlignment,
            HorizontalAlignment horizontalAlignment, 
            bool parentDocumentIsResized)
        {
            this.transparentBackground = transparentBackground;
            this.location = location;
            this.resolution = resolution;
            this.pageScale = pageScale;
            this.x = x;
            this.y = y;
            this.rotation = rotation;
            this.drawingRectangle = drawingRectangle;
            this.parentDocumentIsResized = parentDocumentIsResized;
            this.verticalAlignment = verticalAlignment;
            this.horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Specifies which PDF page sizes are used during rendering and exported images.
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get
            {
                return coordinateType;
            }

            set
            {
                this.coordinateType = value;
            }
        }

        /// <summary>
        /// Gets or sets the rendering options.
        /// </summary>
        /// <value>The rendering options.</value>
        public RenderingOptions RenderingOptions
        {
            get
            {
                return renderingOptions;
            }

            set
            {
                this.renderingOptions = value;
            }
        }

        FormPresentationMode formPresentationMode;

        /// <summary>
        /// Specifies the exact form presentation mode. 
        /// By default the property value is set in <see cref="DraneZo.FormPresentationMode.Normal"/> form presentation mode. 
        /// To include form annotations for editing, the property value should be set to <see cref="DraneZo.FormPresentationMode.Editable"/>
        /// </summary>
        /// <value>The form presentation mode.</value>
        public FormPresentationMode FormPresentationMode
        {
            get
            {
                return formPresentationMode;
            }

            set
            {
                this.formPresentationMode = value;
            }
        }

        /// <summary>
        /// Gets the resolution.
        /// </summary>
        /// <value>The resolution.</value>
        public Resolution Resolution
        {
            get
            {
                return resolution;
            }
        }

        /// <summary>
        /// Gets the width of the image in pixels.
        /// </summary>
        /// <value>The width of the image in pixels.</value>
        public int Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// Gets the height of the image in pixels.
        /// </summary>
        /// <value>The height of the image in pixels.</value>
        public int Height
        {
            get
            {
                return this.height;
            }
        }

        internal RenderResult CreateRenderer(Page page)
        {
            // A null page raises NullReferenceException, not ArgumentNullException, so code that
            // catches it must expect that type. TextDevice and TiffDevice behave the same way.
            if (page==null)
                throw new NullReferenceException(ResourceStrings.GetText(-924242545));
            // This overload passes only location, size, resolution, form mode, rendering options
            // and coordinate type. Offsets, drawing rectangle, scale, rotation, transparency and
            // alignment reach the renderer only through the Graphics overload.
            PageRenderer renderer = new PageRenderer(page, this.location, this.Width, this.Height, this.Resolution, this.FormPresentationMode,this.RenderingOptions, this.coordinateType);
            RenderResult drawing = renderer.Render();
            return drawing;
        }

        internal RenderResult CreateRenderer(Page page, System.Drawing.Graphics graphics)
        {
            if (page == null)
                throw new NullReferenceException(ResourceStrings.GetText(-924242545));
            PageRenderer renderer = new PageRenderer(page, 
                this.location, this.Width, this.Height,
                this.x, this.y, this.drawingRectangle, 
                this.pageScale, this.Resolution, this.rotation, graphics,
                this.transparentBackground, this.verticalAlignment, this.horizontalAlignment, this.parentDocumentIsResized,
                this.FormPresentationMode,
                this.RenderingOptions, 
                this.coordinateType);
            RenderResult drawing = renderer.Render();
            return drawing;
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the Jpeg device which can be used to convert PDF document's pages to Jpeg Images.
    /// </summary>
    public sealed class JpegDevice : ImageDevice
    {
        int quality = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        public JpegDevice()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        public JpegDevice(Resolution resolution)
            : base(resolution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="quality">The quality.</param>
        public JpegDevice(int quality)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        /// <param name="quality">The quality.</param>
        public JpegDevice(Resolution resolution, int quality)
            : base(resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public JpegDevice(int width, int height)
            : base(width, height, new Resolution(150))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Page Size</param>
        public JpegDevice(PageSize pageSize)
            : base(pageSize, new Resolution(150))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="quality">The quality.</param>
        public JpegDevice(int width, int height, Resolution resolution, int quality)
            : base(width, height, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Devices.JpegDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Page Size</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="quality">The quality.</param>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
            : base(pageSize, resolution)
        {
            this.quality = quality;
        }

        /// <inheritdoc />
        public override void Process(Page page, Stream output)
        {
            using (var drawing = CreateRenderer(page))
            {
                ImageWriter converter = new ImageWriter(drawing.GetRasterImage());
                // The cast keeps only the low 8 bits of quality, so 300 arrives as 44 and -1 as
                // 255. Constructors that take no quality leave it at 100.
                converter.Save(output, new FormatSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)this.quality));
                drawing.GetRasterImage().Dispose();
            }
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// Margins class
    /// </summary>
    public sealed class Margins
    {
        private int left;
        private int right;
        private int top;
        private int bottom;

        /// <summary>
        /// Values are stored as given, including negatives.
        /// </summary>
        public Margins(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>
        /// Left margin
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
        /// Right margin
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
        /// Top margin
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
        /// Bottom margin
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
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents a device which processes a single page of a PDF document.
    /// </summary>
    public abstract class PageDevice : Device
    {
        ///<inheritdoc />
        public abstract void Process(Page page, Stream output);

        ///<inheritdoc />
        public void Process(Page page, string outputFileName)
        {
            // FileMode.Create replaces any existing file. If Process throws, the stream is still
            // closed, but the partly written file stays on disk.
            FileStream output = new FileStream(outputFileName, FileMode.Create);
            try
            {
                Process(page, output);
            }
            finally
            {
                output.Dispose();
            }
        }

        /// <summary>
        /// This hook does nothing unless a subclass overrides it.
        /// </summary>
        internal virtual void OnRender(Page page, System.Drawing.Graphics graphics) { }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the Png device which can be used to convert PDF document's pages to Png Images.
    /// </summary>
    public sealed class PngDevice : ImageDevice
    {
        /// <summary>
        /// This field is separate from the private one in ImageDevice. Setting
        /// TransparentBackground here only chooses which image Process writes; the renderer is
        /// never told about it.
        /// </summary>
        private bool transparentBackground;

        /// <summary>
        /// Specifies whether to render image with transparent background.
        /// </summary>
        /// <value><c>true</c> if [transparent background]; otherwise, <c>false</c>.</value>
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
        ///<inheritdoc />
        public override void Process(Page page, Stream output)
        {
            using (var drawing = CreateRenderer(page))
            {
                // The transparent image is written only when TransparentBackground is set and the
                // renderer produced a TransparentRenderResult. Otherwise the opaque raster is
                // written, with no signal to the caller.
                ImageWriter converter = new ImageWriter(TransparentBackground && drawing is TransparentRenderResult ? (drawing as TransparentRenderResult).GetTransparentImage() : drawing.GetRasterImage());
                converter.Save(output, new FormatSaveOptions(DraneZo.Drawing.ImageFormat.Png));
                drawing.GetRasterImage().Dispose();
            }
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class contains the parameters for resolution, possible values can be experimented with
    /// </summary>
    public sealed class Resolution
    {
        /// <summary>
        /// Resolution is mutable, and ImageDevice keeps a reference to the caller's object.
        /// Changing X or Y after construction therefore affects later renders, but not a Width or
        /// Height already computed from it.
        /// </summary>
        int x;
        int y;

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Resolution(int value)
        {
            // Set X and Y resolution values
            // E.g. a setting of 300 will yield an image file 2550 x 3300 from an 8.5 x 11 letter page
            this.y = (this.x = value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution" /> class.
        /// </summary>
        /// <param name="valueX">The X value.</param>
        /// <param name="valueY">The Y value.</param>
        public Resolution(int valueX, int valueY)
        {
            // Set X and Y resolution values
            // E.g. a setting of 300 will yield an image file 2550 x 3300 from an 8.5 x 11 letter page
            x = valueX;
            y = valueY;
        }

        /// <summary>
        /// X resolution value (coordinates of horizontal points in the image file)
        /// </summary>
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

        /// <summary>
        /// Y resolution value (coordinates of vertical points in the image file)
        /// </summary>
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

    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the Text device which can be used to convert PDF document's pages to Text.
    /// </summary>
    public sealed class TextDevice : PageDevice
    {
        private TextExtractionOptions extractionOptions;
        private System.Text.Encoding encoding;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="extractionOptions">The extraction options.</param>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            this.Initialize(extractionOptions, System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        public TextDevice()
        {
            // Defaults are Pure formatting and Encoding.Unicode.
            this.Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="encoding">The encoding.</param>
        public TextDevice(System.Text.Encoding encoding)
        {
            this.Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="extractionOptions">The extraction options.</param>
        /// <param name="encoding">The encoding.</param>
        public TextDevice(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
        {
            this.Initialize(extractionOptions, encoding);
        }

        private void Initialize(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
        {
            this.extractionOptions = extractionOptions;
            this.encoding = encoding;
        }

        /// <summary>
        /// Gets or sets the extraction options which will be used to convert PDF document pages to text.
        /// </summary>
        /// <value>The extraction options.</value>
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
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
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

        /// <inheritdoc />
        public override void Process(Page page, Stream output)
        {
            if (page == null)
                throw new NullReferenceException(ResourceStrings.GetText(-924242545));

            TextAbsorber absorber = new TextAbsorber(this.extractionOptions);
            absorber.Visit(page);

            // GetBytes never adds a byte-order mark, so with the default Encoding.Unicode the
            // output is UTF-16 little-endian without a BOM, and readers must be told the encoding.
            // A null encoding fails here with NullReferenceException, after extraction has already
            // run.
            byte[] byteData = this.encoding.GetBytes(absorber.Text);
            // All the text goes out in a single write. The stream is neither flushed nor closed
            // here; the caller keeps ownership of it.
            output.Write(byteData, 0, byteData.Length);
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the thumbnail device which can be used to convert first PDF document's pages to thumbnail Images.
    /// </summary>
    public sealed class ThumbnailDevice : ImageDevice
    {
        private readonly int thumbnailWidth;
        private readonly int thumbnailHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class.
        /// </summary>
        public ThumbnailDevice()
        {
            this.thumbnailWidth = 200;
            this.thumbnailHeight = 200;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class.
        /// </summary>
        /// <param name="width">Width of thumbnail output.</param>
        /// <param name="height">Height of thumbnail output.</param>
        public ThumbnailDevice(int width, int height)
        {
            this.thumbnailWidth = width;
            this.thumbnailHeight = height;
        }

        /// <inheritdoc />
        public override void Process(Page page, Stream output)
        {
            // The page is first rendered with the base device's defaults, 150 dpi with width and
            // height 0, and only then shrunk.
            using (var drawing = CreateRenderer(page))
            {
                using Bitmap bitmap = drawing.GetRasterImage().ToBitmap();
                // Each side is clamped on its own, and the image is never enlarged and not kept in
                // proportion. A 1275 × 1650 render with the default 200 × 200 limit becomes 200 ×
                // 200, while a 150 × 100 render stays 150 × 100.
                var width = bitmap.Width > this.thumbnailWidth ? this.thumbnailWidth : bitmap.Width;
                var height = bitmap.Height > this.thumbnailHeight ? this.thumbnailHeight : bitmap.Height;
                // Thumbnails are always written as PNG, whatever other settings the device has.
                using (var thumbnail = bitmap.GetThumbnailImage(width, height, null, IntPtr.Zero))
                    thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                drawing.GetRasterImage().Dispose();
            }
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents the Tiff device which can be used to convert PDF document's pages to Tiff Images.
    /// </summary>
    public sealed class TiffDevice : DocumentDevice
    {
        private Resolution resolution;
        private TiffSettings tiffSettings;
        /// <summary>
        /// This stays null when a constructor without a converter is used, and is passed to
        /// TiffFrameWriter as it is.
        /// </summary>
        private IIndexBitmapConverter converter;
        RenderingOptions renderingOptions = new RenderingOptions();
        /// <summary>
        /// Width and height stay 0 unless a size or PageSize constructor sets them.
        /// </summary>
        int width;
        int height;
        FormPresentationMode formPresentationMode;


        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        public TiffDevice(Resolution resolution)
        {
            this.resolution = resolution;
            this.tiffSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            this.resolution = resolution;
            this.tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="converter">IndexBitmap converter.</param>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = resolution;
            this.tiffSettings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public TiffDevice(TiffSettings settings)
        {
            // Without an explicit resolution, 150 dpi is used on both axes.
            this.resolution = new Resolution(150);
            this.tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="converter">IndexBitmap converter.</param>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = new Resolution(150);
            this.tiffSettings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        public TiffDevice()
        {
            this.resolution = new Resolution(150);
            this.tiffSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="converter">IndexBitmap converter.</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.tiffSettings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;

            // Same points-to-pixels rule as ImageDevice: 200 dpi on a 612 × 792 page gives 1700 ×
            // 2200. Width and Height are fixed at this point, and later changes to the Resolution
            // object do not recompute them.
            this.width = (int)Math.Round((resolution.X * width)/(72));
            this.height = (int)Math.Round((resolution.Y * height)/(72));
            this.resolution = resolution;
            this.tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="converter">IndexBitmap converter.</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;

            this.width = (int)Math.Round((resolution.X * width)/(72));
            this.height = (int)Math.Round((resolution.Y * height)/(72));
            this.resolution = resolution;
            this.tiffSettings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Gets or sets the rendering options.
        /// </summary>
        /// <value>The rendering options.</value>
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

        /// <summary>
        /// Specifies the exact form presentation mode. 
        /// By default the property value is set in <see cref="DraneZo.FormPresentationMode.Normal"/> form presentation mode. 
        /// To include form annotations for editing, the property value should be set to <see cref="DraneZo.FormPresentationMode.Editable"/>
        /// </summary>
        /// <value>The form presentation mode.</value>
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

        /// <summary>
        /// Gets the tiff settings.
        /// </summary>
        /// <value>The tiff settings.</value>
        public TiffSettings Settings
        {
            get
            {
                return this.tiffSettings;
            }
        }

        /// <summary>
        /// Gets the resolution.
        /// </summary>
        /// <value>The resolution.</value>
        public Resolution Resolution
        {
            get
            {
                return resolution;
            }
        }

        /// <summary>
        /// Binarize grayscale image stream to monochrome image using adaptive thresholding.
        /// </summary>
        /// <param name="inputImageStream">Input stream with grayscale image to binarize</param>
        /// <param name="outputImageStream">Output stream with binarized image</param>
        /// <param name="threshold">Parameter controlling binarization threshold in range [0, 1]</param>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetText(-924242453));
            }

            if (outputImageStream == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetText(-924242458));
            }

            // Both bounds are inclusive: 0 and 1 are accepted and anything outside throws
            // PdfException. The null-stream checks run first, so a null stream is reported ahead
            // of a bad threshold.
            if (threshold < 0d || threshold > 1d)
            {
                throw new PdfException( ResourceStrings.GetText(-924242447));
            }

            // The using declaration disposes the loaded image when the method returns, after Save
            // has written to the output. Both streams are used from their current positions and
            // are neither rewound nor closed here.
            using var image = SelneNo.Image.Load(inputImageStream);
            var rasterImage = image as SelneNo.RasterImage;
            if (rasterImage == null)
                throw new PdfException("Input image is not a raster image!");
            BitmapHelper.CacheData(rasterImage);
            rasterImage.BinarizeBradley(threshold);
            rasterImage.Save(outputImageStream);
        }

        ///<inheritdoc />
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (document == null)
                throw new NullReferenceException(ResourceStrings.GetText(-924242394));

            // Document is recorded before any frame is written, and it keeps this value even if
            // writing fails.
            this.Document = document;
            // Page numbers are passed straight to document.Pages, with no range check in this
            // method.
            WriteFrames(document, Seq(fromPage, toPage), output);
        }

        internal void WriteFrames(Document document, IList<int> pages, Stream output)
        {
            TiffEncoderOptions settings = this.CreateEncoderOptions();
            // The writer receives the horizontal and vertical resolution as separate ints, taken
            // from the current Resolution values.
            // The writer keeps the first frame it gets until it is finished and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            Bitmap firstFrame = null;
            try
            {
            using (var extractionConverter = new TiffFrameWriter(output, settings, this.resolution.X, this.resolution.Y, this.converter))
            {
                try
                {
                    foreach (var p in pages)
                    {
                        var page = document.Pages[p];
                        // A page that the collection returns as null is skipped without error and
                        // adds no frame.
                        if (page == null)
                            continue;
                        using (var pageImg = CreatePageRenderer(page).Render(out var pagePsHints))
                        {
                            Bitmap bitmap = pageImg.GetRasterImage().ToBitmap();
                            // Blank detection runs only when SkipBlankPages is set, with a fixed
                            // tolerance of 0.00001. A skipped page adds no frame, so frame
                            // positions can stop matching page numbers.
                            if (tiffSettings.SkipBlankPages && pagePsHints.GetBlankPageDetector().IsBlank(0.00001, bitmap))
                            {
                                bitmap.Dispose();
                                continue;
                            }

                            extractionConverter.AddFrame(bitmap);
                            if (firstFrame == null)
                                firstFrame = bitmap;
                            else
                                bitmap.Dispose();
                        }
                    }
                }
                finally
                {
                    // Finish is called even when rendering a page throws, and always before the
                    // using block disposes the writer. Any exception still propagates after that.
                    extractionConverter.Finish();
                }
            }
            }
            finally
            {
                if (firstFrame != null)
                    firstFrame.Dispose();
            }
        }

        List<int> Seq(int from, int to)
        {
            List<int> result = new List<int>();
            // Both ends are inclusive, so Seq(2, 4) gives 2, 3, 4. When from is greater than to,
            // the list is empty and WriteFrames only calls Finish.
            for (int i = from; i <= to; i++)
                result.Add(i);
            return result;
        }

        private TiffEncoderOptions CreateEncoderOptions()
        {
            TiffCompressionMode compression;
            switch (this.tiffSettings.Compression)
            {
                case CompressionType.None:
                    compression = TiffCompressionMode.None;
                    break;
                case CompressionType.CCITT3:
                    compression = TiffCompressionMode.Ccitt3;
                    break;
                case CompressionType.CCITT4:
                    compression = TiffCompressionMode.Ccitt4;
                    break;
                case CompressionType.LZW:
                    compression = TiffCompressionMode.Lzw;
                    break;
                case CompressionType.RLE:
                    compression = TiffCompressionMode.Rle;
                    break;
                default:
                    // Only the five listed compression types map to an encoder mode. Any other
                    // value, such as an integer cast to CompressionType, throws here, before the
                    // TIFF writer is created on the output.
                    throw new ArgumentOutOfRangeException();
            }

            // The five-argument TiffSettings constructor stores whatever Margins object it is
            // given, so a null there fails here with NullReferenceException. The four values are
            // passed on in left, right, top, bottom order, unchanged.
            Margins m = this.tiffSettings.Margins;
            TiffMarginSettings margins = new TiffMarginSettings(m.Left, m.Right, m.Top, m.Bottom);
            TiffColorDepth bitsPerPixel = TiffColorDepth.Default;
            var depth = this.tiffSettings.Depth;
            // Unlike compression, an unlisted depth does not throw. It falls through and keeps
            // TiffColorDepth.Default.
            switch (depth)
            {
                case ColorDepth.Default:
                    //conversion not needed
                    bitsPerPixel = TiffColorDepth.Default;
                    break;
                case ColorDepth.Format24bpp:
                    bitsPerPixel = TiffColorDepth.Format24bppRgb;
                    // Besides picking 24-bit output, this puts the device's RenderingOptions into
                    // true-colour mode. It has to happen here, before CreatePageRenderer reads
                    // RenderingOptions. It stays on afterwards, because no other depth turns it
                    // off, and any other device sharing the same RenderingOptions object sees it
                    // too.
                    this.RenderingOptions.SetTrueColorMode(true);
                    break;
                case ColorDepth.Format1bpp:
                    bitsPerPixel = TiffColorDepth.Format1bppIndexed;
                    break;
                case ColorDepth.Format4bpp:
                    bitsPerPixel = TiffColorDepth.Format4bppIndexed;
                    break;
                case ColorDepth.Format8bpp:
                    bitsPerPixel = TiffColorDepth.Format8bppIndexed;
                    break;
            }

            // This is a plain numeric cast, so ShapeType and TiffShapeMode must keep the same
            // underlying value for each member.
            TiffShapeMode shapeType = (TiffShapeMode)this.tiffSettings.Shape;
            TiffEncoderOptions settings = new TiffEncoderOptions(compression, bitsPerPixel, margins, this.tiffSettings.SkipBlankPages, shapeType);
            settings.SetBrightness(this.tiffSettings.Brightness);

            return settings;
        }

        /// <summary>
        /// Creates the renderer for the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        private PageRenderer CreatePageRenderer(Page page)
        {
            // A new Resolution is built for every page, so the renderer gets the caller's current
            // X and Y rather than the caller's object. The coordinate type comes from the TIFF
            // settings, since this device has no CoordinateType of its own.
            return new PageRenderer(page, new Point(0, 0), this.width, this.height, new Resolution(this.resolution.X, this.resolution.Y), this.FormPresentationMode, this.RenderingOptions, tiffSettings.CoordinateType);
        }

        /// <summary>
        /// Saves the page to stream.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <example>
        /// <code><![CDATA[
        /// Document doc = new Document(inFile);
        /// Resolution resolution = new Resolution(300);
        /// TiffSettings tiffSettings = new TiffSettings();
        /// tiffSettings.Depth = ColorDepth.Default;
        /// tiffSettings.Shape = ShapeType.Linear;
        /// tiffSettings.SkipBlankPages = false;
        /// tiffSettings.Compression = CompressionType.None;
        /// tiffSettings.CoordinateType = PageCoordinateType.CropBox;
        /// Stream strTest = new MemoryStream();
        /// // Create Tiff device with specified Resolution, TiffSettings and call the Process method to convert PDF to TIFF.
        /// TiffDevice tiffDevice = new TiffDevice(resolution, tiffSettings);
        /// tiffDevice.Process(doc.Pages[1], strTest);
        /// strTest.Close();
        /// ]]></code>
        /// </example> 
        public override void Process(Page page, Stream output)
        {
            if (page == null)
                throw new NullReferenceException(ResourceStrings.GetText(-924242545));

            // Encoder options are built first. An unsupported compression therefore throws before
            // the writer wraps the output, and 24-bit depth turns on true-colour mode before the
            // page is rendered.
            var settings = this.CreateEncoderOptions();
            // The writer keeps the frame until it is finished and disposed, so the bitmap is
            // released after the writer.
            Bitmap bitmap = null;
            try
            {
            using (var extractionConverter = new TiffFrameWriter(output, settings, this.resolution.X, this.resolution.Y, this.converter))
            {
                try
                {
                    // Unlike WriteFrames, this path never runs blank detection, so the page always
                    // becomes one frame even when SkipBlankPages is set. The flag still reaches
                    // the encoder options.
                    using (var tiff = CreatePageRenderer(page).Render(out var hints))
                    {
                        bitmap = tiff.GetRasterImage().ToBitmap();
                        extractionConverter.AddFrame(bitmap);
                    }
                }
                finally
                {
                    extractionConverter.Finish();
                }
            }
            }
            finally
            {
                if (bitmap != null)
                    bitmap.Dispose();
            }
        }

        /// <summary>
        /// Gets the width of the image in pixels.
        /// </summary>
        /// <value>The width of the image in pixels.</value>
        public int Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// Gets the height of the image in pixels.
        /// </summary>
        /// <value>The height of the image in pixels.</value>
        public int Height
        {
            get
            {
                return this.height;
            }
        }
    }
}

namespace DraneZo.Devices
{
    /// <summary>
    /// This class contains the parameters for tiff device.
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// Margins has no setter, but the Margins object itself is mutable, so callers change its
        /// sides in place through Settings.Margins.
        /// </summary>
        readonly Margins margins = new Margins(0, 0, 0, 0);
        private bool skipBlankPages;
        private CompressionType compression;
        private ColorDepth depth;
        private ShapeType shape;
        /// <summary>
        /// This default brightness reaches the encoder through SetBrightness. The setter stores any
        /// float as given.
        /// </summary>
        private float brightness = 0.33f;
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings"/> class.
        /// </summary>
        public TiffSettings()
        {
            this.margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings"/> class.
        /// </summary>
        /// <param name="compressionType">Type of the compression.</param>
        /// <param name="colorDepth">The color depth.</param>
        /// <param name="margins">The margins.</param>
        /// <param name="skipBlankPages">if set to <c>true</c> [skip blank pages].</param>
        /// <param name="shapeType">Type of the shape.</param>
        public TiffSettings(
            CompressionType compressionType, ColorDepth colorDepth, Margins margins,
            bool skipBlankPages, ShapeType shapeType)
        {
            // This constructor keeps brightness 0.33 and CropBox coordinates from the field
            // initializers.
            this.compression = compressionType;
            this.depth = colorDepth;
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            this.shape = shapeType;
        }

        /// <summary>
        /// Gets the margins.
        /// </summary>
        /// <value>The margins.</value>
        public Margins Margins
        {
            get
            {
                return margins;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [skip blank pages].
        /// </summary>
        /// <value><c>true</c> if [skip blank pages]; otherwise, <c>false</c>.</value>
        public bool SkipBlankPages
        {
            // TiffDevice reads this in two places: WriteFrames drops blank pages, and the encoder
            // options receive the flag as well.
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
        /// Gets or sets the type of the compression.
        /// </summary>
        /// <value>The type of the compression.</value>
        public CompressionType Compression
        {
            get
            {
                return this.compression;
            }
            set
            {
                this.compression = value;
            }
        }


        /// <summary>
        /// Gets or sets the color depth.
        /// </summary>
        /// <value>The color depth.</value>
        public ColorDepth Depth
        {
            get
            {
                return this.depth;
            }
            set
            {
                this.depth = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the shape.
        /// </summary>
        /// <value>The type of the shape.</value>
        public ShapeType Shape
        {
            get
            {
                return this.shape;
            }
            set
            {
                this.shape = value;
            }
        }

        /// <summary>
        /// Gets or sets brightness.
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
        /// Specifies which PDF page size is used during rendering to TIFF.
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

namespace DraneZo
{
    /// <summary>
    /// Specifies load options for loading available DJVU pages as JpegPages.
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool useDefaults = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DjvuLoadOptions"/> class.
        /// </summary>
        /// <inheritdoc />
        public DjvuLoadOptions()
        {
            this.loadFormat = LoadFormat.DJVU;
        }
    }
}
