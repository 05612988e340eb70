/// <summary>
/// Matches a pattern with flags and options against an input slice given by start and length.
/// </summary>
internal interface IStringMatcher
{
    bool Match(string input, string pattern, string flags, MatchOptions options, int start, int length);
}
