using System;
using System.Globalization;

/// <summary>
/// A lightweight struct that wraps a <see cref="CultureInfo"/>.
/// </summary>
internal struct CultureKey : IFourStateValue, IEquatable<IFourStateValue>, IEquatable<CultureKey>
{
    /// <summary>
    /// Must not be null, since Equals and GetHashCode call it directly.
    /// </summary>
    private readonly CultureInfo culture;

    internal CultureKey(CultureInfo culture)
    {
        this.culture = culture;
    }

    /// <summary>
    /// Returns a value that indicates whether the current instance is equal to another instance.
    /// </summary>
    /// <param name="other">A CultureKey to compare with this object.</param>
    /// <returns>True if this <paramref name="other"/> parameter is equal to this object; otherwise, False.</returns>
    public bool Equals(CultureKey other)
    {
        // Equality follows CultureInfo.Equals, so keys over separate instances of the same culture
        // compare equal.
        return culture.Equals(other.culture);
    }

    /// <summary>
    /// Returns a value that indicates whether the current instance is equal to the specified value.
    /// </summary>
    /// <param name="obj">The obj parameter is a legal value of this type.</param>
    /// <returns>true if this instance is equal to the obj parameter; otherwise, false</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        return obj is CultureKey && Equals((CultureKey)obj);
    }

    /// <summary>
    /// Returns the hash code for this object.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this object.</returns>
    public override int GetHashCode()
    {
        // The hash comes from the same culture that Equals uses, so equal keys hash alike when
        // used as dictionary keys.
        return culture.GetHashCode();
    }

    /// <summary>
    /// Test the equality of two CultureKey.
    /// </summary>
    /// <param name="left">The left value.</param>
    /// <param name="right">The right value.</param>
    public static bool operator ==(CultureKey left, CultureKey right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Test the inequality of two CultureKey.
    /// </summary>
    /// <param name="left">The left value.</param>
    /// <param name="right">The right value.</param>
    public static bool operator !=(CultureKey left, CultureKey right)
    {
        return !left.Equals(right);
    }
}
