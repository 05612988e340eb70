/// <summary>
/// Holds one integer that is parsed out of text, written back into a templated string after
/// NumberFormatterBase.DefaultLabel, and applied as a graphics context's shadow width.
/// </summary>
internal sealed class ElementIndex : NumberFormatterBase
{
    private int index;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197991);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Drops the first two characters and the last one before parsing, so "ab12c" yields 12;
        // input shorter than three characters or with non-digits in the middle throws.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Negative values, such as -1, leave the context's shadow width untouched.
        if (index > -1)
        {
            context.GetShadow().SetWidth(index);
        }
    }

    public override string ToString()
    {
        string template = StringDecoder2.GetString(1581198009);
        string placeholder = StringDecoder2.GetString(1580711850);
        return string.Concat(NumberFormatterBase.DefaultLabel, template.Replace(placeholder, index.ToString()));
    }
}
