/*
 * Creates the loader factory for bz2 archives, which gives its base the Bzip2ArchiveSource type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class Bzip2Loader : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private, so instances come only from Create.
    /// </summary>
    private Bzip2Loader(ConverterSettings settings) : base(settings, typeof(Bzip2ArchiveSource)) { }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        CompressionFileType.Bz2,
    };
    public static Bzip2Loader Create(ConverterSettings settings)
    {
        return new Bzip2Loader(settings);
    }
}
