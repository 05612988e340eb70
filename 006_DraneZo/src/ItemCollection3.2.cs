/*
 * Keeps ValueRecord2 entries in list order for a table at a given offset. It offers count, index
 * and array access, plus a linear search by a four-character code.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemCollection3 : TableBase
{
    private readonly List<ValueRecord2> items;

    internal ItemCollection3(long offset) : base(offset)
    {
        items = new List<ValueRecord2>();
    }

    internal int GetCount()
    {
        return items.Count;
    }

    internal ValueRecord2 this[int index] => items[index];

    internal ValueRecord2[] ToArray()
    {
        return items.ToArray();
    }

    public ValueRecord2 FindByCode(string code)
    {
        // Any code whose length is not exactly four throws ArgumentException.
        if (code.Length != 4)
        {
            throw new ArgumentException(StringTable5.Lookup(-844786482));
        }

        // Returns the first match in list order, or null when none matches.
        foreach (ValueRecord2 record in items)
        {
            if (!record.aorx().Equals(code))
            {
                continue;
            }

            return record;
        }

        return null;
    }

    private sealed class LookupEntry
    {
        public ushort Code;
        public string Text = string.Empty;
    }
}
