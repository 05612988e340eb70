/*
 * Serves font files embedded in the assembly. The font name is the last URL segment, looked up
 * under js/fonts/ and sent with a MIME type chosen from that name. When the helper's modification
 * check returns false, no body is written.
 */
using System.Linq;
using System.Web;

namespace Galnoras.Web.UI.Handlers
{
    public class GetFontHandler : IHttpHandler
    {
        private readonly IEmbeddedResourceManager _embeddedResourceManager;
        private readonly IHelper _helper;

        public GetFontHandler()
        {
            _embeddedResourceManager = new EmbeddedResourceManager();
            _helper = new Helper();
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (!_helper.CheckIfModified(context))
            {
                return;
            }
            // For /viewer/fonts/a.woff the last segment is "a.woff", so the resource path is
            // js/fonts/a.woff.
            var name = context.Request.Url.Segments.Last();
            var resourcePath = string.Format("js/fonts/{0}", name);
            var resource = _embeddedResourceManager.GetBinaryResource(resourcePath);
            var contentType = _helper.GetFontMimeType(name);
            context.Response.ContentType = contentType;
            context.Response.BinaryWrite(resource);
        }
    }
}
