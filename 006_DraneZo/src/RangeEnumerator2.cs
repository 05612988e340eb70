/*
 * Steps through a list from index first, yielding at most last minus first results, each item cast
 * to WxyHolderBase and mapped to its owner context or parent node.
 */
using System.Collections.Generic;

internal sealed class RangeEnumerator2<T> : DeferredValue<T> where T : class
{
    private int _count;

    public RangeEnumerator2(List<T> items, int first, int last)
      : base(new ListCursor3<T>(items, first))
    {
        // End is exclusive: first 2 and last 5 allow three results; last at or below first allows
        // none.
        this._count = last - first;
    }

    protected override bool TryCacheResult()
    {
        if (this._count > 0)
            return base.TryCacheResult();
        // With the count spent, Reset runs and false ends the walk even if the list has more
        // items.
        this.Reset();
        return false;
    }

    public override NodeBase6 TakeResult()
    {
        --this._count;
        return base.TakeResult();
    }

    public WxyHolderBase GetCurrent()
    {
        return (WxyHolderBase)this.GetRawValue();
    }

    protected override ILayoutNode2 CreateResult(object item)
    {
        return ((WxyHolderBase)item).GetOwnerContext();
    }

    protected override NodeBase6 CastToResult(object item)
    {
        return ((WxyHolderBase)item).GetParentNode();
    }
}
