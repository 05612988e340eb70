using System.IO;
using System.Web;
using Galnoras.Web.Assembly.InternalHttpHandlers;

namespace Galnoras.Web.Assembly
{
    /// <summary>
    /// Class GalnorasAssemblyHttpHandler.
    /// </summary>
    public class GalnorasAssemblyHttpHandler : IHttpHandler
    {


        /// <summary>
        /// Gets a value indicating whether [is reusable].
        /// </summary>
        /// <value><c>true</c> if [is reusable]; otherwise, <c>false</c>.</value>
        public bool IsReusable
        {
            get
            {
                // ASP.NET does not reuse this instance, so each request gets a new handler.
                return false;
            }
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ProcessRequest(HttpContext context)
        {
            string extension = string.Empty;
            string localUrlAbs = context.Request.Path;
            // The extension is whatever follows the last dot anywhere in the path, e.g.
            // "/a/app.js" gives "js".
            int index = localUrlAbs.LastIndexOf('.');
            if (index != -1)
            {
                extension = localUrlAbs.Substring(index + 1);
            }

            // Dotless paths go to the service handler. Any path with a dot, or one naming
            // getresource.axd, is served as an embedded resource.
            if (extension == string.Empty && !localUrlAbs.ToLower().Contains("getresource.axd"))
            {
                //load actions
                new ServiceHttpHandler().ProcessRequest(context);
            }
            else
            {
                //load embedded resources like js, css and image files
                new EmbeddedResourceHttpHandler().ProcessRequest(context);
            }
        }
    }
}
