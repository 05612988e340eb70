/*
 * Declares the diagram conversion pipeline. Its Conversions pairs diagram source types with
 * diagram target types through SupportedFrom. It feeds ConversionPipeline2 three stages of
 * enumerators, and only the third stage, which yields handlers, has this pipeline as its Owner.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

#region Conversion groups

internal sealed partial class DiagramConversionProvider : ConversionPipeline2
{
    public DiagramConversionProvider(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new TailItemEnumerator(-2);

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new TailNodeEnumerator(-2);

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        new TailObjectEnumerator(-2) { Owner = this };
}

#endregion Conversion groups
