/// <summary>
/// Matches text against a pattern, using a context string, MatchOptions, and a start and length
/// range.
/// </summary>
internal interface IPatternMatcher
{
    bool Match(string text, string pattern, string context, MatchOptions options, int start, int length);
}
