/*
 * Keeps one yuc registry per instance and returns it, wrapped in a single avv item, from GetItems;
 * the aaua array is always empty.
 */
using System.Collections.Generic;

internal sealed class DescriptorProvider : IResourceLists
{
	private yuc registry = new yuc();

	internal yuc GetRegistry()
	{
		return registry;
	}

	public aaua[] __n23cf4b1bdf021bc8e8bbed4e()
	{
		return new aaua[0];
	}

	public avv[] GetItems()
	{
		List<avv> list = new List<avv>();
		list.Add(new avv(StringTable3.fnyf(-1479920185), registry));
		return list.ToArray();
	}
}
