/// <summary>
/// Holds an integer index parsed from a token and prints it through a decoded template.
/// </summary>
internal sealed class NumberedToken4 : NumberFormatterBase
{
    private int index;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197426);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int ParseToken(string token)
    {
        // Drops the first two characters and the last one, so the six-character token "ab123c"
        // gives "123". int.Parse throws if what is left isn't a number.
        string text = token.Substring(2, token.Length - 1 - 2);
        index = int.Parse(text);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197316).Replace(StringDecoder2.GetString(1580711850), index.ToString());
    }
}
