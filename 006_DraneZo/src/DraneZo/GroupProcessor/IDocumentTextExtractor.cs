/*
 * Declares extraction of a whole document's text as an array of strings.
 */
namespace DraneZo.GroupProcessor
{
    public interface IDocumentTextExtractor
    {
        string[] ExtractAllText();
    }
}
