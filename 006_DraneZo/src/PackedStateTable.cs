/*
 * Records, for each target state, the smallest packed source-and-symbol value seen so far.
 */
using System;

internal static partial class PackedStateTable
{
	private static unsafe void UpdateMinimum(PackedStateTable.State source, PackedStateTable.State target, PackedStateTable.State symbol, uint* table)
	{
		// Source shifts left five bits, so source 3 with symbol 4 packs to 100; a smaller source
		// always wins the minimum.
		uint packed = ((uint)source << 5) + (uint)symbol;
		table[(uint)target] = Math.Min(table[(uint)target], packed);
	}
}
