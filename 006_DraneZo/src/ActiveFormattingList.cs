/*
 * Holds Element6 items in a list, with a helper that wraps them in a ListEnumerator and a GetLast
 * that returns the final item or null when the list is empty.
 */
using System.Collections.Generic;

internal sealed class ActiveFormattingList : List<Element6>
{
    public IEnumerator<Element6> CreateEnumerator()
    {
        return new ListEnumerator<Element6>(this);
    }

    internal Element6 GetLast()
    {
        if (Count == 0)
        {
            return null;
        }
        return this[Count - 1];
    }
}
