/*
 * Serves an embedded stylesheet over HTTP: the name from a request parameter, with slashes turned
 * into dots, is placed into a resource name format, fetched as text through the resource manager
 * and written with a fixed content type. When the helper's CheckIfModified returns false the
 * handler returns before any lookup.
 */
using System;
using System.Text;
using System.Web;

namespace Galnoras.Web.UI.Handlers
{
    public class CssHandler : IHttpHandler
    {
        private readonly IEmbeddedResourceManager _resourceManager;
        private readonly IHelper _helper;

        public CssHandler()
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
            string str = context.Request.Params[ResourceStrings.GetString(-1961911322)];
            string str1 = string.Format(ResourceStrings.GetString(-1961937527), str.Replace('/', '.'));
            string textResource = _resourceManager.GetTextResource(str1);
            context.Response.ContentType = ResourceStrings.GetString(-1961937432);
            context.Response.Write(textResource);
        }
    }
}
