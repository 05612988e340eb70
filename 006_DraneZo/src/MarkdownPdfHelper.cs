/*
 * Converts between Markdown text and Document objects. LoadFromText turns the text into bytes with
 * anu.akjq and passes them to LoadFromBytes, which reads them from a MemoryStream using
 * MdLoadOptions. ExtractText does the reverse, gathering the document's text with a TextAbsorber.
 */
using System.IO;
using DraneZo;
using DraneZo.Text;

internal static class MarkdownPdfHelper
{
    internal static string ExtractText(Document document)
    {
        TextExtractionOptions extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
        TextSearchOptions searchOptions = new TextSearchOptions(false);
        // Only text is collected; graphics linked to the text are not searched for.
        searchOptions.SearchForTextRelatedGraphics = false;
        TextAbsorber absorber = new TextAbsorber(extractionOptions, searchOptions);
        absorber.Visit(document);
        return absorber.Text;
    }

    internal static Document LoadFromText(string text, PageInfo pageInfo)
    {
        byte[] data = anu.akjq(text);
        return LoadFromBytes(data, pageInfo);
    }

    internal static Document LoadFromBytes(byte[] data, PageInfo pageInfo)
    {
        MdLoadOptions options = new MdLoadOptions();
        PageInfo info;
        // A caller's PageInfo is used unchanged; without one, a new PageInfo with hdkp set to true
        // is used.
        if (pageInfo != null)
        {
            info = pageInfo;
        }
        else
        {
            info = new PageInfo();
            info.hdkp = true;
        }

        options.PageInfo = info;
        using (MemoryStream stream = new MemoryStream(data))
        {
            return new Document(stream, options);
        }
    }
}
