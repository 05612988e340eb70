/*
 * Enumerates at most end minus start items of a list, beginning at index start; for example, start
 * 2 and end 5 gives three items. Next decrements the remaining count, and at zero MoveNextCore
 * calls Finish and stops. Items are cast to ItemBase for keys and nodes.
 */
using System.Collections.Generic;

internal sealed partial class RangeEnumerator<T> : ItemEnumeratorBase<T> where T : class
{
    public RangeEnumerator(List<T> items, int start, int end) : base(new ListCursor<T>(items, start))
    {
        remaining = end - start;
    }

    protected override bool MoveNextCore()
    {
        if (remaining > 0)
        {
            return base.MoveNextCore();
        }

        Finish();
        return false;
    }

    public override ItemNode Next()
    {
        remaining--;
        return base.Next();
    }

    public ItemBase GetCurrentItem()
    {
        return (ItemBase)GetCurrent();
    }

    protected override ItemKey GetKey(object item)
    {
        return ((ItemBase)item).GetKey();
    }

    protected override ItemNode GetNode(object item)
    {
        return ((ItemBase)item).GetNode();
    }
}
