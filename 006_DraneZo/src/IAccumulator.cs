/// <summary>
/// Combines a context reference with a filter context, returning the resulting FilterContext.
/// </summary>
internal interface IAccumulator
{
	FilterContext Accumulate(ContextRef2 context, FilterContext filter);
}
