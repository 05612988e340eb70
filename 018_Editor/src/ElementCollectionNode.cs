/*
 * Styled node that keeps its formatting node and an index, and starts an empty list of oc items.
 */
using System.Collections.Generic;

internal sealed class ElementCollectionNode : StyledNodeBase
{
    private FormattingNode formatting;

    private int index;

    private List<oc> items;

    internal ElementCollectionNode(ShapeContext context, FormattingNode formatting, int index) : base(context, formatting)
    {
        // The formatting node is stored here as well as passed to the base constructor.
        this.formatting = formatting;
        this.index = index;
        items = new List<oc>();
    }
}
