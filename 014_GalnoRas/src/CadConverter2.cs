/*
 * Defines a conversion pipeline that pairs every CadFileType as a source with SVG and SVGZ as
 * targets. It adds nothing to the base pipeline's behaviour beyond this list.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class CadConverter2 : ConversionPipeline2
{
    public CadConverter2(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<CadFileType>(),
        new FileType[]
        {
            PageDescriptionLanguageFileType.Svg,
            PageDescriptionLanguageFileType.Svgz
        });
}
