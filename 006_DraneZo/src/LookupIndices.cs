/*
 * Static int index array; readonly fixes only the reference, so its elements can still be written.
 */
using System.Runtime.CompilerServices;

internal static class LookupIndices
{
	internal static readonly int[] Indices;
}
