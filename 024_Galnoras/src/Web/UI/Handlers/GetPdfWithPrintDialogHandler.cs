/*
 * Returns the PDF file that the viewing service's GetPdfWithPrintDialog produces for the guid in
 * the query. The endpoint runs only when the helper allows it, and the content type is
 * application/pdf.
 */
using System.Web;
using Galnoras.Engine.Viewing;

namespace Galnoras.Web.UI.Handlers
{
    public class GetPdfWithPrintDialogHandler : IHttpHandler
    {
        private readonly IViewingService _viewingService;
        private readonly string _storagePath;
        private readonly string _cachePath;
        private readonly IHelper _helper;
        private readonly IViewingServiceFactory _viewingServiceFactory;

        public GetPdfWithPrintDialogHandler()
        {
            IRootPathFinder rootPathFinder = new RootPathFinder();	
            _storagePath = rootPathFinder.GetRootStoragePath();
            _cachePath = rootPathFinder.GetCachePath();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_storagePath, _cachePath);
            _helper = new Helper();
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // A disabled endpoint returns with an empty body and the default status.
            if (!_helper.IsRequestHandlingEnabled("get-pdf-with-print-dialog.html"))
                return;
            var guid = context.Request.Params["guid"];
            var pathToPdf = _viewingService.GetPdfWithPrintDialog(guid);
            context.Response.ContentType = "application/pdf";
            // No content-disposition header is added, so the browser decides how to present the
            // PDF.
            context.Response.WriteFile(pathToPdf);
        }
    }
}
