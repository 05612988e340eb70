/*
 * Returns the page image URLs of a document as JSON, or as a JSONP call for GET. Parameters come
 * from a JSON object in the "q" query value or the request body, and most have defaults. A number
 * parsed from the guid is passed along with them. With local storage the URLs creator builds the
 * URLs; any other provider asks the viewing service, cast to its third-party interface. The
 * resulting array is wrapped in a container before serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Galnoras.Engine.Viewing;

namespace Galnoras.Web.UI.Handlers
{
    public class GetImageUrlsHandler : IHttpHandler
    {
        private readonly IViewingService _viewingService;
        private readonly string _storagePath;
        private readonly string _cachePath;
        private readonly IHelper _helper;
        private readonly IUrlsCreator _urlsCreator;
        private readonly IViewingServiceFactory _viewingServiceFactory;
        private readonly Logger _logger;
        private IRootPathFinder _rootPathFinder;

        public GetImageUrlsHandler() : this(new UrlsCreator())
        { }

        /// <summary>
        /// Protected so a subclass can supply its own URLs creator; the public constructor passes a
        /// new UrlsCreator.
        /// </summary>
        protected GetImageUrlsHandler(IUrlsCreator urlsCreator)
        {
            _rootPathFinder = new RootPathFinder();
            _storagePath = _rootPathFinder.GetRootStoragePath();
            _cachePath = _rootPathFinder.GetCachePath();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
            _urlsCreator = urlsCreator;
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
            string guid = null;
            string postResult;
            string signatureType = null;
            // Defaults when a key is absent: page 0, width 0, no maxPages, first page only, a
            // Diagonal watermark, cache enabled and angle 0.
            var page = 0;
            var width = 0;
            int? maxPages = null;
            var loadFirstPageOnly = true;
            string imagePath = null;
            WatermarkPosition? rotationWatermarkPosition = WatermarkPosition.Diagonal;
            string watermarkText = null;
            int? watermarkWidth = null;
            var disableCache = false;
            float? watermarkRotationAngle = 0;

            var isGet = false;
            if (context.Request.HttpMethod == "GET")
            {
                isGet = true;
            }

            if (isGet)
                postResult = context.Request.Params["q"];
            else
                postResult = new StreamReader(context.Request.InputStream).ReadToEnd();
            var jsonParams = serializer.Deserialize<Dictionary<string, object>>(postResult);

            if (jsonParams.ContainsKey("signatureType"))
            {
                signatureType = ((string)jsonParams["signatureType"]);
            }
            if (jsonParams.ContainsKey("guid"))
            {
                guid = ((string)jsonParams["guid"]);
            }

            if (jsonParams.ContainsKey("imagePath"))
            {
                imagePath = ((string)jsonParams["imagePath"]);
            }
            if (jsonParams.ContainsKey("page"))
            {
                // Numeric values are unboxed straight to int, so a JSON number with a fraction
                // fails the cast.
                page = ((int)jsonParams["page"]);
            }
            if (jsonParams.ContainsKey("width"))
            {
                width = ((int)jsonParams["width"]);
            }
            if (jsonParams.ContainsKey("maxPages"))
            {
                maxPages = (int?)(jsonParams["maxPages"]);
            }
            if (jsonParams.ContainsKey("loadFirstPageOnly"))
            {
                // loadFirstPageOnly must arrive as a JSON string such as "false", since a JSON
                // boolean fails the string cast; disableCache below must be a real boolean.
                loadFirstPageOnly = bool.Parse((string)jsonParams["loadFirstPageOnly"]);
            }
            if (jsonParams.ContainsKey("disableCache"))
            {
                disableCache = (bool)jsonParams["disableCache"];
            }

            watermarkText = _helper.GetParameter<string>(jsonParams, "watermarkText");
            watermarkWidth = _helper.GetParameter<int?>(jsonParams, "watermarkWidth");

            if (jsonParams.ContainsKey("watermarkPosition") && jsonParams["watermarkPosition"] != null)
            {
                rotationWatermarkPosition =
                    (WatermarkPosition?) Enum.Parse(rotationWatermarkPosition.GetType(),
                        (string) jsonParams["watermarkPosition"]);
            }

            // The angle is read as an integer and widened to float?. If the helper yields null,
            // GetValueOrDefault later turns it into 0.
            watermarkRotationAngle = _helper.GetParameter<int?>(jsonParams, "watermarkRotationAngle");

            var imagePathDecoded = imagePath;
            var message = string.Format("Load image URLs from {0}, {1}, {2}", _rootPathFinder.GetRootStoragePath(), _rootPathFinder.GetCachePath(), imagePathDecoded);
            _logger.LogMessage(message);
            int w;
            // w is the guid without its last character, parsed as an integer: "150x" gives 150,
            // while "abc" fails and ends the request with an empty body. A null or empty guid
            // throws here.
            var widthParsed = int.TryParse(guid.Substring(0, guid.Length - 1), out w);
            if (!widthParsed)
                return;
            
            string[] imageUrlsOnThirdPartyStorage;

            // In the other branch the cast throws InvalidCastException if the viewing service does
            // not implement IThirdPartyViewingService.
            if (_helper.GetStorageProvider() == StorageProviders.Local)
            {

                imageUrlsOnThirdPartyStorage = _urlsCreator.GetImageUrlsInternal(imagePathDecoded, page, width, w, maxPages,
                    loadFirstPageOnly, watermarkText, watermarkWidth, rotationWatermarkPosition.GetValueOrDefault(),
                    watermarkRotationAngle.GetValueOrDefault(), disableCache);
            }
            else
            {
                imageUrlsOnThirdPartyStorage =
                    ((IThirdPartyViewingService)_viewingService).GetPageImageUrlsOnThirdPartyStorage(imagePathDecoded,
                        width, maxPages, w, null, true);
            }

            var imageUrlsWrapper = new ImageUrlsContainer<string[]>(imageUrlsOnThirdPartyStorage);

            context.Response.ContentType = "application/json";
            var json = serializer.Serialize(imageUrlsWrapper);

            if (isGet)
            {
                var callback = context.Request.Params["callback"];
                // The callback must be empty or a dotted chain of JavaScript identifiers.
                // "app.onUrls" passes, while "f(1)" is rejected with 400. An empty callback writes
                // the JSON in bare parentheses.
                if (!string.IsNullOrEmpty(callback) && !Regex.IsMatch(callback, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))
                {
                    context.Response.StatusCode = 400;
                    return;
                }
                context.Response.Write(string.Format("{0}({1})", callback, json));
            }
            else
            context.Response.Write(json);
        }
    }
}
