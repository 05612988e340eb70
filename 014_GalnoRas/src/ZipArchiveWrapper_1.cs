using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using Aspose.Zip.Z;
using System;
using System.IO;

/// <summary>
/// Document for Z files, allowing for reading and updating of these files in conversion.
/// </summary>
internal sealed partial class ZipArchiveWrapper : LoadedDocument<ZArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
    /// <summary>
    /// Creates instance for the given request.
    /// </summary>
    /// <param name="request">The request builder.</param>
    internal ZipArchiveWrapper(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
    }

    /// <summary>
    /// Creates instance of an empty Z document.
    /// </summary>
    internal ZipArchiveWrapper() : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Z), new ConverterRegistry())
    {
    }

    /// <summary>
    /// Uses the given load settings instead of a fresh registry.
    /// </summary>
    internal ZipArchiveWrapper(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    public override void EnsureLoaded()
    {
        // An empty stream means a new archive is created instead of parsed, so empty input never
        // fails to load.
        document = (GetStream().Length == 0 ? DocumentLoader2.CreateZArchive() : DocumentLoader2.LoadZArchive(GetStream()));
    }

    #region Inherited Members

    public override IDocumentInfo GetDocumentInfo()
    {
        return new ZDocumentInfo(this, GetDocument());
    }

    /// <summary>
    /// The stream is truncated and rewritten, then reloaded, so that document reflects the saved
    /// bytes. fileName is not used.
    /// </summary>
    public void SaveFromStream(string fileName, Stream stream)
    {
        GetDocument().SetSource(stream);
        GetStream().SetLength(0);
        GetDocument().Save(GetStream());
        document = DocumentLoader2.LoadZArchive(GetStream());
    }

    /// <summary>
    /// Gets the page count for Z.
    /// </summary>
    /// <returns>Always 1.</returns>
    public override int GetPageCount2()
    {
        return 1;
    }

    public IEnumerable<ArchiveEntry2> GetEntries()
    {
        // Lazy enumerator bound to this document through owner; the -2 value is its not-started
        // state.
        return new ZipEntryEnumerator(-2) { owner = this };
    }
    #endregion
}
