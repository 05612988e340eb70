/// <summary>
/// Parses a string into a System.Drawing.Color by passing it and the canvas to the inherited
/// GetColor.
/// </summary>
internal sealed class ColorValueParser : ParserBase2<System.Drawing.Color>
{
  protected override System.Drawing.Color ParseValue(
    Canvas canvas,
    string value) => GetColor(canvas, value);
}
