/*
 * Exposes a fixed list of values by index, count and enumeration, with no way to change it. The
 * constructor copies the params array, so later edits to the caller's array have no effect. No
 * arguments give an empty list, and a null array throws.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ReadOnlyItems : IReadOnlyList<CssValue2>, IEnumerable<CssValue2>, IEnumerable, IReadOnlyCollection<CssValue2>
{
    private readonly List<CssValue2> items;

    public ReadOnlyItems(params CssValue2[] a)
    {
        items = new List<CssValue2>(a);
    }

    public CssValue2 this[int index]
    {
        get
        {
            return items[index];
        }
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public IEnumerator<CssValue2> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
