using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class PageDescriptionConverter2 : ConversionPipeline2
{
    public PageDescriptionConverter2(ConverterSettings settings) : base(settings) { }
    /// <summary>
    /// Mailbox and database sources can go to page-description targets other than the excluded ones
    /// and Svg, Ps and Pcl.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(new FileType[]
            {
                EmailFileType.Pst,
                EmailFileType.Ost,
                DatabaseFileType.Nsf,
                EmailFileType.Olm
            },
            FileType.GetFromArray<PageDescriptionLanguageFileType>(
                PageDescriptionLanguageFileType.ExcludedTargetTypes
                    .Concat<FileType>(new FileType[]
                    {
                        PageDescriptionLanguageFileType.Svg,
                        PageDescriptionLanguageFileType.Ps,
                        PageDescriptionLanguageFileType.Pcl
                    })
                    .ToArray()));
}
