/*
 * Wraps a Zstandard archive read from the request stream and reports a single page. An empty
 * stream yields a newly created archive instead of a parsed one. ReplaceContent sets new content
 * as the archive source, saves the result over the same stream, and reloads the archive from it.
 */
using System;
using System.IO;
using Aspose.Zip.Zstandard;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

internal sealed class ZstandardArchiveSource : LoadedDocument<ZstandardArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
    internal ZstandardArchiveSource(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    /// <summary>
    /// The parameterless form builds its own request with the file type fixed to Zst.
    /// </summary>
    internal ZstandardArchiveSource() : base(ConvertRequestBuilder.Create().WithFileType(CompressionFileType.Zst), new ConverterRegistry())
    {
    }

    internal ZstandardArchiveSource(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    public override void Load()
    {
        document = Stream.Length == 0L ? DocumentLoader2.CreateZstandardArchive() : DocumentLoader2.LoadZstandardArchive(Stream);
    }

    public override IDocumentInfo DocumentInfo => new ZstDocumentInfo(FileType, Stream);

    public void ReplaceContent(string name, Stream content)
    {
        GetDocument().SetSource(content);
        // The stream is truncated before saving, so a shorter result leaves no old bytes behind.
        Stream.SetLength(0L);
        GetDocument().Save(Stream, (ZstandardSaveOptions)null);
        // Reloading makes the held archive match the bytes just written to the stream.
        document = DocumentLoader2.LoadZstandardArchive(Stream);
    }

    public override int GetPageCount2()
    {
        return 1;
    }
}
