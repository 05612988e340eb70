/*
 * A node holding one character and its index; Clone copies both into a new cell, and Accept passes
 * the cell to the printer's WriteVariable.
 */
using System;

internal class CharCell : Node2
{
	internal override void Accept(DocumentPrinter printer)
	{
		printer.WriteVariable(this);
	}

	internal override Node2 Clone()
	{
		return new CharCell(this.Index, this.Symbol);
	}

	internal CharCell(int index, char symbol) : base((NodeKind4)100)
	{
		this.Index = index;
		this.Symbol = symbol;
	}

	internal readonly int Index;

	internal char Symbol;
}
