/*
 * Image-URL handler for the Assembly widgets, building its URLs through an AssemblyUrlsCreator.
 */
using Galnoras.Web.UI;
using Galnoras.Web.UI.Handlers;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    internal class AssemblyGetImageUrlsHandler : GetImageUrlsHandler
    {
        public AssemblyGetImageUrlsHandler() : base(new AssemblyUrlsCreator())
        {

        }
    }
}
