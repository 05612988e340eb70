/// <summary>
/// Predicate that decides whether a single item is accepted.
/// </summary>
internal interface IFilterCheck
{
	bool Accepts(zxj item);
}
