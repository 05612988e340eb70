/*
 * Builds record 219 whose 8-byte body is ItemIndex then bzig, four BitConverter bytes each.
 */
using System;

internal sealed class PairRecord : RecordBase
{
	internal PairRecord(PivotGroupingState state)
	{
		syh = 219;
		syg = new byte[8];
		Array.Copy(BitConverter.GetBytes(state.ItemIndex), 0, syg, 0, 4);
		Array.Copy(BitConverter.GetBytes(state.bzig), 0, syg, 4, 4);
	}
}
