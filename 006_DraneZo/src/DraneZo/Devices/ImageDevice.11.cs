/*
 * Holds the rendering settings shared by image devices: output size, resolution, placement, crop,
 * scale, alignment, form mode, rendering options and target rectangle type. Subclasses call
 * CreatePageRenderer from Process; it packs these settings into a PageRenderContext and returns
 * the renderer that context creates. The overload without Graphics passes only size, resolution,
 * location, form mode, options and coordinate type, while the Graphics overload also passes the
 * crop, scale, sub-page, alignment and blank-page settings. All fields except the form mode,
 * rendering options and coordinate type are fixed once a constructor has run.
 */
namespace DraneZo.Devices
{
    using System;
    using System.Drawing;
    using DraneZo.Annotations;
    using DraneZo.Drawing;

    // Abstract Base Class ImageDevice
    public abstract class ImageDevice : Devices.PageDevice
    {
        private readonly int _width;
        private readonly int _height;
        private bool _skipBlankPages;
        private readonly Resolution _resolution;
        private readonly int _topLeftX;
        private readonly int _topLeftY;
        private readonly int _subPageNumber;

        /// <summary>
        /// Stays at the origin unless the internal constructor supplies another location.
        /// </summary>
        private readonly DraneZo.Point _location = new DraneZo.Point(0, 0);
        private readonly float _scale = 1.0f;
        private System.Drawing.Rectangle _cropRect;
        private bool _startNewImage;
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;
        private FormPresentationMode _annotationsMode;
        private RenderingOptions _renderingOptions = new RenderingOptions();
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Uses 150 on both axes; width and height stay 0.
        /// </summary>
        public ImageDevice()
        {
            this._resolution = new Resolution(150);
        }

        public ImageDevice(Resolution resolution)
        {
            this._resolution = resolution;
        }

        public ImageDevice(int width, int height, Resolution resolution)
        {
            this._width = width;
            this._height = height;
            this._resolution = resolution;
        }


        /// <summary>
        /// Treats the page size as 1/72-inch units and converts it to pixels per axis, e.g. 150 dpi
        /// and a width of 595 give 150*595/72 = 1239.58, which rounds to 1240.
        /// </summary>
        public ImageDevice(DraneZo.PageSize pageSize, Resolution resolution)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            this._width = (int)System.Math.Round(resolution.X * pageWidth / 72.0f);
            this._height = (int)System.Math.Round(resolution.Y * pageHeight / 72.0f);
            this._resolution = resolution;
        }

        /// <summary>
        /// Width and Height stay 0 here, because the destination sizes are stored as the top-left
        /// values and reach a renderer only through the Graphics overload.
        /// </summary>
        internal ImageDevice(DraneZo.Point location, int destinationWidth, int destinationHeight, System.Drawing.Rectangle cropRect, float scale,
            Resolution resolution, int subpagenumber, bool startnewimage,
            VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment,
            bool skipBlankPages)
        {
            this._startNewImage = startnewimage;
            this._location = location;
            this._resolution = resolution;
            this._scale = scale;
            this._topLeftX = destinationWidth;
            this._topLeftY = destinationHeight;
            this._subPageNumber = subpagenumber;
            this._cropRect = cropRect;
            this._skipBlankPages = skipBlankPages;
            this._verticalAlignment = verticalAlignment;
            this._horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Get or set the type of rectangle used as target area for page rendering operation
        /// </summary>
        public DraneZo.PageCoordinateType CoordinateType
        {
            get
            {
                return this._coordinateType;
            }

            set
            {
                this._coordinateType = value;
            }
        }
        /// <summary>
        /// this property can be used to control rendering options during PDF to image conversion
        /// </summary>
        public RenderingOptions RenderingOptions
        {
            get { return _renderingOptions; }
            set { _renderingOptions = value; }
        }
        /// <summary>
        /// Gets or sets annotations (form) rendering mode.
        /// </summary>
        public FormPresentationMode FormPresentationMode
        {
            get { return _annotationsMode; }
            set { _annotationsMode = value; }
        }
        /// <summary>
        /// Rendering resolution
        /// </summary>
        public Resolution Resolution
        {
            get
            {
                return this._resolution;
            }
        }
        /// <summary>
        /// Output image width. 0 for original size.
        /// </summary>
        public int Width
        {
            get
            {
                return _width;
            }
        }
        /// <summary>
        /// Output image height. 0 for original size.
        /// </summary>
        public int Height
        {
            get
            {
                return _height;
            }
        }

        internal IPageRenderer CreatePageRenderer(DraneZo.Page page)
        {
            // A null page is rejected before any render context is built.
            if (page == null)
            {
                throw new System.NullReferenceException("page");
            }

            return new PageRenderContext(page, this._location, Width, Height, this.Resolution,
                this.FormPresentationMode, this.RenderingOptions, _coordinateType).CreateRenderer();
        }

        /// <summary>
        /// Used when rendering onto an existing Graphics surface, so it forwards the crop, scale,
        /// sub-page, alignment and blank-page settings as well as the basic ones.
        /// </summary>
        internal IPageRenderer CreatePageRenderer(DraneZo.Page page, System.Drawing.Graphics realgraph)
        {
            if (page == null)
            {
                throw new System.NullReferenceException("page");
            }

            return new PageRenderContext(page, this._location, Width, Height,
                _topLeftX, _topLeftY, _cropRect, _scale, this.Resolution, _subPageNumber, realgraph, _startNewImage,
                _verticalAlignment, _horizontalAlignment, _skipBlankPages,
                this.FormPresentationMode, this.RenderingOptions, _coordinateType).CreateRenderer();
        }
    }
}
