using Aspose.Zip.Cpio;
using Aspose.Zip.Saving;
using Aspose.Zip.SevenZip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 7z <see cref="CompressionConverterBase{T}"/>
/// </summary>
sealed class SevenZConverter : CompressionConverterBase<CpioArchiveSource>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SevenZConverter"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public SevenZConverter(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<CpioArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(CpioLoaderFactory.CanLoad, new FileType[] { CompressionFileType.SevenZ });

    /// <summary>
    /// Converts page(s) within the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="CpioArchiveSource"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WriteOutput(CpioArchiveSource document, Stream outputStream, System.Threading.CancellationToken cancellationToken = default)
    {
        var doc = document;

        CompressionConvertOptions convertOptions = GetConvertOptions();
        SevenZipAESEncryptionSettings aesEncryptionSettings = null;
        if (!string.IsNullOrEmpty(convertOptions.Password))
        {
            aesEncryptionSettings = new SevenZipAESEncryptionSettings(convertOptions.Password);
        }

        using (SevenZipArchive archive = DocumentLoader2.Create7ZipArchiveWithSettings(new SevenZipEntrySettings(null, aesEncryptionSettings)))
        {
            foreach (CpioEntry entry in doc.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    MemoryStream stream = new MemoryStream();
                    entry.Extract(stream);
                    stream.Position = 0;

                    archive.CreateEntry(entry.Name, stream);
                }
                else
                {
                    archive.CreateEntry($"{entry.Name}/", Stream.Null);
                }
            }
            archive.Save(outputStream);
        }
    }
}
