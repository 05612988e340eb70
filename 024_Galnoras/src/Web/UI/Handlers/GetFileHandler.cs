/*
 * Streams a stored document, or its PDF form, to the browser inline. The endpoint runs only when
 * request handling is enabled for it. The guid names the file and an optional fileName sets the
 * download name. A boolean flag under a ResourceStrings key asks the viewing service for a PDF
 * path, falling back to the stored file when there is none. Storage paths are confined to the
 * storage root, giving 404 otherwise, and the file is written while an inter-process lock on its
 * path is held.
 */
using System;
using System.IO;
using System.Web;
using Galnoras.Engine.Viewing;

namespace Galnoras.Web.UI.Handlers
{
    using Galnoras.Threading;

    public class GetFileHandler : IHttpHandler
    {
        private readonly IViewingService _viewingService;

        private readonly string _storagePath;
        private readonly string _cachePath;

        private readonly IHelper _helper;
        private readonly IViewingServiceFactory _viewingServiceFactory;

        public GetFileHandler()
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
            // When the helper disables this endpoint, the response is left empty with no status
            // change.
            if (!_helper.IsRequestHandlingEnabled("get-file.html"))
                return;
            string path = null;
            string guid = context.Request.Params["guid"];
            path = context.Request.Params["fileName"];
            string filePath;
            var getPdf = false;
            var getPdfString = context.Request.Params[ResourceStrings.GetString(-1961938303)];
            if (getPdfString != null)
                getPdf = bool.Parse(getPdfString);

            context.Response.ContentType = "application/pdf";

            if (!string.IsNullOrEmpty(path))
                path = HttpUtility.UrlDecode(path);
            // In PDF mode the download name defaults to the guid's file name. If the viewing
            // service has a PDF, the name's extension is switched to a ResourceStrings value;
            // otherwise the stored file is sent with the content type still application/pdf.
            if (getPdf)
            {
                if (string.IsNullOrEmpty(path))
                    path = Path.GetFileName(guid);
                filePath = _viewingService.GetPathToPdfFile(guid);
                if (filePath == null)
                    filePath = GetStorageFilePath(guid);
                else
                    path = Path.ChangeExtension(path, ResourceStrings.GetString(-1961908407));
            }
            else
            {
                filePath = GetStorageFilePath(guid);
                // Outside PDF mode the content type follows the guid's extension, so "docs/a.docx"
                // is mapped by .docx.
                context.Response.ContentType = MimeMapping.GetMimeMapping(guid);
            }
            if (filePath == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            if (string.IsNullOrEmpty(path))
                path = Path.GetFileName(guid);
            context.Response.AddHeader("content-disposition", string.Format("inline; filename={0}", path));
            var cookie = new HttpCookie("securityToken");
            cookie.Path = "/";
            cookie.Value = "coockieOne";
            context.Response.Cookies.Add(cookie);
            using (var locki = new InterProcessLock(filePath))
                context.Response.WriteFile((filePath));
        }

        /// <summary>
        /// Resolves guid under the storage root and returns null if the result leaves it. With root
        /// C:\store, "docs\a.pdf" gives C:\store\docs\a.pdf, while "..\x.txt" resolves to C:\x.txt
        /// and gives null. The trailing separator keeps C:\store2 from passing as a child, and the
        /// comparison ignores case.
        /// </summary>
        private string GetStorageFilePath(string guid)
        {
            // An empty storage root falls back to the current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(_storagePath) ? "." : _storagePath);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, guid));
            var separator = Path.DirectorySeparatorChar.ToString();
            var prefix = basePath.EndsWith(separator) ? basePath : basePath + separator;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
