/*
 * Base for lookup tables whose entries are binary-searched by code point, with one lazily created
 * instance of the derived type per thread.
 */
using System;

internal abstract class RangeTableBase<T0> where T0 : new()
{
    /// <summary>
    /// ThreadStatic gives each thread its own field, so GetInstance creates one instance per thread
    /// and never shares it across threads.
    /// </summary>
    [ThreadStatic]
    private static T0 instance;

    private readonly ResolvedBinding[] entries;

    protected abstract ResolvedBinding[] CreateEntries();

    private ResolvedBinding[] GetEntries()
    {
        if (entries != null)
        {
            return entries;
        }
        // When no entries are stored, the table is built again through CreateEntries on every
        // lookup.
        return CreateEntries();
    }

    /// <summary>
    /// Entries must be sorted by matcher, and CompareTo returning 1 means the entry lies above
    /// codePoint. Example with three entries: mid 1 gives -1, so low becomes 2; mid 2 gives 1, so
    /// high becomes 2; entry 2 is returned.
    /// </summary>
    internal ResolvedBinding FindEntry(int codePoint)
    {
        ResolvedBinding[] array = GetEntries();
        int num = 0;
        int num2 = array.Length;
        while (num < num2)
        {
            int num3 = num + (num2 - num) / 2;
            switch (array[num3].GetMatcher().CompareTo(codePoint))
            {
                case 1:
                    num2 = num3;
                    break;
                case -1:
                    num = num3 + 1;
                    break;
                case 0:
                    return array[num3];
            }
        }
        return array[num2];
    }

    internal static T0 GetInstance()
    {
        if ((object)RangeTableBase<T0>.instance == null)
        {
            RangeTableBase<T0>.instance = new T0();
        }
        return RangeTableBase<T0>.instance;
    }
}
