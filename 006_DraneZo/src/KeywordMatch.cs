/// <summary>
/// Parses the value's CSS text case-insensitively as a toggle keyword, using the default keyword
/// when parsing fails; Evaluate compares it with the context's keyword.
/// </summary>
internal sealed class KeywordMatch : CssElementBase
{
    private ToggleKeyword keyword;

    public KeywordMatch(string name, CssValue3 value)
        : base(name, value)
    {
        ToggleKeyword result;
        bool flag = ToggleKeywords.TryParseKeywordIgnoreCase(value.CSSText, out result);
        keyword = flag ? result : default(ToggleKeyword);
    }

    public override bool Evaluate(ValueContext context)
    {
        return keyword == context.GetToggleKeyword();
    }
}
