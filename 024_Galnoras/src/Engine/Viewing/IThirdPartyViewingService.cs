/*
 * Returns page image URLs for a stored document. Quality, width and height are optional nullable
 * ints.
 */
using Galnoras.Common;

namespace Galnoras.Engine.Viewing
{
    public interface IThirdPartyViewingService
    {
        string[] GetPageImageUrlsOnThirdPartyStorage(string path, int pageCount, int? quality, int? width, int? height, bool usePdf);
    }
}
