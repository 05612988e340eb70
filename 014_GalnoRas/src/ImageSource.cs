/*
 * Conversion pipeline pairing the CAD types from FileType.GetAll as sources with Htm, Html, Mhtml
 * and Mht as targets; its third-stage handlers come from ColumnProvider, which is given this
 * pipeline's settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class ImageSource : ConversionPipeline2
{
    public ImageSource(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<CadFileType>(), new FileType[]
        {
            WebFileType.Htm,
            WebFileType.Html,
            WebFileType.Mhtml,
            WebFileType.Mht
        });

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
