using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Galnoras.Common;
using Galnoras.Engine.Viewing;
using Galnoras.Threading;
using Galnoras.Web.Helpers;
using Galnoras.Web.Helpers.JSON;
using Galnoras.Web.UI.ActionFilters;
using Galnoras.Web.UI.EventHandling;
using Constants = Galnoras.Web.Resources.Constants;

namespace Galnoras.Web.UI.Controllers
{
    [AllowCrossDomain]
    public class GalnorasViewerController : Controller, IImageUrlCreator
    {
        private readonly IViewingService viewingService;
        private readonly IFileBrowserListCreator fileBrowserListCreator;
        private readonly string rootStoragePath;
        private readonly string cachePath;
        private readonly IEmbeddedResourceManager embeddedResourceManager;
        private readonly IBoolProvider licenseChecker;
        private readonly IWatermarkApplier watermarkApplier;
        private readonly IPageLimiter pageLimiter;
        private readonly IApplicationPathFinder applicationPathFinder;        
        private readonly IWatermarkedUrlBuilder printPageCreator;
        private readonly IHelper helper;
        private readonly IUrlsCreator urlsCreator;
        private readonly IStringProvider watermarkTextProvider;
        private readonly IViewingServiceFactory viewingServiceFactory;
        
        private readonly Logger log;
        private IRootPathFinder rootPathFinder;

        private IEventRegistrar eventsPropagator;

        public GalnorasViewerController(IRootPathFinder rootPathFinder) : this()
        {
            this.rootPathFinder = rootPathFinder;
            rootStoragePath = rootPathFinder.GetRootStoragePath();
            fileBrowserListCreator = new FileBrowserListCreator(rootStoragePath);
            viewingService = new ViewingService(rootStoragePath, null);
        }

        public GalnorasViewerController()
        {
            rootPathFinder = new RootPathFinder();            
            rootStoragePath = rootPathFinder.GetRootStoragePath();
            cachePath = rootPathFinder.GetCachePath();
            viewingServiceFactory = new ViewingServiceFactory();
            viewingService = viewingServiceFactory.CreateViewingService(rootStoragePath, cachePath);                

            fileBrowserListCreator = new FileBrowserListCreator(rootStoragePath);
            embeddedResourceManager = new EmbeddedResourceManager();            
            licenseChecker = new LicenseChecker();
            watermarkApplier = new ImageWatermarker();
            pageLimiter = new PageLimiter();
            applicationPathFinder = new ApplicationPathFinder();
            printPageCreator = new PageImageService();
            urlsCreator = new UrlsCreator();
            helper = new Helper();
            watermarkTextProvider = new WatermarkTextProvider();
            log = new Logger(rootPathFinder.GetLogFilePath());
            eventsPropagator = new EventPublisher();
            var configurator = new ApplicationConfigurator();
            configurator.RegisterLogger(true);
        }

        protected override void OnException(ExceptionContext filterContext)
        {
            var message = String.Format(Constants.ErrorAccessingDirectory,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath());

            log.LogMessage(message);
            log.LogException(filterContext.Exception);
        }

        /// <summary>
        /// Callback for getting a file browser list tree data.
        /// 0.4.0.0 API
        /// </summary>
        /// <param name="path">A path to a directory or file.</param>
        /// <param name="pageIndex">A zero-based index of a page in a response. The default value is 0.</param>
        /// <param name="pageSize">A size of a page specified in the pageIndex parameter. The default value is -1.</param>        
        /// <param name="orderBy">A field that response will be ordered by.</param>
        /// <param name="orderAsc">Whether response will be orderer by asсending.</param>
        /// <param name="filter">Whether response will be filtered. Empty string represents no filter.</param>
        /// <param name="fileTypes">Whether response will be filtered by file types. Supported file extensions are pdf, docx, pages, pptx etc.
        /// To see the list of supported file format extensions, please see Galnoras.Common.FileType enumeration. 
        /// Specify multiple file extensions delimeted by semicolon character.</param>
        /// <param name="extended">Whether to expand directories and subdirectories. Default value is false.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>The file browser tree data loaded for the specified directory or file,
        /// or an empty ActionResult when handling of file browser requests is disabled.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult LoadFileBrowserTreeData(
            string path,
            int pageIndex = 0,
            int pageSize = -1,
            string orderBy = null, 
            bool orderAsc = true,
            string filter = null,
            string fileTypes = null,
            bool extended = false,
            string callback = null)
        {
            var message = String.Format(Constants.AccessedDirectory,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath(),
                                        path);
            log.LogMessage(message);

            if (!helper.IsRequestHandlingEnabled(Constants.FileBrowser))
            {
                return new EmptyResult();
            }

            var listData = fileBrowserListCreator.GetFileBrowserList(
                path, pageIndex, pageSize, orderBy, orderAsc, filter, fileTypes, extended)
                           ?? new FileBrowserTreeDataJS { nodes = new JsTreeNode[0] };

            return GetResult(listData, callback, true);
        }

