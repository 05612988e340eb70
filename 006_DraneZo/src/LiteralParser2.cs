/// <summary>
/// Parses a flag literal. The parse method throws TextValue4 when the text starts with neither of
/// two decoded prefixes, clears the inherited crce flag when the text begins with ')', and
/// otherwise returns 0. Accept then passes crce to the writer's SetFont together with the default
/// font.
/// </summary>
internal sealed class LiteralParser2 : FlaggedTextBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197614);
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        if (!text.StartsWith(StringDecoder2.GetString(1580704169)) && !text.StartsWith(StringDecoder2.GetString(1580704161)))
        {
            throw new TextValue4(text.Substring(0, 0));
        }

        if (text[0] == ')')
        {
            crce = false;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 writer)
    {
        writer.SetFont(EditorDefaults.DefaultFont, crce);
    }

    public override string ToString()
    {
        string text = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197614);
        return __n0cecd2443fe30c25c69e0bfa(text);
    }
}
