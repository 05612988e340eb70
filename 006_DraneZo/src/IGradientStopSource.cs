/*
 * Supplies gradient stops through a read-only list.
 */
using System.Collections.Generic;

internal interface IGradientStopSource
{
    IReadOnlyList<GradientStop> GetStops();
}
