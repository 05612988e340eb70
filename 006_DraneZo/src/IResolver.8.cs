/// <summary>
/// Resolves a bms request into an rss result through one call.
/// </summary>
internal interface IResolver
{
	rss Resolve(bms request);
}
