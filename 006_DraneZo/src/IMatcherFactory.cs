/// <summary>
/// Contract that returns an IPatternMatcher for a given name.
/// </summary>
internal interface IMatcherFactory
{
	IPatternMatcher GetMatcher(string name);
}
