/*
 * Serves the HTML markup of one document page. The JSON parameters come from the "q" query value
 * for GET, or from the raw body for other methods. The guid, page number and a boolean option are
 * read from them and the load is logged. The license check and the page limiter then decide
 * whether the viewing service renders the page, the unlicensed notice is returned, or nothing is
 * returned. The resulting string is written as text/html, so a refused page gives an empty
 * response body.
 */
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using Galnoras.Engine.Viewing;

    namespace   Galnoras.Web.UI.Handlers
    {
        public class GetDocumentPageHtmlHandler : IHttpHandler
        {
            private readonly IViewingService _viewingService;
            private readonly string _storagePath;
            private readonly string _cachePath;

            private readonly IBoolProvider _licenseChecker;
            private readonly IWatermarkApplier _watermarkApplier;
            private readonly IPageLimiter _pageLimiter;
            private readonly IStringProvider _watermarkTextProvider;
            private readonly IUrlsCreator _urlsCreator;
            private readonly IWatermarkedUrlBuilder _pageImageService;
            private readonly IHelper _helper;
            private readonly IViewingServiceFactory _viewingServiceFactory;

            private readonly Logger _logger;
            private IRootPathFinder _rootPathFinder;

            public GetDocumentPageHtmlHandler() : this(string.Empty)
            {
            }

            /// <summary>
            /// Builds every collaborator directly, and productName only reaches the watermark text
            /// provider. IsReusable is true, so ASP.NET may keep this instance and these services
            /// across requests. The viewing service gets the storage and cache roots as read here,
            /// while the log message re-reads them on each request.
            /// </summary>
            public GetDocumentPageHtmlHandler(string productName)
            {
                _urlsCreator = new UrlsCreator();
                _rootPathFinder = new RootPathFinder();
                _storagePath = _rootPathFinder.GetRootStoragePath();
                _cachePath = _rootPathFinder.GetCachePath();
                _viewingServiceFactory = new ViewingServiceFactory();
                _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
                _licenseChecker = new LicenseChecker();
                _watermarkApplier = new ImageWatermarker();
                _pageLimiter = new PageLimiter();
                _watermarkTextProvider = new WatermarkTextProvider(productName);
                _pageImageService = new PageImageService();
                _helper = new Helper();
                _logger = new Logger(_rootPathFinder.GetLogFilePath());
            }

            public bool IsReusable
            {
                get { return true; }
            }

            public void ProcessRequest(HttpContext context)
            {
                var serializer = new JavaScriptSerializer();
                var isGet = context.Request.HttpMethod == "GET";
                
                string bodyString;
                if (!isGet)
                    bodyString = new StreamReader(context.Request.InputStream).ReadToEnd();
                else
                    bodyString = context.Request.Params["q"];

                // The JSON object becomes a string-keyed dictionary, so a missing "guid",
                // "pageNumber" or option key throws KeyNotFoundException instead of falling back
                // to a default.
                var bodyParams = serializer.Deserialize<dynamic>(bodyString);
                
                var guid = (string)((dynamic)bodyParams)["guid"];
                var pageNumber = (int)((dynamic)bodyParams)["pageNumber"];
                // The option's key name comes from ResourceStrings, and its value must be a JSON
                // boolean because the cast unboxes it directly.
                var htmlOption = (bool)((dynamic)bodyParams)[ResourceStrings.GetString(-1961938253)];

                var message = string.Format("Going to load On Demand document page from {0}, {1}, {2}",
                    _rootPathFinder.GetRootStoragePath(), _rootPathFinder.GetCachePath(), guid);
                _logger.LogMessage(message);

                var pageHtml = string.Empty;

                var viewingLicenseInstalled = _licenseChecker.IsReady();

                // There are three cases. Without a license and past the limit, only page 0 gets
                // the notice HTML. With a license, any page is rendered. Without a license but
                // within the limit, only pages 0 and 1 are rendered, so page 5 returns an empty
                // string.
                if (!viewingLicenseInstalled && !_pageLimiter.IsWithinLimit())
                {
                    // It is the first document page loading, unlicensed version should create sample copy and return it
                    if (pageNumber == 0)
                        pageHtml = _helper.UnlicensedViewCountExceededHtmlContents(
                            _pageLimiter.IsWithinLimit());
                }
                else if (viewingLicenseInstalled || pageNumber < 2)
                {
                    // It is the first document page loading, licensed version should properly generate document file
                    // or second request should properly generate document in the registered version
                    var templateResourceUrl = _urlsCreator.GetResourceForHtmlUrl(guid, "__PlAcEHoLdEr__", false);
                    // The two template URLs share the same placeholder token and differ only in
                    // the final flag; the viewing service receives both.
                    var templateResourceUrlForUnregistered = _urlsCreator.GetResourceForHtmlUrl(guid, "__PlAcEHoLdEr__",
                        true);
                    // The page image service's GetImageUrl is passed as the callback for image
                    // links, and generation for this guid and page runs before GetPageHtml reads
                    // that page's markup.
                    _viewingService.GenerateHtmlViaPdf(guid, _pageImageService.GetImageUrl, templateResourceUrl,
                        templateResourceUrlForUnregistered, pageNumber, 1, htmlOption, false, true);
                    pageHtml = _viewingService.GetPageHtml(guid, pageNumber);
                }
                context.Response.ContentType = "text/html";
                context.Response.Write(pageHtml);
            }
        }
    }
