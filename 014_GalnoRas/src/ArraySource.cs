/*
 * Declares a conversion pipeline from diagram file types to e-book file types. Its extra steps
 * come from ConversionStepFactory2, built from the same settings that were given to the base.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Converts diagrams to e-book formats.
/// </summary>
internal sealed class ArraySource : ConversionPipeline2
{
    public ArraySource(ConverterSettings settings) : base(settings)
    {
    }
    
    /// <summary>
    /// Static, so the pair list is built only once, during type initialization.
    /// FileType.GetFromArray receives each family's Excluded… array.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    /// <summary>
    /// A new sequence of steps is built from GetSettings() on each call.
    /// </summary>
    protected override IEnumerable<ValueBase2> GetThirdSteps()
    {
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
