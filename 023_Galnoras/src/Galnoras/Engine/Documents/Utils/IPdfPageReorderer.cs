/*
 * Moves a page in a PDF file from oldPosition to newPosition.
 */
namespace Galnoras.Engine.Documents.Utils
{
    public interface IPdfPageReorderer
    {
        void ReorderPage(string filePath, int oldPosition, int newPosition);
    }
}
