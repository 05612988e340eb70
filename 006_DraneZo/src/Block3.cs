/*
 * A block node that prints a fixed prefix plus an optional level suffix, and disposes the nodes in
 * both of its child lists when it is disposed.
 */
using System.Collections.Generic;

internal sealed class Block3 : Node2
{
	internal Block3() : base(NodeKind4.Block)
	{
	}

	internal override void Visit(DocumentPrinter printer)
	{
		printer.AppendPrefixed(StringTable5.Lookup(-843658806));
		// A Level of 0 or below prints no suffix.
		if (this.Level > 0)
		{
			printer.AppendText(StringTable5.Lookup(-843645345)).AppendInt(this.Level);
		}
	}

	public override void Dispose()
	{
		Node2.DisposeAll(this.PrimaryChildren);
		Node2.DisposeAll(this.SecondaryChildren);
	}

	internal int Level;

	internal List<Node2> PrimaryChildren = new List<Node2>();

	internal List<Node2> SecondaryChildren = new List<Node2>();
}
