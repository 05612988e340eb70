/*
 * Keeps a block's children in a linked list and passes itself to a visitor's Visit.
 */
using System.Collections.Generic;

internal class BlockNode5 : ItemBase3
{
    private LinkedList<ItemBase3> _children;

    public BlockNode5()
    {
        _children = new LinkedList<ItemBase3>();
    }

    /// <summary>
    /// The given list is stored as is, so later changes to it show through GetChildren.
    /// </summary>
    public BlockNode5(LinkedList<ItemBase3> ops)
    {
        _children = ops;
    }

    public LinkedList<ItemBase3> GetChildren()
    {
        return _children;
    }

    public override void Process(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
