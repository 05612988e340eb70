using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Gzip;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents <see cref="GzipArchive"/> to <see cref="GzipArchive"/> converter
/// </summary>
internal sealed class GzipConverter4 : CompressionConverterBase<ZipArchiveWrapper>
{ 
    /// <summary>
    /// Initializes new instance of <see cref="GzipConverter4"/> class
    /// </summary>
    public GzipConverter4(ConversionRequest request)
        : base(request)
    {
    }

    /// <summary>
    /// Which <see cref="GzipArchive"/> files file types can be converted to
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[] { CompressionFileType.Gzip, CompressionFileType.Gz });
    
    /// <summary>
    /// Inherited member documentation
    /// </summary>
    protected override void WriteOutput(ZipArchiveWrapper source, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The archive content is extracted into memory and fed to a new gzip archive, so the whole
        // payload is held in memory at once.
        var sourceRef = source;
        using (var saver = DocumentLoader2.CreateGzipArchive())
        {
            using (var tmp = new MemoryStream())
            {
                sourceRef.GetDocument().Extract(tmp);
                // Rewind is needed because Extract leaves the position at the end and the saver
                // would otherwise read nothing.
                tmp.Position = 0;
                saver.SetSource(tmp);
                saver.Save(stream);
            }   
        }
    }
}
