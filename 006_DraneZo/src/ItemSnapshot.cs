/*
 * Wraps an operand list without copying it, so ToItemArray reflects later changes to that list.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemSnapshot
{
	private readonly List<Operand> items = new List<Operand>();

	internal ItemSnapshot(List<Operand> items)
	{
		this.items = items;
	}

	public Operand[] ToItemArray()
	{
		return items.ToArray();
	}
}
