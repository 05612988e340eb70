/*
 * Declares text extraction for one page chosen by number, along with a page count.
 */
namespace DraneZo.GroupProcessor
{
    public interface IDocumentPageTextExtractor
    {
        string ExtractPageText(int pageNumber);
        
        int PageCount { get; }
    }
}
