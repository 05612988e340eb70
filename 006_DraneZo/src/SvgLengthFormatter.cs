/// <summary>
/// Formats an AnimatedLength4 by taking its AnimVal when provider.ecqi() is true, else its BaseVal,
/// and passing that SvgTransformList to ConverterRegistry.
/// </summary>
internal sealed class SvgLengthFormatter : TypedSerializerBase<AnimatedLength4>
{
    public override string __nd8419cefb82214596d461213(AnimatedLength4 value, FormatProvider provider)
    {
        SvgTransformList list = provider.ecqi() ? value.AnimVal : value.BaseVal;
        return ConverterRegistry.FormatValue<SvgTransformList>(list);
    }
}
