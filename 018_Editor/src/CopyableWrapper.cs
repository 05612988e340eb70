/*
 * Holds one ValueWrapper item under the type code passed to the base constructor. Merge and Clone
 * carry that item and the value type from one such wrapper to another.
 */
using System;

/// <summary>
/// A value that wraps another value.
/// </summary>
internal sealed class CopyableWrapper : ValueBase
{
    private ValueWrapper wrappedItem;

    public CopyableWrapper() : base(5)
    {
    }

    public ValueWrapper GetWrappedItem()
    {
        return wrappedItem;
    }

    public void SetWrappedItem(ValueWrapper item)
    {
        wrappedItem = item;
    }

    /// <summary>
    /// The value type is copied from other before the type code is checked, so a non-matching
    /// argument throws ArgumentOutOfRangeException after this wrapper's value type has already
    /// changed.
    /// </summary>
    public override ValueWrapper Merge(ValueWrapper other)
    {
        this.SetValueType(other.GetValueType());
        if (other.GetTypeCode() == 5)
        {
            SetWrappedItem(((CopyableWrapper)other).GetWrappedItem());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override ValueWrapper Clone()
    {
        // The copy gets its type code from the constructor and takes the same item reference
        // returned by GetWrappedItem.
        CopyableWrapper copy = new CopyableWrapper();
        copy.SetWrappedItem(GetWrappedItem());
        copy.SetValueType(GetValueType());
        return copy;
    }
}
