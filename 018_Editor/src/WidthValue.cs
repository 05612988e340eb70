using System;

/// <summary>
/// Describes the CSS width value.
/// </summary>
internal struct WidthValue : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<WidthValue>
{
    /// <summary>
    /// The name of the property.
    /// </summary>
    public const string Name = "width";

    /// <summary>
    /// Mode 1 marks an explicit length. Modes 0, 2, 3 and 4 are the keyword fields below.
    /// </summary>
    readonly byte modeProperty;

    readonly CssValue lengthProperty;

    /// <summary>
    /// Creates a new width value.
    /// </summary>
    /// <param name="mode">The mode constant.</param>
    private WidthValue(byte mode)
    {
        modeProperty = mode;
        // Keyword values always carry CssValue.Zero as their length, so two instances of the same
        // keyword compare equal field by field.
        lengthProperty = CssValue.Zero;
    }

    /// <summary>
    /// Creates a new width value.
    /// </summary>
    /// <param name="length">The length value.</param>
    private WidthValue(CssValue length)
    {
        // Mode 1 is used only by this constructor, so a length never equals a keyword, not even a
        // zero length compared with Auto.
        modeProperty = 1;
        lengthProperty = length;
    }

    /// <summary>
    /// The value to represent auto.
    /// </summary>
    public static readonly WidthValue Auto = new WidthValue((byte)0);

    /// <summary>
    /// The value to represent max-content.
    /// </summary>
    public static readonly WidthValue MaxContent = new WidthValue((byte)2);

    /// <summary>
    /// The value to represent min-content.
    /// </summary>
    public static readonly WidthValue MinContent = new WidthValue((byte)3);

    /// <summary>
    /// The value to represent fit-content.
    /// </summary>
    public static readonly WidthValue FitContent = new WidthValue((byte)4);

    /// <summary>
    /// Determines whether the specified value is equal to the current value.
    /// </summary>
    /// <param name="other">The value to compare with the current value.</param>
    /// <returns><c>true</c> if <paramref name="other"/> is equal to the current value; otherwise, <c>false</c>.</returns>
    public bool Equals(WidthValue other)
    {
        return modeProperty == other.modeProperty && lengthProperty == other.lengthProperty;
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

        return obj is WidthValue && Equals((WidthValue)obj);
    }

    /// <summary>
    /// Calculates a hash code for the current value.
    /// </summary>
    /// <returns>A hash code calculated for the current value.</returns>
    public override int GetHashCode()
    {
        // Multiplication binds tighter than xor. For example, MaxContent hashes to 2 * 397 = 794
        // xored with the hash of CssValue.Zero.
        return modeProperty.GetHashCode() * 397 ^ lengthProperty.GetHashCode();
    }

    /// <summary>
    /// Performs an equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are the same; otherwise, <c>false</c>.</returns>
    public static bool operator ==(WidthValue a, WidthValue b)
    {
        return a.Equals(b);
    }

    /// <summary>
    /// Performs a non-equality check on <paramref name="a"/> and <paramref name="b"/>.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <returns><c>true</c> if both instances are different; otherwise, <c>false</c>.</returns>
    public static bool operator !=(WidthValue a, WidthValue b)
    {
        return !a.Equals(b);
    }
}
