/// <summary>
/// Parses a value into an Alignment5 by passing it, with the canvas, to the inherited
/// GetBorderStyle.
/// </summary>
internal sealed class NamedRhpLoader : ParserBase2<Alignment5>
{
	protected override Alignment5 ParseValue(Canvas canvas, string value)
	{
		return GetBorderStyle(canvas, value);
	}
}
