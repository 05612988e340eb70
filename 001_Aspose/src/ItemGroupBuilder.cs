/*
 * Collects CellOperandPair items from readers and packages them with the converted sources into a
 * GroupResult. Build clears the items afterwards, so the same builder can collect a new group with
 * the same sources. An empty source list is passed on as null.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemGroupBuilder
{
	private readonly Asn1Tag[] sources;

	private readonly List<CellOperandPair> items = new List<CellOperandPair>();

	public ItemGroupBuilder(params DataSource[] dataSources)
	{
		sources = Array.ConvertAll(dataSources, (DataSource source) => source.afqs());
	}

	public ItemGroupBuilder AddItem(FormulaResultReader reader)
	{
		items.Add(reader.GetSource());
		return this;
	}

	public GroupResult Build()
	{
		Asn1Tag[] array = sources;
		if (array.Length < 1)
		{
			array = null;
		}
		GroupBuilder groupBuilder = new GroupBuilder(array, items.ToArray());
		items.Clear();
		return new GroupResult(groupBuilder);
	}
}
