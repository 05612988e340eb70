/*
 * Converts any type CpioLoaderFactory can load into a Cpio archive. WriteOutput saves the loaded
 * archive object directly into the output stream, without rebuilding its entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Cpio;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

sealed class CpioConverter2
    : CompressionConverterBase<CpioArchiveSource>
{
    public CpioConverter2(ConversionRequest request)
        : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<CpioArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(CpioLoaderFactory.CanLoad,
            new FileType[] { CompressionFileType.Cpio });

    protected override void WriteOutput(CpioArchiveSource document, Stream stream,
        CancellationToken cancellationToken = default)
    {
        // OldAscii selects the cpio header layout that the output is written with.
        document.GetDocument().Save(stream, CpioFormat.OldAscii);
    }
}
