/// <summary>
/// bld filter that decides on dfq items, with an overload that also takes a count and a ref index,
/// which the implementation may update.
/// </summary>
internal interface IItemFilter : bld
{
	bool Accept(dfq item);

	bool Accept(dfq item, ref int index, int count);
}
