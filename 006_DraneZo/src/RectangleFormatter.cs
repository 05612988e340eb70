/// <summary>
/// Formats an AnimatedRect by placing a looked-up leading string and its X, Y, width and height,
/// each formatted as a float, into a looked-up format string.
/// </summary>
internal sealed class RectangleFormatter : TypedSerializerBase<AnimatedRect>
{
	public override string __nd8419cefb82214596d461213(AnimatedRect rect, FormatProvider provider)
	{
		return string.Format(StringTable5.Lookup(-844913057), new object[]
		{
			StringTable5.Lookup(-844756260),
			ConverterRegistry.FormatValue<float>(rect.X),
			ConverterRegistry.FormatValue<float>(rect.Y),
			ConverterRegistry.FormatValue<float>(rect.Width),
			ConverterRegistry.FormatValue<float>(rect.Height)
		});
	}
}
