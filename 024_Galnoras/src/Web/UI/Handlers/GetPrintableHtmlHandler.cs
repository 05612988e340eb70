/*
 * Builds printable HTML for a document and returns it raw for POST, or as a JSONP call for GET.
 * The endpoint runs only when the helper allows it. The guid, an optional signature type and
 * watermark settings come from a JSON object in the "q" query value or the request body. After the
 * load is logged, the page image service assembles the HTML with the help of the URLs creator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;

namespace Galnoras.Web.UI.Handlers
{
    public class GetPrintableHtmlHandler : IHttpHandler
    {
        private readonly IUrlsCreator _urlsCreator;
        private readonly IWatermarkedUrlBuilder _pageImageService;
        private readonly IHelper _helper;
        private readonly Logger _logger;
        private IRootPathFinder _rootPathFinder;

        public GetPrintableHtmlHandler()
        {
            _rootPathFinder = new RootPathFinder();
            _urlsCreator = new UrlsCreator();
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
            if (!_helper.IsRequestHandlingEnabled("get-printable-html.html"))
                return;
            var serializer = new JavaScriptSerializer();

            string guid = null;
            string signatureType = null;
            string watermarkText = null;
            int? watermarkWidth = null;
            // Defaults when keys are absent: no text or width, a Diagonal position and angle 0.
            // Position and angle are only ever replaced by non-null values, so the casts passed to
            // GetPrintableHtml never meet a null.
            WatermarkPosition? watermarkPosition = WatermarkPosition.Diagonal;
            float? watermarkRotationAngle = 0;

            var isGet = false;
            if (context.Request.HttpMethod == "GET")
            {
                isGet = true;
            }

            string postResult;
            if (!isGet)
                postResult = new StreamReader(context.Request.InputStream).ReadToEnd();
            else
                postResult = context.Request.Params["q"];

            var jsonParams = serializer.Deserialize<Dictionary<string, object>>(postResult);

            // guid is required: unlike the other keys it is read without a ContainsKey check, so
            // its absence throws KeyNotFoundException.
            guid = (string)jsonParams["guid"];
            if (jsonParams.ContainsKey("signatureType"))
            {
                signatureType = (string)jsonParams["signatureType"];
            }
            if (jsonParams.ContainsKey("watermarkText"))
            {
                watermarkText = (string)jsonParams["watermarkText"];
            }
            if (jsonParams.ContainsKey("watermarkWidth"))
            {
                // A JSON null unboxes to an empty int?, while a fractional number fails the cast.
                watermarkWidth = (int?)jsonParams["watermarkWidth"];
            }
            if (jsonParams.ContainsKey("watermarkPosition")&&jsonParams["watermarkPosition"]!=null)
            {
                watermarkPosition =
                    (WatermarkPosition?) Enum.Parse(watermarkPosition.GetType(), (string) jsonParams["watermarkPosition"]);
            }
            if (jsonParams.ContainsKey("watermarkRotationAngle"))
            {
                // An integer angle such as 30 becomes 30f, and a JSON null keeps the default 0.
                var watermarkRotationAngleInt = (int?) (jsonParams["watermarkRotationAngle"]);
                if (watermarkRotationAngleInt != null)
                    watermarkRotationAngle = (float?)watermarkRotationAngleInt;
            }

            var message = string.Format("Load printable HTML from {0}, {1}, {2}", _rootPathFinder.GetRootStoragePath(), _rootPathFinder.GetCachePath(), guid);
            _logger.LogMessage(message);
            var printHtml = _pageImageService.GetPrintableHtml(guid, _urlsCreator, signatureType, watermarkText, watermarkWidth, (WatermarkPosition)watermarkPosition,
                (float)watermarkRotationAngle);
            if (isGet)
            {
                context.Response.ContentType = "application/x-javascript";
                // The limit is raised to int.MaxValue so that serializing a large HTML string does
                // not fail on the serializer's default length limit.
                serializer.MaxJsonLength = int.MaxValue;
                var jsonResult = serializer.Serialize(printHtml);
                var callback = context.Request.Params["callback"] ?? string.Empty;
                // The whole pattern is optional, so a missing or empty callback passes and wraps
                // the JSON string in bare parentheses. "print.done" passes, while "x;y" gets 400.
                if (!Regex.IsMatch(callback, @"^([A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*)?$"))
                {
                    context.Response.StatusCode = 400;
                    return;
                }
                context.Response.Write(string.Format("{0}({1})",
                    callback, jsonResult));
            }
            else
            {
                context.Response.ContentType = "text/html";
                context.Response.Write(printHtml);
            }
        }
    }
}
