/*
 * Declares conversions from every 3D file type to the types in PdfFileType.ExcludedTargetTypes,
 * and gives the pipeline its three stage sequences.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ModelSource : ConversionPipeline2
{
    public ModelSource(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<ThreeDFileType>(), FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ModelSource.ModelTailEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // The second and third enumerators receive this instance as owner; the first does not.
        return new ModelSource.ModelItemEnumerator(-2){owner = this};
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ModelSource.ModelStepEnumerator(-2){owner = this};
    }
}
