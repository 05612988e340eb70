/// <summary>
/// Parses a string into a float through GetFloatValue with the given canvas.
/// </summary>
internal sealed class TextWidthMeasurer : ParserBase2<float>
{
    protected override float ParseValue(Canvas canvas, string value)
    {
        return GetFloatValue(canvas, value);
    }
}
