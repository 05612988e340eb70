using System;

/// <summary>
/// This struct holds a colour value as a key.
/// </summary>
internal partial struct ValueHandle3 : IKey, IEquatable<ValueHandle3>
{
    private readonly CssColor color;

    /// <summary>
    /// Private, so values are only created from within this struct's own declarations.
    /// </summary>
    private ValueHandle3(CssColor color)
    {
        this.color = color;
    }

    #region public_methods_overrides
    /// <summary>
    /// Gets the string representation of the value.
    /// </summary>
    /// <returns>Returns string representation of the value</returns>
    public override string ToString()
    {
        return FormatValue();
    }

    #endregion

    #region equality_members
    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="other">Another object to compare to.</param>
    /// <returns>true if other and this instance are the same type and represent the same value; otherwise, false.</returns>
    public bool Equals(ValueHandle3 other)
    {
        // Equality rests entirely on the colour's own == operator; the hash below must stay
        // consistent with it for the handle to work as a dictionary key.
        return (this.color == other.color);
    }

    /// <summary>
    /// Determines whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    /// <returns>true if obj is equal to this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        // Tests the type before unboxing, so a non-handle object yields false instead of throwing.
        return obj is ValueHandle3 && Equals((ValueHandle3)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Delegates to the colour's hash so that handles equal under Equals hash alike.
            return this.color.GetHashCode();
        }
    }

    public static bool operator ==(ValueHandle3 a, ValueHandle3 b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(ValueHandle3 a, ValueHandle3 b)
    {
        return !a.Equals(b);
    }
    #endregion
}
