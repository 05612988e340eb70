/*
 * An expression node holding a sequence of items as a block; its value type is the last item's
 * type, or void when there are no items, and visitors receive it through VisitComposite.
 */
using System;

internal sealed class CompositeTypeNode : ExpressionBase
{
    private readonly ExpressionBase[] items;

    internal CompositeTypeNode(ExpressionBase[] items)
    {
        this.items = items;
    }

    private static readonly ExpressionBase[] Empty = new ExpressionBase[0];

    public override Category Category()
    {
        return global::Category.Block;
    }

    public override Type ValueType()
    {
        if (items.Length == 0)
        {
            return typeof(void);
        }
        return items[items.Length - 1].ValueType();
    }

    public ExpressionBase[] GetItems()
    {
        return items;
    }

    protected internal override void Accept(ExpressionVisitor visitor)
    {
        visitor.VisitComposite(this);
    }
}
