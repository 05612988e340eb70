/// <summary>
/// Holds one integer parsed from a token string and applies it as a transform profile. The value
/// stays -1 until ReadFrom or SetValue assigns it.
/// </summary>
internal sealed class IndexedToken : NumberFormatterBase
{
    // Fields
    private int value = -1;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198562);
    }

    // Properties
    public int GetValue()
    {
        return this.value;
    }

    public void SetValue(int newValue)
    {
        this.value = newValue;
    }

    public override int ReadFrom(string str)
    {
        // Strips two leading characters and one trailing one: for "ab12c", Substring(2, 2) gives
        // "12".
        value = int.Parse(str.Substring(2, str.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Only 0 and 1 are applied; any other value, including the initial -1, leaves the
        // transform unchanged.
        if (this.value == 0 || this.value == 1)
        {
            context.GetTransform().SetProfile((ProfileData2)value);
        }
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198916).Replace(StringDecoder2.GetString(1580711186), value.ToString());
    }
}
