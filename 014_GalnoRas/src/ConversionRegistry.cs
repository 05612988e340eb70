/*
 * Declares a conversion pipeline whose static Conversions list pairs every project-management
 * source type with PostScript and PCL targets; the constructor only forwards settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ConversionRegistry : ConversionPipeline2
{
    public ConversionRegistry(ConverterSettings settings) : base(settings)
    {
    }
            
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom
    (
        FileType.GetAll<ProjectManagementFileType>(),
        new FileType[]{ PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl }
    );
}
