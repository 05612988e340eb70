/*
 * Registers a pipeline that converts every CAD file type to image types, using the image targets
 * GetFromArray returns for ImageFileType.ExcludedTargetTypes. It gives ConversionPipeline2 three
 * step enumerators built with -2, and the second and third also receive this pipeline.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

#region Aspose.Cad

internal sealed partial class EldeTixConverter2 : ConversionPipeline2
{
    public EldeTixConverter2(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Built once, when the class is first used; SupportedFrom pairs each CAD source with each
    /// listed image target.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<CadFileType>(),
            FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes)
        );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ItemEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // The first enumerator gets no back-reference, while this one and the next get this
        // pipeline through hqq and hqm.
        return new OptionRecordEnumerator(-2) { hqq = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new OptionEnumerator(-2) { hqm = this };
    }
}

#endregion
