/*
 * Returns the nearest Shape ancestor of the node taken from the first item of a Line entity
 * sequence, or that same lookup's result when none is found.
 */
using ZenbeMex;
using ZenbeMex.Layout;

internal sealed class EnclosingNodeFinder : ResourceBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override Node __nfe93f7caf24022aef99bbec4()
    {
        ItemSequence<LayoutEntity> entities = le(LayoutEntityType.Line, true);
        var node = entities.GetFirst().__nfe93f7caf24022aef99bbec4().GetAncestor(NodeType.Shape);
        if (node != null)
        {
            return node;
        }
        return entities.GetFirst().__nfe93f7caf24022aef99bbec4().GetAncestor(NodeType.Shape);
    }
}
