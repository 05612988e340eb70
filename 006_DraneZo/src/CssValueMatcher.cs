/// <summary>
/// Parses the value's CSS text into a MatchKind once at construction, falling back to the default
/// MatchKind when parsing fails, and matches only when the options report that same kind.
/// </summary>
internal sealed class CssValueMatcher : FilterBase2
{
    private MatchKind kind;

    public CssValueMatcher(string name, CssValue value) : base(name, value)
    {
        MatchKind parsed;
        bool success = MatchKindParser.TryParse(value.CSSText, out parsed);
        kind = success ? parsed : default(MatchKind);
    }

    public override bool MatchesValueKind(IDocumentOptions options)
    {
        return kind == options.GetMatchKind();
    }
}
