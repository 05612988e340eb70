/*
 * A factory that accepts only LHA archives and passes RarArchiveWrapper to its base as the
 * document type. The constructor is private, so instances come from Create.
 */
using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Lha loader factory.
/// </summary>
internal sealed class LhaLoaderFactory : ConverterFactoryBase
{
    private LhaLoaderFactory(ConverterSettings settings) : base(settings, typeof(RarArchiveWrapper))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { CompressionFileType.Lha };

    public static LhaLoaderFactory Create(ConverterSettings settings)
    {
        return new LhaLoaderFactory(settings);
    }
}
