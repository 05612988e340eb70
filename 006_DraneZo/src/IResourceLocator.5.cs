/// <summary>
/// Returns an IPatternMatcher for a string pattern.
/// </summary>
internal interface IResourceLocator
{
	IPatternMatcher GetMatcher(string pattern);
}
