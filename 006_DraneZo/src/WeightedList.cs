/*
 * Wraps an array of Rope<T0> items together with a double weight. It offers a count, indexed
 * access, enumeration and a text form ending in a closing brace that lists every item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class WeightedList<T0> : IEnumerable<Rope<T0>>, IEnumerable
{
    private readonly Rope<T0>[] items;

    private readonly double weight;

    public WeightedList(Rope<T0>[] items, double weight = 0.0)
    {
        // The caller's array is stored, not copied, so later changes to it show through this list.
        this.items = items;
        this.weight = weight;
    }

    public int Count()
    {
        return this.items.Length;
    }

    public double Weight()
    {
        return this.weight;
    }

    public Rope<T0> this[int index]
    {
        get
        {
            return this.items[index];
        }
    }

    public override string ToString()
    {
        return this.BuildText(true);
    }

    private string BuildText(bool detailed)
    {
        Rope<T0> current = default(Rope<T0>);
        // ToString always passes true, so the header is built from the weight; false would start
        // from a fixed decoded prefix instead.
        StringBuilder builder = detailed ? new StringBuilder(string.Format(StringDecoder2.GetString(1580899972), this.Weight())) : new StringBuilder(StringDecoder2.GetString(1580450895));
        foreach (Rope<T0> item in this)
        {
            current = item;
            builder.Append(current).Append(StringDecoder2.GetString(1580704150));
        }
        if (this.Count() > 0)
        {
            // Two characters are cut from the end before the closing brace only when at least one
            // item was written, so an empty list keeps its header whole.
            builder.Remove(builder.Length - 2, 2);
        }
        builder.Append('}');
        return builder.ToString();
    }

    public IEnumerator<Rope<T0>> GetEnumerator()
    {
        return ((IEnumerable<Rope<T0>>)this.items).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
