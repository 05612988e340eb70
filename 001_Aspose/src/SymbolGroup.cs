/*
 * Groups operands under one character key, in the order AddItem receives them.
 */
using System.Collections.Generic;

internal sealed class SymbolGroup
{
	internal char Symbol;

	internal List<Operand> Items = new List<Operand>();

	internal SymbolGroup(char key)
	{
		this.Symbol = key;
	}

	internal void AddItem(Operand item)
	{
		this.Items.Add(item);
	}
}
