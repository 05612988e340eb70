using Aspose.Zip.Bzip2;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// bz2 <see cref="CompressionConverterBase{T}"/>
/// </summary>
sealed class Bz2Converter : CompressionConverterBase<LzipDocument>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Bz2Converter"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public Bz2Converter(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<LzipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(LzipLoader.CanLoad, new FileType[] { CompressionFileType.Bz2 });

    /// <summary>
    /// Converts page(s) within the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="LzipDocument"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WriteOutput(LzipDocument document, Stream outputStream, System.Threading.CancellationToken cancellationToken = default)
    {
        var doc = document;
        using (Bzip2Archive archive = DocumentLoader2.CreateBzip2Archive())
        using (MemoryStream stream = new MemoryStream())
        {
            doc.GetDocument().Extract(stream);
            stream.Position = 0;

            archive.SetSource(stream);
            archive.Save(outputStream);
        }
    }
}
