/// <summary>
/// Gives the base aggregator a fresh empty TransformList and combines a list with its selector into
/// a CombinedMap.
/// </summary>
internal sealed class TransformAttribute : ListAggregator<CombinedMap, TransformList, SvgTransform>
{
	protected override CombinedMap Combine(TransformList list, System.Func<TransformList, TransformList> selector)
	{
		return new CombinedMap(list, selector);
	}

	protected override TransformList CreateAccumulator()
	{
		return new TransformList();
	}
}
