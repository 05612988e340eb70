/*
 * Recompresses the content of a zip-wrapped source as XZ by extracting it into memory and saving
 * it through a new XZ archive.
 */
using Aspose.Zip.Xz;
using GalnoRas.Conversion.FileTypes;
using System.IO;
using System.Collections.Generic;
using System.Threading;

internal sealed class XzSaveConverter2 : CompressionConverterBase<ZipArchiveWrapper>
{
    public XzSaveConverter2(ConversionRequest factory)
        : base(factory)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[] { CompressionFileType.Xz });

    protected override void WriteOutput(ZipArchiveWrapper source, Stream stream, CancellationToken cancellationToken = default)
    {
        ZipArchiveWrapper archive = source;
        using (XzArchive xz = DocumentLoader2.CreateXzArchive())
        {
            using (var ms = new MemoryStream())
            {
                archive.GetDocument().Extract(ms);
                // Rewinding after extraction lets the XZ archive read the buffer from its first
                // byte.
                ms.Position = 0;
                // The buffer stays open through Save, because both using blocks close only after
                // that call.
                xz.SetSource(ms);
                xz.Save(stream);
            }
        }
    }
}
