/*
 * Holds the page size, resolution, layout and rendering settings shared by the raster page
 * devices, and turns them into a PageRenderer for one page. Subclasses call RenderPage from their
 * Process override, encode the image in the RenderResult, and dispose the result. There are two
 * rendering paths: a plain one that passes only the location, size, resolution, form mode,
 * rendering options and coordinate type, and a Graphics one that also passes the multi-page
 * layout, custom rectangle, zoom, bookmark spacing, antialiasing and alignment fields. Those
 * layout fields can only be set through the internal constructor and keep their defaults
 * otherwise.
 */
using System;
using System.Drawing;

namespace DraneZo.Devices
{
    public abstract class ImageDevice : PageDevice
    {
        private readonly int width;

        private readonly int height;

        /// <summary>
        /// Starts at the origin; only the internal constructor moves it, and both rendering paths
        /// pass it to the renderer.
        /// </summary>
        private readonly Point location = new Point(0, 0);

        private bool antialiasing;

        /// <summary>
        /// Stays 1 unless the internal constructor sets it, and only the Graphics rendering path
        /// passes it on.
        /// </summary>
        private readonly float zoom = 1f;

        private readonly Resolution resolution;

        /// <summary>
        /// This and the next two counts stay 0 unless the internal constructor sets them; only the
        /// Graphics rendering path uses them.
        /// </summary>
        private readonly int multiPageLayoutColumnsCount;

        private readonly int multiPageLayoutRowsCount;

        private readonly int pagesBetweenBookmark;

        /// <summary>
        /// Passed to the renderer together with useCustomPageRectangle, and only on the Graphics
        /// rendering path.
        /// </summary>
        private System.Drawing.Rectangle customPageRectangle;

        private bool useCustomPageRectangle;

        private VerticalAlignment verticalAlignment;

        private HorizontalAlignment horizontalAlignment;

        private RenderingOptions renderingOptions = new RenderingOptions();

        private FormPresentationMode formPresentationMode;

        /// <summary>
        /// Both rendering paths pass this to the renderer; it defaults to the crop box.
        /// </summary>
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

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

        public RenderingOptions RenderingOptions
        {
            get
            {
                return this.renderingOptions;
            }

            set
            {
                this.renderingOptions = value;
            }
        }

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

        public Resolution Resolution
        {
            get
            {
                return this.resolution;
            }
        }

        /// <summary>
        /// Stays 0 when the device was built by a constructor that takes neither a size nor a
        /// PageSize; the renderer then receives 0.
        /// </summary>
        public int Width
        {
            get
            {
                return this.width;
            }
        }

        public int Height
        {
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// Uses 150 dpi on both axes and leaves the width and height at 0.
        /// </summary>
        public ImageDevice()
        {
            this.resolution = new Resolution(150);
        }

        public ImageDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        public ImageDevice(int width, int height, Resolution resolution)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
        }

        /// <summary>
        /// Converts the page size from points (72 per inch) to pixels on each axis. For example,
        /// 595 wide at 150 dpi gives 150 * 595 / 72 = 1239.58, which rounds to 1240. Math.Round
        /// sends exact halves to the nearest even number.
        /// </summary>
        public ImageDevice(PageSize pageSize, Resolution resolution)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            width = (int)Math.Round((float)resolution.X * pageWidth / 72f);
            height = (int)Math.Round((float)resolution.Y * pageHeight / 72f);
            this.resolution = resolution;
        }

        /// <summary>
        /// Sets no width or height, so both stay 0 on this path.
        /// </summary>
        internal ImageDevice(Point location, int multiPageLayoutColumnsCount, int multiPageLayoutRowsCount, System.Drawing.Rectangle pageRectangle, float zoom, Resolution resolution, int pagesBetweenBookmark, bool antialiasing, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool useCustomPageRectangle)
        {
            this.antialiasing = antialiasing;
            this.location = location;
            this.resolution = resolution;
            this.zoom = zoom;
            this.multiPageLayoutColumnsCount = multiPageLayoutColumnsCount;
            this.multiPageLayoutRowsCount = multiPageLayoutRowsCount;
            this.pagesBetweenBookmark = pagesBetweenBookmark;
            customPageRectangle = pageRectangle;
            this.useCustomPageRectangle = useCustomPageRectangle;
            this.verticalAlignment = verticalAlignment;
            this.horizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Used by the encoder subclasses; none of the multi-page layout settings reach the
        /// renderer here.
        /// </summary>
        internal RenderResult RenderPage(Page page)
        {
            // Throws before any renderer is built, so a null page never reaches PageRenderer.
            if (page == null)
            {
                throw new NullReferenceException($"{nameof(page)} can't be null");
            }

            return new PageRenderer(page, location, width, height, resolution, formPresentationMode, renderingOptions, coordinateType).Render();
        }

        /// <summary>
        /// Draws into the caller's Graphics, passing every layout, zoom and alignment field that
        /// the plain overload leaves out.
        /// </summary>
        internal RenderResult RenderPage(Page page, Graphics targetGraphics)
        {
            if (page == null)
            {
                throw new NullReferenceException($"{nameof(page)} can't be null");
            }

            return new PageRenderer(page, location, width, height, multiPageLayoutColumnsCount, multiPageLayoutRowsCount, customPageRectangle, zoom, resolution, pagesBetweenBookmark, targetGraphics, antialiasing, verticalAlignment, horizontalAlignment, useCustomPageRectangle, formPresentationMode, renderingOptions, coordinateType).Render();
        }

        /// <summary>
        /// The render result is disposed when the using block ends, which is after the bitmap has
        /// been taken from its image.
        /// </summary>
        public System.Drawing.Bitmap GetBitmap(Page page)
        {
            System.Drawing.Bitmap bitmap;
            using (RenderResult result = this.RenderPage(page))
            {
                bitmap = result.GetImage().ToBitmap();
            }

            return bitmap;
        }
    }
}
