/// <summary>
/// Tests a string against a pattern, with flags and options, over a start and length window.
/// </summary>
internal interface IPatternMatcher
{
    bool IsMatch(string input, string pattern, string flags, MatchOptions2 options, int start, int length);
}
