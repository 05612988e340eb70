/*
 * Loader factory that accepts only VCF input and binds it to VcfDocument.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class VcfLoader : ConverterFactoryBase
{
    private VcfLoader(ConverterSettings settings) : base(settings, typeof(VcfDocument))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad =
        new FileType[] {
            EmailFileType.Vcf
    };

    /// <summary>
    /// The constructor is private, so instances come only from this factory method.
    /// </summary>
    public static VcfLoader Create(ConverterSettings settings)
    {
        return new VcfLoader(settings);
    }
}
