using System;

namespace DraneZo.Devices
{
    /// <summary>
    /// Base class for manual rendering of document into image.
    /// </summary>
    /// <example>
    /// <code>
    /// // Open document
    /// Document doc = new Document(@"Conversion\DocWorksToPdf_Image.pdf");
    /// // Iterate through all pages
    /// for (int pageCount = 1; pageCount &lt;= doc.Pages.Count; pageCount++)
    /// {
    ///     // Process images from each page
    ///     foreach (XImage image in doc.Pages[pageCount].Resources.Images)
    ///     {
    ///         // Create JPEG device with specified attributes
    ///         // Width, Height, Resolution, Quality
    ///         // Quality [0-100], 100 is Maximum
    ///         JpegDevice jpegDevice = new JpegDevice(image.Width, image.Height, new Resolution(300), 70);
    ///         // Convert a particular page and save the image to stream
    ///         using (MemoryStream ms = new MemoryStream())
    ///         {
    ///             jpegDevice.Process(doc.Pages[pageCount], ms);
    ///
    ///             // Close stream
    ///             ms.Close();
    ///
    ///             image.Replace(ms.ToArray());
    ///         }
    ///     }
    /// }
    ///
    /// // Save output as PDF
    /// doc.Save(@"Conversion\DocWorksToPdf_Image_out.pdf");
    /// </code>
    /// </example>
    public abstract class ImageDevice : PageDevice
    {

        /// <summary>
        /// The start point and scale keep these defaults (origin and 1) unless the internal
        /// constructor runs. All public constructors render from the origin at scale 1.
        /// </summary>
        private readonly Point _startPoint = new Point(0, 0);
        private readonly float _scale = 1;

        private RenderingOptions _renderingOptions = new RenderingOptions();

        /// <summary>
        /// Backing field for the <see cref="Width"/> property.
        /// </summary>
        private readonly int _width;

        /// <summary>
        /// Backing field for the <see cref="Height"/> property.
        /// </summary>
        private readonly int _height;

        /// <summary>
        /// Backing field for the <see cref="Resolution"/> property.
        /// </summary>
        private readonly Resolution _resolution;

        /// <summary>
        /// Left, top, depth, crop, alignment and boundary flags are set only by the internal
        /// constructor. They are read only by the Graphics overload of RenderPage.
        /// </summary>
        private readonly int _left;

        private readonly int _top;

        private readonly int _depth;

        private System.Drawing.Rectangle _cropRectangle;

        private bool _toCrop;

        private bool _showPageBoundaries;

        private VerticalAlignment _verticalAlignment;

        private HorizontalAlignment _horizontalAlignment;

        private FormPresentationMode _formPresentationMode;

        /// <summary>
        /// Defaults to CropBox. Both render paths pass the current value to the renderer.
        /// </summary>
        private PageCoordinateType _pageCoordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Properties which describes the coordinate system used when processing a page.
        /// </summary>
        /// <value>
        /// Property defines the coordinate system to take into account page boxes
        /// while processing a PDF.
        /// </value>
        public PageCoordinateType CoordinateType
        {
            get { return _pageCoordinateType; }
            set { _pageCoordinateType = value; }
        }

        /// <summary>
        /// Gets or sets a value that allows: passing a custom rendering options and setting a noncrop mode.
        /// </summary>
        /// <value>
        /// Represents rendering options
        /// </value>
        public RenderingOptions RenderingOptions
        {
            get { return _renderingOptions; }
            set { _renderingOptions = value; }
        }

        /// <summary>
        /// Gets or sets a value that allows to render form fields and annotations
        /// </summary>
        /// <value>
        /// Represents rendering options
        /// </value>
        public FormPresentationMode FormPresentationMode
        {
            get { return _formPresentationMode; }
            set { _formPresentationMode = value; }
        }

        /// <summary>
        /// Gets the vertical and horizontal resolution that should be used during conversion.
        /// </summary>
        public Resolution Resolution
        {
            get { return _resolution; }
        }

        /// <summary>
        /// Gets the width of the image page in pixels.
        /// </summary>
        public int Width
        {
            get { return _width; }
        }

