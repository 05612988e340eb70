using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Factory for Rar archive conversion.
/// </summary>
internal sealed class RarConverter : ConverterFactoryBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RarConverter" /> class.
    /// </summary>
    /// <param name="settings">The settings.</param>
    private RarConverter(ConverterSettings settings) : base(settings, typeof(RarArchiveWrapper))
    {
    }

    /// <summary>
    /// Gets the file types that can be loaded.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] {CompressionFileType.Rar};

    /// <summary>
    /// Creates a new converter.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <returns>The converter.</returns>
    public static RarConverter Create(ConverterSettings settings)
    {
        // The constructor is private, so instances can only be obtained through this factory.
        return new RarConverter(settings);
    }
}
