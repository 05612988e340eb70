using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Supporting Generic Diagram file Type.
/// </summary>
internal sealed class DiagramConverter : ConversionPipeline2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramConverter" /> class.
    /// </summary>
   /// <param name="settings">The settings.</param>
    public DiagramConverter(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Gets the supported source and target file type pairs.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes)
        , new FileType[] {PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz}
    );

    /// <summary>
    /// Gets the conversion handlers.
    /// </summary>
    /// <returns>The conversion handlers.</returns>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The conversion steps come from the extension map, and the targets are limited to SVG and
        // SVGZ.
        return ExtensionMapProvider.CreateItems();
    }
}
