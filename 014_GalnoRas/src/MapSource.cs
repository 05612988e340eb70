/*
 * Registers conversions from diagram source types to the web targets Htm, Html, Mhtml and Mht. Of
 * the three step sequences, the first two are enumerators owned by this instance, and the third
 * comes from ColumnProvider using this instance's settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class MapSource : ConversionPipeline2
{
    public MapSource(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        new FileType[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new MapFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new MapEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
