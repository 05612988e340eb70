/*
 * Serves an embedded image named by the last segment of the request URL: the segment is formatted
 * into a resource name, read as bytes through the resource manager and written with a content type
 * chosen from the file name. As in the CSS handler, a false result from CheckIfModified ends the
 * request first.
 */
using Galnoras.Web.UI;
using System;
using System.Web;
using System.Web.SessionState;

namespace Galnoras.Web.UI.Handlers
{
    public class EmbeddedImageHandler : IHttpHandler
    {
        private readonly IEmbeddedResourceManager _resourceManager;
        private readonly IHelper _helper;

        public EmbeddedImageHandler()
        {
            _resourceManager = new EmbeddedResourceManager();
            _helper = new Helper();
        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (!_helper.CheckIfModified(context))
            {
                return;
            }

            string[] segments = context.Request.Url.Segments;
            // For a URL path /x/y/logo.png the segments are /, x/, y/ and logo.png, so only
            // logo.png picks the resource and the folder part of the URL has no effect.
            string str = segments[segments.Length - 1];
            string str1 = string.Format(ResourceStrings.GetString(-1961937445), str.Replace('/', '.'));
            byte[] binaryResource = _resourceManager.GetBinaryResource(str1);
            string imageMimeTypeFromFilename = _helper.GetImageMimeTypeFromFilename(str);
            context.Response.ContentType = imageMimeTypeFromFilename;
            context.Response.BinaryWrite(binaryResource);
        }
    }
}
