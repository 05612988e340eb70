/*
 * Wraps a 7-Zip archive as a convertible, archive-style document. A non-empty source marks the
 * document as loaded, and Initialize opens the archive from that source; otherwise Initialize
 * starts an empty archive that AddEntry fills. ConvertDocument converts a loaded archive directly,
 * but a newly built one is first serialised and converted through a second instance.
 * ExtractEntries and GetEntryInfos read file entries only, skipping directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Zip.SevenZip;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class SevenZipDocument : LoadedDocument<SevenZipArchive>, IArchiveDocument
{
    private readonly string tempFolder;
    private readonly bool isInitialized;

    internal SevenZipDocument(ConvertRequestBuilder converter, string tempFolder)
        : base(converter, new ConverterRegistry())
    {
        this.tempFolder = tempFolder;
        this.isInitialized = this.GetObject().Length > 0;
    }

    internal SevenZipDocument()
    : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.SevenZ), new ConverterRegistry())
    {
        this.isInitialized = this.GetObject().Length > 0;
    }

    internal SevenZipDocument(ConvertRequestBuilder converter, string tempFolder, LoadSettings resourceManager)
    : base(converter, resourceManager)
    {
        this.tempFolder = tempFolder;
        this.isInitialized = this.GetObject().Length > 0;
    }

    public override void Initialize()
    {
        this.document = this.isInitialized ? DocumentLoader2.Load7ZipArchive(this.GetObject()) : DocumentLoader2.CreateDefault7ZipArchive();
    }

    public override IDocumentInfo DocumentInfo
    {
        get
        {
            // The tree and the info object are rebuilt on each read, from the file entries present
            // at that moment.
            var entriesTree = CompressionTreeExtensions.ToCompressionTree(this.GetEntryInfos());
            return new SevenZipDocumentInfo(this.GetObject(), this.GetObject(), entriesTree);
        }
    }

    public override void ConvertDocument(Func<SaveContext, Stream> streamProvider, Action<ConvertedContext> resultReporter, ConvertOptions options,
        CancellationToken cancellationToken = default)
    {
        if (this.isInitialized)
        {
            base.ConvertDocument(streamProvider, resultReporter, options, cancellationToken);
        }
        else
        {
            // A newly built archive has no source bytes, so it is saved to memory and reopened as
            // a second document. That document's source is non-empty, so it takes the base path;
            // two added entries, for example, are converted as a loaded two-entry archive.
            using (var stream = new MemoryStream())
            {
                var archive = this.GetDocument();
                archive.Save(stream);
                // Rewinds after Save so the nested document reads the archive from its first byte.
                stream.Seek(0, SeekOrigin.Begin);
                using (var converter = new SevenZipDocument(ConvertRequestBuilder.FromStream(stream,
                    this.GetOptions), tempFolder))
                {
                    converter.ConvertDocument(streamProvider, resultReporter, options, cancellationToken);
                }
            }
        }
    }

    public override int PagesCount
    {
        get { return 1; }
    }

    public IEnumerable<ArchiveEntry2> ExtractEntries()
    {
        // A fresh GUID-named subfolder per call keeps repeated extractions from overwriting each
        // other's files.
        var uniqueTempFolder = Path.Combine(this.tempFolder, Guid.NewGuid().ToString());
        Directory.CreateDirectory(uniqueTempFolder);

        this.GetDocument().ExtractToDirectory(uniqueTempFolder);

        var filesContents = new List<ArchiveEntry2>();
        foreach (var file in this.GetDocument().Entries.Where(f => !f.IsDirectory))
        {
            var fileName = Path.Combine(uniqueTempFolder, file.Name);
            MemoryStream fileStream;
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // Copying into memory lets the file handle close, so the file can be deleted
                // before the entry is returned.
                fileStream = StreamUtilities.ToMemoryStream(stream);
            }

            File.Delete(fileName);
            fileStream.Seek(0, SeekOrigin.Begin);
            filesContents.Add(new NamedStream2(file.Name, fileStream));
        }

        // The recursive delete also removes folders created for directory entries, which the loop
        // above skipped.
        Directory.Delete(uniqueTempFolder, true);

        return filesContents;
    }

    public void AddEntry(string fileName, Stream stream)
    {
        this.GetDocument().CreateEntry(fileName, stream);
    }

    public IEnumerable<EntryRecord> GetEntryInfos()
    {
        // This is lazy: filtering and mapping run only when the result is enumerated, against the
        // entries present at that time.
        return this.GetDocument().Entries.Where(IsFileEntry).Select(ToEntryRecord);
    }

    private LoadOptions GetOptions(ConvertRequestBuilder builder)
    {
        return this.GetLoadOptions();
    }
}
