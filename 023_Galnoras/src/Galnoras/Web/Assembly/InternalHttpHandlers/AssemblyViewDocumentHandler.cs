/*
 * Document-view handler for the Assembly widgets, building its URLs through an
 * AssemblyUrlsCreator.
 */
using Galnoras.Web.UI;
using Galnoras.Web.UI.Handlers;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    internal class AssemblyViewDocumentHandler : ViewDocumentHandler
    {
        public AssemblyViewDocumentHandler() : base(new AssemblyUrlsCreator())
        {
        }
    }
}
