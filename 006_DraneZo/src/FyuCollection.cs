/*
 * Collects FyuElement values in order. GetItems hands back the live list, so later Append calls
 * stay visible to anyone holding it.
 */
using System.Collections.Generic;

internal sealed partial class FyuCollection : BuilderBase<List<FyuElement>>
{
	public FyuCollection(BuilderContext context) : base(context)
	{
		items = new List<FyuElement>();
	}

	internal void Append(FyuElement item)
	{
		items.Add(item);
	}

	public override List<FyuElement> GetItems()
	{
		return items;
	}
}
