/// <summary>
/// Parses a string into a CssValue3 through the inherited GetValueType with the canvas.
/// </summary>
internal sealed class ObjectValueResolver : ParserBase2<CssValue3>
{
  protected override CssValue3 ParseValue(
    Canvas canvas,
    string value) => GetValueType(canvas, value);
}
