/*
 * Holds a private float offset and a private list of dcy entries.
 */
using System.Collections.Generic;
using System.Resources;

internal sealed class LayoutState
{
    private float offset;
    private System.Collections.Generic.List<dcy> entries;
}
