/*
 * A ushort-array result that compares by content. Equals is true for another UShortSequence that
 * holds the same elements in the same order.
 */
using System.Runtime.CompilerServices;

internal sealed class UShortSequence : ArrayBase<ushort[]>
{
    [SpecialName]
    public override ResultKind2 Kind()
    {
        return ResultKind2.UShortArray;
    }

    public override UShortSequence Normalize()
    {
        return this;
    }

    public bool SequenceEquals(UShortSequence other)
    {
        if (other == null)
        {
            return false;
        }
        if (this == other)
        {
            return true;
        }
        // Arrays of different lengths never match. Arrays of equal length are compared element by
        // element, so two empty arrays are equal.
        if (this.atgm().Length != other.atgm().Length)
        {
            return false;
        }
        for (int i = 0; i < this.atgm().Length; i++)
        {
            if (this.atgm()[i] != other.atgm()[i])
            {
                return false;
            }
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        return this.SequenceEquals(obj as UShortSequence);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
