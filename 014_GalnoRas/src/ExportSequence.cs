/*
 * Declares a conversion pipeline whose sources are the word-processing types from GetFromArray
 * over ExcludedSourceTypes, plus the database Log and Sql types. Its targets are the presentation
 * types from ExcludedTargetTypes. The first two stages are step objects owned by this instance,
 * and the third stage comes from SourceExtensions.CreateHandlers with the current settings.
 */
using System.Linq;

internal sealed partial class ExportSequence : ConversionPipeline2 {
    public ExportSequence(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }

    /// <summary>
    /// Concat comes from System.Linq and upcasts the word-processing types to FileType, so the two
    /// database types can be appended to them.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.WordProcessingFileType>(GalnoRas.Conversion.FileTypes.WordProcessingFileType.ExcludedSourceTypes).Concat<GalnoRas.Conversion.FileTypes.FileType>(
                new[] { GalnoRas.Conversion.FileTypes.DatabaseFileType.Log, GalnoRas.Conversion.FileTypes.DatabaseFileType.Sql }),
            GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PresentationFileType>(GalnoRas.Conversion.FileTypes.PresentationFileType.ExcludedTargetTypes));

    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps() => new ExportSequenceItems(-2) { owner = this };
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps() => new ExportSequenceParts(-2) { owner = this };
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps() => SourceExtensions.CreateHandlers(GetSettings());
}
