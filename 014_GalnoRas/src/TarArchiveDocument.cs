/*
 * Wraps a TAR archive as a convertible document that can also act as an archive for entry listing
 * and adding. Each constructor records whether the source stream holds any bytes. LoadDocument
 * then either parses that stream or starts a new empty archive. An archive begun empty, which
 * entries may later fill through AddEntry, is saved to memory and converted through a fresh
 * document built over those bytes. Document info is a tree built from filtered entry records.
 */
using Aspose.Zip.Tar;

using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

internal sealed partial class TarArchiveDocument : LoadedDocument<Aspose.Zip.Tar.TarArchive>, IArchiveDocument, IDocumentSource, IDocument, System.IDisposable, IDisposableDocument, IDocumentLoader
{
    /// <summary>
    /// True when the source stream had at least one byte at construction. It decides whether
    /// LoadDocument parses or creates an archive, and whether ConvertDocument must first serialise
    /// the archive.
    /// </summary>
    private readonly bool hasContent;
    internal TarArchiveDocument(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
        hasContent = GetSourceStream().Length > 0L;
    }

    /// <summary>
    /// Builds a request typed only as Tar, with a new ConverterRegistry as in the first
    /// constructor.
    /// </summary>
    internal TarArchiveDocument() : base(ConvertRequestBuilder.Create().WithFileType(GalnoRas.Conversion.FileTypes.CompressionFileType.Tar), new ConverterRegistry())
    {
        hasContent = GetSourceStream().Length > 0L;
    }

    internal TarArchiveDocument(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
        hasContent = GetSourceStream().Length > 0L;
    }

    public override void LoadDocument()
    {
        document = !hasContent ? DocumentLoader2.CreateTarArchive() : DocumentLoader2.LoadTarArchive(GetSourceStream());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        GalnoRas.Conversion.Contracts.CompressionNodeInfo rootNode = CompressionTreeExtensions.ToCompressionTree(GetNodeInfos());
        return new GalnoRas.Conversion.Contracts.TarDocumentInfo(GetFileType(), GetFileSize(), rootNode);
    }

    public override void ConvertDocument(System.Func<GalnoRas.Conversion.SaveContext, System.IO.Stream> targetStreamProvider, System.Action<GalnoRas.Conversion.ConvertedContext> convertedHandler, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        if (hasContent)
        {
            base.ConvertDocument(targetStreamProvider, convertedHandler, convertOptions, cancellationToken);
            return;
        }

        using (System.IO.MemoryStream archiveStream = new System.IO.MemoryStream())
        {
            // An archive created empty exists only in memory, possibly holding entries from
            // AddEntry. It is saved into a stream so a second document can convert real bytes
            // through the base path.
            GetDocument().Save(archiveStream);
            // The callback ignores its builder and returns this document's load options, so the
            // nested document loads with the same settings.
            ConvertRequestBuilder builder = ConvertRequestBuilder.FromStream(archiveStream, new System.Func<ConvertRequestBuilder, GalnoRas.Conversion.Options.Load.LoadOptions>(GetLoadOptions));
            // Rewinds the saved bytes before the nested document is constructed over the stream.
            archiveStream.Seek(0L, System.IO.SeekOrigin.Begin);
            TarArchiveDocument savedDocument = new TarArchiveDocument(builder);
            try
            {
                // The nested document is disposed in finally, and the using block then disposes
                // the memory stream.
                savedDocument.ConvertDocument(targetStreamProvider, convertedHandler, convertOptions, cancellationToken);
                return;
            }
            finally
            {
                ((System.IDisposable)savedDocument).Dispose();
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Int32 GetPageCount2()
    {
        // The archive as a whole always reports exactly one page.
        return 1;
    }

    public global::System.Collections.Generic.IEnumerable<ArchiveEntry2> EnumerateItems()
    {
        // Entries are produced lazily by the nested enumerator, which reaches the archive through
        // Owner.
        return new TarArchiveDocument.TarEntryEnumerator(-2) { Owner = this };
    }

    public void AddEntry(global::System.String name, global::System.IO.Stream source)
    {
        // Adds to the archive returned by GetDocument; for an archive begun empty, such entries
        // reach the output through the save path in ConvertDocument.
        GetDocument().CreateEntry(name, source);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public global::System.Collections.Generic.IEnumerable<EntryRecord> GetNodeInfos()
    {
        // Keeps entries accepted by IncludeEntry and maps them with CreateEntryRecord. Each
        // delegate is created on the first call and reused from its static field afterwards.
        return global::System.Linq.Enumerable.Select<Aspose.Zip.Tar.TarEntry, EntryRecord>(global::System.Linq.Enumerable.Where<Aspose.Zip.Tar.TarEntry>((IEnumerable<Aspose.Zip.Tar.TarEntry>)GetDocument().Entries, TarArchiveDocument.TarEntryDelegateCache.EntryFilterCache ?? (TarArchiveDocument.TarEntryDelegateCache.EntryFilterCache = new global::System.Func<Aspose.Zip.Tar.TarEntry, bool>(TarArchiveDocument.TarEntryDelegateCache.Instance.IncludeEntry))), TarArchiveDocument.TarEntryDelegateCache.EntryMapCache ?? (TarArchiveDocument.TarEntryDelegateCache.EntryMapCache = new global::System.Func<Aspose.Zip.Tar.TarEntry, EntryRecord>(TarArchiveDocument.TarEntryDelegateCache.Instance.CreateEntryRecord)));
    }

    private GalnoRas.Conversion.Options.Load.LoadOptions GetLoadOptions(ConvertRequestBuilder builder)
    {
        return GetLoadOptions();
    }

    [global::System.Serializable]
    private sealed partial class TarEntryDelegateCache
    {
        public static global::System.Func<Aspose.Zip.Tar.TarEntry, global::System.Boolean> EntryFilterCache;
        public static global::System.Func<Aspose.Zip.Tar.TarEntry, EntryRecord> EntryMapCache;
        public static readonly TarArchiveDocument.TarEntryDelegateCache Instance = new TarArchiveDocument.TarEntryDelegateCache();
        public TarEntryDelegateCache()
        {
        }
    }
}