        /// <summary>
        /// Callback to create PNG images or HTML.
        /// 0.4.0.0 API
        /// </summary>
        /// <param name="guid">GUID of a file.</param>
        /// <param name="useHtmlBasedEngine">true - GalnoRas.Viewer will generate HTML using HTMLWorker engine; false - GalnoRas.Viewer will generate PNGs from original files (.doc, .xmls, etc.) or from PDF.</param>
        /// <param name="usePngImagesForHtmlBasedEngine">true - when HTML is generated - images produced with HTMLWorker engine will be in .png format; false - the .jpeg format will be used.</param>
        /// <param name="count">A number of pages you require.</param>
        /// <param name="width">Width of the produced page images.</param>
        /// <param name="quality">The value of quality of the produced page images. It may vary from 0 to 100 and matters only in case if you have the .jpeg page images' format specified implicitly. If this parameter is not specified the default quality value is used.</param>
        /// <param name="usePdf">true - GalnoRas.Viewer will generate PNGs from PDF, if false - GalnoRas.Viewer will generate images directly from original documents.</param>
        /// <param name="preloadPagesCount">The preload pages count for HTML rendering.</param>
        /// <param name="convertWordDocumentsCompletely">true - if you want to generate HTML for Word documents that preserve formulae formatting at the cost of longer processing, false - HTML generation for Word documents that don't preserve formulae formatting for faster processing.</param>        
        /// <param name="fileDisplayName">The name of a file that will replace file name on file storage. The default value is null and the original file name is used.</param>
        /// <param name="watermarkText">[Experimental]. Text that is printed diagonally over image as a watermark. This value will not produce watermark if usePage2Pdf is set to false.</param>
        /// <param name="watermarkColor">[Experimental]. A color of watermark if watermarkText is set.</param>
        /// <param name="watermarkPosition">[Experimental]. A position of a watermark on an image. The default position is diagonal.</param>
        /// <param name="watermarkFontSize">[Experimental]. A font size of a watermark (in percentage) that is relatively to image size in pixels. The default value is 0 and in such case size is calculated automatically</param>
        /// <param name="ignoreDocumentAbsence">A true value means in an absence of a document the result image contains an information that a document is absent; a false value means in an absence of a document, result is an exception.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>If everything goes OK - the description of the document with its page count, download URLs and either page image URLs or the first page HTML.
        /// If generation fails, the result contains false and an error message.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult ViewDocument(
            string guid, 
            bool useHtmlBasedEngine = false, 
            bool usePngImagesForHtmlBasedEngine = false,
            int? count = null, 
            int? width = null,
            int? quality = null,
            bool usePdf = true,
            int? preloadPagesCount = null,
            bool convertWordDocumentsCompletely = false,
            string fileDisplayName = null,
            string watermarkText = null, 
            int? watermarkColor = null, 
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, 
            float watermarkFontSize = 0,
            bool ignoreDocumentAbsence = false,
            string callback = null)
        {
            var path = guid;
            var message = String.Format(
                Constants.AccessedViewSessionFile,
                rootPathFinder.GetRootStoragePath(),
                rootPathFinder.GetCachePath(),
                path);

            log.LogMessage(message);

            int imageCount = 0;
            bool licensed = licenseChecker.IsReady();
            int? pageCountToLoad = null;
            if (helper.GetStorageProvider() != StorageProvider.Local)
            {
                preloadPagesCount = null;
            }
            if (preloadPagesCount > 0)
            {
                pageCountToLoad = preloadPagesCount;
            }
            if (!licensed && (!pageCountToLoad.HasValue || pageCountToLoad > 2))
            {
                pageCountToLoad = 2;
            }

            var urlHelper = new UrlHelper(ControllerContext.RequestContext);
            var urlHtmlMask = GetAbsoluteUrl(urlHelper.Action(Constants.GetResourceForHtml, new
                                                                                                       {
                                                                                                           documentPath = path,
                                                                                                           relativeToOriginal = false,
                                                                                                           resourcePath
                                                                                                               =
                                                                                                               Constants.
                                                                                                               ResourcePathPlaceholder
                                                                                                       }));
            var urlHtmlMaskOriginal = GetAbsoluteUrl(urlHelper.Action(Constants.GetResourceForHtml, new
                                                                                                            {
                                                                                                                documentPath = path,
                                                                                                                relativeToOriginal
                                                                                                                    = true,
                                                                                                                resourcePath
                                                                                                                    =
                                                                                                                    Constants
                                                                                                                    .
                                                                                                                    ResourcePathPlaceholder
                                                                                                            }));

            try
            {
                int? firstPage = 0;
                if (useHtmlBasedEngine)
                {
                    imageCount = viewingService.GenerateHtmlViaPdf(path, UrlEncodeForHtml, urlHtmlMask,
                                                                   urlHtmlMaskOriginal,
                                                                   firstPage, pageCountToLoad,
                                                                   usePngImagesForHtmlBasedEngine,
                                                                   convertWordDocumentsCompletely, ignoreDocumentAbsence);
                    
                }
                else
                {
                    imageCount = viewingService.GeneratePageImages(path, new ViewingOptions
                                                                             {
                                                                                 KeepAspectRatio = true,
                                                                                 UsePdf = usePdf,
                                                                                 SplitPdf = false,
                                                                                 Width = width,
                                                                                 Quality = quality,
                                                                                 CheckFileDateTime = true,
                                                                                 FirstPage = firstPage,
                                                                                 PageCount = pageCountToLoad,
                                                                                 IgnoreDocumentAbsence = ignoreDocumentAbsence
                                                                             }, null);
                }                
            }
            catch (ViewingException e)
            {
                return GetResult(new { Success = false, Error = e.Message }, callback, true);
            }

            if (imageCount == 0)
            {
                var viewerResult = new { Success = false, Error = Constants.FileNotExist };

                return GetResult(viewerResult, callback, true);
            }

            if (!licensed)
            {
                imageCount = Math.Min(imageCount, 3);                
                pageLimiter.IncrementViewCount();
            }

            string fileDownloadPdfUrl = null;
            string fileName = Path.GetFileName(path);
            string[] imageUrls = null;
            string displayNameEncoded = Server.UrlEncode(fileDisplayName);
            var fileDownloadUrl = GetAbsoluteUrl(urlHelper.Action(Constants.GetFile, new {path, displayName = displayNameEncoded, getPdf = false}));
            fileDownloadPdfUrl = GetAbsoluteUrl(urlHelper.Action(Constants.GetFile, new {path, displayName = displayNameEncoded, getPdf = true}));
            var pdfPrintUrl = GetAbsoluteUrl(urlHelper.Action(Constants.GetPdfWithPrintDialog, new {path}));

            string pageHtml = null;
            string css = null;
            string pdf2JavaScript = null;
            if (useHtmlBasedEngine)
            {
                if (!licensed && !pageLimiter.LicenseViewExceeded())
                {
                    pageHtml = helper.UnlicensedViewCountExceededHtmlContents(pageLimiter.GetLicenseViewLimitation());
                    css = string.Empty;
                }
                else
                {
                    pageHtml = viewingService.GetPageHtml(path, 0);
                    css = viewingService.GetDocumentCss(path);
                }
            }
            else
            {
                imageUrls = GetImageUrlsInternal(path, 0, count == null ? imageCount : (int) count, width, quality, usePdf,
                                        watermarkText, watermarkColor, watermarkPosition, watermarkFontSize, useHtmlBasedEngine);
            }

            string javaScriptDescription = viewingService.GenerateJavaScriptDescription(path, useHtmlBasedEngine || !usePdf, false, null, null, null);
            using (
                var fileLock = new InterProcessLock(javaScriptDescription))
            {
                pdf2JavaScript = System.IO.File.ReadAllText(javaScriptDescription);
            }
            var extension = Path.GetExtension(path);

            var documentInfoContainer = new
                                            {
                                                Guid = string.Empty,
                                                Id = path,
                                                DocumentType = CollectionHelpers.FirstOrDefault(TypesMapper.GetDocumentTypes(extension)).ToString(),
                                                FileType = TypesMapper.GetFileType(extension).ToString(),
                                                PageCount = imageCount,
                                                FileDownloadUrl = fileDownloadUrl,
                                                FileDownloadPdfUrl = fileDownloadPdfUrl,
                                                Name = fileName,
                                                ContentUrls = imageUrls,
                                                ReplacementForModalTemplateId = string.Empty,
                                                IsLicensed = licensed,
                                                PdfPrintUrl = pdfPrintUrl,
                                                PageHtml = pageHtml,
                                                Css = css,
                                                Pdf2JavaScript = pdf2JavaScript,
                                                ImageUrlsScriptForHtml = useHtmlBasedEngine ? urlHtmlMaskOriginal : null
                                            };            

            eventsPropagator.DispatchEvent(new DocumentOpenedEvent(path));

            return GetResult(documentInfoContainer, callback, true);
        }        

        /// <summary>
        /// Callback to retrieve all images for all pages of the document. 
        /// 0.4.0.0 API
        /// </summary>
        /// <param name="guid">GUID of a file.</param>
        /// <param name="dimension">Page image dimension in format \d+[px]. The resulting number is the page image height and width. Current relative to these sides proportions are preserved.</param>
        /// <param name="token">A security token for resource accessing.</param>
        /// <param name="firstPage">A number of a page to start with.</param>
        /// <param name="pageCount">Page image count.</param>
        /// <param name="quality">The value of quality of the produced page images. It may vary from 0 to 100 and matters only in case if you have the .jpeg page images' format specified implicitly. If this parameter is not specified the default quality value is used.</param>
        /// <param name="usePdf">true - GalnoRas.Viewer will generate PNGs from PDF, if false - GalnoRas.Viewer will generate images directly from original documents.</param>
        /// <param name="watermarkText">[Experimental]. Text that is printed diagonally over image as a watermark. This value will not produce watermark if usePage2Pdf is set to false.</param>
        /// <param name="watermarkColor">[Experimental]. A color of watermark if watermarkText is set in color string format. The default color is dark-gray.</param>
        /// <param name="watermarkPosition">[Experimental]. A position of a watermark on an image. The default position is diagonal.</param>
        /// <param name="watermarkFontSize">[Experimental]. A font size of a watermark (in percentage) that is relatively to image size in pixels.</param>
        /// <param name="useHtmlBasedEngine">true - GalnoRas.Viewer will generate HTML using HTMLWorker engine; false - GalnoRas.Viewer will generate PNGs from original files (.doc, .xmls, etc.) or from PDF.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>An object holding the array of image URLs, or an empty result when the dimension cannot be parsed.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult GetImageUrls(
            string guid, 
            string dimension, 
            string token,
            int firstPage = 0, 
            int pageCount = 0,
            int? quality = null,
            bool usePdf = true,
            string watermarkText = null, 
            int? watermarkColor = null, 
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, 
            float watermarkFontSize = 0,
            bool useHtmlBasedEngine = false,
            string callback = null)
        {
            var path = guid;
            var message = String.Format(
                Constants.AccessedViewSessionFileGetImageUrls,
                rootPathFinder.GetRootStoragePath(),
                rootPathFinder.GetCachePath(),
                path);
            log.LogMessage(message);
            double doubleValue = 0;
            bool operationResult = !string.IsNullOrEmpty(dimension) && double.TryParse(dimension.Substring(0, dimension.Length - 1), out doubleValue);
            if (!operationResult)
            {
                return new EmptyResult();
            }

            var imageUrls = GetImageUrlsInternal(path, firstPage, pageCount, (int)doubleValue, quality, usePdf,
                                    watermarkText, watermarkColor, watermarkPosition, watermarkFontSize, useHtmlBasedEngine);
            var viewerResultWithContent = imageUrls == null ? null : new { ImageUrls = imageUrls };
            return GetResult(viewerResultWithContent, callback, true);
        }

        /// <summary>
        /// Callback to create PDF for JavaScript client.
        /// 0.4.0.0 API
        /// </summary>
        /// <param name="guid">GUID of a file.</param>
        /// <param name="descForHtmlBasedEngine">Returns PDF2JavaScript for HtmlBasedEngine.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>The JavaScript description of the document.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult GetPdf2JavaScript(
            string guid,
            bool descForHtmlBasedEngine = false,
            string callback = null)
        {
            var path = guid;
            string descriptionPath = viewingService.GenerateJavaScriptDescription(path, descForHtmlBasedEngine, false, null, null, null);
            string contents;
            using (
                var fileLock = new InterProcessLock(descriptionPath))
            {
                contents = System.IO.File.ReadAllText(descriptionPath);
            }
            return GetResult(contents, callback, false);            
        }

        public ActionResult GetDocumentPageImage(string path, int pageIndex, int width, int? quality, bool usePdf = true,
                                                 string watermarkText = null,
                                                 int? watermarkColor = null,
                                                 WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, 
                                                 float watermarkFontSize = 0,
                                                 bool useHtmlBasedEngine = false)
        {
            var message = string.Format(Constants.AccessedViewSessionFileGetDocPageImage,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath(),
                                        path, pageIndex);
            log.LogMessage(message);
            bool licensed = licenseChecker.IsReady();
            if (licensed || pageIndex < 2)
            {
                var viewingOptions = new ViewingOptions
                                         {
                                             FirstPage = pageIndex,
                                             PageCount = 1,
                                             KeepAspectRatio = true,
                                             UsePdf = usePdf,
                                             SplitPdf = false,
                                             Width = width,
                                             Quality = quality,
                                             CheckFileDateTime = true,
                                             DeleteFullSizeImages = useHtmlBasedEngine
                                         };                                                
                viewingService.GeneratePageImages(path, viewingOptions, null);                
            }

            var pageImagePath = viewingService.GetCachedImageFullPath(path, pageIndex, usePdf, width, quality, null);
            byte[] bytes = null;
            using (
                var fileLock = new InterProcessLock(pageImagePath))
            {
                if (licensed)
                {
                    bytes = viewingService.GetCachedImage(path, pageIndex, width, quality, null, usePdf);

                    return !string.IsNullOrEmpty(watermarkText) ? File(watermarkApplier.ApplyWatermark(bytes, watermarkText, false, watermarkColor, watermarkPosition, watermarkFontSize), Constants.ImagePng) : File(bytes, Constants.ImagePng);
                }

                if (!pageLimiter.LicenseViewExceeded())
                {
                    return File(watermarkApplier.OpenStream(width, pageLimiter.GetLicenseViewLimitation()), Constants.ImagePng);
                }

                if (pageIndex < 2)
                {
                    bytes = viewingService.GetCachedImage(path, pageIndex, width, quality, null, usePdf);
                }

                if (pageIndex == 0)
                {
                    var text = watermarkTextProvider.GetName();
                    return File(watermarkApplier.ApplyWatermark(bytes, text, true, null, WatermarkPosition.Diagonal, 0), Constants.ImagePng);
                }

                if (pageIndex >= 2)
                {
                    var text = String.Format(Constants.UnlicensedWatermark, AssemblyConstants.Product);
                    return File(watermarkApplier.OpenStream(width, text), Constants.ImagePng);
                }
            }

            return File(bytes, Constants.ImagePng);
        }

        /// <summary>
        /// Callback to create HTML mask for images.
        /// 0.5.0.0 API
        /// </summary>
        /// <param name="path">The full path to a file.</param>
        /// <param name="pageIndex">Zero-based index of a page an HTML produced for.</param>
        /// <param name="usePngImages">true - when HTML is generated - images produced with HTMLWorker engine will be in .png format; false - the .jpeg format will be used.</param>
        /// <returns>The HTML contents of the page.
        /// </returns>
        public ActionResult GetDocumentPageHtml(string path, int pageIndex, bool usePngImages)
        {
            var message = string.Format(Constants.GeneratedPageHtmlOnFlyGetDocPageHtml,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath(),
                                        path);
            log.LogMessage(message);

            string pageHtml = string.Empty;
            bool licensed = licenseChecker.IsReady();
            if (licensed || pageIndex <= 1)
            {
                var urlHelper = new UrlHelper(ControllerContext.RequestContext);
                var urlHtmlMask = GetAbsoluteUrl(urlHelper.Action(Constants.GetResourceForHtml, new { documentPath = path, resourcePath = Constants.ResourcePathPlaceholder }));
                var urlHtmlMaskOriginal = GetAbsoluteUrl(urlHelper.Action(Constants.GetResourceForHtml, new { documentPath = path, relativeToOriginal = true, resourcePath = Constants.ResourcePathPlaceholder }));

                viewingService.GenerateHtmlViaPdf(path, UrlEncodeForHtml, urlHtmlMask, urlHtmlMaskOriginal, pageIndex, 1, usePngImages, false, true);
                pageHtml = viewingService.GetPageHtml(path, pageIndex);
            }
            else if (!pageLimiter.LicenseViewExceeded())
            {
                pageHtml = helper.UnlicensedViewCountExceededHtmlContents(pageLimiter.GetLicenseViewLimitation());
            }
            else if (pageIndex >= 2)
            {
                var text = string.Format(Constants.UnlicensedWatermark, AssemblyConstants.Product);
                pageHtml = helper.UnlicensedNotMoreThan2PagesHtmlContents(text);
            }
            return Content(pageHtml, Constants.TextHtml);
        }

        public ActionResult GetResourceForHtml(string documentPath, string resourcePath, bool relativeToOriginal = false)
        {
            var message = string.Format(Constants.AccessedResourceForHtml,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath(),
                                        documentPath, resourcePath);
            log.LogMessage(message);

            if (relativeToOriginal)
            {
                resourcePath = Server.UrlDecode(resourcePath);
            }
            else
            {
                var fileName = Path.GetFileName(resourcePath);
                resourcePath = Path.Combine(Constants.Watermark, fileName);
            }
            
            byte[] resource = viewingService.GetResourceForHtml(documentPath, resourcePath, relativeToOriginal);

            if (resource == null)
            {
                return new EmptyResult();
            }

            return File(resource, helper.GetImageMimeTypeFromFilename(resourcePath));
        }

        public ActionResult GetScript(string name)
        {
            var result = CheckIfModified();
            if (result != null)
            {
                return result;
            }

            string resource = string.Format(Constants.FileNamePatternJs, name.Replace('/', '.'));
            var text = embeddedResourceManager.GetTextResource(resource);
            var jsResult = new JavaScriptResult();
            jsResult.Script = text;
            return jsResult;
        }

        public ActionResult GetCss(string name)
        {
            var result = CheckIfModified();
            if (result != null)
            {
                return result;
            }

            string resource = string.Format(Constants.FileNamePatternCss, name.Replace('/', '.'));
            var text = embeddedResourceManager.GetTextResource(resource);
            return Content(text, Constants.TextCss);
        }

        public ActionResult GetEmbeddedImage(string name)
        {
            var result = CheckIfModified();
            if (result != null)
            {
                return result;
            }

            string resource = string.Format(Constants.FileNamePatternImg, name.Replace('/', '.'));
            var bytes = embeddedResourceManager.GetBinaryResource(resource);
            string contentType = helper.GetImageMimeTypeFromFilename(name);
            return File(bytes, contentType);
        }

        public ActionResult GetFont(string name)
        {
            var result = CheckIfModified();
            if (result != null)
            {
                return result;
            }

            string resource = string.Format(Constants.FileNamePatternRes, name);
            var bytes = embeddedResourceManager.GetBinaryResource(resource);
            string contentType = helper.GetFontMimeType(name);
            return File(bytes, contentType);
        }

        public ActionResult GetFile(string path, bool getPdf = false, string displayName = null)
        {
            if (!helper.IsRequestHandlingEnabled(Constants.DownloadOriginal))
            {
                return new EmptyResult();
            }

            if (!String.IsNullOrEmpty(displayName))
            {
                displayName = Server.UrlDecode(displayName);
            }

            string pathToFile;
            if (getPdf)
            {
                if (String.IsNullOrEmpty(displayName))
                {
                    displayName = Path.GetFileName(path);
                }
                pathToFile = viewingService.GetPathToPdfFile(path);
                if (pathToFile == null)
                {
                    pathToFile = GetPathInsideStorage(path);
                }
                else
                {
                    displayName = Path.ChangeExtension(displayName, Constants.Pdf);
                }
            }
            else
            {
                pathToFile = GetPathInsideStorage(path);
            }

            return GetResult(pathToFile, displayName);            
        }

        private string GetPathInsideStorage(string path)
        {
            var root = Path.GetFullPath(String.IsNullOrEmpty(rootStoragePath) ? "." : rootStoragePath);
            var fullPath = Path.GetFullPath(Path.Combine(root, path));
            var separator = Path.DirectorySeparatorChar.ToString();
            var rootWithSeparator = root.EndsWith(separator) ? root : root + separator;
            if (!fullPath.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }

        public ActionResult GetPdfWithPrintDialog(string path, string displayName = null)
        {
            if (!helper.IsRequestHandlingEnabled(Constants.PrintPdfWithDialog))
            {
                return new EmptyResult();
            }
            var fileNameToSave = viewingService.GetPdfWithPrintDialog(path);
            return File(fileNameToSave, Constants.ApplicationPdf);
        }

        /// <summary>
        /// Callback to create HTML document for printing.
        /// 0.4.0.0 API
        /// </summary>
        /// <param name="path">A GUID of a file.</param>
        /// <param name="useHtmlBasedEngine">true - GalnoRas.Viewer will generate HTML using HTMLWorker engine; false - GalnoRas.Viewer will generate PNGs from original files (.doc, .xmls, etc.) or from PDF.</param>
        /// <param name="displayName">The alternative name to assign instead of current file name for each page image name inside resulting HTML.</param>
        /// <param name="watermarkText">[Experimental]. Text that is printed diagonally over image as a watermark. This value will not produce watermark if usePage2Pdf is set to false.</param>
        /// <param name="watermarkColor">[Experimental]. A color of watermark if watermarkText is set in color string format. The default color is dark-gray.</param>
        /// <param name="watermarkPosition">[Experimental]. A position of a watermark on an image. The default position is diagonal.</param>
        /// <param name="watermarkFontSize">[Experimental]. A font size of a watermark (in percentage) that is relatively to image size in pixels.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>The printable HTML page contents; for POST requests they are serialized and wrapped for JSONP.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult GetPrintableHtml(
            string path,
            bool useHtmlBasedEngine = false,
            string displayName = null, 
            string watermarkText = null, 
            int? watermarkColor = null, 
            WatermarkPosition? watermarkPosition = null, 
            float watermarkFontSize = 0, 
            string callback = null)
        {
            if (!helper.IsRequestHandlingEnabled(Constants.PrintPdfWithDialog))
            {
                return new EmptyResult();
            }

            var message = string.Format(Constants.AccessedViewSessionFileGetPrintableHtml,
                                        rootPathFinder.GetRootStoragePath(),
                                        rootPathFinder.GetCachePath(),
                                        path);
            log.LogMessage(message);
            if (path == null)
            {
                log.LogMessage(Constants.OriginalNameNotSpecified);
                return new HttpStatusCodeResult(400);
            }

            string result;
            if (useHtmlBasedEngine)
            {
                var maskContent = viewingService.GetResourceForHtml(path, Path.Combine(Constants.Watermark, Constants.MaskName), false);
                var svgContent = maskContent == null ? string.Empty : Encoding.UTF8.GetString(maskContent);
                result = printPageCreator.CreatePrintableHtmlViaPdf(path, ParseHtml, svgContent, displayName);
            }
            else
            {
                result = printPageCreator.CreatePrintableHtml(path, this, displayName, watermarkText, watermarkColor, watermarkPosition.GetValueOrDefault(), watermarkFontSize);
            }
            if (Request != null && Request.HttpMethod == Constants.Post)
            {
                var serializer = new JavaScriptSerializer();
                string data = serializer.Serialize(result);
                if (!IsValidCallbackName(callback))
                {
                    return Content(data, "application/json");
                }
                string content = string.Format(Constants.WrappingWithJsonP, callback, data);
                return Content(content, Constants.TextJavaScript);
            }
            return Content(result, Constants.TextHtml);
        }        
        
        /// <summary>
        /// Callback for reorder page.
        /// 0.6.0.0 API
        /// </summary>        
        /// <param name="path">A GUID of a file that path represents.</param>        
        /// <param name="oldPosition">Current position of page.</param>
        /// <param name="newPosition">New position of page.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>If ReorderPage succeeded - return true.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult ReorderPage(string path, int oldPosition, int newPosition, string callback = null)
        {
            ((IEditingService)viewingService).ReorderPage(path, oldPosition, newPosition);                        
            var reorderPageResult = new { Success = true };

            return GetResult(reorderPageResult, callback, true);
        }
     

        /// <summary>
        /// Callback for rotate page.
        /// 0.6.0.0 API
        /// </summary>        
        /// <param name="path">A GUID of a file that path represents.</param>        
        /// <param name="pageNumber">The target page.</param>
        /// <param name="rotationAmount">Amount of rotate in degrees.</param>
        /// <param name="callback">For JSONP format only. The name of defined JavaScript function that will receive the response.
        /// If the callback is empty or does not represent a vallid name of JavaScript function, the result contents is pure JSON string.</param>
        /// <returns>If RotatePage succeeded - the new page number and true.
        /// </returns>
        [AcceptVerbs(HttpVerbs.Get)]
        [AcceptVerbs(HttpVerbs.Post)]
        [AcceptVerbs(HttpVerbs.Options)]
        public ActionResult RotatePage(string path, int pageNumber, int rotationAmount, string callback = null)
        {
            int newPageNumber = ((IEditingService)viewingService).RotatePage(path, pageNumber, rotationAmount);
            var rotatePageResult = new { NewPageNumber = newPageNumber, Success = true };

            return GetResult(rotatePageResult, callback, true);
        }

        public string[] GetImageUrlsInternal( 
            string path, 
            int startingPageNumber, 
            int pageCount,
            int? pageWidth, 
            int? quality,
            bool usePdf = true, 
            string watermarkText = null,
            int? watermarkColor = null,
            WatermarkPosition? watermarkPosition = null, 
            float? watermarkFontSize = null,
            bool useHtmlBasedEngine = false)
        {
            if (ControllerContext == null)
            {
                return urlsCreator.GetImageUrlsInternal(
                    path, startingPageNumber, pageCount, pageWidth, quality, usePdf, watermarkText, watermarkColor,
                    watermarkPosition.GetValueOrDefault(), watermarkFontSize.GetValueOrDefault(), useHtmlBasedEngine);
            }

            var urlHelper = new UrlHelper(ControllerContext.RequestContext);
            var host = applicationPathFinder.GetApplicationHost();
            if (host.EndsWith(Constants.Slash))
            {
                host = host.Substring(0, host.Length - 1);
            }
            var imageUrls = new string[pageCount];
            if (helper.GetStorageProvider() == StorageProvider.Local)
            {
                for (int i = 0; i < pageCount; i++)
                {
                    imageUrls[i] = String.Format(
                        Constants.LocalHostPatternWithResources, host,
                        urlHelper.Action(Constants.GetDocumentPageImage,
                                         new
                                             {
                                                 path,
                                                 pageIndex = startingPageNumber + i,
                                                 width = pageWidth,
                                                 quality,
                                                 usePdf,
                                                 watermarkText,
                                                 watermarkColor,
                                                 watermarkPosition,
                                                 watermarkFontSize,
                                                 useHtmlBasedEngine
                                             })
                        );
                }
            } 
            else 
            {
                var iViewingThirdPartyService = (IThirdPartyViewingService) viewingService;
                imageUrls = iViewingThirdPartyService.GetPageImageUrlsOnThirdPartyStorage(path, pageCount, quality,
                                                                                          pageWidth, null, true);
            }
            return imageUrls;
        }        

        private string[] ParseHtml(string path, int startingPageNumber, int pageCount)
        {
            var imageUrls = new string[pageCount];
            for (int i = 0; i < pageCount; i++)
            {
                var html = viewingService.GetPageHtml(path, startingPageNumber + i);
                var r = new Regex(Constants.SearchForOriginalSizePattern);
                string tmpImageUrl = r.Match(html).Groups[1].ToString();
                imageUrls[i] = tmpImageUrl;
            }
            return imageUrls;
        }

        private string GetAbsoluteUrl(string path)
        {
            var host = applicationPathFinder.GetApplicationHost();
            if (host.EndsWith(Constants.Slash))
            {
                host = host.Substring(0, host.Length - 1);
            }
            var absoluteUrl = String.Format(Constants.LocalHostPatternWithResources,
                                            host,
                                            path);
            return absoluteUrl;
        }        

        private ActionResult GetResult(object content, string callback, bool serializeToJson)
        {
            bool isPost = false;
            if (Request != null && Request.HttpMethod == Constants.Post)
            {
                isPost = true;
            }

            if (isPost)
            {
                string data;
                if (serializeToJson) 
                {
                    var serializer = new JavaScriptSerializer();
                    data = serializer.Serialize(content);
                } 
                else 
                {
                    data = (string) content;
                }

                if (!IsValidCallbackName(callback))
                {
                    return Content(data, "application/json");
                }
                string contentString = String.Format(Constants.WrappingWithJsonP, callback, data);
                return Content(contentString, Constants.TextJavaScript);
                
            }
            
            if (serializeToJson)
            {
                var lresult = new LargeJsonResult();
                lresult.Data = content;
                return lresult;
            }
            else
            {
                var data = (string) content;
                return Content(data, Constants.TextPlain);
            }
        }

        private ActionResult GetResult(string pathToFile, string displayName)
        {
            var fileName = Path.GetFileName(pathToFile);
            if (!System.IO.File.Exists(pathToFile))
            {
                if (Request.Cookies[Constants.FileDownloadCookieName] != null)
                {
                    Response.Cookies[Constants.FileDownloadCookieName].Expires = DateTime.Now.AddYears(-1);
                }
                return Content(Constants.FileNotExist);
            }
            byte[] content;
            using (
                var fileLock = new InterProcessLock(pathToFile))
            {
                content = System.IO.File.ReadAllBytes(pathToFile);
            }
            var fileDisplayName = fileName;
            if (!String.IsNullOrEmpty(displayName))
            {
                fileDisplayName = displayName;
            }
            Response.SetCookie(new HttpCookie(Constants.FileDownloadCookieName, "true") {Path = Constants.Slash});

            return File(content, Constants.ApplicationOctetStream, fileDisplayName);
        }

        private string UrlEncodeForHtml(string rawUrl)
        {
            string result = printPageCreator.EncodeUrlForHtml(rawUrl, this);
            return result;
        }

        private static bool IsValidCallbackName(string callback)
        {
            return !string.IsNullOrEmpty(callback)
                   && Regex.IsMatch(callback, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$");
        }

        private ActionResult CheckIfModified()
        {
            string ifModifiedSince = Request.Headers[Constants.IfModifiedSince];
            DateTime lastModified = helper.GetAssemblyLastModificationTime();
            if (!helper.IsCachedResourceModified(ifModifiedSince))
            {
                return new HttpStatusCodeResult(304, Constants.NotModified);
            }

            Response.Cache.SetCacheability(HttpCacheability.Public);
            DateTime now = DateTime.Now;
            if (lastModified > now)
            {
                lastModified = now;
            }
            Response.Cache.SetLastModified(lastModified);
            return null;
        }
    }
}
