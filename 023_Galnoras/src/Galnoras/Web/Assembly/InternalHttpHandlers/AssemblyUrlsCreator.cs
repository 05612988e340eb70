/*
 * Supplies the URL prefix used by the Assembly image-URL and view-document handlers: the
 * application path, then WidgetFactory.EndpointPath, then a trailing slash.
 */
using Galnoras.Assembly;
using Galnoras.Web.UI;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    internal class AssemblyUrlsCreator : UrlsCreator
    {
        /// <summary>
        /// Gets the endpoint prefix.
        /// </summary>
        /// <value>The endpoint prefix.</value>
        protected override string EndpointPrefix
        {
            get
            {
                return string.Format("{0}{1}/", ApplicationPathFinder.GetApplicationPath(), WidgetFactory.EndpointPath);
            }
        }
    }
}
