/*
 * Returns a resource referenced from generated document HTML; the viewing service supplies its
 * bytes by id and file name. The isDocumentResource flag decides how the file name becomes a
 * lookup path. The content type comes from the file name. HEAD requests receive only a
 * content-length header.
 */
using System.IO;
using System.Web;
using Galnoras.Engine.Viewing;

namespace Galnoras.Web.UI.Handlers
{
    public class GetResourceForHtmlHandler : IHttpHandler
    {
        private readonly IViewingService _viewingService;

        private readonly string _storagePath;
        private readonly string _cachePath;
        private readonly IHelper _helper;
        private readonly IViewingServiceFactory _viewingServiceFactory;
        private readonly Logger _logger;
        private IRootPathFinder _rootPathFinder;

        public GetResourceForHtmlHandler()
        {
            _rootPathFinder = new RootPathFinder();
            _storagePath = _rootPathFinder.GetRootStoragePath();
            _cachePath = _rootPathFinder.GetCachePath();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
            _helper = new Helper();
            _logger = new Logger(_rootPathFinder.GetLogFilePath());
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string fileName;
            var isDocumentResource = false;

            string idParam = context.Request.Params["id"];
            fileName = context.Request.Params["fileName"];

            var isDocumentResourceString = context.Request.Params["isDocumentResource"];
            if (isDocumentResourceString != null)
            {
                // An absent flag means false; any value other than "true" or "false" (in any case)
                // makes bool.Parse throw.
                isDocumentResource = bool.Parse(isDocumentResourceString);
            }

            byte[] resource;
           
            var message = string.Format("Getting resource for HTML from {0}, {1}, {2}, {3}", _rootPathFinder.GetRootStoragePath(), _rootPathFinder.GetCachePath(), idParam, fileName);
            _logger.LogMessage(message);

            // The content type is set here from the raw name and set again below once the name has
            // been rewritten.
            context.Response.ContentType = _helper.GetImageMimeTypeFromFilename(fileName);
            if (isDocumentResource)
                fileName = HttpUtility.UrlDecode(fileName);
            else
            {
                // Other resources are looked up only by bare file name under "resources":
                // "../img/a.png" becomes resources\a.png on Windows, so directory parts in the
                // request are dropped.
                var fileNameOnly = Path.GetFileName(fileName);
                fileName = Path.Combine("resources", fileNameOnly);
            }
            
            resource = _viewingService.GetResourceForHtml(idParam, fileName, isDocumentResource);

            var mim = _helper.GetImageMimeTypeFromFilename(fileName);
            context.Response.ContentType = mim;
            if (context.Request.RequestType == "HEAD")
            {
                context.Response.AddHeader("content-length", resource.Length.ToString());
            }
            else
            context.Response.BinaryWrite(resource);
        }


    }
}
