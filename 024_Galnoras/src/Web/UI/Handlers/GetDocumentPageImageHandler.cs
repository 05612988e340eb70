/*
 * Returns one document page as a PNG image. Query values supply the guid, page, width, optional
 * quality and watermark settings, and flags. A licensed install, or page 0 or 1, first has the
 * viewing service generate that page's image. The cached image path is then locked across
 * processes while the bytes are chosen and written. Licensed requests get the cached image,
 * watermarked when text is given. Unlicensed requests past the limit get a sample image; otherwise
 * page 0 gets a demo watermark, page 1 is served plain, and pages 2 and up get a fixed image.
 */
using System;
using System.Web;
using Galnoras.Engine.Viewing;
using Galnoras.Threading;

namespace Galnoras.Web.UI.Handlers
{
    public class GetDocumentPageImageHandler : IHttpHandler
    {
        private HttpContext _context;
        private readonly IViewingService _viewingService;
        private readonly string _storagePath;
        private readonly string _cachePath;
        private readonly IBoolProvider _licenseChecker;
        private readonly IWatermarkApplier _watermarkApplier;
        private readonly IPageLimiter _pageLimiter;
        private readonly IStringProvider _watermarkTextProvider;
        private readonly IViewingServiceFactory _viewingServiceFactory;
        private readonly Logger _logger;
        private IRootPathFinder _rootPathFinder;

        public GetDocumentPageImageHandler() : this(string.Empty)
        {
        }

