using Aspose.Zip.Uue;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Uue <see cref="CompressionConverterBase{T}"/>
/// </summary>
sealed class UueConverter3 : CompressionConverterBase<ZstandardArchiveSource>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UueConverter3"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public UueConverter3(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<ZstandardArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(ZstLoader.CanLoad, new FileType[] { CompressionFileType.Uue });

    /// <summary>
    /// Converts page(s) within the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="ZstandardArchiveSource"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WriteOutput(ZstandardArchiveSource document, Stream outputStream, System.Threading.CancellationToken cancellationToken = default)
    {
        var doc = document;
        using (UueArchive archive = DocumentLoader2.CreateUueArchive())
        using (MemoryStream stream = new MemoryStream())
        {
            doc.GetDocument().Extract(stream);
            stream.Position = 0;

            archive.SetSource(stream);
            archive.Save(outputStream);
        }
    }
}
