/*
 * Collects resolved values, where adding a value that is already present marks it for removal
 * instead of adding it again. Removals are only flagged, then applied by compacting the array when
 * an iterator is created.
 */
using System;
using Aspose.Cells;
internal sealed class PendingRemovalList : ItemCollection9
{
    private FlagSet2 removedFlags;

    public override FormulaValue2 CreateIterator(bool flag)
    {
        if (removedFlags != null)
        {
            int num = 0;
            // Compacts in place and keeps order: items A, B, C with B flagged become A, C, and
            // count becomes 2.
            for (int i = 0; i < count; i++)
            {
                if (!removedFlags[i])
                {
                    if (num < i)
                    {
                        items[num] = items[i];
                    }
                    num++;
                }
            }
            count = num;
            removedFlags = null;
        }
        return base.CreateIterator(flag);
    }

    public override FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
    {
        value = value.Resolve(context);
        int num = IndexOf(value);
        if (num > -1)
        {
            if (removedFlags == null)
            {
                removedFlags = FlagSet2.Create(items.Length);
            }
            removedFlags[num] = true;
            return null;
        }
        if (count == items.Length)
        {
            // Doubles capacity, capped by maxCount unless it is negative: a count of 4 grows to 8,
            // or to 6 when maxCount is 6.
            FormulaValue2[] array = new FormulaValue2[(maxCount < 0) ? (count << 1) : Math.Min(count << 1, maxCount)];
            Array.Copy(items, 0, array, 0, count);
            items = array;
            if (removedFlags != null)
            {
                // The flags grow with the array, so every index still has a slot.
                removedFlags = removedFlags.Resize(array.Length);
            }
        }
        items[count++] = value;
        return null;
    }

    public PendingRemovalList()
    {
    }
}
