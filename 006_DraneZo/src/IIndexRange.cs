/// <summary>
/// Adds start and end indexes to a text metrics source.
/// </summary>
internal interface IIndexRange : ITextMetrics
{
	int GetStart();
	int GetEnd();
}
