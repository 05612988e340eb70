/// <summary>
/// Formats an AnimatedLength5 as a LengthValue5 string. It uses the animated value when the format
/// provider asks for it, and the base value otherwise.
/// </summary>
internal sealed class AnimatableStringConverter : TypedSerializerBase<AnimatedLength5>
{
	public override string Format(AnimatedLength5 value, FormatProvider formatProvider)
	{
		return ConverterRegistry.FormatValue<LengthValue5>(formatProvider.UseAnimatedValue() ? value.AnimVal : value.BaseVal);
	}
}
