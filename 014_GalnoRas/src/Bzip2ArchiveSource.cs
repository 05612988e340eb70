/*
 * Holds a bzip2 archive read from the request's source stream, reporting one page and exposing its
 * entries and document info. Initialize creates an empty archive when the source stream is empty
 * and loads one otherwise. LoadFromStream compresses new content into the source stream and
 * reloads from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Bzip2;
using GalnoRas.Conversion.Contracts;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed partial class Bzip2ArchiveSource : LoadedDocument<Bzip2Archive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
    internal Bzip2ArchiveSource(ConvertRequestBuilder a)
        : this(a, new ConverterRegistry())
    {
    }

    internal Bzip2ArchiveSource()
        : this(ConvertRequestBuilder.Create().WithFileType(FileTypes.CompressionFileType.Bz2), new ConverterRegistry())
    {
    }

    internal Bzip2ArchiveSource(ConvertRequestBuilder a, LoadSettings b)
        : base(a, b)
    {
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new Bzip2DocumentInfo(GetFileType(), GetSourceStream());
    }

    public override int GetPageCount2()
    {
        return 1;
    }

    public IEnumerable<ArchiveEntry2> GetEntries()
    {
        return new Bzip2EntryEnumerator(-2)
       {
            owner = this
        };
    }

    /// <summary>
    /// The order matters: the new content becomes the archive's source, the old bytes are cleared,
    /// the compressed result is written back into the same stream, and the document is reloaded
    /// from that stream.
    /// </summary>
    public void LoadFromStream(string a, Stream b)
    {
        GetDocument().SetSource(b);
        GetSourceStream().SetLength(0L);
        GetDocument().Save(GetSourceStream(), null);
        document = DocumentLoader2.LoadBzip2Archive(GetSourceStream());
    }

    public override void Initialize()
    {
        document = GetSourceStream().Length == 0L ? DocumentLoader2.CreateBzip2Archive() : DocumentLoader2.LoadBzip2Archive(GetSourceStream());
    }
}
