/*
 * Collects distinct formula values in a growing array, capped by a rows-by-columns limit, and
 * exposes them as an array range view. Resize has to run first because it sets the cap and
 * allocates the buffer that Replace appends to and CreateIterator wraps. Replace reduces each
 * value to its first element and skips any value that IsEqualTo an item already stored.
 */
using System;

internal class ItemCollection9 : IContentMutator
{
    #region Fields

    protected FormulaValue2[] items;
    protected int itemCount;

    /// <summary>
    /// Upper bound on the number of stored items; -1 means there is no bound.
    /// </summary>
    protected int maxCount = -1;

    #endregion Fields

    #region Constructors

    public ItemCollection9()
    {
    }

    #endregion Constructors

    /// <summary>
    /// The cap is rows times columns; a single row or single column is taken directly, and a
    /// product that would overflow int leaves the collection unbounded. For r = 3 and c = 5 the cap
    /// is 15 and the first buffer has 15 slots; otherwise it has at most 64.
    /// </summary>
    public void Resize(int r, int c)
    {
        if (r > 0)
        {
            if (r == 1)
            {
                maxCount = c;
            }
            else if (c == 1)
            {
                maxCount = r;
            }
            else if (c < int.MaxValue / r)
            {
                maxCount = r * c;
            }
            else
            {
                maxCount = -1;
            }
        }
        else
            maxCount = -1;

        items = new FormulaValue2[(maxCount < 0) ? 64 : Math.Min(64, maxCount)];
    }

    public void Apply(Cursor2 cursor, EvalContext3 context)
    {
    }

    public void Apply(ValueKind6 kind, EvalContext3 context)
    {
    }

    public FormulaValue2 Take()
    {
        return this.CreateIterator(true);
    }

    public virtual FormulaValue2 CreateIterator(bool flag)
    {
        return new ArrayRangeView(new TermList(items), flag, 0, itemCount, 0, 1, NumberValue.aiug, ValueKind6.Array, ValueKind4.Function, false);
    }

    protected int IndexOf(FormulaValue2 value)
    {
        if (this.itemCount > 0)
        {
            for (int itr = this.itemCount - 1; itr > -1; itr--)
            {
                if (this.items[itr].IsEqualTo(value))
                    return itr;
            }
        }
        return -1;
    }

    public bool Insert(FormulaValue2 value)
    {
        return false;
    }

    public bool Remove(FormulaValue2 value)
    {
        return this.IndexOf(value) > -1;
    }

    public virtual FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
    {
        value = value.GetFirstElement(context);
        if (this.IndexOf(value) > -1)
            return null;

        if (this.itemCount == this.items.Length)
        {
            // Capacity doubles but never passes the cap: with 64 items and a cap of 100, the new
            // buffer holds 100.
            var grown = new FormulaValue2[(maxCount < 0) ? this.itemCount << 1 : Math.Min(this.itemCount << 1, maxCount)];
            Array.Copy(this.items, 0, grown, 0, this.itemCount);
            this.items = grown;
        }
        this.items[this.itemCount++] = value;

        return null;
    }

    public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int index)
    {
        return Replace(value, context);
    }
}
