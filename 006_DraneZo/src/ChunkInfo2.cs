/*
 * Pairs an int array of indices with a long total.
 */
using System.Runtime.CompilerServices;
internal struct ChunkInfo2
{
public int[] Indices;
public long Total;
}
