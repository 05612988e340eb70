/// <summary>
/// Keeps a text and its parsed form and checks whether a style's font matches that form.
/// </summary>
internal sealed class ParsedText : pov
{
    private const int MatchAnyValue = 1;

    private wci? parsedValue;
    private string text;

    public ParsedText(string text)
    {
        this.text = text;
        wci value;
        // If parsing fails, parsedValue stays null and Matches returns false for every style.
        if (isl.cplg(text, out value))
        {
            parsedValue = value;
        }
    }

    public override string GetText()
    {
        return text;
    }

    public override bool Matches(ITextStyle style)
    {
        if (!parsedValue.HasValue)
        {
            return false;
        }
        // A parsed value of 1 matches any style without comparing fonts.
        if ((int)parsedValue.Value == MatchAnyValue)
        {
            return true;
        }
        return style.GetFont() == parsedValue.Value;
    }
}
