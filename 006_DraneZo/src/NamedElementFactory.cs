/// <summary>
/// Parses a value string into a quantity by handing it, with the canvas, to the inherited length
/// resolver.
/// </summary>
internal sealed class NamedElementFactory : ParserBase2<Quantity2>
{
	protected override Quantity2 ParseValue(Canvas canvas, string value)
	{
		return ResolveLengthOf(canvas, value);
	}
}
