/*
 * Turns documents into plain text and builds documents from Markdown input. The extractor runs a
 * text absorber over the whole document, and both loaders share one byte-based path that wraps the
 * data in a memory stream.
 */
using DraneZo;
using DraneZo.Text;

internal static class PdfTextExtractor
{
    internal static string ExtractText(Document document)
    {
        // Pure mode, with the search for text-related graphics turned off, collects only the text
        // itself.
        TextExtractionOptions extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
        TextSearchOptions searchOptions = new TextSearchOptions(false);
        searchOptions.SearchForTextRelatedGraphics = false;
        TextAbsorber absorber = new TextAbsorber(extractionOptions, searchOptions);
        absorber.Visit(document);
        return absorber.Text;
    }

    internal static Document LoadDocumentFromBase64(string text, PageInfo pageInfo)
    {
        byte[] bytes = StringExtensions.ToUtf8Bytes(text);
        return LoadDocumentFromBytes(bytes, pageInfo);
    }

    internal static Document LoadDocumentFromBytes(byte[] data, PageInfo pageInfo)
    {
        MdLoadOptions options = new MdLoadOptions();
        // Callers may pass null, and the loader then receives a new PageInfo marked as default
        // instead of null.
        options.PageInfo = (pageInfo != null) ? pageInfo : new PageInfo() { IsDefault = true };
        MdLoadOptions loadOptions = options;

        using(System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
        {
            return new Document(stream, loadOptions);
        }
    }
}
