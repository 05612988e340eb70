using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents a range of whole numbers.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Struct)]
internal struct IndexRange : IEquatable<IndexRange>, IComparable<IndexRange>
{

    private int start;
    private int length;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="offset">The offset of the range.</param>
    /// <param name="length">The length of the range.</param>
    /// <exception cref="ArgumentOutOfRangeException"><b>offset</b> is less than zero or <b>offset+length</b> overflows.</exception>
    public IndexRange(int offset, int length)
    {
        // Zero-initialises the struct so the instance setters can be called before both fields are
        // assigned.
        this = new IndexRange();

        if (offset < 0)
            throw new ArgumentOutOfRangeException("offset");
        // With unchecked arithmetic a sum past int.MaxValue wraps to a negative value, so offset
        // 10 with length int.MaxValue is rejected here. A negative length also fails this test, so
        // a length below zero is never stored.
        if (offset + length < offset)
            throw new ArgumentOutOfRangeException("length");
        SetStart(offset);
        SetLength(length);
    }

    /// <summary>
    /// Gets the offset.
    /// </summary>
    public int GetStart()
    {
        IndexRange local = this;
        return local.start;
    }

    private void SetStart(int value)
    {
        start = value;
    }

    /// <summary>
    /// Gets one plus the index of the last element in the range.
    /// </summary>
    public int GetEnd()
    {
        IndexRange local = this;
        // End is exclusive: a range of offset 3 and length 4 ends at 7 and covers indices 3 to 6.
        return local.GetStart() + local.GetLength();
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    public int GetLength()
    {
        IndexRange local = this;
        return local.length;
    }

    private void SetLength(int value)
    {
        length = value;
    }

    /// <summary>
    /// Gets a value that indicates whether the range is empty.
    /// </summary>
    public bool IsEmpty()
    {
        IndexRange local = this;
        return local.GetLength() == 0;
    }

    /// <summary>
    /// Returns a value that indicates whether two ranges are equal.
    /// </summary>
    /// <param name="left">The first range.</param>
    /// <param name="right">The second range.</param>
    /// <returns>Returns <b>true</b> if <b>left</b> equals <b>right</b>.</returns>
    public static bool operator ==(IndexRange left, IndexRange right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Returns a value that indicates whether two ranges are unequal.
    /// </summary>
    /// <param name="left">The first range.</param>
    /// <param name="right">The second range.</param>
    /// <returns>Returns <b>true</b> if <b>left</b> does not equal <b>right</b>.</returns>
    public static bool operator !=(IndexRange left, IndexRange right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Computes the smallest bounding range of the specified ranges.
    /// </summary>
    /// <param name="first">The first range.</param>
    /// <param name="second">The second range.</param>
    /// <returns>The bounding range of <b>first</b> and <b>second</b>.</returns>
    public static IndexRange Union(IndexRange first, IndexRange second)
    {
        // This local holds the smaller start, not a length. Union of {2,5} and {8,10} gives start
        // 2 and length 8, which is {2,10}, and the gap between the two ranges is included.
        var length = Math.Min(first.GetStart(), second.GetStart());
        var end = Math.Max(first.GetEnd(), second.GetEnd());
        return new IndexRange(length, end - length);
    }

    /// <summary>
    /// Creates a range from an offset and a length.
    /// </summary>
    /// <param name="offset">The index of the first element in the range.</param>
    /// <param name="length">The number of elements in the range.</param>
    /// <returns>An instance of <see cref="IndexRange"/>.</returns>
    public static IndexRange FromStartLength(int offset, int length)
    {
        return new IndexRange(offset, length);
    }

    /// <summary>
    /// Spans two indices to create a range.
    /// </summary>
    /// <param name="offset">The index of the first element in the range.</param>
    /// <param name="end">One plus the index of the last element in the range.</param>
    /// <returns>An instance of <see cref="IndexRange"/>.</returns>
    public static IndexRange FromStartEnd(int offset, int end)
    {
        // An end below offset gives a negative length, which the constructor rejects.
        return new IndexRange(offset, end - offset);
    }

    /// <summary>
    /// Creates an empty range at index 0.
    /// </summary>
    /// <returns>An instance of <see cref="IndexRange"/>.</returns>
    public static IndexRange Empty()
    {
        return Empty(0);
    }

    /// <summary>
    /// Creates an empty range at the specified index.
    /// </summary>
    /// <param name="offset">The index at which the empty range starts.</param>
    /// <returns>An instance of <see cref="IndexRange"/>.</returns>
    public static IndexRange Empty(int offset)
    {
        return new IndexRange(offset, 0);
    }

    /// <summary>
    /// Implements <see cref="IComparable{IndexRange}.CompareTo"/>
    /// </summary>
    /// <param name="other">The range to be compared</param>
    /// <returns>
    /// A signed number indicating the relative values of this instance and value.
    ///	Less than zero:		This instance is less than value.
    ///	Zero:				This instance is equal to value.
    ///	Greater than zero:	This instance is greater than value.
    ///	Comparison is by the start of the range, then by its length.
    /// </returns>
    public int CompareTo(IndexRange other)
    {
        // Both starts are never negative, so this difference cannot overflow. Lengths can be up to
        // int.MaxValue, so the length difference below can wrap for extreme values.
        int diff = GetStart() - other.GetStart();
        if (diff != 0)
            return diff;
        return GetLength() - other.GetLength();
    }

    /// <summary>
    /// Determines whether this instance and a specified IndexRange object have the same value.
    /// </summary>
    /// <param name="other">The range to compare to this instance.</param>
    /// <returns>true if the value of the other parameter is the same as the value of this instance; otherwise, false.</returns>
    public bool Equals(IndexRange other)
    {
        IndexRange local = this;
        if (local.GetStart() != other.GetStart())
            return false;
        IndexRange local2 = this;
        return local2.GetLength() == other.GetLength();
    }

    /// <summary>
    /// Determines whether this instance and a specified object, which must also be an IndexRange object, have the same value.
    /// </summary>
    /// <param name="value">The object to compare to this instance.</param>
    /// <returns>True if value is an IndexRange object and its value is the same as this instance; otherwise, false.</returns>
    public override bool Equals(object value)
    {
        IndexRange? other;
        // Unboxing through a nullable returns null for any object that is not a boxed IndexRange,
        // including null, so those compare unequal.
        return (other = value as IndexRange?) != null && Equals(other.Value);
    }

    /// <summary>Returns the hash code of the object.</summary>
    /// <returns>The hash code of the object.</returns>
    public override int GetHashCode()
    {
        IndexRange local = this;
        return HashCombiner2.Combine(local.GetStart(), local.GetLength());
    }

    /// <summary>
    /// Returns a "{Offset,End}" string representation of the current IndexRange structure.
    /// </summary>
    public override string ToString()
    {
        // Shows start and exclusive end, so offset 3 with length 4 prints as "{3,7}".
        return string.Format("{{{0},{1}}}", GetStart(), GetEnd());
    }
}
