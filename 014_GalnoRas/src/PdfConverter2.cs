using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Supporting Pdf file Type.
/// </summary>
internal sealed class PdfConverter2 : ConversionPipeline2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PdfConverter2" /> class.
    /// </summary>
    /// <param name="settings">The settings.</param>
    public PdfConverter2(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Gets the supported source and target file type pairs.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes)
        , FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes)
    );

    /// <summary>
    /// Gets the conversion handlers.
    /// </summary>
    /// <returns>The conversion handlers.</returns>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The handlers are built from this converter's own settings.
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
