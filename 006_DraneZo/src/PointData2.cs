/*
 * Sealed holder of a float value and a list of lil items.
 */
using System.Collections.Generic;

internal sealed class PointData2
{
    private float value;
    private List<lil> items;
}
