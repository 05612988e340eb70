/*
 * Wraps an ISO image as a loaded document that can be inspected, extended with entries and
 * converted. Each constructor records whether the source stream already holds bytes, and
 * LoadDocument then either opens that archive or starts a new one. For a new archive,
 * ConvertDocument saves the built image to memory and converts a fresh instance that reads those
 * saved bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Zip.Iso;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// ISO compression class
/// </summary>
internal sealed class IsoArchiveDocument : LoadedDocument<IsoArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument, IDocumentLoader
{
    private readonly bool isExistingArchive;
    internal IsoArchiveDocument(ConvertRequestBuilder source)
        : base(source, new ConverterRegistry())
    {
        // A zero-length stream means a new, empty archive is to be built rather than read.
        isExistingArchive = GetSourceStream().Length > 0;
    }
    internal IsoArchiveDocument()
        : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Iso), new ConverterRegistry())
    {
        isExistingArchive = GetSourceStream().Length > 0;
    }

    internal IsoArchiveDocument(ConvertRequestBuilder sourceFile, LoadSettings option)
        : base(sourceFile, option)
    {
        isExistingArchive = GetSourceStream().Length > 0;
    }

    /// <summary>
    /// Relies on isExistingArchive, which each constructor sets before this can be called.
    /// </summary>
    public override void LoadDocument() =>
         document = !isExistingArchive ? DocumentLoader2.CreateIsoArchive() : DocumentLoader2.LoadIsoArchive(GetSourceStream());

    public override IDocumentInfo GetDocumentInfo()
    {
        // Entry records are turned into a tree, which goes into the info object along with the
        // file type and size.
        var root = CompressionTreeExtensions.ToCompressionTree(GetEntryInfos());
        
        var isoDocumentInfo =
            new IsoDocumentInfo(GetFileType(),
                GetSize(), root);

        return isoDocumentInfo;
    }

    public override void ConvertDocument(Func<SaveContext, Stream> pathProvider, Action<ConvertedContext> resultCallback, ConvertOptions context, CancellationToken ct = new CancellationToken())
    {
        if (isExistingArchive)
        {
            base.ConvertDocument(pathProvider, resultCallback, context, ct);
            return;
        }

        // When Save writes bytes, the nested instance sees a non-empty stream and takes the base
        // path instead of rebuilding.
        using (var memoryStream = new MemoryStream())
        {
            GetDocument().Save(memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);
            // CreateLoadOptions ignores its argument and reuses this document's load options for
            // the copy.
            var isoSource = ConvertRequestBuilder.FromStream(memoryStream, CreateLoadOptions);
            using (var compress = new IsoArchiveDocument(isoSource))
            {
                compress.ConvertDocument(pathProvider, resultCallback, context, ct);
            }
        }
    }


    /// <summary>
    /// An ISO archive is reported as a single page.
    /// </summary>
    public override int GetPageCount2() { return 1; }

    public IEnumerable<ArchiveEntry2> GetEntries()
    {
        return new List<ArchiveEntry2>(0);
    }

    /// <summary>
    /// Rewinds data first, so the stream must be seekable and its current position does not matter.
    /// </summary>
    public void AddEntry(string path, Stream data)
    {
        data.Seek(0, SeekOrigin.Begin);
        GetDocument().CreateEntry(path, data);
    }

    /// <summary>
    /// Select is deferred, so the records reflect the entries as they are when enumerated, not when
    /// this is called.
    /// </summary>
    public IEnumerable<EntryRecord> GetEntryInfos()
    {
        return GetDocument().Entries.Select(x => new EntryRecord
        {
            Name = x.Name,
            Length = x.Length,
            CreationTime = x.CreationTime,
            ModificationTime = x.ModificationTime
        });
    }

    private LoadOptions CreateLoadOptions(ConvertRequestBuilder source)
    {
        return GetLoadOptions();
    }
}
