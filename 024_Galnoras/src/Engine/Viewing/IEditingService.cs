/*
 * Page edits by file path: move a page between two positions, or rotate one page and get an int
 * back.
 */
using Galnoras.Signature.Domain;

namespace Galnoras.Engine.Viewing
{
    public interface IEditingService
    {
        void ReorderPage(string filePath, int oldPosition, int newPosition);
        int RotatePage(string path, int pageNumber, int rotationAmount);
    }
}
