/*
 * A single-cell track node that reports itself as non-spanning and as last in both its row and
 * column. It has no parent group; when its tracks are created, both track slots come from the same
 * resolver and both borders from BorderStyle3.fwgp.
 */
using System;

internal sealed class ChartLayer2 : TrackNode
{
	internal ChartLayer2(CellValue cell, CursorState2 state, int index) : base(cell, 0, 0)
	{
		SetState(state);
	}

	protected override void InitializeTracks()
	{
		bzze = TypeTriple.Create(resolver);
		columnTrack = TypeTriple.Create(resolver);
		startBorder = BorderStyle3.fwgp();
		endBorder = BorderStyle3.fwgp();
	}

	public override CellGroup GetParentGroup()
	{
		// Asking for the parent group always throws, so callers must not treat this node as a
		// grouped cell.
		throw new NotSupportedException();
	}

	public override bool IsSpanning()
	{
		return false;
	}

	public override bool IsLastRow()
	{
		return true;
	}

	public override bool IsLastColumn()
	{
		return true;
	}
}
