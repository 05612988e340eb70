/// <summary>
/// Parses a string into a float array through the base GetFloatList helper.
/// </summary>
internal sealed class FloatArrayReader : ParserBase2<float[]>
{
    protected override float[] ParseValue(Canvas tr, string s)
    {
        return GetFloatList(tr, s);
    }
}
