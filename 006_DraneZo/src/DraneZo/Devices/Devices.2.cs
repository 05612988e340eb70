using Aspose.Drawing.Imaging;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;
using ImageFormat = DraneZo.Drawing.ImageFormat;

namespace DraneZo.Devices
{
    /// <summary>
    /// Enables you to convert a page to an EMF image.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to EMF image using <see cref="EmfDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			EmfDevice device = new EmfDevice
    /// 			                   	{
    /// 									Width = 600, 
    /// 									Height = 600, 
    /// 									Resolution = new Resolution(200)
    /// 			                   	};
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.emf"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class EmfDevice : ImageDevice
    {
        /// <summary>
        /// Converts page of PDF document to EMF image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, Stream output)
        {
            // The render result is disposed when this block ends, after the image has been saved.
            using (var bitmap = RenderPage(page))
            {
                var imageConverter = new ImageWriter(bitmap.ToImage());
                imageConverter.Save(output, new RasterSaveOptions(ImageFormat.Emf));
                bitmap.ToImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Enables you to convert a page to an GIF image.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to GIF image using <see cref="GifDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			GifDevice device = new GifDevice(600, 600, new Resolution(200));
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.gif"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class GifDevice : ImageDevice
    {
        /// <summary>
        /// Converts page of PDF document to GIF image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, Stream output)
        {
            using (var bitmap = RenderPage(page))
            {
                var imageConverter = new ImageWriter(bitmap.ToImage());
                imageConverter.Save(output, new RasterSaveOptions(ImageFormat.Gif));
                bitmap.ToImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Default device for page converting.
    /// </summary>
    public abstract class ImageDevice : PageDevice
    {
        private readonly int width;
        private readonly int height;
        private bool forceFit;
        /// <summary>
        /// The Resolution object is held by reference, so changing its X or Y later changes what
        /// this device reports.
        /// </summary>
        private readonly Resolution resolution;
        private readonly int firstPage;
        private readonly int lastPage;
        private readonly int bitsPerPixel;
        private System.Drawing.Rectangle clientArea;
        private bool letterbox;
        private VerticalAlignment verticalAlignment;
        private HorizontalAlignment horizontalAlignment;
        private FormPresentationMode formPresentationMode;
        /// <summary>
        /// Offset and free keep these values unless the internal constructor sets them.
        /// </summary>
        private readonly Point offset = new Point(0.0, 0.0);
        private readonly float free = 1.0f;
        private RenderingOptions renderingOptions = new RenderingOptions();
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice">Image device</see> class.
        /// </summary>
        public ImageDevice()
        {
            // Defaults to 150 dpi. Width and Height stay 0.
            resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice">Image device</see> class.
        /// </summary>
        /// <param name="resolution"><see cref="Resolution">Resolution of image</see></param>
        public ImageDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        /// <summary>
        /// Sets size of device and resolution of converted image.
        /// </summary>
        /// <param name="width">Width of device (pixels)</param>
        /// <param name="height">Height of device (pixels)</param>
        /// <param name="resolution"><see cref="Resolution">Resolution of image</see></param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
        }

        /// <summary>
        /// Sets size of device and resolution of converted image.
        /// </summary>
        /// <param name="pageSize">Size of page for calculation of device size.</param>
        /// <param name="resolution"><see cref="Resolution">Resolution of image</see></param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Converts points to pixels. At 200 dpi, a 612-point-wide page gives 612 * 200 / 72 =
            // 1700 pixels. Exact halves round to the nearest even number.
            this.width = (int)Math.Round((resolution.X * width) / 72f);
            this.height = (int)Math.Round((resolution.Y * height) / 72f);
            this.resolution = resolution;
        }

        /// <summary>
        /// Width and Height are not set on this path and stay 0.
        /// </summary>
        internal ImageDevice(Point offset, int firstPage, int lastPage, System.Drawing.Rectangle clientArea, float free, Resolution resolution, int bitsPerPixel, bool forceFit, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool letterbox)
        {
            this.forceFit = forceFit;
            this.offset = offset;
            this.resolution = resolution;
            this.free = free;
            this.firstPage = firstPage;
            this.lastPage = lastPage;
            this.bitsPerPixel = bitsPerPixel;
            this.clientArea = clientArea;
            this.letterbox = letterbox;
            this.verticalAlignment = verticalAlignment;
            this.horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Page coordinate type.
        /// </summary>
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

        /// <summary>
        /// Rendering options.
        /// </summary>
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
        /// Form presentation mode.
        /// </summary>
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
        /// Resolution of resulting image (in DPI).
        /// </summary>
        public Resolution Resolution
        {
            get { return resolution; }
        }

        /// <summary>
        /// Width of resulting image (in pixels).
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// Height of resulting image (in pixels).
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        internal RenderResult RenderPage(Page page)
        {
            // A null page is reported as NullReferenceException with a message, not as
            // ArgumentNullException.
            if (page == null)
                throw new NullReferenceException(DigitalSignatureAPIConsts.NullpageMSG);
            var rasterizer = new PageRenderer(page, offset, Width, Height, Resolution, FormPresentationMode, RenderingOptions, coordinateType);
            var graphics = rasterizer.Render();
            return graphics;
        }

        /// <summary>
        /// This overload draws onto a caller-supplied Graphics. It also passes the page range,
        /// client area, bit depth, fitting, letterbox and alignment that only the internal
        /// constructor sets.
        /// </summary>
        internal RenderResult RenderPage(Page page, System.Drawing.Graphics graphics)
        {
            if (page == null)
                throw new NullReferenceException(DigitalSignatureAPIConsts.NullpageMSG);

            PageRenderer renderer = new PageRenderer(page, offset, Width, Height, firstPage, lastPage, clientArea, free, this.Resolution, bitsPerPixel, graphics, forceFit,
                verticalAlignment, horizontalAlignment, letterbox, this.FormPresentationMode, this.RenderingOptions, coordinateType);
            var translatedGraphics = renderer.Render();
            return translatedGraphics;
        }
    }

    /// <summary>
    /// Enables you to convert a page to a JPEG image.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to JPEG image using <see cref="JpegDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			JpegDevice device = new JpegDevice(600, 600, new Resolution(200), 100);
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.jpg"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class JpegDevice : ImageDevice
    {
        /// <summary>
        /// Used when no constructor sets a quality.
        /// </summary>
        private int quality = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice">Jpeg device</see> class.
        /// </summary>
        public JpegDevice()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice">Jpeg device</see> class.
        /// </summary>
        /// <param name="resolution">Resolution of resulting image (in DPI).</param>
        public JpegDevice(Resolution resolution) : base(resolution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice">Jpeg device</see> class.
        /// </summary>
        /// <param name="quality">Quality of resulting image. Ranges from 0 to 100.</param>
        public JpegDevice(int quality)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice">Jpeg device</see> class.
        /// </summary>
        /// <param name="resolution">Resolution of resulting image (in DPI).</param>
        /// <param name="quality">Quality of resulting image. Ranges from 0 to 100.</param>
        public JpegDevice(Resolution resolution, int quality) : base(resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Sets width and height of device, resolution of converted image is 150 dpi.
        /// </summary>
        /// <param name="width">Width of device (pixels)</param>
        /// <param name="height">Height of device (pixels)</param>
        public JpegDevice(int width, int height) : base(width, height, new Resolution(150))
        {
        }

        /// <summary>
        /// Sets width and height of device, resolution of converted image is 150 dpi.
        /// </summary>
        /// <param name="pageSize"><see cref="PageSize">Size of device</see></param>
        public JpegDevice(PageSize pageSize) : base(pageSize, new Resolution(150))
        {
        }

        /// <summary>
        /// Sets width and height of device, resolution of converted image and
        /// 
        /// quality of image.
        /// </summary>
        /// <param name="width">Width of device (pixels)</param>
        /// <param name="height">Height of device (pixels)</param>
        /// <param name="resolution">Resolution of resulting image (in DPI).</param>
        /// <param name="quality">Quality of resulting image. Ranges from 0 to 100.</param>
        public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Sets size of device and resolution of converted image.
        /// </summary>
        /// <param name="pageSize"><see cref="PageSize">Size of device</see></param>
        /// <param name="resolution">Resolution of resulting image (in DPI).</param>
        /// <param name="quality">Quality of resulting image. Ranges from 0 to 100.</param>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// Converts page of PDF document to JPEG image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, Stream output)
        {
            using (var bitmap = RenderPage(page))
            {
                var imageConverter = new ImageWriter(bitmap.ToImage());
                // Quality is cast to byte without a range check, so in an unchecked context 300
                // becomes 44. The documented range is 0 to 100.
                imageConverter.Save(output, new RasterSaveOptions(ImageFormat.Jpeg, (byte)this.quality));
                bitmap.ToImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Represent margins for TiffSettings.
    /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Values are stored as given, with no range check.
        /// </summary>
        private int left;
        private int right;
        private int top;
        private int bottom;

        /// <summary>
        /// Margins for TIFF image.
        /// </summary>
        /// <param name="left">The left margin, in units of 1/10 of a millimeter.</param>
        /// <param name="right">The right margin, in units of 1/10 of a millimeter.</param>
        /// <param name="top">The top margin, in units of 1/10 of a millimeter.</param>
        /// <param name="bottom">The bottom margin, in units of 1/10 of a millimeter.</param>
        public Margins(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>
        /// The left margin, in units of 1/10 of a millimeter.
        /// </summary>
        public int Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// The right margin, in units of 1/10 of a millimeter.
        /// </summary>
        public int Right
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        /// The top margin, in units of 1/10 of a millimeter.
        /// </summary>
        public int Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// The bottom margin, in units of 1/10 of a millimeter.
        /// </summary>
        public int Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }
    }

    /// <summary>
    /// Base class for devices which convert page of pdf document to raster image.
    /// </summary>
    public abstract class PageDevice : Device
    {
        #region Public methods

        /// <summary>
        /// When overridden in a derived class, converts page of PDF document to raster image.
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert.</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in.</param>
        public abstract void Process(Page page, Stream output);

        ///<summary>
        /// Converts page of PDF document to raster image.
        ///</summary>
        ///<param name="page">Page to convert.</param>
        ///<param name="outputFileName">The name of resulting file.</param>
        public void Process(Page page, string outputFileName)
        {
            // FileMode.Create overwrites an existing file. The stream is closed when the stream
            // overload returns or throws.
            using (FileStream stream = new FileStream(outputFileName, System.IO.FileMode.Create))
            {
                Process(page, stream);
            }
        }

        /// <summary>
        /// Empty here, and derived classes may override it.
        /// </summary>
        internal virtual void RenderToGraphics(Page page, System.Drawing.Graphics graph)
        {
        }

        #endregion
    }

    /// <summary>
    /// Enables you to convert a page to a PNG image.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to PNG image using <see cref="PngDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			PngDevice device = new PngDevice(new Resolution(200));
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.png"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class PngDevice : ImageDevice
    {
        private bool transparentBackground = false;

        /// <summary>
        /// If set to <c>true</c> then Png image background will be transparent according to the page opacity and blend mode.
        /// </summary>
        public bool TransparentBackground
        {
            get { return transparentBackground; }
            set { transparentBackground = value; }
        }

        /// <summary>
        /// Converts page of PDF document to PNG image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, Stream output)
        {
            using (var bitmap = RenderPage(page))
            {
                // A transparent background is produced only when the renderer returned an
                // AlphaRenderResult. Otherwise the opaque image is written even if
                // TransparentBackground is true.
                var imageConverter = new ImageWriter(TransparentBackground && bitmap is AlphaRenderResult ? ((AlphaRenderResult)bitmap).GetTransparentBitmap() : bitmap.ToImage());
                imageConverter.Save(output, new RasterSaveOptions(ImageFormat.Png));
                bitmap.ToImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Resolution of resulting image (image raster).
    /// </summary>
    public sealed class Resolution
    {
        private int x;
        private int y;

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution">Resolution</see> class.
        /// </summary>
        /// <param name="value">Resolution of image in dots per inch.</param>
        public Resolution(int value)
        {
            // One value sets both axes.
            this.y = this.x = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution">Resolution</see> class.
        /// </summary>
        /// <param name="valueX">Horizontal resolution of image in dots per inch.</param>
        /// <param name="valueY">Vertical resolution of image in dots per inch.</param>
        public Resolution(int valueX, int valueY)
        {
            // The two axes may differ, and pixel sizes are then computed separately for X and Y.
            this.x = valueX;
            this.y = valueY;
        }

        /// <summary>
        /// Horizontal resolution of image in dots per inch.
        /// </summary>
        public int X
        {
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// Vertical resolution of image in dots per inch.
        /// </summary>
        public int Y
        {
            get { return y; }
            set { y = value; }
        }
    }

    /// <summary>
    /// Enables you to extract text from a page.
    /// </summary>
    /// <example>
    /// This example shows how to extract text from PDF page using <see cref="TextDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			TextDevice device = new TextDevice();
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Text.txt"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class TextDevice : PageDevice
    {
        private TextExtractionOptions extractionOptions;

        private System.Text.Encoding encoding;

        /// <summary>
        /// Initializes a new instance of <see cref="TextDevice">TextDevice</see> class.
        /// </summary>
        /// <param name="extractionOptions"><see cref="TextExtractionOptions"><code>TextExtractionOptions</code></see> object.</param>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            Initialize(extractionOptions, System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TextDevice">TextDevice</see> class.
        /// </summary>
        public TextDevice()
        {
            // The defaults are pure text formatting and UTF-16.
            Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TextDevice">TextDevice</see> class.
        /// </summary>
        /// <param name="encoding"><see cref="System.Text.Encoding">Encoding</see> of resulting text.</param>
        public TextDevice(System.Text.Encoding encoding)
        {
            Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TextDevice">TextDevice</see> class.
        /// </summary>
        /// <param name="extractionOptions"><see cref="TextExtractionOptions">Options</see> for text extracting.</param>
        /// <param name="encoding"><see cref="System.Text.Encoding">Encoding</see> of resulting text.</param>
        public TextDevice(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
        {
            Initialize(extractionOptions, encoding);
        }

        private void Initialize(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
        {
            this.extractionOptions = extractionOptions;
            this.encoding = encoding;
        }

        /// <summary>
        /// <see cref="TextExtractionOptions">Options</see> for text extracting.
        /// </summary>
        public TextExtractionOptions ExtractionOptions
        {
            get { return extractionOptions; }
            set { extractionOptions = value; }
        }

        /// <summary>
        /// <see cref="System.Text.Encoding">Encoding</see> to place resulting text
        /// </summary>
        public System.Text.Encoding Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        /// <summary>
        /// Converts page of PDF document to its textual representation (places resulting text in output stream)
        /// </summary> 
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting text in</param>
        /// <remarks>Note that the class utilizes only the inner parameters of this class (<see cref="ExtractionOptions">ExtractionOptions</see> and <see cref="Encoding">Encoding</see>)
        /// and ignores the similar parameters from Document class.</remarks>
        public override void Process(Page page, Stream output)
        {
            // Checked before anything is written to the output.
            if (page == null)
                throw new NullReferenceException(DigitalSignatureAPIConsts.NullpageMSG);
            TextAbsorber absorber = new TextAbsorber(extractionOptions);
            absorber.Visit(page);
            // GetBytes emits no byte order mark. The default encoding is UTF-16 little-endian, so
            // readers must be told the encoding.
            byte[] padding = this.encoding.GetBytes(absorber.Text);
            // Text is written at the stream's current position, and the stream is neither flushed
            // nor closed here.
            output.Write(padding, 0, padding.Length);
        }
    }


    /// <summary>
    /// Enables you to convert a page to an thumbnail.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to thumbnail image using <see cref="ThumbnailDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			ThumbnailDevice device = new ThumbnailDevice();
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.png"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed class ThumbnailDevice : ImageDevice
    {
        private readonly int width;
        private readonly int height;


        /// <summary>
        ///  The default constructor.
        /// </summary>
        public ThumbnailDevice()
        {
            // The default cap is 200 pixels on each side.
            width = height = 200;
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="width">Maximum width of the thumbnail image.</param>
        /// <param name="height">Maximum height of the thumbnail image.</param>
        public ThumbnailDevice(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Converts page of PDF document to thumbnail image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, Stream output)
        {
            using (RenderResult bitmapWrapper = RenderPage(page))
            {
                // The page is rendered at the base device's size and its 150 dpi default. This
                // class's width and height fields only cap the thumbnail.
                Bitmap img = bitmapWrapper.ToImage().ToBitmap();

                // Each side is capped on its own, so the aspect ratio is not kept. A 1240 x 1754
                // render with the default limit of 200 becomes 200 x 200. A side already smaller
                // than its limit keeps its size.
                int thumbnailWidth = img.Width > width ? width : img.Width;
                int thumbnailHeight = img.Height > height ? height : img.Height;

                // GetThumbnailImage takes an abort callback and callback data, passed here as null
                // and IntPtr.Zero. Output is always PNG, whatever the file name.
                using (var thumbnail = img.GetThumbnailImage(thumbnailWidth, thumbnailHeight, null, IntPtr.Zero))
                {
                    thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                }
                img.Dispose();
                bitmapWrapper.ToImage().Dispose();
            }
        }
    }

    /// <summary>
    /// Enables you to convert document or its pages to a TIFF image.
    /// </summary>
    /// <example>
    /// This example shows how to convert PDF page to TIFF image using <see cref="TiffDevice"/>.
    /// <code>
    /// <![CDATA[
    /// using System.IO;
    /// using DraneZo;
    /// using DraneZo.Devices;
    /// 
    /// class Program
    /// { 
    /// 	static void Main()
    /// 	{
    /// 		using (FileStream fileStream = new FileStream("input.pdf", FileMode.Open, FileAccess.Read))
    /// 		{
    /// 			TiffDevice device = new TiffDevice(new Resolution(200));
    /// 			device.Process(new Document(fileStream).Pages[1], File.Create("Image.tiff"));
    /// 		}
    /// 	}
    /// }
    /// ]]>
    /// </code>
    /// </example>
    public sealed partial class TiffDevice : DocumentDevice
    {
        #region Private fields

        private Resolution resolution;
        private TiffSettings settings;

        /// <summary>
        /// Index bitmap converter.
        /// </summary>
        private IIndexBitmapConverter converter;

        private int width;
        private int height;
        private FormPresentationMode formPresentationMode;
        private RenderingOptions renderingOptions = new RenderingOptions();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="resolution">
        /// Resolution at which to render the output
        /// </param>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have default settings.
        /// </remarks>
        public TiffDevice(Resolution resolution)
        {
            this.resolution = resolution;
            this.settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have the same specified settings.
        /// </remarks>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <param name="converter"> <see cref="IIndexBitmapConverter">Index bitmap converter</see>.</param>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have the same specified settings.
        /// </remarks>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have the same specified settings.
        /// </remarks>
        public TiffDevice(TiffSettings settings)
        {
            // Without a resolution argument the device renders at 150 dpi, and width and height
            // stay 0.
            this.resolution = new Resolution(150);
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <param name="converter"> <see cref="IIndexBitmapConverter">Index bitmap converter</see>.</param>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have the same specified settings.
        /// </remarks>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = new Resolution(150);
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <remarks>
        /// The resulting document will contain a separate image for each page of original document.
        /// Each image will have default settings.
        /// </remarks>
        public TiffDevice()
        {
            this.resolution = new Resolution(150);
            this.settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="width">Width of each image</param>
        /// <param name="height">Height of each image</param>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="width">Width of each image</param>
        /// <param name="height">Height of each image</param>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <param name="converter"> <see cref="IIndexBitmapConverter">Index bitmap converter</see>.</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="pageSize">Size of each image.</param>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Page size is in points, 72 to the inch. An A4 page of 595 x 842 points at 150 dpi
            // gives 595 * 150 / 72 = 1239.6, rounded to 1240, and 842 * 150 / 72 = 1754.2, rounded
            // to 1754. Math.Round sends exact halves to the nearest even number.
            this.width = (int)Math.Round((resolution.X * width) / 72f);
            this.height = (int)Math.Round((resolution.Y * height) / 72f);
            this.resolution = resolution;
            this.settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice">TIFF document device</see> class.
        /// </summary>
        /// <param name="pageSize">Size of each image.</param>
        /// <param name="resolution">
        /// Resolution at which to render the output</param>
        /// <param name="settings">
        /// <see cref="TiffSettings">Settings</see> for resulting images.
        /// </param>
        /// <param name="converter"> <see cref="IIndexBitmapConverter">Index bitmap converter</see>.</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Same points-to-pixels conversion as the constructor without a converter.
            this.width = (int)Math.Round((resolution.X * width) / 72f);
            this.height = (int)Math.Round((resolution.Y * height) / 72f);
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Rendering options.
        /// </summary>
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
        /// Form presentation mode.
        /// </summary>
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

        #endregion

        #region Public Properties

        /// <summary>
        /// <see cref="TiffSettings">Settings</see> for document conversion.
        /// </summary>
        public TiffSettings Settings
        {
            // The settings object is returned by reference, so changes made through it affect the
            // next Process call.
            get { return settings; }
        }

        /// <summary>
        /// Resolution of resulting image (image raster).
        /// </summary>
        public Resolution Resolution
        {
            get { return resolution; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Binarize the image using Bradleys threshold method.
        /// </summary>
        /// <param name="inputImageStream">Image to stream</param>
        /// <param name="outputImageStream">Binarized image to stream</param>
        /// <param name="threshold">The Bradley local threshold parameter.</param>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            // All argument checks run before the input stream is read.
            if (inputImageStream == null)
            {
                throw new ArgumentNullException(DigitalSignatureAPIConsts.InputImageMSG);
            }

            if (outputImageStream == null)
            {
                throw new ArgumentNullException(DigitalSignatureAPIConsts.OutputImageMSG);
            }

            // Both bounds are allowed: 0 and 1 pass, and any value outside them throws
            // PdfException.
            if ((threshold < 0) || (threshold > 1))
            {
                throw new PdfException(DigitalSignatureAPIConsts.ThresholdMSG);
            }

            // The image is read from the stream's current position.
            using (SelneNo.Image loaded = SelneNo.Image.Load(inputImageStream))
            {
                SelneNo.RasterImage image = loaded as SelneNo.RasterImage;
                if (image == null)
                {
                    throw new PdfException("Input image is not a raster image!");
                }
                BitmapHelper.CacheData(image);
                image.BinarizeBradley(threshold);
                image.Save(outputImageStream);
            }
        }

        /// <summary>
        /// Converts document to tiff image
        /// </summary>
        /// <param name="document">Document to convert</param>
        /// <param name="fromPage">Number of first page to include into resulting image</param>
        /// <param name="toPage">Number of last page to include into resulting image</param>
        /// <param name="output">Stream to place resulting image in</param>
        public override void Process(Document document, int fromPage, int toPage, System.IO.Stream output)
        {
            // A null document throws NullReferenceException before the Document property is
            // changed.
            if (document == null)
                throw new NullReferenceException(DigitalSignatureAPIConsts.NulldocumentMSG);
            Document = document;
            // fromPage and toPage are both included, so 2 and 4 give pages 2, 3 and 4.
            this.WriteDocument(document, RangeToList(fromPage, toPage), output);
        }

        internal void WriteDocument(Document doc, System.Collections.Generic.IList<int> pages, Stream stream)
        {
            // Options must be built before any render. For 24-bit depth this also switches
            // RenderingOptions to true colour, and CreateRender then passes that on to the
            // renderer.
            TiffOptions2 options = CreateTiffOptions();
            // The writer keeps the first frame it gets until it is finished and disposed, so that
            // bitmap and the kept last page are released after the writer; every other bitmap is
            // released once handled.
            Bitmap firstFrame = null;
            try
            {
            using (TiffWriter writer = new TiffWriter(stream, options, resolution.X, resolution.Y, converter))
            {
                try
                {
                    // The list must hold at least one page. For an empty list the index is -1, and
                    // this line throws ArgumentOutOfRangeException. A fromPage greater than toPage
                    // yields such a list.
                    int lastPageNumber = pages[pages.Count - 1];
                    if (settings.SkipBlankPages)
                    {
                        // Scanning from the end renders pages a second time. The number found
                        // decides which page carries the last-frame flag.
                        lastPageNumber = FindLastNonBlankPage(doc, pages);
                    }

                    foreach (int pageNumber in pages)
                    {
                        // The writer needs to know the final frame. Without blank skipping, this
                        // is simply the last number in the list.
                        bool isLast = pageNumber == lastPageNumber;
                        // When blank pages are skipped, FindLastNonBlankPage has already rendered
                        // the last non-blank page. Its bitmap is written as the final frame
                        // instead of rendering that page again. The loop ends here because every
                        // later page in the list is blank.
                        if (settings.SkipBlankPages && isLast && lastPageBitmap != null)
                        {
                            writer.Add(lastPageBitmap, true);
                            // Returning here still runs the finally block, so FinishProcess is
                            // called before the writer is disposed.
                            return;
                        }

                        // A page that the collection returns as null is skipped and gets no frame.
                        Page page = doc.Pages[pageNumber];
                        if (page != null)
                        {
                            RenderMetrics metrics;
                            using (RenderResult result = this.CreateRender(page).Render(out metrics))
                            {
                                Bitmap bmp = result.ToImage().ToBitmap();
                                // This uses the same threshold as FindLastNonBlankPage, so both
                                // passes agree on which pages are blank. Blank pages before the
                                // last non-blank one are dropped here and get no frame.
                                if (!settings.SkipBlankPages || !metrics.GetBlankPageDetector().IsBlank(1e-05, bmp))
                                {
                                    writer.Add(bmp, isLast);
                                    if (firstFrame == null)
                                    {
                                        firstFrame = bmp;
                                    }
                                }
                                if (bmp != firstFrame)
                                {
                                    bmp.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // This runs even when rendering throws, so the writer can complete the frames
                    // already added.
                    writer.FinishProcess();
                }
            }
            }
            finally
            {
                if (firstFrame != null)
                {
                    firstFrame.Dispose();
                }
                if (lastPageBitmap != null)
                {
                    lastPageBitmap.Dispose();
                    lastPageBitmap = null;
                }
            }
        }

        private System.Collections.Generic.List<int> RangeToList(int from, int to)
        {
            System.Collections.Generic.List<int> pages = new System.Collections.Generic.List<int>();
            // The range is inclusive at both ends. When from is greater than to, the list comes
            // back empty.
            for (int i = from; i <= to; i++)
            {
                pages.Add(i);
            }

            return pages;
        }

        private TiffOptions2 CreateTiffOptions()
        {
            CompressionCode compression;
            switch (settings.Compression)
            {
                case CompressionType.LZW:
                    compression = CompressionCode.Lzw;
                    break;
                case CompressionType.CCITT4:
                    compression = CompressionCode.Ccitt4;
                    break;
                case CompressionType.CCITT3:
                    compression = CompressionCode.Ccitt3;
                    break;
                case CompressionType.RLE:
                    compression = CompressionCode.Rle;
                    break;
                case CompressionType.None:
                    compression = CompressionCode.None;
                    break;
                // Any compression value not listed above is rejected before anything is written.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Margins pass through unchanged, in tenths of a millimetre.
            PageMargins margins = new PageMargins(settings.Margins.Left, settings.Margins.Right, settings.Margins.Top, settings.Margins.Bottom);

            // A ColorDepth value not listed below keeps Undefined, the same as Default.
            PixelFormatFlags pixelFormat = PixelFormatFlags.Undefined;
            switch (settings.Depth)
            {
                case ColorDepth.Default:
                    pixelFormat = PixelFormatFlags.Undefined;
                    break;
                case ColorDepth.Format24bpp:
                    pixelFormat = PixelFormatFlags.Format24bppRgb;
                    // This changes the device's own RenderingOptions, so true colour stays on for
                    // later calls on the same device.
                    this.RenderingOptions.SetUseTrueColor(true);
                    break;
                case ColorDepth.Format1bpp:
                    pixelFormat = PixelFormatFlags.Format1bppIndexed;
                    break;
                case ColorDepth.Format4bpp:
                    pixelFormat = PixelFormatFlags.Format4bppIndexed;
                    break;
                case ColorDepth.Format8bpp:
                    pixelFormat = PixelFormatFlags.Format8bppIndexed;
                    break;
            }

            // The cast relies on ShapeType and ShapeTypeValue having matching underlying values.
            ShapeTypeValue shape = (ShapeTypeValue)settings.Shape;
            // The skip-blank-pages flag is passed to the writer options as well as being checked
            // during rendering.
            TiffOptions2 options = new TiffOptions2(compression, pixelFormat, margins, settings.SkipBlankPages, shape);
            options.SetBrightness(settings.Brightness);
            return options;
        }

        private PageRenderer CreateRender(Page page)
        {
            // A new Resolution with the same X and Y is built for each render, so the renderer
            // gets its own instance rather than the device's. Width and height are 0 unless a size
            // or page-size constructor set them.
            return new PageRenderer(page, new Point(0.0, 0.0), width, height, new Resolution(resolution.X, resolution.Y), this.FormPresentationMode, this.RenderingOptions, settings.CoordinateType);
        }

        /// <summary>
        /// Converts page of PDF document to TIFF image (places resulting image in output stream)
        /// </summary>
        /// <param name="page"><see cref="Page" />Page to convert</param>
        /// <param name="output">The <see cref="Stream" /> to place resulting image in</param>
        public override void Process(Page page, System.IO.Stream output)
        {
            if (page == null)
                throw new NullReferenceException(DigitalSignatureAPIConsts.NullpageMSG);

            // Built before rendering, so a 24-bit depth setting reaches the rendering options in
            // time.
            TiffOptions2 render = CreateTiffOptions();

            // The writer keeps the frame until it is finished and disposed, so the bitmap is
            // released after the writer.
            Bitmap bmp = null;
            try
            {
            using (var tbc = new TiffWriter(output, render, resolution.X, resolution.Y, converter))
            {
                try
                {
                    RenderMetrics metrics;
                    using (RenderResult bitmap = this.CreateRender(page).Render(out metrics))
                    {
                        bmp = bitmap.ToImage().ToBitmap();
                        // A single page is always marked as the final frame.
                        tbc.Add(bmp, true);
                    }
                }
                finally
                {
                    // Runs even when rendering fails, before the writer is disposed.
                    tbc.FinishProcess();
                }
            }
            }
            finally
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }
        }

        private int FindLastNonBlankPage(Document doc, System.Collections.Generic.IList<int> pages)
        {
            // Walks backwards so the first non-blank page found is the last one in output order.
            for (int i = pages.Count - 1; i >= 0; i--)
            {
                int pageNumber = pages[i];
                RenderMetrics metrics;
                using (RenderResult result = this.CreateRender(doc.Pages[pageNumber]).Render(out metrics))
                {
                    Bitmap bmp = result.ToImage().ToBitmap();
                    if (!metrics.GetBlankPageDetector().IsBlank(1e-05, bmp))
                    {
                        // Kept so that WriteDocument can write this page without rendering it
                        // again.
                        lastPageBitmap = bmp;
                        return pageNumber;
                    }

                    bmp.Dispose();
                }
            }

            // If every page in the list is blank, page number 1 is returned and lastPageBitmap is
            // left unchanged.
            return 1;
        }

        #endregion


        /// <summary>
        /// Width of resulting image (in pixels).
        /// </summary>
        public int Width
        {
            // This is 0 unless a size or page-size constructor set it.
            get { return width; }
        }

        /// <summary>
        /// Height of resulting image (in pixels).
        /// </summary>
        public int Height
        {
            get { return height; }
        }
    }


    /// <summary>
    /// Represent a object of TIFF document.
    /// </summary>
    public sealed class TiffSettings
    {
        private bool skipBlankPages;
        private CompressionType compressionType;
        private ColorDepth colorDepth;
        private ShapeType shapeType;
        /// <summary>
        /// Margins has no setter, so change the values through the Margins object.
        /// </summary>
        private readonly Margins margins = new Margins(0, 0, 0, 0);
        /// <summary>
        /// Handed to the TIFF options through SetBrightness.
        /// </summary>
        private float brightness = 0.33f;
        private PageCoordinateType pageCoordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings">TIFF document</see> class.
        /// </summary>
        public TiffSettings()
        {
            // New settings start with zero margins, brightness 0.33 and CropBox coordinates.
            this.margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings">TIFF document</see> class
        /// with params that helps implement methods for converting PDF document.
        /// </summary>
        /// <param name="compressionType">One of the <see cref="CompressionType"/> values.</param>
        /// <param name="colorDepth">One of the <see cref="ColorDepth"/> values.</param>
        /// <param name="margins">TIFF Margins (<see cref="Margins">Margins</see>)</param>
        /// <param name="skipBlankPages">Value which defines should blank pages be skipped or not.</param>
        /// <param name="shapeType"> One of the <see cref="ShapeType"/> values.</param>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins,
            bool skipBlankPages, ShapeType shapeType)
        {
            this.compressionType = compressionType;
            this.colorDepth = colorDepth;
            // The Margins instance is stored, not copied, so later changes to it show up in these
            // settings.
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            this.shapeType = shapeType;
        }

        /// <summary>
        /// Margins (<see cref="Margins">Margins</see>)
        /// </summary>
        public Margins Margins
        {
            get { return margins; }
        }

        /// <summary>
        /// If this property set to true, only non-blank pages will be included into resulting document.
        /// </summary>
        public bool SkipBlankPages
        {
            get { return skipBlankPages; }
            set { skipBlankPages = value; }
        }

        /// <summary>
        /// <see cref="CompressionType"/> value.
        /// </summary>
        public CompressionType Compression
        {
            get { return compressionType; }
            set { compressionType = value; }
        }

        /// <summary>
        /// <see cref="ColorDepth"/> value.
        /// </summary>
        public ColorDepth Depth
        {
            get { return colorDepth; }
            set { colorDepth = value; }
        }

        /// <summary>
        /// <see cref="ShapeType"/> value.
        /// </summary>
        public ShapeType Shape
        {
            get { return shapeType; }
            set { shapeType = value; }
        }

        /// <summary>
        /// Image brightness
        /// </summary>
        public float Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }

        /// <summary>
        /// Page coordinate type.
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get
            {
                return pageCoordinateType;
            }
            set
            {
                pageCoordinateType = value;
            }
        }
    }
}