        public GetDocumentPageImageHandler(string productName)
        {
            _rootPathFinder = new RootPathFinder();
            _storagePath = _rootPathFinder.GetRootStoragePath();
            _cachePath = _rootPathFinder.GetCachePath();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
            _licenseChecker = new LicenseChecker();
            _watermarkApplier = new ImageWatermarker();
            _pageLimiter = new PageLimiter();
            _watermarkTextProvider = new WatermarkTextProvider(productName);
            _logger = new Logger(_rootPathFinder.GetLogFilePath());
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            _context = context;
            string guid = context.Request.Params["guid"];
            // pageNumber, width, useFlash and disableCache are required: int.Parse and bool.Parse
            // throw on a missing or malformed value, which ends the request before anything is
            // logged.
            var page = int.Parse(context.Request.Params["pageNumber"]);
            var width = int.Parse(context.Request.Params["width"]);
            var quality = QualityParameter("quality");
            var useFlash = bool.Parse(context.Request.Params["useFlash"]);
            var watermarkText = context.Request.Params["watermarkText"];
            // watermarkWidth is read through QualityParameter, so an absent or empty value gives
            // null while non-numeric text throws.
            var watermarkWidth = QualityParameter("watermarkWidth");
            // Diagonal is the default. A sent name must match a WatermarkPosition member exactly,
            // because this Enum.Parse overload is case-sensitive. GetType on the boxed non-null
            // value yields the enum type itself.
            WatermarkPosition? rotationWatermarkPosition = WatermarkPosition.Diagonal;
            var watermarkPositionStr = context.Request.Params["watermarkPosition"];
            if (!string.IsNullOrEmpty(watermarkPositionStr))
            {
                rotationWatermarkPosition =
                    (WatermarkPosition?) Enum.Parse(rotationWatermarkPosition.GetType(), watermarkPositionStr);
            }

            // The watermarkPositionStr variable is reused for the angle text. An absent angle
            // stays 0, and float.Parse uses the server's current culture, so "45" gives 45f.
            watermarkPositionStr = context.Request.Params["watermarkRotationAngle"];
            float watermarkRotationAngle = 0;
            if (!string.IsNullOrEmpty(watermarkPositionStr))
                watermarkRotationAngle = float.Parse(watermarkPositionStr);

            var deleteFullSizeImages = bool.Parse(context.Request.Params["disableCache"]);

            var message = string.Format("Going to load document page from {0}, {1}, {2}, {3}",
                _rootPathFinder.GetRootStoragePath(), _rootPathFinder.GetCachePath(), guid, page);
            _logger.LogMessage(message);

            var viewingLicenseInstalled = _licenseChecker.IsReady();

            // Unlicensed requests generate images only for pages 0 and 1; higher pages are
            // answered later with a fixed image, so they need no generation.
            if (viewingLicenseInstalled || page < 2)
            {
                // Generates a single page starting at page, scaled to width with its aspect ratio
                // kept. useFlash selects the PDF route, and disableCache turns on deletion of
                // full-size images.
                var viewingOptions = new ViewingOptions
                {
                    FirstPage               = page,
                    PageCount               = 1,
                    KeepAspectRatio         = true,
                    UsePdf                  = useFlash,
                    SplitPdf                = false,
                    Width                   = width,
                    Quality                 = quality,
                    CheckFileDateTime       = true,
                    DeleteFullSizeImages    = deleteFullSizeImages
                };

                _viewingService.GeneratePageImages(guid, viewingOptions, null);
            }

            context.Response.ContentType = "image/png";
            // The lock is keyed on the cached image path and taken before any cached bytes are
            // read. The finally block releases it on every path, including the early return that
            // sends the sample image.
            string imagePath = _viewingService.GetCachedImageFullPath(guid, page, useFlash, width, quality, null);
            var @lock = new InterProcessLock(imagePath);
            try
            {
                byte[] imageData = null;
                if (viewingLicenseInstalled)
                {
                    imageData = _viewingService.GetCachedImage(guid, page, width, quality, null, useFlash);
                    // A null or empty watermarkText sends the cached bytes unchanged. Otherwise
                    // the given width, the position (Diagonal when none was sent) and the angle
                    // are applied, with the third argument false.
                    if (string.IsNullOrEmpty(watermarkText))
                        context.Response.BinaryWrite(imageData);
                    else
                    {
                        context.Response.BinaryWrite(_watermarkApplier.ApplyWatermark(imageData, watermarkText, false,
                            watermarkWidth, rotationWatermarkPosition.GetValueOrDefault(), watermarkRotationAngle));
                    }
                }
                else   // Free, demonstration mode, show sample document
                {
                    // Past the page limit, every page number is answered with the sample image
                    // opened at the requested width.
                    if (!_pageLimiter.IsWithinLimit())
                    {
                        byte[] buffer;
                        using (var resultStream = _watermarkApplier.OpenStream(width, _pageLimiter.GetSampleName()))
                        {
                            buffer = new byte[resultStream.Length];
                            resultStream.Read(buffer, 0, (int)resultStream.Length);
                        }
                        context.Response.BinaryWrite(buffer);
                        return;
                    }

                    if (page < 2)
                    {
                        imageData = _viewingService.GetCachedImage(guid, page, width, quality, null, useFlash);
                    }

                    // Page 0 gets the provider's name as a diagonal demo watermark, with the third
                    // argument true and no width; page 1 keeps the cached bytes as they are.
                    if (page == 0)
                    {
                        var demoMessage = _watermarkTextProvider.GetName();
                        imageData = _watermarkApplier.ApplyWatermark(imageData, demoMessage, true, null,
                            WatermarkPosition.Diagonal, 0f);
                    }
                    else if (page >= 2)
                    {
                        // In this branch, pages 2 and up do not touch the cache: the image named
                        // AssemblyConstants.Product followed by "01.png" is opened at the
                        // requested width.
                        var fullFilePath = string.Format("{0}01.png", AssemblyConstants.Product);

                        using (var stream = _watermarkApplier.OpenStream(width, fullFilePath))
                        {
                            imageData = new byte[stream.Length];
                            stream.Read(imageData, 0, (int)stream.Length);
                        }
                    }
                    context.Response.BinaryWrite(imageData);
                }
            }
            finally
            {
                @lock.Dispose();
            }
        }

        /// <summary>
        /// Reads an optional integer from the current request: a missing or empty value gives null,
        /// "80" gives 80, and non-numeric text throws FormatException.
        /// </summary>
        private int? QualityParameter(string name)
        {
            int? quality = null;
            var qualityString = HttpContext.Current.Request.Params[name];
            if (!string.IsNullOrEmpty(qualityString))
            {
                quality = int.Parse(qualityString);
            }
            return quality;
        }
    }
}
