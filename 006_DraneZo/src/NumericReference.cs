/// <summary>
/// Holds a number parsed from a marker's text, writes its bytes to a graphics context, and formats
/// itself with that number.
/// </summary>
internal sealed class NumericReference : FlaggedTextBase
{
    private int number;
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199084);
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Drops the first two characters and the last one: a six-character text parses its three
        // middle characters. Non-digit text makes int.Parse throw.
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Nothing is written when there are no bytes.
        if (GetBytes() != null && GetBytes().Length > 0) context.GetImage().dtxw(GetBytes());
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(NumberFormatterBase.DefaultLabel);
        builder.Append(StringDecoder2.GetString(1581199078).Replace(StringDecoder2.GetString(1580711850), number.ToString()));
        builder.Append(GetBytes());
        return builder.ToString();
    }
}
