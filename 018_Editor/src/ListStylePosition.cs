using System;

/// <summary>
/// Describes the CSS list-style-position value.
/// </summary>
internal struct ListStylePosition : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<ListStylePosition>
{
    /// <summary>
    /// The name of the property.
    /// </summary>
    public const string Name = "list-style-position";

    /// <summary>
    /// The mode byte is the only state, so two values are equal exactly when their modes match.
    /// Modes 0 to 4 are the static fields below, and a default instance has mode 0 and so equals
    /// Inside.
    /// </summary>
    readonly byte modeProperty;

    /// <summary>
    /// Creates a new list style position.
    /// </summary>
    /// <param name="mode">The mode constant.</param>
    private ListStylePosition(byte mode)
    {
        modeProperty = mode;
    }

    /// <summary>
    /// The value to represent inside.
    /// </summary>
    public static readonly ListStylePosition Inside = new ListStylePosition(0);

    /// <summary>
    /// The value to represent outside.
    /// </summary>
    public static readonly ListStylePosition Outside = new ListStylePosition(1);

    /// <summary>
    /// The value to represent initial.
    /// </summary>
    public static readonly ListStylePosition Initial = new ListStylePosition(2);

    /// <summary>
    /// The value to represent inherit.
    /// </summary>
    public static readonly ListStylePosition Inherit = new ListStylePosition(3);

    /// <summary>
    /// The value to represent unset.
    /// </summary>
    public static readonly ListStylePosition Unset = new ListStylePosition(4);

    /// <summary>
    /// Determines whether the specified value is equal to the current value.
    /// </summary>
    /// <param name="other">The value to compare with the current value.</param>
    /// <returns><c>true</c> if <paramref name="other"/> is equal to the current value; otherwise, <c>false</c>.</returns>
    public bool Equals(ListStylePosition other)
    {
        return modeProperty == other.modeProperty;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current value.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns><c>true</c> if <paramref name="obj"/> is equal to the current value; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // A boxed value of any other type is unequal, even one that implements IKeywordValue2.
        return obj is ListStylePosition && Equals((ListStylePosition)obj);
    }

    /// <summary>
    /// Calculates a hash code for the current value.
    /// </summary>
    /// <returns>A hash code calculated for the current value.</returns>
    public override int GetHashCode()
    {
        // The hash comes from the mode alone, which keeps it consistent with Equals.
        return modeProperty.GetHashCode();
    }

    /// <summary>
    /// Performs an equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are the same; otherwise, <c>false</c>.</returns>
    public static bool operator ==(ListStylePosition a, ListStylePosition b)
    {
        return a.Equals(b);
    }

    /// <summary>
    /// Performs a non-equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are different; otherwise, <c>false</c>.</returns>
    public static bool operator !=(ListStylePosition a, ListStylePosition b)
    {
        return !a.Equals(b);
    }

    /// <summary>
    /// Tries to get a value from its keyword.
    /// </summary>
    /// <param name="keyword">The keyword.</param>
    /// <returns>The matching value, or <c>null</c> if the keyword is not known.</returns>
    public static ListStylePosition? TryFromKeyword(string keyword)
    {
        // Keywords match without regard to case. Only two keywords are recognised, so this method
        // never returns Initial, Inherit or Unset, and any other input yields null.
        if (StringTable.Lookup(2080308286).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Inside;
        }

        if (StringTable.Lookup(2080308296).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Outside;
        }

        return null;
    }
}
