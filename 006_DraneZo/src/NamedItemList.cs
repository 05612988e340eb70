/*
 * Holds a fixed array of NamedItemSet children, exposes them as tree children and finds one by
 * case-insensitive namespace URI.
 */
using System.Collections.Generic;
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Comvisible)]
internal sealed class NamedItemList : TreeNode6
{
	private readonly NamedItemSet[] items;

	internal NamedItemList(string a, NamedItemSet[] b)
		: base(a)
	{
		items = b;
	}

	public NamedItemSet FindByName(string a)
	{
		// An empty array yields null, but if the array is non-empty and nothing matches, First
		// throws.
		return items.Length == 0 ? null : items.First(b => b.GetNamespaceUri().ToLower().Equals(a.ToLower()));
	}

	public NamedItemSet[] GetItems()
	{
		return items;
	}

	internal override IList<TreeNode6> GetChildren()
	{
		return items;
	}
}
