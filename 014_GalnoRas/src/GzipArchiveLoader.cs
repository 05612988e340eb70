/*
 * Factory that registers the Gz and Gzip types as loadable and passes GzipArchiveWrapper to the
 * base class as its document type; the private constructor means instances come only from Create.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;

internal sealed class GzipArchiveLoader : ConverterFactoryBase
{
    private GzipArchiveLoader(ConverterSettings converterSettings) : base(converterSettings, typeof(GzipArchiveWrapper))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        CompressionFileType.Gz,
        CompressionFileType.Gzip
    };

    public static GzipArchiveLoader Create(ConverterSettings converterSettings)
    {
        return new GzipArchiveLoader(converterSettings);
    }
}
