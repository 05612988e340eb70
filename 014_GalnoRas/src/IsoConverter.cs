using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Iso;
using Aspose.Zip.SevenZip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converts 7z archives to <see cref = "CompressionFileType.Iso"/>
/// </summary>
internal sealed class IsoConverter : CompressionConverterBase<SevenZipDocument>
{
    /// <summary>
    /// Initializes a new instance of the <see cref = "IsoConverter"/> class.
    /// </summary>
    /// <param name = "request">The conversion request.</param>
    public IsoConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Gets formats supported by this converter
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<SevenZipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(SevenZipLoader.CanLoad, new FileType[]{CompressionFileType.Iso});

    /// <summary>
    /// Every file entry is fully buffered in memory before it is added, so large archives cost
    /// their full size in RAM.
    /// </summary>
    protected override void WriteOutput(SevenZipDocument sourceDocument, Stream stream, CancellationToken cancellation = default(CancellationToken))
    {
        IsoArchive archive = default(IsoArchive);
        archive = DocumentLoader2.CreateIsoArchive();
        try
        {
            const string DirectorySeparator = "/";
            // Produces ISO output with the input archive structure.
            foreach (var zipEntry in sourceDocument.GetDocument().Entries)
            {
                if (!zipEntry.IsDirectory)
                {
                    using (var memStream = zipEntry.Open())
                    {
                        // Copies to a separate stream so the ISO entry does not depend on the 7z
                        // entry stream after it is disposed.
                        var fileContent = new MemoryStream(ReadAllBytes(memStream));
                        archive.CreateEntry(zipEntry.Name, fileContent);
                    }
                }
                else
                {
                    // Directory handling.
                    archive.CreateEntry(zipEntry.Name + DirectorySeparator, Stream.Null);
                }
            }

            archive.Save(stream);
        }
        finally
        {
            // The ISO archive is disposed even if saving fails.
            archive?.Dispose();
        }
    }
}