        /// <summary>
        /// Gets the height of the image page in pixels.
        /// </summary>
        public int Height
        {
            get { return _height; }
        }

        /// <summary>
        /// Initializes an instance of ImageDevice with default resolution.
        /// </summary>
        public ImageDevice()
        {
            // Width and Height stay 0 here. Only the resolution is fixed, at 150 dpi.
            _resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes an instance of ImageDevice with the specified resolution.
        /// </summary>
        public ImageDevice(Resolution resolution)
        {
            // Width and Height stay 0 here. The resolution object is kept by reference, so later
            // changes to its X or Y reach the renderer.
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes an instance of ImageDevice with the specified dimensions and resolution.
        /// </summary>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes an instance of ImageDevice.
        /// </summary>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            var width = pageSize.Width;
            var height = pageSize.Height;

            // Converts PDF points to pixels at 72 points per inch. For example, 595 x 842 points
            // at 150 dpi gives 1239.58 and 1754.17, which round to 1240 x 1754. Dividing by 72f
            // keeps the division in floating point so the fraction reaches Math.Round. Math.Round
            // rounds exact halves to the even neighbour.
            _width = (int)Math.Round(resolution.X * width / 72f);
            _height = (int)Math.Round(resolution.Y * height / 72f);
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes an instance of ImageDevice.
        /// </summary>
        internal ImageDevice(Point startPoint, int left, int top, System.Drawing.Rectangle cropRectangle, float scale, Resolution resolution, int depth, bool toCrop, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool showBoundary)
        {
            // Width and Height are not set here and stay 0.
            _toCrop = toCrop;
            _startPoint = startPoint;
            _resolution = resolution;
            _scale = scale;
            _left = left;
            _top = top;
            _depth = depth;
            _cropRectangle = cropRectangle;
            _showPageBoundaries = showBoundary;
            _verticalAlignment = verticalAlignment;
            _horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Renders the page.
        /// </summary>
        internal IContentWriter3 RenderPage(Page page)
        {
            // A null page raises NullReferenceException, not ArgumentNullException. Callers that
            // catch by type depend on this.
            if (page == null)
            {
                throw new System.NullReferenceException(StringTable2.GetString2(2121741028));
            }

            // The renderer reads the current RenderingOptions, FormPresentationMode and
            // CoordinateType on every call. Changing them between calls affects the next render.
            var imgRenderer = new PageRenderer(
                         page,
                         _startPoint,
                         Width,
                         Height,
                         Resolution,
                         this.FormPresentationMode,
                         this.RenderingOptions,
                         _pageCoordinateType);

            // The result is disposable, and the caller must dispose it.
            return imgRenderer.GetRenderedPage();
        }

        /// <summary>
        /// Renders the page onto the specified graphics.
        /// </summary>
        internal IContentWriter3 RenderPage(Page page, System.Drawing.Graphics graphics)
        {
            if (page == null)
            {
                throw new System.NullReferenceException(StringTable2.GetString2(2121741028));
            }

            // Unlike the overload above, this passes the crop rectangle, scale, offsets, depth,
            // alignment and target Graphics. All of these come from the internal constructor.
            var imgRenderer = new PageRenderer(
                         page,
                         _startPoint,
                         Width,
                         Height,
                         _left,
                         _top,
                         _cropRectangle,
                         _scale,
                         this.Resolution,
                         _depth,
                         graphics,
                         _toCrop,
                         _verticalAlignment,
                         _horizontalAlignment,
                         _showPageBoundaries,
                         this.FormPresentationMode,
                         this.RenderingOptions,
                         _pageCoordinateType);

            return imgRenderer.GetRenderedPage();
        }

        /// <summary>
        /// The rendered page is disposed when this method returns. The bitmap is handed back to the
        /// caller undisposed.
        /// </summary>
        public System.Drawing.Bitmap GetBitmap(Page page)
        {
            using (var renderedPage = RenderPage(page))
            {
                return renderedPage.CurrentFont().ToBitmap();
            }
        }
    }
}
