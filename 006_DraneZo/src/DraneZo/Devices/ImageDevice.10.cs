using System;
using System.Drawing;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Devices
{
    /// <summary>
    /// Represents a <see cref="PageDevice" /> that's used to produce images.
    /// </summary>
    public abstract class ImageDevice : PageDevice
    {
        /// <summary>
        /// Width and height stay 0 unless the size or page-size constructor sets them; both
        /// RenderPage overloads pass them to the renderer as they are.
        /// </summary>
        private readonly int _actualHeight;
        private readonly int _actualWidth;
        private bool _antialiasing;
        private readonly Resolution _imageResolution;
        private readonly int _newHeight;
        private readonly int _newWidth;
        private readonly int _totalPages;

        /// <summary>
        /// Offset and scale keep these defaults for every public constructor; only the internal
        /// constructor replaces them.
        /// </summary>
        private readonly Point _pageOffset = new Point(0, 0);
        private readonly float _scale = 1f;
        private RenderingOptions _renderingOptions = new RenderingOptions();
        private System.Drawing.Rectangle _scaleRectangle;
        private bool _skipBlankPages;
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;
        private FormPresentationMode _formPresentationMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice" /> class with default resolution.
        /// </summary>
        public ImageDevice()
        {
            // Default of 150 DPI; output width and height stay 0 with this constructor.
            _imageResolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice" /> class with specified resolution.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        public ImageDevice(Resolution resolution)
        {
            // The instance is kept by reference and not null-checked; RenderPage reads it on every
            // call.
            _imageResolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice" /> class.
        /// </summary>
        /// <param name="width">Width of output image.</param>
        /// <param name="height">Height of output image.</param>
        /// <param name="resolution">Resolution of output image.</param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            _actualWidth = width;
            _actualHeight = height;
            _imageResolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice" /> class.
        /// </summary>
        /// <param name="pageSize">Size of page to create image.</param>
        /// <param name="resolution">Image resolution.</param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            // calculate width and height using resolution
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Page size is in points, 72 per inch. Example: A4 595 x 842 pt at 150 DPI gives
            // 595*150/72 = 1239.58 -> 1240 and 842*150/72 = 1754.17 -> 1754 pixels. Math.Round
            // sends exact halves to the even neighbour. Changing the Resolution later does not
            // recompute these.
            _actualWidth = (int) Math.Round((resolution.X*width)/72.0f);
            _actualHeight = (int) Math.Round((resolution.Y*height)/72.0f);
            _imageResolution = resolution;
        }

        /// <summary>
        /// Used for scaled rendering into a caller's Graphics. It leaves Width and Height at 0, and
        /// it is the only path that sets scale, target size, alignment, antialiasing and blank
        /// skipping.
        /// </summary>
        internal ImageDevice(Point pageOffset, int newWidth, int newHeight,
            System.Drawing.Rectangle scaleRectangle, float scale, Resolution resolution,
            int totalPages, bool antialiasing,
            VerticalAlignment verticalAlignment,
            HorizontalAlignment horizontalAlignment,
            bool skipBlankPages)
        {
            _antialiasing = antialiasing;
            _pageOffset = pageOffset;
            _imageResolution = resolution;
            _scale = scale;
            _newWidth = newWidth;
            _newHeight = newHeight;
            _totalPages = totalPages;
            _scaleRectangle = scaleRectangle;
            _skipBlankPages = skipBlankPages;
            _verticalAlignment = verticalAlignment;
            _horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Gets or sets <see cref="PageCoordinateType" /> that is used for device output.
        /// </summary>
        /// <seealso cref="PageCoordinateType" />
        public PageCoordinateType CoordinateType
        {
            get => _coordinateType;

            set => _coordinateType = value;
        }

        /// <summary>
        /// Gets or sets <see cref="RenderingOptions" /> that sets the color and size of a pdf's "background" 
        /// and the colors of its "foreground" items.
        /// </summary>
        /// <seealso cref="RenderingOptions" />
        public RenderingOptions RenderingOptions
        {
            get => _renderingOptions;

            set => _renderingOptions = value;
        }

        /// <summary>
        /// Gets or sets <see cref="FormPresentationMode" /> that is used for form field output.
        /// </summary>
        /// <seealso cref="FormPresentationMode" />
        public FormPresentationMode FormPresentationMode
        {
            get => _formPresentationMode;

            set => _formPresentationMode = value;
        }

        /// <summary>
        /// Gets resolution.
        /// </summary>
        /// <value>Resolution.</value>
        public Resolution Resolution
        {
            get { return _imageResolution; }
        }

        /// <summary>
        /// Gets width of image.
        /// </summary>
        /// <value>Image width.</value>
        public int Width
        {
            get { return _actualWidth; }
        }

        /// <summary>
        /// Gets height of image.
        /// </summary>
        /// <value>Image height.</value>
        public int Height
        {
            get { return _actualHeight; }
        }

        /// <summary>
        /// Plain rendering passes only the offset, output size, resolution and display options.
        /// Scaling, alignment and blank skipping from the internal constructor are not used here.
        /// </summary>
        internal IContentRenderer RenderPage(Page page)
        {
            if (page == null)
                throw new NullReferenceException(XComment.kErrNullReferencePage);
            var renderer = new PageRenderer(page, _pageOffset,
                Width, Height, this.Resolution, this.FormPresentationMode,
                this.RenderingOptions, _coordinateType);
            return renderer.CreateRenderer();
        }

        /// <summary>
        /// Renders onto the given Graphics and forwards every stored setting, including the scale
        /// rectangle and the total page count.
        /// </summary>
        internal IContentRenderer RenderPage(Page page, System.Drawing.Graphics gr)
        {
            if (page == null)
                throw new NullReferenceException(XComment.kErrNullReferencePage);

            var renderer = new PageRenderer(page, _pageOffset, Width, Height,
                _newWidth, _newHeight, _scaleRectangle, _scale,
                this.Resolution, _totalPages, gr, _antialiasing, _verticalAlignment,
                _horizontalAlignment, _skipBlankPages, this.FormPresentationMode,
                this.RenderingOptions, _coordinateType);

            return renderer.CreateRenderer();
        }
    }
}
