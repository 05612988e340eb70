/*
 * Declares a conversion pipeline whose pairs run from the presentation types returned by
 * FileType.GetAll to PostScript and PCL, with its third-stage handlers taken from
 * ConversionsProvider.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class ArchiveSource : ConversionPipeline2
{
    public ArchiveSource(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<PresentationFileType>(), new FileType[]
        {
            PageDescriptionLanguageFileType.Ps,
            PageDescriptionLanguageFileType.Pcl
        });

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
