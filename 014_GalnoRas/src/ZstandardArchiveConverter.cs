using Aspose.Zip.Zstandard;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class ZstandardArchiveConverter : CompressionConverterBase<ZstandardArchiveSource>
{
    /// <summary>
    /// Set of converted file formats
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<ZstandardArchiveSource, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(ZstLoader.CanLoad, (System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Zst });

    public ZstandardArchiveConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    protected override void WriteOutput(ZstandardArchiveSource document, System.IO.Stream targetStream, CancellationToken cancellationToken = default)
    {
        ZstandardArchiveSource source = document;
        using ZstandardArchive zstandardArchive = DocumentLoader2.CreateZstandardArchive();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            source.GetDocument().Extract((System.IO.Stream)memoryStream);
            memoryStream.Position = 0L;
            zstandardArchive.SetSource((System.IO.Stream)memoryStream);
            zstandardArchive.Save(targetStream, (ZstandardSaveOptions)null);
        }
        finally
        {
            ((System.IDisposable)memoryStream)?.Dispose();
        }
    }
}
