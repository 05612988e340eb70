/*
 * Holds a private scale factor together with a private list of gwu items.
 */
using System.Collections.Generic;

internal sealed class ScaledItems
{
    private float scale;

    private List<gwu> items;
}
