/*
 * Returns a new handler enumerable with the given settings assigned to it.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal static partial class ConversionStepFactory2
{
    public static System.Collections.Generic.IEnumerable<ConversionHandler> CreateSteps(ConverterSettings converterSettings)
    {
        return new PipelineStepsEnumerator(-2) {pipelineStepsSettings = converterSettings};
    }
}
