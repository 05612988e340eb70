/// <summary>
/// Contract that tests an input against a pattern using flags and options, limited to a start
/// offset and a length.
/// </summary>
internal interface IPatternMatcher
{
	bool TryMatch(string input, string pattern, string flags, PatternOptions options, int start, int length);
}
