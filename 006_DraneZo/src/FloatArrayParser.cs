/// <summary>
/// Parses a style value into floats by delegating to GetFloatListDoubled.
/// </summary>
internal sealed class FloatArrayParser : ParserBase2<float[]>
{
    protected override float[] ParseValue(Canvas canvas, string value)
    {
      return GetFloatListDoubled(canvas, value);
    }
}
