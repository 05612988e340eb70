/*
 * Lowers the cost entry at target to a value packed from row and column, if that value is smaller.
 */
using System;

internal static unsafe partial class RelaxKernel
{
	private static void Relax(Node row, Node target, Node column, uint* costs)
	{
		// Packs row times 32 plus column, so row 2 and column 3 give 67.
		uint num = (uint)((int)((uint)row << 5) + (int)column);
		*(int*)((nint)costs + (nint)((uint)target * 4uL)) = (int)Math.Min(*(uint*)((nint)costs + (nint)((uint)target * 4uL)), num);
	}
}
