/*
 * Recompresses the content of a Bzip2 source as LZMA. The data is first unpacked into memory and
 * then handed to a new LZMA archive, which writes to the output stream.
 */
using Aspose.Zip.LZMA;
using GalnoRas.Conversion.FileTypes;
using System.IO;
using System.Collections.Generic;
using System.Threading;

internal sealed class LzmaSaveConverter : CompressionConverterBase<Bzip2ArchiveSource>
{
    public LzmaSaveConverter(ConversionRequest factory)
        : base(factory)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(Bzip2Loader.CanLoad, new FileType[] { CompressionFileType.Lzma });

    protected override void WriteOutput(Bzip2ArchiveSource source, Stream stream, CancellationToken cancellationToken = default)
    {
        Bzip2ArchiveSource archive = source;
        using (LzmaArchive lzma = DocumentLoader2.CreateLzmaArchive())
        {
            using (var ms = new MemoryStream())
            {
                archive.GetDocument().Extract(ms);
                // Writing to a MemoryStream leaves its position after the data, so rewinding it
                // lets the LZMA archive read from the first byte.
                ms.Position = 0;
                // The buffer must stay open until Save, so both using blocks close only after that
                // call.
                lzma.SetSource(ms);
                lzma.Save(stream);
            }
        }
    }
}
