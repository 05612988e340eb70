/*
 * Produces a JavaScript description of a document and returns it as JSON, or wrapped in a JSONP
 * callback for GET. The guid and an optional showAnnotations flag come from a JSON object in the
 * "q" query value or the request body. The viewing service writes the description to a file and
 * returns its path. That file is then read under an inter-process lock keyed on the path.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Galnoras.Engine.Viewing;

namespace Galnoras.Web.UI.Handlers
{
    using Galnoras.Threading;

    public class GetPdf2JavaScriptHandler : IHttpHandler
    {
        private readonly IViewingService _viewingService;
        private readonly string _storagePath;
        private readonly string _cachePath;
        private readonly IViewingServiceFactory _viewingServiceFactory;

        public GetPdf2JavaScriptHandler()
        {
            IRootPathFinder rootPathFinder = new RootPathFinder();      
            _storagePath = rootPathFinder.GetRootStoragePath();
            _cachePath = rootPathFinder.GetCachePath();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
        }


        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var isGet = false;
            string guid = null;
            var showAnnotations = false;
            string outputJSFilePath;

            if (context.Request.HttpMethod == "GET")
            {
                isGet = true;
            }

            string postResult;
            if (!isGet)
                postResult = new StreamReader(context.Request.InputStream).ReadToEnd();
            else
                postResult = context.Request.Params["q"];

            var serializer = new JavaScriptSerializer();
            var jsonParams = serializer.Deserialize<dynamic>(postResult);

            // guid is required, and a missing key throws; showAnnotations defaults to false and
            // must be a JSON boolean.
            guid = (string)((dynamic)jsonParams)["guid"];
            if (((dynamic)jsonParams).ContainsKey("showAnnotations"))
            {
                showAnnotations = (bool)((dynamic)jsonParams)["showAnnotations"];
            }


            var guidDecoded = guid;
            outputJSFilePath = _viewingService.GenerateJavaScriptDescription(guidDecoded, showAnnotations, false, null, null, null);

            // The UTF-8 charset applies to both the JSONP and the JSON output.
            context.Response.Charset = System.Text.Encoding.UTF8.WebName;

            using (new InterProcessLock(outputJSFilePath))
            {
                if (isGet)
                {
                    context.Response.ContentType = "application/x-javascript";
                    var jsonResult = File.ReadAllText(outputJSFilePath);
                    // Instead of rejecting a bad callback, this strips every character other than
                    // word characters, dots and dollar signs: "cb();x" becomes "cbx", and a
                    // missing callback becomes empty.
                    var callback = Regex.Replace(context.Request.Params["callback"] ?? string.Empty, @"[^\w\.\$]", string.Empty);
                    context.Response.Write(string.Format("{0}({1})",
                        callback, jsonResult));
                }
                else
                {
                    context.Response.ContentType = "application/json";
                    // For other methods the file is streamed as written, without being read into a
                    // string.
                    context.Response.WriteFile(outputJSFilePath);
                }
            }
        }
    }
}
