using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using Aspose.Zip.Gzip;
using System;
using System.IO;

/// <summary>
/// Document for gzip files, allowing for reading and updating of these files in conversion.
/// </summary>
internal sealed partial class GzipArchiveWrapper : LoadedDocument<Aspose.Zip.Gzip.GzipArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
    /// <summary>
    /// Creates instance for the given request.
    /// </summary>
    /// <param name="request">The request builder.</param>
    internal GzipArchiveWrapper(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
    }

    /// <summary>
    /// Creates instance of an empty gzip document.
    /// </summary>
    internal GzipArchiveWrapper() : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Gzip), new ConverterRegistry())
    {
    }

    internal GzipArchiveWrapper(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    public override void EnsureLoaded()
    {
        // An empty stream creates a new gzip archive instead of parsing one.
        document = (GetStream().Length == 0 ? DocumentLoader2.CreateGzipArchive() : DocumentLoader2.LoadGzipArchive(GetStream()));
    }

    #region Inherited Members

    /// <summary>
    /// Gets the page count for Gzip.
    /// </summary>
    /// <returns>Always 1.</returns>
    public override int GetPageCount2()
    {
        return 1;
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new GzipDocumentInfo(this, GetDocument());
    }
    public System.Collections.Generic.IEnumerable<ArchiveEntry2> GetEntries()
    {
        // The -2 value is the not-started state; owner ties the enumerator to this document.
        return new GzipEntryEnumerator(-2) { owner = this };
    }

    /// <summary>
    /// The given content replaces the source, the backing stream is rewritten, and it is reloaded.
    /// fileName is not used.
    /// </summary>
    public void SaveFromStream(string fileName, Stream stream)
    {
        GetDocument().SetSource(stream);
        GetStream().SetLength(0);
        GetDocument().Save(GetStream());
        document = DocumentLoader2.LoadGzipArchive(GetStream());
    }
    #endregion
}
