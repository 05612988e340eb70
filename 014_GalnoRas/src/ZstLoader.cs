using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

/// <summary>
/// Zst <see cref="ConverterFactoryBase"/>
/// </summary>
sealed class ZstLoader : ConverterFactoryBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ZstLoader"/> class.
    /// </summary>
    /// <param name="settings"><see cref="ConverterSettings"/></param>
    private ZstLoader(ConverterSettings settings) : base(settings, typeof(ZstandardArchiveSource)) { }

    /// <summary>
    /// File types that can be loaded.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { CompressionFileType.Zst };

    /// <summary>
    /// Creates a new <see cref="ZstLoader"/>.
    /// </summary>
    /// <param name="settings"><see cref="ConverterSettings"/></param>
    /// <returns><see cref="ZstLoader"/></returns>
    public static ZstLoader Create(ConverterSettings settings) => new ZstLoader(settings);
}
