using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class PipelineSource : ConversionPipeline2
{
    public PipelineSource(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// Project files can go to every image target except the excluded ones.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<ProjectManagementFileType>(),
            FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));
}
