/*
 * Returns page image URLs on third-party storage, given a page count, nullable quality, width and
 * height, and a usePdf switch.
 */
namespace Galnoras.Engine.Viewing
{
    public interface IThirdPartyViewingService : IViewingService, IHtmlViewingService
    {
        string[] GetPageImageUrlsOnThirdPartyStorage(
            string path
            , int pageCount
            , int? quality
            , int? width
            , int? height
            , bool usePdf
            );
    }
}
