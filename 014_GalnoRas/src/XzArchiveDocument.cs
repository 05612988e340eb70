internal sealed partial class XzArchiveDocument : LoadedDocument<Aspose.Zip.Xz.XzArchive>, IArchiveDocument, IDocumentSource, IDocument, global::System.IDisposable, IDisposableDocument
{
    internal XzArchiveDocument(ConvertRequestBuilder providerLoader) : base(providerLoader, new ConverterRegistry())
    {
    }

    /// <summary>
    /// This constructor builds its own request builder, fixed to the XZ file type.
    /// </summary>
    internal XzArchiveDocument() : base(ConvertRequestBuilder.Create().WithFileType(GalnoRas.Conversion.FileTypes.CompressionFileType.Xz), new ConverterRegistry())
    {
    }

    internal XzArchiveDocument(ConvertRequestBuilder providerLoader, LoadSettings storageProvider) : base(providerLoader, storageProvider)
    {
    }

    public override void Load()
    {
        // An empty stream yields a new, empty archive instead of being parsed.
        this.document = ((this.GetStream().Length == 0L) ? DocumentLoader2.CreateXzArchive() : DocumentLoader2.LoadXzArchive(this.GetStream()));
    }

    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        return new GalnoRas.Conversion.Contracts.XzDocumentInfo(this.GetFileType(), this.GetSize());
    }

    public void LoadArchive(string name, global::System.IO.Stream entryStream)
    {
        // Replaces the archive's content and refreshes the backing stream. The entry stream
        // becomes the source, and the stream is truncated so no old bytes remain after the save.
        // The document is then reloaded from the newly written stream.
        this.GetDocument().SetSource(entryStream);
        this.GetStream().SetLength(0L);
        this.GetDocument().Save(this.GetStream());
        this.document = DocumentLoader2.LoadXzArchive(this.GetStream());
    }

    public override int GetPageCount2()
    {
        // An XZ archive always counts as one page.
        return 1;
    }

    public global::System.Collections.Generic.IEnumerable<ArchiveEntry2> GetBindings()
    {
        // The extracts enumerable starts at state -2 and holds this document as its owner.
        int initialState = -2;
        return new XzArchiveExtracts(initialState)
        {
            owner = this
        };
    }
}
