/*
 * Holds an LZMA archive as a loaded document. Load and SaveToStream both set the archive from
 * DocumentStream, so that stream stays the stored form of the archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.LZMA;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class LzmaArchiveConverter2 : LoadedDocument<LzmaArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
    internal LzmaArchiveConverter2(ConvertRequestBuilder request)
        : base(request, new ConverterRegistry())
    {
    }

    internal LzmaArchiveConverter2()
        : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Lzma), new ConverterRegistry())
    {
    }

    internal LzmaArchiveConverter2(ConvertRequestBuilder request, LoadSettings settings)
        : base(request, settings)
    {
    }

    public override void Load()
    {
        // An empty stream yields a new, empty archive instead of being parsed.
        document = DocumentStream.Length == 0L
            ? DocumentLoader2.CreateLzmaArchive()
            : DocumentLoader2.LoadLzmaArchive(DocumentStream);
    }

    public override IDocumentInfo DocumentInfo
    {
        get { return new LzmaDocumentInfo(FileType, Size); }
    }

    public void SaveToStream(string entryName, Stream stream)
    {
        GetDocument().SetSource(stream);
        // Truncating first keeps bytes of the previous archive from trailing the new save.
        DocumentStream.SetLength(0L);
        GetDocument().Save(DocumentStream);
        // Reloading replaces the document with the archive just written, so later reads see the
        // new content.
        document = DocumentLoader2.LoadLzmaArchive(DocumentStream);
    }

    public override int PagesCount
    {
        // Reports one page whatever the archive holds.
        get { return 1; }
    }

    public IEnumerable<ArchiveEntry2> EnumerateEntries()
    {
        return new LzmaArchiveEntries(-2) { EntriesOwner = this };
    }
}
