/// <summary>
/// A numeric setting parsed from text and applied to a graphics context as an ElementRef.
/// </summary>
internal sealed class ElementRefSetting : NumberFormatterBase
{
    private int value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198785);
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Drops the first two characters and the last one: "ab42;" has length 5, so Substring(2,
        // 2) gives "42".
        value = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Values outside 0 to 5 are ignored rather than cast.
        if (value < 0 || value > 5)
        {
            return;
        }
        context.__nbacd51ef56f59f04f811d9ad((ElementRef)value);
    }

    public override string ToString()
    {
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198811).Replace(StringDecoder2.GetString(1580711850), value.ToString()));
    }
}
