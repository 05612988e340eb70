/*
 * Declares a pipeline stage for project-management source types: it states which source and target
 * pairs it covers and supplies the three step sequences that the base pipeline runs.
 */
using System.Collections.Generic;

internal sealed partial class BufferSource : ConversionPipeline2
{
    public BufferSource(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Built by SupportedFrom from every ProjectManagementFileType and the PDF types listed in
    /// PdfFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = 
        ConversionPair.SupportedFrom(
            GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.ProjectManagementFileType>(),
            GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PdfFileType>(GalnoRas.Conversion.FileTypes.PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new BufferPartEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // The segment enumerator gets this pipeline through gcj, so it can reach the instance
        // while it is iterated.
        return new BufferSegmentEnumerator(-2) { gcj = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
