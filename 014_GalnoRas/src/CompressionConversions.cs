/*
 * Lists the conversions for compression formats and hands the ConversionPipeline2 base its three
 * step sequences, each a Report* enumerator constructed with -2. Unlike the CAD pipeline, none of
 * these enumerators is given a reference back to the pipeline.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.ConfigWarningCatcher;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed partial class CompressionConversions : ConversionPipeline2
{
    public CompressionConversions(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }
    /// <summary>
    /// The sources are every CompressionFileType. The targets are the PdfFileType entries that
    /// GetFromArray picks out of PdfFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.CompressionFileType>(), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PdfFileType>(GalnoRas.Conversion.FileTypes.PdfFileType.ExcludedTargetTypes));
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ReportNodes(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ReportTree(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ReportEntries(-2);
    }
}
