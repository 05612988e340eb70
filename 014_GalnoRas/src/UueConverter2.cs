/*
 * Re-encodes an archive as UUE. The wrapped archive is extracted into one memory buffer, which is
 * rewound, set as the UUE archive's source and saved to the output stream. The UUE archive and the
 * buffer are both disposed once the save is done.
 */
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Aspose.Zip.Uue;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class UueConverter2 : CompressionConverterBase<ZipArchiveWrapper>
{
    public UueConverter2(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<ZipArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[] { CompressionFileType.Uue });

    protected override void WriteOutput(ZipArchiveWrapper context, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        using (var uueArchive = DocumentLoader2.CreateUueArchive())
        {
            using (var ms = new MemoryStream())
            {
                context.GetDocument().Extract(ms);

                // Extraction leaves the position at the end of the buffer, so it is reset to make
                // the UUE archive read from the first byte.
                ms.Position = 0;

                uueArchive.SetSource(ms);
                uueArchive.Save(stream);
            }
        }
    }
}
