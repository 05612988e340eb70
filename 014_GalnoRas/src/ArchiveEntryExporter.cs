/*
 * Wraps a ZIP archive as a loadable document. Each constructor records whether the request's
 * stream already holds bytes, and that flag decides how LoadDocument builds the archive and how
 * ConvertDocument proceeds. A non-empty stream is parsed with a password taken from the
 * compression load options, while an empty one gets a fresh default archive. Converting a fresh
 * archive saves it to a memory buffer and re-runs the conversion through a second exporter built
 * on that buffer. Entries and EntryDocuments expose only non-directory entries, and AddEntry
 * appends content to the loaded archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Zip;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;
using DocumentOptions = GalnoRas.Conversion.Options.Convert.ConvertOptions;

internal sealed class ArchiveEntryExporter : LoadedDocument<Archive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument, IDocumentLoader
{
    /// <summary>
    /// Set once from the stream length at construction, so writing to the stream later does not
    /// change which branch LoadDocument and ConvertDocument take.
    /// </summary>
    private readonly bool hasExistingContent;

    internal ArchiveEntryExporter(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
        hasExistingContent = GetStream().Length > 0L;
    }

    /// <summary>
    /// The request here only sets the ZIP file type, and the same length check as in the other
    /// constructors still runs.
    /// </summary>
    internal ArchiveEntryExporter() : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Zip), new ConverterRegistry())
    {
        hasExistingContent = GetStream().Length > 0L;
    }

    internal ArchiveEntryExporter(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
        hasExistingContent = GetStream().Length > 0L;
    }

    /// <summary>
    /// Parsing goes through CreateLoadOptions so that an encrypted archive can be opened with the
    /// supplied password.
    /// </summary>
    public override void LoadDocument()
    {
        document = !hasExistingContent
            ? DocumentLoader2.CreateDefaultZipArchive()
            : DocumentLoader2.LoadZipArchiveWithOptions(GetStream(), CreateLoadOptions());
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        // Only file entries reach the tree, because Entries drops directories, and the tree is
        // built from entry names alone.
        CompressionNodeInfo entryTree = CompressionTreeExtensions.ToCompressionTree(Entries());
        return new ZipDocumentInfo(GetFileType(), GetStream(), entryTree);
    }

    /// <summary>
    /// For a fresh archive the stream has no archive bytes, so the in-memory document is serialized
    /// first and a nested exporter converts from those bytes with the same callbacks, options and
    /// token.
    /// </summary>
    public override void ConvertDocument(Func<SaveContext, Stream> saveAsStream, Action<ConvertedContext> whenConverted,
                                         DocumentOptions saveOption, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Given steam is already filled with data more that just a header
        if (hasExistingContent)
        {
            base.ConvertDocument(saveAsStream, whenConverted, saveOption, cancellationToken);
            return;
        }

        // Otherwise, we have to load data from compression in memory and pass it to a converter
        using (var source = new MemoryStream())
        {
            // Save empty document to byte-buffer
            GetDocument().Save(source);

            // Create a new converter from our buffer
            using (var tempZipConverter = new ArchiveEntryExporter(ConvertRequestBuilder.FromStream(source, ResolveLoadOptions)))
            {
                // Start conversion in this new empty-filled converter
                tempZipConverter.ConvertDocument(saveAsStream, whenConverted, saveOption, cancellationToken);
            }
        }
    }

    /// <summary>
    /// An archive counts as one page regardless of how many entries it holds.
    /// </summary>
    public override int GetPageCount2()
    {
        return 1;
    }

    /// <summary>
    /// Lazily yields each file entry with a stream from entry.Open and skips directories, so
    /// streams are opened only as the enumeration advances.
    /// </summary>
    public IEnumerable<ArchiveEntry2> EntryDocuments()
    {
        foreach (ArchiveEntry entry in GetDocument().Entries)
        {
            if (!entry.IsDirectory)
            {
                yield return new ArchiveEntry2(entry.Name, entry.Open());
            }
        }
    }

    public void AddEntry(string name, Stream content)
    {
        // Rewinding first makes the entry receive the full content even if the caller has just
        // written to the stream, so the stream must be seekable or Seek throws
        // NotSupportedException.
        content.Seek(0, SeekOrigin.Begin);
        GetDocument().CreateEntry(name, content);
    }

    private ArchiveLoadOptions CreateLoadOptions()
    {
        // In case of encrypted archive try to decrypt it.
        ArchiveLoadOptions loadOptions = new ArchiveLoadOptions();
        // Direct cast: load options of another type throw InvalidCastException, while null passes
        // through and yields options with no password.
        var zipOptions = (CompressionLoadOptions)GetLoadOptions();
        if (zipOptions != null && !String.IsNullOrEmpty(zipOptions.Password))
        {
            loadOptions.DecryptionPassword = zipOptions.Password;
        }
        return loadOptions;
    }

    public IEnumerable<EntryRecord> Entries()
    {
        return GetDocument().Entries
            .Where(archiveEntry => !archiveEntry.IsDirectory)
            .Select(entry => new EntryRecord(entry.Name));
    }

    /// <summary>
    /// Matches the delegate that FromStream takes and ignores its request argument, handing the
    /// nested exporter this instance's load options so that a password carries over.
    /// </summary>
    private LoadOptions ResolveLoadOptions(ConvertRequestBuilder request)
    {
        return GetLoadOptions();
    }
}
