using System;

/// <summary>
/// Range of integers given by a start and a length.
/// </summary>
internal struct IntRange5 : IEquatable<IntRange5>, IComparable<IntRange5>
{
    private readonly int start;
    private readonly int length;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntRange5"/> struct.
    /// </summary>
    /// <param name="start">The start.</param>
    /// <param name="length">The length.</param>
    public IntRange5(int start, int length)
    {
        // A negative start is rejected, but a negative length is accepted as long as start +
        // length does not wrap.
        if (start < 0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580266214));
        }
        // In unchecked arithmetic, a sum smaller than start means start + length overflowed; for
        // example, start int.MaxValue with length 1 wraps negative and throws.
        if (start + length < start)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580266235));
        }
        this.start = start;
        this.length = length;
    }

    /// <summary>
    /// Creates a range of length one.
    /// </summary>
    public static IntRange5 FromStart(int start)
    {
        return new IntRange5(start, 1);
    }

    /// <summary>
    /// Creates a range from a start and a length.
    /// </summary>
    public static IntRange5 FromStartAndLength(int start, int length)
    {
        return new IntRange5(start, length);
    }

    /// <summary>
    /// Creates a range from a start and an end.
    /// </summary>
    public static IntRange5 FromBounds(int start, int end)
    {
        // When end is less than start, the result is a range with a negative length rather than an
        // error.
        return new IntRange5(start, end - start);
    }

    internal int Start()
    {
        return start;
    }

    internal int End()
    {
        return Start() + Length();
    }

    internal int Length()
    {
        return length;
    }

    public static bool operator ==(IntRange5 left, IntRange5 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(IntRange5 left, IntRange5 right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Creates the smallest range covering both ranges.
    /// </summary>
    public static IntRange5 Union(IntRange5 first, IntRange5 second)
    {
        int unionStart = Math.Min(first.Start(), second.Start());
        int unionEnd = Math.Max(first.End(), second.End());
        // Covers any gap between the two ranges; for example, (0,2) and (5,1) give (0,6).
        return new IntRange5(unionStart, unionEnd - unionStart);
    }

    public int CompareTo(IntRange5 other)
    {
        // Plain subtraction can overflow for large values of opposite sign, so only the sign of
        // the result is meaningful within normal ranges.
        int difference = start - other.start;
        if (difference != 0)
        {
            return difference;
        }
        return length - other.length;
    }

    public bool Equals(IntRange5 other)
    {
        if (start != other.start)
        {
            return false;
        }
        return length == other.length;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (!(obj is IntRange5))
        {
            return false;
        }
        return Equals((IntRange5)obj);
    }

    public override int GetHashCode()
    {
        // Equality and hashing both use start and length, so equal ranges get equal hash codes.
        return HashCodeBuilder.Combine(Start(), Length());
    }

    private string ToDisplayString()
    {
        return string.Format(StringDecoder2.GetString(1580266124), Start(), End());
    }

    public override string ToString()
    {
        return ToDisplayString();
    }
}
