using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Xz;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents <see cref="XzArchive"/> to <see cref="XzArchive"/> converter
/// </summary>
internal sealed class XzCompressionConverter3 : CompressionConverterBase<LzmaArchiveConverter2>
{
    /// <summary>
    /// Initializes new instance of <see cref="XzCompressionConverter3"/> class
    /// </summary>
    public XzCompressionConverter3(ConversionRequest request)
        : base(request)
    {
    }

    /// <summary>
    /// Which <see cref="XzArchive"/> files file types can be converted to
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(LzmaLoader.CanLoad, new FileType[] { CompressionFileType.Xz });
    
    /// <summary>
    /// convert method
    /// </summary>
    protected override void WriteOutput(LzmaArchiveConverter2 source, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var sourceRef = source;
        using (var saver = DocumentLoader2.CreateXzArchive())
        {
            using (var tmp = new MemoryStream())
            {
                sourceRef.GetDocument().Extract(tmp);
                // Rewind is needed because the extracted data must be read from the start when it
                // is compressed into Xz.
                tmp.Position = 0;
                saver.SetSource(tmp);
                saver.Save(stream);
            }
        }
    }
}
