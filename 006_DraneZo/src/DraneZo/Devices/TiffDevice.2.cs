using System;
using System.Collections.Generic;
using System.IO;
using SelneNo;
using SelneNo.ImageOptions;
using SelneNo.FileFormats.Tiff.Enums;
using DraneZo.Devices;
using DraneZo.Drawing;

namespace DraneZo.Devices
{   
    #region TiffDevice
	/// <summary>
	/// Device for creating Tiff images
	/// </summary>
	public sealed class TiffDevice : DocumentDevice
	{
		/// <summary>
		/// Initializes an instance of the <see cref="TiffDevice">TiffDevice</see> class
		/// </summary>
		private readonly Resolution resolution;
		private readonly TiffSettings settings;
		/// <summary>
		/// Null unless a converter constructor is used; it is passed unchanged to every TiffWriter.
		/// </summary>
		private readonly IIndexBitmapConverter _colorTable = null;
		/// <summary>
		/// Width and height are zero unless a size or page-size constructor sets them, and are
		/// passed as they are to each render job.
		/// </summary>
		private readonly int width = 0;
		private readonly int height = 0;
        private RenderingOptions renderingOptions = new RenderingOptions();
        private FormPresentationMode formPresentationMode;

        public TiffDevice(Resolution resolution)
		{
			this.resolution = resolution;
			this.settings = new TiffSettings();
		}

        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            this.resolution = resolution;
            this.settings = settings;
        }

        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = resolution;
            this.settings = settings;
            _colorTable = converter;
        }

		/// <summary>
		/// Initializes an instance of the <see cref="TiffDevice">TiffDevice</see> class
		/// </summary>
		/// <param name="settings">Set of parameters thet control the conversion process</param>
		public TiffDevice(TiffSettings settings)
		{
			// Constructors that take no resolution use 150 dpi, the same default as ImageDevice.
			this.resolution = new Resolution(150);
			this.settings = settings;
		}

        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = new Resolution(150);
            this.settings = settings;
            _colorTable = converter;
        }

		/// <summary>
		/// Initializes an instance of the <see cref="TiffDevice">TiffDevice</see> class
		/// </summary>
		public TiffDevice()
		{
			this.resolution = new Resolution(150);
			this.settings = new TiffSettings();
		}

		/// <summary>
		/// Initializes an instance of the <see cref="TiffDevice">TiffDevice</see> class
		/// </summary>
		/// <param name="width">Width of the generated image, in pixels</param>
		/// <param name="height">Height of the generated image, in pixels</param>
		/// <param name="resolution">Resolution of the generated image. Higher value generates high quality images.</param>
		/// <param name="settings">Set of parameters thet control the conversion process</param>
		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
		{
			this.width = width;
			this.height = height;
			this.resolution = resolution;
			this.settings = settings;
		}

        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.width = width;
            this.height = height;
            this.resolution = resolution;
            this.settings = settings;
            _colorTable = converter;
        }
        
        /// <summary>
		/// Initializes an instance of the <see cref="TiffDevice">TiffDevice</see> class
		/// </summary>
		/// <param name="pageSize">Size of the page</param>
		/// <param name="resolution">Resolution of the generated image. Higher value generates high quality images.</param>
		/// <param name="settings">Set of parameters thet control the conversion process</param>
		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
		{
			var w = pageSize.Width;
			var h = pageSize.Height;
			// Same rule as ImageDevice, pixels = dpi × points / 72; for example 150 dpi × 595
			// points / 72 = 1239.58, rounded to 1240.
			this.width = (int)Math.Round((float)resolution.X * w / 72);
			this.height = (int)Math.Round((float)resolution.Y * h / 72);

			this.resolution = resolution;
			this.settings = settings;
		}

        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            var w = pageSize.Width;
            var h = pageSize.Height;
            this.width = (int)Math.Round((float)resolution.X * w / 72);
            this.height = (int)Math.Round((float)resolution.Y * h / 72);

            this.resolution = resolution;
            this.settings = settings;
            _colorTable = converter;
        }

        public RenderingOptions RenderingOptions
        {
            get { return renderingOptions; }
            set { renderingOptions = value; }
        }

        public FormPresentationMode FormPresentationMode
        {
            get { return formPresentationMode; }
            set { formPresentationMode = value; }
        }

        public TiffSettings Settings
		{
			get { return settings; }
		}

		public Resolution Resolution
		{
			get { return resolution; }
		}

        /// <summary>
        /// Uses no device state: it reads an image from one stream and writes the binarized image
        /// to the other.
        /// </summary>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
            {
                throw new System.ArgumentNullException("inputImageStream");
            }

            if (outputImageStream == null)
            {
                throw new System.ArgumentNullException("outputImageStream");
            }

            // Threshold must lie between 0.0 and 1.0 inclusive; the streams are checked first, so
            // a null stream is reported before a bad threshold.
            if (threshold < 0 || threshold > 1.0)
            {
                throw new PdfException("Threshold should have value from 0.0 to 1.0");
            }

            // The image is loaded and saved inside the using block, so it is released even if
            // binarization throws or the image is not a raster image.
            using (SelneNo.Image loaded = SelneNo.Image.Load(inputImageStream))
            {
                RasterImage image = loaded as RasterImage;
                if (image == null)
                {
                    throw new PdfException("Input image is not a raster image!");
                }
                image.BinarizeBradley(threshold);
                image.Save(outputImageStream);
            }
        }
        
		/// <summary>
		/// Process the range of pages of the document and produce tiff file
		/// </summary>
		/// <param name="document">The document contains pages to export</param>
		/// <param name="output">Result will be written to this stream</param>
		/// <param name="fromPage">From page number</param>
		/// <param name="toPage">To page number</param>
		public override void Process(Document document, int fromPage, int toPage, Stream output)
		{
			if (document == null)
			{
                throw new NullReferenceException("document");
			}
			// Document is assigned before any frames are written and remains set after Process
			// returns.
			this.Document = document;
			// Both bounds are inclusive; a fromPage greater than toPage yields no pages, but the
			// writer is still created and flushed.
			this.WriteFrames(document, SelectPages(fromPage, toPage), output);
		}

		internal void WriteFrames(Document document, IList<int> pageNumbers, Stream output)
		{
            // Settings are built before the writer is created, so an unsupported compression
            // throws before any writer exists.
            ConversionSettings settings = GetSettings();
            // The writer keeps the first page it gets until it is flushed and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            System.Drawing.Bitmap firstFrame = null;
            try
            {
            using (var handler = new TiffWriter(output, settings, resolution.X, resolution.Y, _colorTable))
			{
                try
                {
                    // Each listed page becomes one frame, in list order; a null page is skipped.
                    foreach (int index in pageNumbers)
                    {
                        System.Drawing.Bitmap bitmap = null;
                        Page pdfPage = document.Pages[index];
                        if (pdfPage != null)
                        {
                            GraphicsState4 state;
                            using (RenderedPage surface = GetDrawingSurface(pdfPage).Render(out state))
                            {
                                // Converted inside the using block, before the rendered page is
                                // disposed.
                                bitmap = ((IPageBitmap)surface).GetBitmap().ToBitmap();
                                // The blank check runs only when SkipBlankPages is set, because ||
                                // stops at the first true operand; otherwise every page is added.
                                if (!this.settings.SkipBlankPages || !state.GetAnalyzer().IsBlank(1.0E-5, bitmap))
                                {
                                    handler.AddPage(bitmap);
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
                }
                finally
                {
                    // Flushed in finally, so frames added before a failure are still flushed
                    // before the writer is disposed.
                    handler.Flush();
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
		/// Select pages  
		/// </summary>
		/// <param name="firstPage">First page index </param> 
		/// <param name="lastPage">Last page index</param>
		private List<int> SelectPages(int firstPage, int lastPage)
		{
            List<int> pages = new List<int>();
			for (int pg = firstPage; pg <= lastPage; pg++)
			{
				pages.Add(pg);
			}
			return pages;
		}
        
        private ConversionSettings GetSettings()
        {
            ColorModeKind val;
            // Every CompressionType value must map here; any other value throws
            // ArgumentOutOfRangeException.
            switch (settings.Compression)
            {
            case CompressionType.LZW:
                val = ColorModeKind.Lzw;
                break;
            case CompressionType.CCITT4:
                val = ColorModeKind.CcittFax4;
                break;
            case CompressionType.CCITT3:
                val = ColorModeKind.CcittFax3;
                break;
            case CompressionType.RLE:
                val = ColorModeKind.Rle;
                break;
            case CompressionType.None:
                val = ColorModeKind.None;
                break;
            default:
                throw new ArgumentOutOfRangeException();
            }
            Margins m = settings.Margins;
            // Argument order matches the Margins constructor: left, right, top, bottom.
            Spacing margins = new Spacing(m.Left, m.Right, m.Top, m.Bottom);
            // Depth values that have no case below leave the format Undefined, the same as
            // Default.
            BitDepth format = BitDepth.Undefined;
            switch (settings.Depth)
            {
                case ColorDepth.Default:
                    format = BitDepth.Undefined;
                    break;
                case ColorDepth.Format24bpp:
                    format = BitDepth.Rgb24;
                    // This mark stays on the device's RenderingOptions after this call and is not
                    // cleared if the depth changes later.
                    this.RenderingOptions.SetDirty(true);
                    break;
                case ColorDepth.Format1bpp:
                    format = BitDepth.Indexed1;
                    break;
                case ColorDepth.Format4bpp:
                    format = BitDepth.Indexed4;
                    break;
                case ColorDepth.Format8bpp:
                    format = BitDepth.Indexed8;
                    break;
            }
            // Cast by numeric value, so ShapeType members must keep the same underlying values as
            // EncoderOptions2.
            EncoderOptions2 shapesRow = (EncoderOptions2)settings.Shape;
            ConversionSettings s = new ConversionSettings(val, format, margins, settings.SkipBlankPages, shapesRow);
            // Brightness is passed in through SetScale; TiffSettings defaults it to 0.33.
            s.SetScale(settings.Brightness);
            return s;
        }

		/// <summary>
		/// Create a render job for the specified page
		/// </summary>
		/// <param name="page">Page instance</param>
		private PageRenderJob GetDrawingSurface(Page page)
		{
            // A fresh Resolution is built from the current X and Y on each call; the coordinate
            // type comes from TiffSettings, not from a device property.
            return new PageRenderJob(page, new Point(0, 0), this.width, this.height,
                new Resolution(resolution.X, resolution.Y), FormPresentationMode, RenderingOptions, settings.CoordinateType);
		}

		/// <summary>
		/// Create a bitmap for the specified page
		/// </summary>
		/// <param name="page">Page instance</param>
		/// <param name="output">Result will be written to this stream</param>
		public override void Process(Page page, Stream output)
		{
            if (page == null)
			{
				throw new NullReferenceException("page");
			}
            // Writes exactly one frame; unlike WriteFrames, SkipBlankPages is not checked on this
            // path.
            var settings = GetSettings();
            // The writer keeps the page until it is flushed and disposed, so the bitmap is
            // released after the writer.
            System.Drawing.Bitmap bitmap = null;
            try
            {
            using (TiffWriter creator = new TiffWriter(output, settings, this.resolution.X, this.resolution.Y, _colorTable))
			{
                try
                {
                    GraphicsState4 state;
                    using (RenderedPage drawingSurface = GetDrawingSurface(page).Render(out state))
                    {
                        bitmap = ((IPageBitmap)drawingSurface).GetBitmap().ToBitmap();
                        creator.AddPage(bitmap);
                    }
                }
                finally
                {
                    // Flushed in finally, the same as in WriteFrames.
                    creator.Flush();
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
        /// <summary>
        /// Returns 0 unless a size or page-size constructor set it.
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }
	}
    #endregion
}
