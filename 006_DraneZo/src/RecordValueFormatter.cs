/// <summary>
/// Provides a strategy for serializing matrix transformations.
/// </summary>
internal sealed class RecordValueFormatter : TypedSerializerBase<AffineMatrix2>
{
    /// <summary>
    /// Serializes a matrix into its string representation.
    /// </summary>
    /// <param name="matrix">The <see cref="AffineMatrix2"/> instance to be serialized.</param>
    /// <param name="provider">The format provider used while serializing.</param>
    /// <returns>A string containing the serialized matrix data.</returns>
    public override string ConvertToString(AffineMatrix2 matrix, FormatProvider provider)
    {
        string format = StringTable5.Lookup(-844772706);

        return string.Format(format, ConverterRegistry.FormatValue<float>(matrix.A), ConverterRegistry.FormatValue<float>(matrix.B), ConverterRegistry.FormatValue<float>(matrix.C),
            ConverterRegistry.FormatValue<float>(matrix.D), ConverterRegistry.FormatValue<float>(matrix.E), ConverterRegistry.FormatValue<float>(matrix.F));
    }
}
