/*
 * LzipLoader marks Lz as loadable and ties it to LzipDocument, while LzipConverter2 turns any type
 * in ZFormatLoader.CanLoad into Lz. The converter extracts the source content into a memory
 * buffer, and that buffer becomes the only source of a new lzip archive written to the caller's
 * stream.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class LzipLoader : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private, so instances come only from Create.
    /// </summary>
    private LzipLoader(ConverterSettings settings)
        : base(settings, typeof(LzipDocument))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        CompressionFileType.Lz
    };

    public static LzipLoader Create(ConverterSettings settings)
    {
        return new LzipLoader(settings);
    }
}

internal sealed class LzipConverter2 : CompressionConverterBase<ZipArchiveWrapper>
{
    public LzipConverter2(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ZipArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[]
    {
        CompressionFileType.Lz
    });

    protected override void WriteOutput(ZipArchiveWrapper source, Stream stream, System.Threading.CancellationToken _ = default)
    {
        using (var destinationArchive = DocumentLoader2.CreateLzipArchive())
        {
            using (var ms = new System.IO.MemoryStream())
            {
                source.GetDocument().Extract(ms);
                // Extract leaves the position at the end of the buffer; rewinding lets the archive
                // read the content from its first byte.
                ms.Position = 0;
                destinationArchive.SetSource(ms);
                destinationArchive.Save(stream);
            }
        }
    }
}
