using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SelneNo.ImageOptions;
using DraneZo.Drawing;
using DraneZo.Text;

namespace DraneZo.Devices
{
    #region ImageDevice

    /// <summary>
    /// Base Abstract class for all Image devices
    /// </summary>
    public abstract class ImageDevice : PageDevice
    {
        #region Fields

        private readonly Point _origin = new Point(0, 0);
        private readonly int _width;
        private readonly int _height;
        /// <summary>
        /// Rotation, page index and count, image index and image rectangle are set only by the
        /// internal constructor and read only by the graphics overload of RenderPage.
        /// </summary>
        private readonly float _rotation = 1;
        private readonly Resolution _resolution;
        private readonly int _pageIndex;
        private readonly int _pageCount;
        private readonly int _imageIndex;
        private System.Drawing.Rectangle _imageRectangle;
        private bool _rotateFlipType;
        private bool _smoothingMode;
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;
        private RenderingOptions _renderingOptions = new RenderingOptions();
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;
        private FormPresentationMode _formPresentationMode;

        #endregion

        #region Constructors
        public ImageDevice()
        {
            // Only the resolution gets a default here, 150 dpi; width and height stay 0.
            _resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> clas
        /// </summary>
        /// <param name="resolution">
        /// Resolution of the generated image. Higher value generates
        /// high quality images.
        /// </param>
        public ImageDevice(Resolution resolution)
        {
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
        /// </summary>
        /// <param name="width">Width of the generated image, in pixels</param>
        /// <param name="height">Height of the generated image, in pixels</param>
        /// <param name="resolution">
        /// Resolution of the generated image. Higher value generates
        /// high quality images.
        /// </param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
        /// </summary>
        /// <param name="pageSize">Size of the page</param>
        /// <param name="resolution">
        /// Resolution of the generated image. Higher value generates high quality images.
        /// </param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            // Page size is in points, 72 per inch, so pixels = dpi × points / 72; for example 612
            // × 792 points at 150 dpi give 1275 × 1650 pixels.
            var w = pageSize.Width;
            var h = pageSize.Height;
            // Math.Round takes the nearest whole pixel before the cast: 150 × 595 / 72 = 1239.58
            // becomes 1240, where a plain cast would give 1239.
            _width = (int) Math.Round(resolution.X * w / 72);
            _height = (int) Math.Round(resolution.Y * h / 72);

            _resolution = resolution;
        }

        /// <summary>
        /// Internal constructor for inner use only
        /// </summary>      
        internal ImageDevice(Point origin, int pageIndex, int pageCount, System.Drawing.Rectangle imageRectangle,
            float rotation, Resolution resolution, int imageIndex, bool rotateFlipType,
            VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool smoothingMode)
        {
            // Lets a render draw into a caller-supplied Graphics, using layout values that the
            // public constructors leave at their defaults.
            _rotateFlipType = rotateFlipType;
            _origin = origin;
            _resolution = resolution;
            _rotation = rotation;
            _pageIndex = pageIndex;
            _pageCount = pageCount;
            _imageIndex = imageIndex;
            _imageRectangle = imageRectangle;
            _smoothingMode = smoothingMode;
            _verticalAlignment = verticalAlignment;
            _horizontalAlignment = horizontalAlignment;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets CropBox, MediaBox selection mode
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            // Defaults to CropBox and is read on every RenderPage call, so a change applies from
            // the next page rendered.
            get { return _coordinateType; }
            set { _coordinateType = value; }
        }

        /// <summary>
        /// Gets or sets image-related settings used during the formation of the image for the device.
        /// </summary>
        public RenderingOptions RenderingOptions
        {
            // Read on every RenderPage call, so a replaced options object applies from the next
            // page onward.
            get { return _renderingOptions; }
            set { _renderingOptions = value; }
        }

        /// <summary>
        /// Gets or sets a value defining which form fields appearance use during image formation for device
        /// </summary>
        public FormPresentationMode FormPresentationMode
        {
            get { return _formPresentationMode; }
            set { _formPresentationMode = value; }
        }

        /// <summary>
        /// Gets the resolution, in pixels per inch, of the image.
        /// </summary>
        public Resolution Resolution
        {
            // Has no setter, so the device keeps the same Resolution object, although its X and Y
            // can still be changed.
            get { return _resolution; }
        }

        /// <summary>
        /// Gets the width of the generated image, in pixels.
        /// </summary>
        public int Width
        {
            get { return _width; }
        }

        /// <summary>
        /// Gets the height of the generated image, in pixels.
        /// </summary>
        public int Height
        {
            get { return _height; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Internal method for rendering the specified page
        /// </summary>
        internal RenderedPage RenderPage(Page page)
        {
            // A null page throws here, before any render job is created.
            if (page == null)
            {
                throw new NullReferenceException("page");
            }
            // This overload passes no page index, page count, image rectangle, rotation, alignment
            // or smoothing; only the graphics overload does.
            return new PageRenderJob(page, _origin, Width, Height,
                Resolution, FormPresentationMode, RenderingOptions, _coordinateType).Render();
        }

        /// <summary>
        /// Internal method for rendering the specified page with specified graphics
        /// </summary>
        internal RenderedPage RenderPage(Page page, System.Drawing.Graphics graphics)
        {
            if (page == null)
            {
                throw new NullReferenceException("page");
            }
            // Draws onto the given graphics with the layout values set by the internal
            // constructor.
            return new PageRenderJob(page, _origin, Width, Height, _pageIndex, _pageCount, _imageRectangle, _rotation,
                                      Resolution, _imageIndex, graphics, _rotateFlipType,
                                      _verticalAlignment, _horizontalAlignment, _smoothingMode, FormPresentationMode, RenderingOptions, _coordinateType).Render();
        }

        /// <summary>
        /// Create a bitmap for the specified page and return as a bitmap
        /// </summary>
        /// <param name="page">Page instance</param>
        public Bitmap GetBitmap(Page page)
        {
            using (RenderedPage surface = RenderPage(page))
            {
                // The conversion runs inside the using block, before the rendered page is
                // disposed; the returned Bitmap is not disposed here and is left to the caller.
                return surface.GetBitmap().ToBitmap();
            }
        }

        #endregion
    }

    #endregion
}
