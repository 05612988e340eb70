/// <summary>
/// Formats an mlw segment through a StringTable5 format string, filling in its letter, radii,
/// angle, arc flags and end point.
/// </summary>
internal sealed class PathSegmentFormatter5 : TypedSerializerBase<mlw> {
    public override string __nd8419cefb82214596d461213(mlw value, FormatProvider argumentProvider) {
        // The comma and a second table string are also format arguments, so the format text
        // decides where they go.
        return string.Format(
            StringTable5.Lookup(-844913347),
            ',',
            StringTable5.Lookup(-844756260),
            value.PathSegTypeAsLetter,
            ConverterRegistry.FormatValue<float>(value.R1),
            ConverterRegistry.FormatValue<float>(value.R2),
            ConverterRegistry.FormatValue<float>(value.Angle),
            ConverterRegistry.FormatValue<bool>(value.LargeArcFlag),
            ConverterRegistry.FormatValue<bool>(value.SweepFlag),
            ConverterRegistry.FormatValue<float>(value.X),
            ConverterRegistry.FormatValue<float>(value.Y));
    }
}
