/*
 * Holds a private float and an IXElement list that starts null.
 */
using System.Collections.Generic;

internal sealed class ShapeGroup
{
    private float offsets;
    private List<IXElement> intervals;
}
