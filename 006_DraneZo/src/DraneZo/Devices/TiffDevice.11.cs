namespace DraneZo.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using DraneZo.Annotations;
    using CompressionType = DraneZo.Devices.CompressionType;

    /// <summary>
    /// Represents the TIFF Device, which converts the input PDF document into TIFF image format file.
    /// </summary>
    public sealed class TiffDevice : Devices.DocumentDevice
    {
        /// <summary>
        /// Used both for rendering, copied per page in DibPageRenderer, and for the resolution the
        /// frame writer records.
        /// </summary>
        private Resolution _resolution;
        private TiffSettings _tiffSettings;
        /// <summary>
        /// Null unless a converter constructor is used; passed to every TiffFrameWriter as it is.
        /// </summary>
        private IIndexBitmapConverter _indexBitmapConverter;

        /// <summary>
        /// A 0 width or height means original size, as documented on Width and Height.
        /// </summary>
        private int _width;
        private int _height;

        private FormPresentationMode _annotationsMode;

        /// <summary>
        /// GetTiffEncoderParameters may turn on the text render flag here for 24 bpp output, and
        /// that change stays on this object.
        /// </summary>
        private RenderingOptions _renderingOptions = new RenderingOptions();

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified resolution. Both horizontal and vertical resolution are specified by the same one.
        /// </summary>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        public TiffDevice(DraneZo.Devices.Resolution resolution)
        {
            // Default settings: blank pages kept, zero margins, brightness 0.33, CropBox;
            // compression and depth take the enums' zero values.
            this._resolution = resolution;
            this._tiffSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified resolution and Tiff settings.
        /// </summary>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        public TiffDevice(DraneZo.Devices.Resolution resolution, TiffSettings settings)
        {
            // Settings are kept by reference, so later changes to that object affect following
            // Process calls; a null value fails only when a page is processed.
            this._resolution = resolution;
            this._tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified resolution ,Tiff settings and Indexed bitmap converter.
        /// </summary>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        /// <param name="converter">
        /// Represents the Indexed bitmap converter of the image to be created.
        /// </param>
        public TiffDevice(DraneZo.Devices.Resolution resolution, TiffSettings settings,IIndexBitmapConverter converter)
        {
            this._resolution = resolution;
            this._tiffSettings = settings;
            this._indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with specified  Tiff settings and default resolution.
        /// </summary>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        public TiffDevice(TiffSettings settings)
        {
            // Default resolution is 150 on both axes.
            this._resolution = new Resolution(150);
            this._tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with specified  Tiff settings, Indexed bitmap converter and default resolution.
        /// </summary>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        ///  <param name="converter">
        /// Represents the Indexed bitmap converter of the image to be created.
        /// </param>
        public TiffDevice(TiffSettings settings,IIndexBitmapConverter converter)
        {
            this._resolution = new Resolution(150);
            this._tiffSettings = settings;
            this._indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with default resolution.
        /// </summary>
        public TiffDevice()
        {
            this._resolution = new Resolution(150);
            this._tiffSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified output image width and height. And the resulting image with the specified resolution and Tiff settings.
        /// </summary>
        /// <param name="width">
        /// Represents the output image width.
        /// </param>
        /// <param name="height">
        /// Represents the output image height.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        public TiffDevice(int width, int height, DraneZo.Devices.Resolution resolution, TiffSettings settings) : base()
        {
            // Pixel sizes are stored as given; 0 keeps the page's own size.
            this._width = width;
            this._height = height;
        
            this._resolution = resolution;
        
            this._tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified output image width and height. And the resulting image with the specified resolution and Tiff settings and Indexed bitmap converter.
        /// </summary>
        /// <param name="width">
        /// Represents the output image width.
        /// </param>
        /// <param name="height">
        /// Represents the output image height.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        /// <param name="converter">
        /// Represents the Indexed bitmap converter of the image to be created.
        /// </param>
        public TiffDevice(int width, int height, DraneZo.Devices.Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter) : base()
        {
            this._width = width;
            this._height = height;
        
            this._resolution = resolution;
        
            this._tiffSettings = settings;
            
            this._indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified output image size and the resulting image with the specified resolution and Tiff settings.
        /// </summary>
        /// <param name="pageSize">
        /// Represents the output image size.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        public TiffDevice(DraneZo.PageSize pageSize, DraneZo.Devices.Resolution resolution, TiffSettings settings) : base()
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            // Points to pixels at 72 per inch: a 612 by 792 point page at 200 gives 1700 by 2200
            // pixels.
            this._width = (int)System.Math.Round(resolution.X * pageWidth / 72.0f);
            this._height = (int)System.Math.Round(resolution.Y * pageHeight / 72.0f);
            this._resolution = resolution;

            this._tiffSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class with the specified output image size and the resulting image with the specified resolution and Tiff settings and Indexed bitmap converter.
        /// </summary>
        /// <param name="pageSize">
        /// Represents the output image size.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="settings">
        /// Represents the Tiff settings of the image to be created.
        /// </param>
        /// <param name="converter">
        /// Represents the Indexed bitmap converter of the image to be created.
        /// </param>
        public TiffDevice(DraneZo.PageSize pageSize, DraneZo.Devices.Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter) : base()
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            this._width = (int)System.Math.Round(resolution.X * pageWidth / 72.0f);
            this._height = (int)System.Math.Round(resolution.Y * pageHeight / 72.0f);
            this._resolution = resolution;

            this._tiffSettings = settings;

            this._indexBitmapConverter = converter;
        }

        /// <summary>
        /// Gets or sets options, which affect rendering results.
        /// </summary>
        public DraneZo.RenderingOptions RenderingOptions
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
        /// Gets the Tiff settings of the Tiff image to be created.
        /// </summary>
        public DraneZo.Devices.TiffSettings Settings
        {
            get
            {
                return this._tiffSettings;
            }
        }

        /// <summary>
        /// Gets the resolution of the Tiff image to be created.
        /// </summary>
        public Resolution Resolution
        {
            get
            {
                return this._resolution;
            }
        }

        /// <summary>
        /// Rasterizes supplied image using Bradley algotithm.
        /// </summary>
        /// <param name="inputImageStream">Input image stream.</param>
        /// <param name="outputImageStream">Output image stream.</param>
        /// <param name="threshold">Threshold.</param>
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
            // Threshold is a fraction from 0 to 1, both ends allowed.
            if (threshold < 0 || threshold > 1)
            {
                throw new PdfException("Threshold must be between 0 and 1!");
            }

            // The as cast yields null when the input loads as a non-raster image.
            using (var loaded = SelneNo.Image.Load(inputImageStream))
            {
                var image = loaded as SelneNo.RasterImage;
                if (image == null)
                {
                    throw new PdfException("Input image is not a raster image!");
                }
                ImageResourceHelper.CacheData(image);
                image.BinarizeBradley(threshold);
                image.Save(outputImageStream);
            }
        }

        /// <summary>
        /// Processes Document with page numbers from fromPage  until toPage
        /// </summary>
        /// <param name="document">The document to process.</param>
        /// <param name="fromPage">The number of the first page to process.</param>
        /// <param name="toPage">The number of the last page to process.</param>
        /// <param name="output">The stream to write output.</param>
        public override void Process(DraneZo.Document document, int fromPage, int toPage, Stream output)
        {
            // A null document is rejected before the Document property is set.
            if (document == null)
            {
                throw new System.NullReferenceException("document");
            }

            this.Document = document;
            // fromPage and toPage are both inclusive; when fromPage is greater than toPage no
            // frame is written, though a writer is still opened and closed.
            this.WritePages(document, GetPageNumbers(fromPage, toPage), output);
        }

        /// <summary>
        /// Processes Document with page numbers contained in the array of page numbers
        /// </summary>
        internal void WritePages(DraneZo.Document document, IList<int> pages, Stream output)
        {
            // Retrieve encoder based on supplied format
            var encoder = GetTiffEncoderParameters();
            // The writer keeps the first frame it gets until it is closed and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            Bitmap firstFrame = null;
            try
            {
            // One writer per call, so every kept page becomes a frame of the same multi-page TIFF
            // at the device resolution.
            using (var ei = new TiffFrameWriter(output, encoder, this._resolution.X, this._resolution.Y, _indexBitmapConverter))
            {
                try
                {
                    // Frames follow list order; a page number listed twice gives two frames.
                    foreach (var pageNum in pages)
                    {
                        Bitmap finBmp = null;
                        // Page numbers index document.Pages directly; a null page adds no frame.
                        var page = document.Pages[pageNum];
                        if (page != null)
                        {
                            PageRenderInfo renderInfo;
                            // renderInfo supplies the blank-page analyzer for this page.
                            using (var imageDevice = DibPageRenderer(page).CreateRenderer(out renderInfo))
                            {
                                finBmp = imageDevice.GetTextObject().ToBitmap();
                                // IsBlank runs only when SkipBlankPages is on, because the first
                                // operand short-circuits the check.
                                if (!this._tiffSettings.SkipBlankPages || !renderInfo.GetAnalyzer().IsBlank(0.00001, finBmp))
                                {
                                    ei.AddBitmap(finBmp);
                                    if (firstFrame == null)
                                    {
                                        firstFrame = finBmp;
                                    }
                                }
                                if (finBmp != firstFrame)
                                {
                                    finBmp.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The writer is closed even when a page throws; the using block then disposes
                    // it.
                    ei.Close();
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

        private List<int> GetPageNumbers(int fromPage, int toPage)
        {
            var result = new List<int>();
            // Inclusive range: fromPage 2 and toPage 4 give 2, 3, 4; the list is empty when
            // fromPage is greater than toPage.
            for (int i = fromPage; i <= toPage; i++)
                result.Add(i);
            return result;
        }

        // Helper function to load codec information based on supplied format
        private TiffEncodingOptions GetTiffEncoderParameters()
        {
            TiffCompressionCode compression;
            // An unlisted compression value throws here, before any writer is opened or output
            // written.
            switch (this._tiffSettings.Compression)
            {
                case CompressionType.LZW:
                    compression = TiffCompressionCode.Lzw;
                    break;
                case CompressionType.CCITT4:
                    compression = TiffCompressionCode.CcittFax4;
                    break;
                case CompressionType.CCITT3:
                    compression = TiffCompressionCode.CcittFax3;
                    break;
                case CompressionType.RLE:
                    compression = TiffCompressionCode.Rle;
                    break;
                case CompressionType.None:
                    compression = TiffCompressionCode.None;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Margins are copied each time, so later edits to Settings.Margins affect only later
            // calls.
            var margins = new PageMargins(
                this._tiffSettings.Margins.Left,
                this._tiffSettings.Margins.Right,
                this._tiffSettings.Margins.Top,
                this._tiffSettings.Margins.Bottom);

            // An unlisted depth value also ends up as Undefined.
            var depth = BitsPerPixelFormat.Undefined;
            switch (this._tiffSettings.Depth)
            {
                case ColorDepth.Default:
                    depth = BitsPerPixelFormat.Undefined;
                    break;
                case ColorDepth.Format24bpp:
                    depth = BitsPerPixelFormat.Format24bppRgb;
                    // 24 bpp turns on the text render flag in RenderingOptions, and nothing here
                    // turns it off again.
                    this.RenderingOptions.SetTextRenderFlag(true);
                    break;
                case ColorDepth.Format1bpp:
                    depth = BitsPerPixelFormat.Format1bppIndexed;
                    break;
                case ColorDepth.Format4bpp:
                    depth = BitsPerPixelFormat.Format4bppIndexed;
                    break;
                case ColorDepth.Format8bpp:
                    depth = BitsPerPixelFormat.Format8bppIndexed;
                    break;
            }

            // Cast by numeric value, so ShapeType and ShapeFormat members must keep matching
            // values.
            var shape = (ShapeFormat)this._tiffSettings.Shape;

            var parameters = new TiffEncodingOptions(
                compression,
                depth,
                margins,
                this._tiffSettings.SkipBlankPages,
                shape);
            // Brightness, 0.33 by default, is passed on without a range check.
            parameters.SetBrightness(this._tiffSettings.Brightness);

            return parameters;
        }

        /// <summary>
        /// Always renders from the page origin; a fresh Resolution copy is built each call, so the
        /// renderer does not share the device's object.
        /// </summary>
        private PageRenderContext DibPageRenderer(DraneZo.Page page)
        {
            var loc = new DraneZo.Point(0, 0);
            return new PageRenderContext(page, loc, this._width, this._height,
                new Resolution(this._resolution.X, this._resolution.Y), this.FormPresentationMode, this.RenderingOptions, this._tiffSettings.CoordinateType);
        }

        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(DraneZo.Page page, System.IO.Stream output)
        {
            if (page == null)
            {
                throw new System.NullReferenceException("page");
            }

            // Retrieve encoder based on supplied format
            var encoder = GetTiffEncoderParameters();

            // The writer keeps the frame until it is closed and disposed, so the bitmap is
            // released after the writer.
            Bitmap finBmp = null;
            try
            {
            // Encoder options are built before the writer opens, so a bad compression value fails
            // before anything is written.
            using (var ei = new TiffFrameWriter(output, encoder, this._resolution.X, this._resolution.Y, _indexBitmapConverter))
            {
                try
                {
                    PageRenderInfo renderInfo;
                    using (var image = DibPageRenderer(page).CreateRenderer(out renderInfo))
                    {
                        finBmp = image.GetTextObject().ToBitmap();
                        // One page gives one frame; SkipBlankPages is not consulted on this path.
                        ei.AddBitmap(finBmp);
                    }
                }
                finally
                {
                    // The writer is closed even if rendering throws; the using block then disposes
                    // it.
                    ei.Close();
                }
            }
            }
            finally
            {
                if (finBmp != null)
                {
                    finBmp.Dispose();
                }
            }
        }

        /// <summary>
        /// Output image width. 0 for original size.
        /// </summary>
        public new int Width
        {
            get
            {
                // Hides the inherited Width with this device's own value; 0 means original size.
                return (int)_width;
            }
        }

        /// <summary>
        /// Output image height. 0 for original size.
        /// </summary>
        public new int Height
        {
            get
            {
                return (int)_height;
            }
        }
    }
}
