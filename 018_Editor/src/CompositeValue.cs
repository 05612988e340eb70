using System;

/// <summary>
/// Describes a composite value made of several parts.
/// </summary>
internal partial struct CompositeValue : IEquatable<CompositeValue>, IBorder, IEquatable<IBorder>
{
    /// <summary>
    /// All five fields feed the hash below, so equal values must agree on mode, all three parts and
    /// the flags.
    /// </summary>
    readonly byte modeProperty;
    readonly CssValue firstProperty;

    readonly CssValue secondProperty;
    readonly CssValue thirdProperty;

    readonly PackedBytes flagsProperty;

    /// <summary>
    /// Creates a new composite value.
    /// </summary>
    /// <param name="mode">The mode constant.</param>
    /// <param name="first">The first part.</param>
    /// <param name="second">The second part.</param>
    /// <param name="third">The third part.</param>
    /// <param name="flags">The packed flags.</param>
    private CompositeValue(byte mode, CssValue first, CssValue second, CssValue third, PackedBytes flags)
    {
        modeProperty = mode;
        firstProperty = first;

        secondProperty = second;
        thirdProperty = third;
        
        flagsProperty = flags;
    }

    /// <summary>
    /// Returns the textual representation of the value.
    /// </summary>
    /// <returns>The textual representation of the value.</returns>
    public override string ToString()
    {
        // The first two parts always print. The third part and the flags print only when present,
        // each prefixed by the same separator string; when absent, that format slot is empty.
        return string.Format(StringTable.Lookup(2080185941), firstProperty.ToString(), secondProperty.ToString(), HasThird() ? StringTable.Lookup(2080126760) + GetThird().ToString() : string.Empty, HasFlags() ? StringTable.Lookup(2080126760) + GetFlags().ToString() : string.Empty);
    }

    /// <summary>
    /// Determines whether the specified value is equal to the current value.
    /// </summary>
    /// <param name="other">The value to compare with the current value.</param>
    /// <returns><c>true</c> if <paramref name="other"/> is equal to the current value; otherwise, <c>false</c>.</returns>
    public bool Equals(CompositeValue other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Determines whether the specified border is equal to the current value.
    /// </summary>
    /// <param name="other">The border to compare with the current value.</param>
    /// <returns><c>true</c> if the border is equal to the current value; otherwise, <c>false</c>.</returns>
    public bool Equals(IBorder other)
    {
        // The cast to object sends border comparisons, including a null border, through the same
        // check as Equals(object).
        return AreEqual(this, (object)other);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current value.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns><c>true</c> if <paramref name="obj"/> is equal to the current value; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        return AreEqual(this, obj);
    }

    /// <summary>
    /// Calculates a hash code for the current value.
    /// </summary>
    /// <returns>A hash code calculated for the current value.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Each step multiplies by 397 and then xors in the next field, so swapping two parts
            // usually changes the hash. unchecked lets the products wrap instead of throwing
            // OverflowException in a checked build.
            return ((((modeProperty.GetHashCode() * 397) ^ firstProperty.GetHashCode()) * 397 ^ secondProperty.GetHashCode()) * 397 ^ thirdProperty.GetHashCode()) * 397 ^ flagsProperty.GetHashCode();
        }
    }

    /// <summary>
    /// Performs an equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are the same; otherwise, <c>false</c>.</returns>
    public static bool operator ==(CompositeValue a, CompositeValue b)
    {
        // The operators delegate to Equals, so they always agree with it.
        return a.Equals(b);
    }

    /// <summary>
    /// Performs a non-equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are different; otherwise, <c>false</c>.</returns>
    public static bool operator !=(CompositeValue a, CompositeValue b)
    {
        return !a.Equals(b);
    }
}
