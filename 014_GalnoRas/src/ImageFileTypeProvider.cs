/*
 * Declares the conversions to presentation types, with targets derived from
 * PresentationFileType.ExcludedTargetTypes. The sources are the image types derived from
 * ImageFileType.ExcludedSourceTypes plus EPS, SVG and CGM, which are appended to that list.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ImageFileTypeProvider : ConversionPipeline2
{
    public ImageFileTypeProvider(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes).Concat<FileType>(new FileType[]
        {
            PageDescriptionLanguageFileType.Eps,
            PageDescriptionLanguageFileType.Svg,
            PageDescriptionLanguageFileType.Cgm
        }),
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));
}
