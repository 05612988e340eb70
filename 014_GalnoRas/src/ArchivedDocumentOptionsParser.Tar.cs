/*
 * Declares a converter factory that loads only the Z compression type. Callers get instances
 * through Create, which passes the settings and the ZipArchiveWrapper type to the base.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

sealed class ZFormatLoader
    : ConverterFactoryBase
{
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { CompressionFileType.Z };

    public static ZFormatLoader Create(ConverterSettings settings) =>
        new ZFormatLoader(settings);

    private ZFormatLoader(ConverterSettings settings)
        : base(settings, typeof(ZipArchiveWrapper)) { }
}
