using System.Collections.Generic;
using Aspose.Zip.Lzip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class LzipCompressionConverter : CompressionConverterBase<GzipArchiveWrapper>
{
    public LzipCompressionConverter(ConversionRequest a) : base(a)
    {
    }

    /// <summary>
    /// Only sources that the gzip loader accepts can be converted, and the only target is Lz.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(GzipArchiveLoader.CanLoad,
        new FileType[] { CompressionFileType.Lz });

    protected override void WriteOutput(GzipArchiveWrapper a, System.IO.Stream b, System.Threading.CancellationToken c = default)
    {
        GzipArchiveWrapper a_ = a;
        using LzipArchive a_3 = DocumentLoader2.CreateLzipArchive();
        using System.IO.MemoryStream a_4 = new System.IO.MemoryStream();
        // The gzip content is unpacked in full into memory and then compressed again as lzip.
        a_.GetDocument().Extract(a_4);
        // The position is reset to the start so the lzip archive reads the data from its
        // beginning.
        a_4.Position = 0L;
        a_3.SetSource(a_4);
        a_3.Save(b);
    }
}
