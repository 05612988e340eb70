/// <summary>
/// Looks up a single result by a selector string.
/// </summary>
internal interface IElementQuery
{
	IWidthMeasurer QuerySelector(string selector);
}
