/*
 * Builds Document objects from a string or a byte array through MdLoadOptions, pulls plain text
 * out of a document, and saves a document asynchronously in a chosen format. LoadFromFile converts
 * its string argument to bytes and delegates to LoadFromBytes. SaveAsync2 passes its first
 * argument to LoadFromFile and saves the result.
 */
#nullable disable
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;
using DraneZo.Text;

internal static class PdfDocumentHelper
{
  internal static string ExtractText(Document document)
  {
    // Extraction uses Pure formatting and turns off searching for text-related graphics; the
    // absorber visits the whole document, and its Text property holds the collected result.
    TextExtractionOptions textExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
    TextSearchOptions textSearchOptions = new TextSearchOptions(false);
    textSearchOptions.SearchForTextRelatedGraphics = false;
    TextAbsorber textAbsorber = new TextAbsorber(textExtractionOptions, textSearchOptions);
    textAbsorber.Visit(document);
    return textAbsorber.Text;
  }

  internal static Document LoadFromFile(
    string text,
    PageInfo pageInfo)
  {
    // No file is opened here: the string itself goes to ToUtf8Bytes, and those bytes are what gets
    // loaded.
    byte[] bytes = StringExtensions3.ToUtf8Bytes(text);
    return PdfDocumentHelper.LoadFromBytes(bytes, pageInfo);
  }

  internal static Document LoadFromBytes(
    byte[] data,
    PageInfo pageInfo)
  {
    MdLoadOptions mdLoadOptions = new MdLoadOptions();
    PageInfo pageInfo1;
    // A null pageInfo is allowed; a fresh PageInfo flagged IsAutoCreated is used in its place.
    if (pageInfo != null)
    {
      pageInfo1 = pageInfo;
    }
    else
    {
      pageInfo1 = new PageInfo();
      pageInfo1.IsAutoCreated = true;
    }
    mdLoadOptions.PageInfo = pageInfo1;
    // The using block disposes the stream as soon as the Document constructor returns.
    using (MemoryStream memoryStream = new MemoryStream(data))
      return new Document(memoryStream, mdLoadOptions);
  }

  internal static async Task SaveAsync2(
    string sourcePath,
    string outputPath,
    SaveFormat format,
    CancellationToken? cancellationToken)
  {
    // A null token becomes CancellationToken.None, so the save then cannot be cancelled.
    CancellationToken token = cancellationToken ?? CancellationToken.None;
    await PdfDocumentHelper.LoadFromFile(sourcePath, null).SaveAsync(outputPath, format, token);
  }
}
