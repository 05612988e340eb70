/// <summary>
/// A numeric setting parsed from text and passed to the graphics context as an index, but only when
/// it lies between 0 and 3.
/// </summary>
internal sealed class IndexedSetting : NumberFormatterBase
{
    private int value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198287);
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
        // Strips two leading characters and one trailing one; text shorter than three characters
        // throws, as does a middle part that is not an integer.
        string number = text.Substring(2, text.Length - 1 - 2);
        value = int.Parse(number);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (value < 0 || value > 3)
        {
            return;
        }
        context.SetIndex(value);
    }

    public override string ToString()
    {
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198273).Replace(StringDecoder2.GetString(1580711850), value.ToString()));
    }
}
