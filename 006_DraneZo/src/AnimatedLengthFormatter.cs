/// <summary>
/// Formats an AnimatedLength3 as a float through ConverterRegistry, using AnimVal when
/// provider.ecqi() is true and BaseVal otherwise.
/// </summary>
internal sealed class AnimatedLengthFormatter : TypedSerializerBase<AnimatedLength3>
{
	public override string __nd8419cefb82214596d461213(AnimatedLength3 length, FormatProvider provider)
	{
		return ConverterRegistry.FormatValue<float>(provider.ecqi() ? length.AnimVal : length.BaseVal);
	}
}
