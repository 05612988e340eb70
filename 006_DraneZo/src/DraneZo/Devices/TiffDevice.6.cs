/*
 * Renders pages of a document into TIFF frames. It does not derive from ImageDevice, so it keeps
 * its own size, resolution and rendering settings. Process for a document builds an inclusive list
 * of page numbers, and WriteFrames renders each page through a PageRenderer, converts it to a
 * Bitmap, optionally drops it, and passes it to a TiffFrameWriter. TiffSettings are translated
 * into encoder options by GetTiffFrameSaveOptions before any writer is created. The writer is
 * always finished before it is disposed, and the first frame's bitmap is released only after that.
 * BinarizeBradley is a separate image utility that does not touch the rendering state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Devices
{
    public sealed class TiffDevice : DocumentDevice
    {
        private Resolution resolution;

        private RenderingOptions renderingOptions = new RenderingOptions();

        private TiffSettings settings;

        /// <summary>
        /// Null unless a constructor receives one. It is handed as it is to each TiffFrameWriter.
        /// </summary>
        private IIndexBitmapConverter converter;

        /// <summary>
        /// This field and height stay 0 unless a size or PageSize constructor sets them, and they
        /// are passed to the renderer as they are.
        /// </summary>
        private int width;

        private int height;

        private FormPresentationMode formPresentationMode;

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

        public TiffSettings Settings
        {
            get
            {
                return settings;
            }
        }

        public Resolution Resolution
        {
            get
            {
                return resolution;
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
        }

        public TiffDevice(Resolution resolution)
        {
            this.resolution = resolution;
            settings = new TiffSettings();
        }

        /// <summary>
        /// Settings are stored without a check; a null value makes the next Process call throw when
        /// the options are built.
        /// </summary>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            this.resolution = resolution;
            this.settings = settings;
        }

        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        public TiffDevice(TiffSettings settings)
        {
            resolution = new Resolution(150);
            this.settings = settings;
        }

        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            resolution = new Resolution(150);
            this.settings = settings;
            this.converter = converter;
        }

        public TiffDevice()
        {
            resolution = new Resolution(150);
            settings = new TiffSettings();
        }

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
            this.converter = converter;
        }

        /// <summary>
        /// Converts points to pixels at 72 per inch, the same way ImageDevice does. For example,
        /// 612×792 at 150 dpi gives 1275×1650.
        /// </summary>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            width = (int)Math.Round((float)resolution.X * pageWidth / 72f);
            height = (int)Math.Round((float)resolution.Y * pageHeight / 72f);
            this.resolution = resolution;
            this.settings = settings;
        }

        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            width = (int)Math.Round((float)resolution.X * pageWidth / 72f);
            height = (int)Math.Round((float)resolution.Y * pageHeight / 72f);
            this.resolution = resolution;
            this.settings = settings;
            this.converter = converter;
        }

        /// <summary>
        /// Reads an image from one stream, applies Bradley adaptive thresholding, and writes the
        /// result to the other stream. The threshold is checked against the inclusive range 0 to 1.
        /// </summary>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
                throw new ArgumentNullException("inputImageStream");

            if (outputImageStream == null)
                throw new ArgumentNullException("outputImageStream");

            if (threshold < 0 || threshold > 1)
                throw new PdfException("Threshold must be in [0 .. 1] range");

            SelneNo.Image loadedImage = SelneNo.Image.Load(inputImageStream);
            SelneNo.RasterImage image = loadedImage as SelneNo.RasterImage;

            try
            {
                // A non-raster image is rejected after loading, and the finally block still
                // disposes it.
                if (image == null)
                    throw new PdfException("Image must be a raster image");

                ImageDisposer.Register(image);
                image.BinarizeBradley(threshold);
                image.Save(outputImageStream);
            }
            finally
            {
                // image is the same object as loadedImage after the cast, so disposing loadedImage
                // releases it too.
                if(null != loadedImage)
                    loadedImage.Dispose();
            }
        }

        /// <summary>
        /// Stores the document on the device first, then writes every page from fromPage through
        /// toPage, inclusive.
        /// </summary>
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (document == null)
            {
                throw new NullReferenceException($"{nameof(document)} can't be null");
            }

            this.Document = document;
            WriteFrames(document, GetPages(fromPage, toPage), output);
        }

        internal void WriteFrames(Document document, IList<int> pages, Stream output)
        {
            TiffEncodingOptions saveOptions = GetTiffFrameSaveOptions();

            // The writer keeps the first frame it gets until it is finished and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            System.Drawing.Bitmap firstFrame = null;
            try
            {
            using (TiffFrameWriter creator = new TiffFrameWriter(output, saveOptions, resolution.X, resolution.Y, converter))
            {
                try
                {
                    foreach (int pageNumber in pages)
                    {
                        Page page = document.Pages[pageNumber];
                        if (page != null)
                        {
                            RenderMetrics metrics;
                            using (RenderResult result = GetPageConvertProcessor(page).Render(out metrics))
                            {
                                System.Drawing.Bitmap bitmap = result.GetImage().ToBitmap();
                                // With SkipBlankPages off, every page is written. With it on, the
                                // bitmap is compared with the object from the render metrics at a
                                // tolerance of 0.00001, and a bitmap that matches is not written.
                                if (!settings.SkipBlankPages || !metrics.GetRgb24Object().IsEquals(0.00001, bitmap))
                                {
                                    creator.Write(bitmap);
                                    if (firstFrame == null)
                                        firstFrame = bitmap;
                                }
                                if (bitmap != firstFrame)
                                    bitmap.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even when rendering a page throws, so the writer is finished before the
                    // using block disposes it.
                    creator.Finish();
                }
            }
            }
            finally
            {
                if (firstFrame != null)
                    firstFrame.Dispose();
            }
        }

        /// <summary>
        /// Returns an inclusive range; for example, 2 and 4 give [2, 3, 4]. If fromPage is greater
        /// than toPage the list is empty, no frame is written, and Finish still runs.
        /// </summary>
        private List<int> GetPages(int fromPage, int toPage)
        {
            List<int> pages = new List<int>();
            for (int i = fromPage; i <= toPage; i++)
            {
                pages.Add(i);
            }

            return pages;
        }

        /// <summary>
        /// A compression value outside the five listed ones throws ArgumentOutOfRangeException
        /// before any writer is opened or any page is rendered.
        /// </summary>
        private TiffEncodingOptions GetTiffFrameSaveOptions()
        {
            CompressionType compression = settings.Compression;
            CompressionMode2 tiffCompression;
            switch (compression)
            {
                case CompressionType.LZW:
                    tiffCompression = CompressionMode2.Lzw;
                    break;
                case CompressionType.CCITT4:
                    tiffCompression = CompressionMode2.Ccitt4;
                    break;
                case CompressionType.CCITT3:
                    tiffCompression = CompressionMode2.Ccitt3;
                    break;
                case CompressionType.RLE:
                    tiffCompression = CompressionMode2.Rle;
                    break;
                case CompressionType.None:
                    tiffCompression = CompressionMode2.None;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            EncoderMargins margins = new EncoderMargins(settings.Margins.Left, settings.Margins.Right, settings.Margins.Top, settings.Margins.Bottom);
            PixelFormat2 expectedFormat = PixelFormat2.Default;
            // A depth value that is not listed leaves the format at Default.
            switch (settings.Depth)
            {
                case ColorDepth.Default:
                    expectedFormat = PixelFormat2.Default;
                    break;
                case ColorDepth.Format24bpp:
                    expectedFormat = PixelFormat2.Rgb24Ycbcr924WithAdobeDeflate;
                    // This changes the device's own RenderingOptions, and the change persists. It
                    // happens before any page is rendered, so every later render from this device
                    // uses automatic colour-space conversion.
                    RenderingOptions.SetAutomaticColorSpaceConversion(true);
                    break;
                case ColorDepth.Format1bpp:
                    expectedFormat = PixelFormat2.BileveY1CcittgroupIiFaxRle;
                    break;
                case ColorDepth.Format4bpp:
                    expectedFormat = PixelFormat2.GrayscaleY4DeflateFaxRle;
                    break;
                case ColorDepth.Format8bpp:
                    expectedFormat = PixelFormat2.GrayscaleY8FaxRledeflate;
                    break;
            }

            // A direct numeric cast, so ShapeType and ShapeOptions members are paired by their
            // underlying values.
            ShapeOptions photometric = (ShapeOptions)settings.Shape;
            TiffEncodingOptions frameSaveOptions = new TiffEncodingOptions(tiffCompression, expectedFormat, margins, settings.SkipBlankPages, photometric);
            frameSaveOptions.SetBrightness(settings.Brightness);
            return frameSaveOptions;
        }

        /// <summary>
        /// Always renders from the origin. Each call passes a fresh Resolution copy, and it takes
        /// the coordinate type from the TIFF settings, not from any device property.
        /// </summary>
        private PageRenderer GetPageConvertProcessor(Page page)
        {
            Point location = new Point(0.0, 0.0);
            int width = this.width;
            int height = this.height;
            return new PageRenderer(page, location, width, height, new Resolution(resolution.X, resolution.Y), formPresentationMode, renderingOptions, settings.CoordinateType);
        }

        /// <summary>
        /// Writes exactly one frame. This method does not check SkipBlankPages itself, although the
        /// flag is still passed to the writer through the options.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            if (page == null)
            {
                throw new NullReferenceException($"{nameof(page)} can't be null");
            }

            TiffEncodingOptions frameSaveOptions = GetTiffFrameSaveOptions();
            // The writer keeps the frame until it is finished and disposed, so the bitmap is
            // released after the writer.
            System.Drawing.Bitmap bitmap = null;
            try
            {
            using (TiffFrameWriter tiffFrameWriter = new TiffFrameWriter(output, frameSaveOptions, resolution.X, resolution.Y, converter))
            {
                try
                {
                    RenderMetrics metrics;
                    using (RenderResult result = GetPageConvertProcessor(page).Render(out metrics))
                    {
                        bitmap = result.GetImage().ToBitmap();
                        tiffFrameWriter.Write(bitmap);
                    }
                }
                finally
                {
                    tiffFrameWriter.Finish();
                }
            }
            }
            finally
            {
                if (bitmap != null)
                    bitmap.Dispose();
            }
        }
    }
}
