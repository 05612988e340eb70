/*
 * A cursor over ComponentValue items, taken either from a NodeSource's components or from a given
 * list; both other base arguments are null.
 */
using System.Collections.Generic;

internal sealed class RenderNodeList : SequenceCursor<ComponentValue>, IDisplayable
{
    public RenderNodeList(NodeSource cssTree) : base(cssTree.GetComponents(), null, null)
    {
    }

    public RenderNodeList(List<ComponentValue> globalUnits) : base(globalUnits, null, null)
    {
    }
}
