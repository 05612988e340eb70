/*
 * Viewing service that combines HTML and third-party viewing, adds page reordering, and adds page
 * rotation returning an int.
 */
namespace Galnoras.Engine.Viewing
{
    public interface IEditingService : IHtmlViewingService, IThirdPartyViewingService, IViewingService
    {
        void ReorderPage(string filePath, int oldPosition, int newPosition);

        int RotatePage(string path, int pageNumber, int rotationAmount, bool saveToCustomTempStorage);
    }
}
