internal static partial class ConversionStepFactory
{
    /// <summary>
    /// Each call returns a new ValueEntryEnumerator that carries the given settings as its handler
    /// sequence.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<ConversionHandler> Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        return new ValueEntryEnumerator(-2) { settings = settings };
    }
}
