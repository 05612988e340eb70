/*
 * Finds the range node that contains a value by scanning the items in order. For each index it
 * builds a fresh node from the template and the item's key. The first node whose inclusive
 * start-to-end range holds the value wins, and an empty list gives null.
 */
using System;

internal sealed class RangeLookup<T0> where T0 : IComparable
{
    private IItemList3 items;

    private RangeNode2<T0> template;

    public RangeLookup(RangeNode2<T0> template, IItemList3 items)
    {
        this.items = items;
        this.template = template;
    }

    public RangeNode2<T0> Find(T0 value)
    {
        return Find(value, false);
    }

    public RangeNode2<T0> Find(T0 value, bool clampToEnds)
    {
        for (int i = 0; i < items.Count(); i++)
        {
            RangeNode2<T0> node = GetNode(i);
            if (RangeNode2<T0>.Compare(value, node.GetRange().GetStart()) >= 0 && RangeNode2<T0>.Compare(value, node.GetRange().GetEnd()) <= 0)
            {
                return node;
            }

            if (clampToEnds)
            {
                // Clamping covers only the outer ends. With ranges [1,5] and [10,20], 0 returns
                // the first node, 25 returns the last, and 7 still gives null.
                if (i == 0 && RangeNode2<T0>.Compare(value, node.GetRange().GetStart()) < 0)
                {
                    return node;
                }

                if (i == items.Count() - 1 && RangeNode2<T0>.Compare(value, node.GetRange().GetEnd()) > 0)
                {
                    return node;
                }
            }
        }

        return null;
    }

    private RangeNode2<T0> GetNode(int index)
    {
        T0 item = items[index].GetKey();
        return template.CreateNode(item, template);
    }

    public RangeNode2<T0> this[int index] => GetNode(index);

    public int Count()
    {
        return items.Count();
    }
}
