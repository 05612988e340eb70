/// <summary>
/// Parses a string into a pattern matcher.
/// </summary>
internal interface IStringParser
{
	IPatternMatcher Parse(string text);
}
