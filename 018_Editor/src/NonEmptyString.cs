using System;

/// <summary>
/// Represents a string that is neither null nor empty.
/// </summary>
internal sealed class NonEmptyString : IEquatable<NonEmptyString>
{
    string nameProperty;

    /// <summary>
    /// Creates a new non-empty string.
    /// </summary>
    /// <param name="name">The string value.</param>
    internal NonEmptyString(string name)
    {
        // Rejected input throws before the field is set, so an instance never exists without a
        // usable string.
        if (StringUtil.IsNullOrEmpty(name))
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080201033)), StringTable.Lookup(2080201053));
        }

        nameProperty = name;
    }

    /// <summary>
    /// Determines whether the specified string is equal to the current string.
    /// </summary>
    /// <param name="other">The string to compare with the current string.</param>
    /// <returns><c>true</c> if <paramref name="other"/> is equal to the current string; otherwise, <c>false</c>.</returns>
    public bool Equals(NonEmptyString other)
    {
        // The same instance is equal without any text comparison.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        // The comparison is ordinal, so strings that differ only in case or culture form are
        // unequal.
        return nameProperty.Equals(other.nameProperty, StringComparison.Ordinal);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current string.
    /// </summary>
    /// <param name="obj">The object to compare with the current string.</param>
    /// <returns><c>true</c> if <paramref name="obj"/> is equal to the current string; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // A non-NonEmptyString becomes null here and takes the null branch, so the result is
        // false.
        return Equals(obj as NonEmptyString);
    }

    /// <summary>
    /// Returns a hash code consistent with the ordinal comparison.
    /// </summary>
    /// <returns>A hash code for the current string.</returns>
    public override int GetHashCode()
    {
        return StringComparer.Ordinal.GetHashCode(nameProperty);
    }

    /// <summary>
    /// Converts the value to a string.
    /// </summary>
    /// <returns>The wrapped string.</returns>
    public override string ToString()
    {
        return nameProperty;
    }
}
