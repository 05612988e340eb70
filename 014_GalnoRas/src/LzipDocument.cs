using System.IO;
using Aspose.Zip.Lzip;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Compression files handling.
/// </summary>
internal sealed class LzipDocument : LoadedDocument<LzipArchive>, IArchiveDocument, IDocumentSource, IDocument, System.IDisposable, IDisposableDocument
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LzipDocument" /> class.
    /// </summary>
    internal LzipDocument(ConvertRequestBuilder request) : base(request, new ConverterRegistry())

    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LzipDocument" /> class.
    /// </summary>
    internal LzipDocument() : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Lz), new ConverterRegistry())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LzipDocument" /> class.
    /// </summary>
    internal LzipDocument(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    /// <summary>
    /// Create WrappedDocument from Streem.
    /// </summary>
    public override void CreateWrappedDocument()
    {
        // An empty source creates a new Lzip archive, and any other source is parsed as an
        // existing one.
        document = Source.Length == 0 ? DocumentLoader2.CreateLzipArchive() : DocumentLoader2.LoadLzipArchive(Source);
    }

    /// <inheritdoc />
    public override IDocumentInfo GetDocumentInfo()
    {
        return new LzipDocumentInfo(Source, GetDocument());
    }

    /// <summary>
    /// Saves the inner file in compression document.
    /// </summary>
    /// <param name="entryName">The entry name.</param>
    /// <param name="entryStream">The entry stream.</param>
    public void SaveFromStream(string entryName, Stream entryStream)
    {
        // The entry becomes the archive's single content. The source is truncated and rewritten,
        // then reloaded so that the wrapped archive reflects the saved bytes.
        GetDocument().SetSource(entryStream);
        Source.SetLength(0);
        GetDocument().Save(Source);
        document = DocumentLoader2.LoadLzipArchive(Source);
    }

    /// <summary>
    /// Gets the page count of the document.
    /// </summary>
    /// <returns>The page count.</returns>
    public override int GetPageCount2()
    {
        // An Lzip archive holds exactly one compressed payload, so it is always reported as one
        // page.
        return 1;
    }
}
