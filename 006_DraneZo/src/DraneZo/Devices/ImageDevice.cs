using System;
using System.Drawing;
using System.Drawing.Printing;
using DraneZo.Errors;

namespace DraneZo.Devices
{
    /// <summary>
    /// Base class for all devices producing raster images
    /// </summary>
    public abstract class ImageDevice : PageDevice
    {
        /// <summary>
        /// Defaults to the origin; only the internal constructor sets another start point.
        /// </summary>
        private readonly Point _startPoint = new Point(0, 0);
        private readonly int _width;
        private readonly int _height;
        private readonly Resolution _resolution;
        private readonly float _gammaCorrection = 1.0f;
        private readonly int _xOffsetInPixels;
        private readonly int _yOffsetInPixels;
        private readonly int _offsetInPixels;
        private bool _useAntiAliasing = false;
        private bool _cropImage;
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;
        private RenderingOptions _renderingOptions = new RenderingOptions();
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;
        private FormPresentationMode _formPresentationMode;

        private System.Drawing.Rectangle _clipRect;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        public ImageDevice()
        {
            // The 150 dpi default. Width and height stay 0 here and are passed to the renderer
            // unchanged.
            _resolution = new Resolution(150);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        public ImageDevice(Resolution resolution)
        {
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="width">Width of resulting image</param>
        /// <param name="height">Height of resulting image</param>
        /// <param name="resolution">Resolution of resulting image</param>
        public ImageDevice(int width, int height, Resolution resolution)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Page size</param>
        /// <param name="resolution">Image resolution</param>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            // Page size is in points (1/72 inch), so pixels = dpi * points / 72. For example, 612
            // pt at 150 dpi gives 612 * 150 / 72 = 1275 px. Math.Round rounds midpoints to even by
            // default.
            _width = (int)Math.Round((resolution.X * pageWidth) / 72);
            _height = (int)Math.Round((resolution.Y * pageHeight) / 72);
            _resolution = resolution;
        }

        /// <summary>
        /// Only this constructor supplies the offsets, clip rectangle, gamma, anti-aliasing,
        /// alignment and crop flag read by the Graphics overload of RenderPage. Width and height
        /// stay 0.
        /// </summary>
        internal ImageDevice(Point startPoint, int width, int height, System.Drawing.Rectangle clipRect, float gammaCorrection, Resolution resolution, int offsetInPixels, bool useAntiAliasing, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool cropImage)
        {
            _useAntiAliasing = useAntiAliasing;
            _startPoint = startPoint;
            _resolution = resolution;
            _gammaCorrection = gammaCorrection;
            _xOffsetInPixels = width;
            _yOffsetInPixels = height;
            _offsetInPixels = offsetInPixels;
            _clipRect = clipRect;
            _cropImage = cropImage;
            _verticalAlignment = verticalAlignment;
            _horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Coordinate system used when converting PDF coordinates to XY
        /// </summary>
        public PageCoordinateType CoordinateType { get { return _coordinateType; } set { _coordinateType = value; } }

        /// <summary>
        /// Rendering options
        /// </summary>
        public RenderingOptions RenderingOptions { get { return _renderingOptions; } set { _renderingOptions = value; } }

        /// <summary>
        /// Form rendering options
        /// </summary>
        public FormPresentationMode FormPresentationMode { get { return _formPresentationMode; } set { _formPresentationMode = value; }  }

        /// <summary>
        /// Image resolution
        /// </summary>
        public Resolution Resolution => _resolution;

        /// <summary>
        /// Width of resulting image
        /// </summary>
        public int Width => _width;

        /// <summary>
        /// Height of resulting image
        /// </summary>
        public int Height => _height;

        /// <summary>
        /// Page processing function
        /// </summary>
        /// <param name="page">Page to convert</param>

        internal IPageContext2 RenderPage(Page page)
        {
            // A null page fails here, before any renderer is built, with the same message as the
            // other devices.
            if (page == null)
                throw new System.NullReferenceException(MessageLookup.GetString(1581157848));

            // This overload passes only the fields the public constructors set. Offsets, clipping,
            // gamma and alignment are ignored.
            PageRenderer11 renderer = new PageRenderer11(page, _startPoint, _width, _height, _resolution, _formPresentationMode, _renderingOptions, _coordinateType);
            return renderer.Render();
        }

        internal IPageContext2 RenderPage(Page page, Graphics g)
        {
            if (page == null)
                throw new System.NullReferenceException(MessageLookup.GetString(1581157848));

            // This overload draws onto the caller's Graphics, so the caller keeps ownership of it.
            PageRenderer11 renderer = new PageRenderer11(page, _startPoint, _width, _height, _xOffsetInPixels, _yOffsetInPixels, _clipRect, _gammaCorrection, _resolution, _offsetInPixels, g, 
              _useAntiAliasing, _verticalAlignment, _horizontalAlignment, _cropImage, _formPresentationMode, _renderingOptions, _coordinateType);
            return renderer.Render();
        }

        /// <summary>
        /// Renders the page to a bitmap.
        /// </summary>
        /// <param name="page">The page.</param>
        public System.Drawing.Bitmap GetBitmap(Page page)
        {
            System.Drawing.Bitmap bitmap = null;

            // The page context is disposed when the using block ends. Only the bitmap taken from
            // it is returned.
            using (IPageContext2 r = RenderPage(page))
            {
                Bitmap bmp = r.CurrentImage().GetBitmap();

                // If the context yields no bitmap, null is returned rather than an exception
                // thrown.
                if (bmp != null)
                {
                    bitmap = bmp;
                }
            }

            return bitmap;
        }
    }
}
