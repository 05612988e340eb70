/*
 * Relaxes one edge: the target's entry in distances drops to a candidate built from source and
 * cost when that candidate is smaller.
 */
using System;

internal static partial class ShortestPathRelaxer
{
    private static unsafe void Relax(
        ShortestPathRelaxer.NodeHandle source,
        ShortestPathRelaxer.NodeHandle target,
        ShortestPathRelaxer.NodeHandle cost,
        uint* distances)
    {
        uint candidate = (uint)((source << 5) + cost);
        // The pointer access is unchecked, so target must be a valid index into the distances
        // buffer.
        distances[(uint)target] = Math.Min(distances[(uint)target], candidate);
    }
}
