using System;

/// <summary>
/// A struct storing a pair of horizontal and vertical positions
/// </summary>
internal struct ValuePair4 : IBorder, IEquatable<IBorder>, IEquatable<ValuePair4>
{
    /// <summary>
    /// Both slots hold CssValue.czj. Because the constructor is private, this is the only pair
    /// built in this type.
    /// </summary>
    public static readonly ValuePair4 Empty = new ValuePair4(CssValue.czj, CssValue.czj);
    private readonly CssValue horizontalValue;
    private readonly CssValue verticalValue;

    private ValuePair4(CssValue horizontal, CssValue vertical)
    {
        horizontalValue = horizontal;
        verticalValue = vertical;
    }

    /// <summary>
    /// Converts a subset of <see cref="ValuePair4"/> values to string.
    /// </summary>
    public override string ToString()
    {
        // Horizontal comes first, then a separator from the string table, then vertical. Swapping
        // the fields changes the output.
        return horizontalValue + StringTable.Lookup(2080126760) + verticalValue;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type
    /// </summary>
    /// <param name="other">A ValuePair4 to compare with this object.</param>
    /// <returns>True if this <paramref name="other"/> parameter is equal to this object; otherwise, False.</returns>
    public bool Equals(ValuePair4 other)
    {
        // Both parts must match. Vertical is compared only after horizontal matches.
        if (horizontalValue.Equals(other.horizontalValue))
        {
            return verticalValue.Equals(other.verticalValue);
        }
        return false;
    }
    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type
    /// </summary>
    /// <param name="other">An IBorder to compare with this object.</param>
    /// <returns>True if this <paramref name="other"/> parameter is equal to this object; otherwise, False.</returns>
    public bool Equals(IBorder other)
    {
        // Only a boxed ValuePair4 can be equal. Any other IBorder implementation always returns
        // false.
        if (other == null)
            return false;
        return other is ValuePair4 && Equals((ValuePair4)other);
    }

    /// <summary>
    ///  Indicates if this position equal the other object.
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>True if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        return obj is ValuePair4 && Equals((ValuePair4)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Scaling the horizontal hash by 397 makes order matter, so (a, b) and (b, a) usually hash
        // differently while equal pairs still hash the same.
        return horizontalValue.GetHashCode() * 397 ^ verticalValue.GetHashCode();
    }

    /// <summary>
    /// Indicates whether left Position equal the right one.
    /// </summary>
    /// <param name="left">The Left position.</param>
    /// <param name="right">The Right position.</param>
    public static bool operator ==(ValuePair4 left, ValuePair4 right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether left Position not equal the right one.
    /// </summary>
    /// <param name="left">The Left position.</param>
    /// <param name="right">The Right position.</param>
    public static bool operator !=(ValuePair4 left, ValuePair4 right)
    {
        return !left.Equals(right);
    }
}
