/*
 * Keeps a growable list of doubles in an array whose first count slots are in use, with any
 * remaining slots as spare capacity. Add and AddRepeated grow by the fixed step growBy, or by the
 * current count when growBy is below 1. Insert and InsertRange go through EnsureCapacity instead,
 * which allocates twice the needed size. Every growth swaps in a new array, so an array taken from
 * GetBuffer stops following the list after that.
 */
using System;

internal sealed class ValueList
{
    private double[] items;
    private int      growBy;
    private int      count;

    public ValueList(int c, int e)
    {
        items = new double[c];
        growBy = e;
    }

    /// <summary>
    /// growBy stays 0 here, so Add doubles the buffer each time it fills.
    /// </summary>
    internal ValueList(int c)
    {
        items = new double[c];
    }

    /// <summary>
    /// Number of used elements.
    /// </summary>
    public int GetCount() => count;

    /// <summary>
    /// Adds an element to the end of the list.
    /// </summary>
    /// <param name="c">new element</param>
    public void Add(double c)
    {
        if (count == items.Length)
        {
            // Example: with growBy 0 and 4 items in a full buffer, the length becomes 8; a full
            // zero-length buffer still gets 1 slot.
            var g = growBy < 1 ? count : growBy;
            if (g < 1)
                g = 1;
            var i = new double[count + g];
            Array.Copy(items, 0, (Array)i, 0, count);
            items = i;
        }

        items[count++] = c;
    }

    public void AddRepeated(double c, int e)
    {
        if (count + e > items.Length)
        {
            var g = growBy < 1 ? count : growBy;
            // Adding e makes sure the whole block fits: count 4, growBy 0 and e 6 give g 10, so
            // the new length is 14.
            if (g <= e)
                g += e;
            var i = new double[count + g];
            Array.Copy(items, 0, (Array)i, 0, count);
            items = i;
        }

        ArrayUtil.FillDoubles(items, count, count + e, c);
        count += e;
    }

    /// <summary>
    /// Returns the element at the given index of the buffer.
    /// </summary>
    public double this[int c] => items[c];

    /// <summary>
    /// c is the first index removed and e the exclusive end; the tail starting at e shifts down to
    /// c.
    /// </summary>
    public void RemoveRange(int c, int e)
    {
        if (count > e)
            Array.Copy(items, e, items, c, count - e);
        count -= e - c;
    }

    internal void Insert(int c, double e)
    {
        EnsureCapacity(1);
        if (c < count)
            Array.Copy(items, c, items, c + 1, count - c);
        items[c] = e;
        ++count;
    }

    internal void InsertRange(int c, double[] e, int g, int i)
    {
        EnsureCapacity(i);
        if (c < count)
            Array.Copy(items, c, items, c + i, count - c);
        Array.Copy(e, g, items, c, i);
        count += i;
    }

    internal void InsertArray(int c, double[] e) => InsertRange(c, e, 0, e.Length);

    internal void EnsureCapacity(int c)
    {
        var e = count + c;
        if (e <= items.Length)
            return;
        // Example: count 5 and c 3 need 8 slots, so the new length is 16.
        var g = new double[e << 1];
        Array.Copy(items, 0, (Array)g, 0, count);
        items = g;
    }

    /// <summary>
    /// Returns a new array holding the used elements.
    /// </summary>
    public double[] ToArray()
    {
        var objArray = new double[count];
        Array.Copy(items, 0, (Array)objArray, 0, count);
        return objArray;
    }

    /// <summary>
    /// Returns the internal buffer.
    /// </summary>
    public double[] GetBuffer() => items;
}
