using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Registers Tar as the only input this factory loads, and opens it as a TarArchiveDocument.
/// </summary>
internal class TarInputLoader : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private, so instances are made only through Create.
    /// </summary>
    private TarInputLoader(ConverterSettings a) : base(a, typeof(TarArchiveDocument))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        CompressionFileType.Tar
    };

    public static TarInputLoader Create(ConverterSettings a)
    {
        return new TarInputLoader(a);
    }
}
