using Aspose.Zip.Bzip2;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class Bzip2ArchiveConverter : CompressionConverterBase<GzipArchiveWrapper>
{
    /// <summary>
    /// Set of converted file formats
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<GzipArchiveWrapper, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(GzipArchiveLoader.CanLoad, (System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Bz2 });

    public Bzip2ArchiveConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    protected override void WriteOutput(GzipArchiveWrapper document, System.IO.Stream targetStream, CancellationToken cancellationToken = default)
    {
        GzipArchiveWrapper source = document;
        using Bzip2Archive bzip2Archive = DocumentLoader2.CreateBzip2Archive();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            source.GetDocument().Extract((System.IO.Stream)memoryStream);
            memoryStream.Position = 0L;
            bzip2Archive.SetSource((System.IO.Stream)memoryStream);
            bzip2Archive.Save(targetStream, (Bzip2SaveOptions)null);
        }
        finally
        {
            ((System.IDisposable)memoryStream)?.Dispose();
        }
    }
}
