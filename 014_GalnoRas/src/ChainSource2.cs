using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class ChainSource2 : ConversionPipeline2
{       
    public ChainSource2(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// Any presentation format can be converted to these four web formats.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<PresentationFileType>(),
            new[]
            {
                WebFileType.Htm,
                WebFileType.Html,
                WebFileType.Mhtml,
                WebFileType.Mht
            });

    /// <summary>
    /// The third pipeline steps come from the settings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
