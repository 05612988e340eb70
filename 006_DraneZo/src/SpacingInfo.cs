/*
 * Holds a private float spacing and a private list of imi items.
 */
using System.Collections.Generic;

internal sealed class SpacingInfo
{
    private float spacing;

    private List<imi> items;
}
