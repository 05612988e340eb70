/*
 * Lowers the target's entry in an unmanaged distance array to a candidate built from source and
 * cost, whichever is smaller.
 */
using System;

internal static partial class DistanceRelaxer
{
    private unsafe static void RelaxDistance(
        DistanceRelaxer.dje_zAX94DARC_ejd source,
        DistanceRelaxer.dje_zAX94DARC_ejd target,
        DistanceRelaxer.dje_zAX94DARC_ejd cost,
        uint* distances)
    {
        // Source times 32 plus cost, e.g. source 3 and cost 4 give 100; uint arithmetic wraps on
        // overflow unless checked.
        uint candidate = (uint) (((uint) source << 5) + (uint) cost);
        // Pointer indexing is unchecked, so distances must hold an entry at the target index.
        distances[(uint) target] = Math.Min(distances[(uint) target], candidate);
    }
}
