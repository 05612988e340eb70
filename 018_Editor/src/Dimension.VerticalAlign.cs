/*
 * Models a vertical anchor as a small slot index plus an optional CSS value. Named anchors use
 * fixed indices and an undefined value, a value-carrying anchor always takes index 1, and equality
 * and hashing compare both fields.
 */
using System;

/// <summary>
/// Represents a vertical anchoring keyword value.
/// </summary>
internal struct VerticalAnchor : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<VerticalAnchor>
{
    public const string Name = "bottom";

    /// <summary>
    /// Identifies which anchor this is: the named statics use 0, 2, 3 and 4, while 1 is set only by
    /// the value constructor.
    /// </summary>
    readonly byte index;
    readonly CssValue value;

    VerticalAnchor(byte index)
    {
        this.index = index;
        // Keyword-only anchors carry no payload, so comparing them reduces to comparing the index.
        this.value = CssValue.Undefined;
    }

    VerticalAnchor(CssValue value)
    {
        this.index = 1;
        this.value = value;
    }

    /// <summary>
    /// Default anchoring.
    /// </summary>
    public static readonly VerticalAnchor Default = new VerticalAnchor(index: 0);

    /// <summary>
    /// Anchor in the middle.
    /// </summary>
    public static readonly VerticalAnchor Middle = new VerticalAnchor(index: 2);

    /// <summary>
    /// Anchor at the bottom.
    /// </summary>
    public static readonly VerticalAnchor Bottom = new VerticalAnchor(index: 3);

    /// <summary>
    /// Distributed anchoring.
    /// </summary>
    public static readonly VerticalAnchor Distributed = new VerticalAnchor(index: 4);


    /// <inheritdoc />
    public bool Equals(VerticalAnchor other)
    {
        // Both fields must match, so Middle (2) and Bottom (3) differ even though both hold
        // CssValue.Undefined.
        return index == other.index && value == other.value;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        // Null and other types give false; a boxed VerticalAnchor is unboxed and compared field by
        // field.
        return obj is VerticalAnchor && Equals((VerticalAnchor)obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // The unchecked block lets the multiply wrap; for example, Middle hashes as 794 (2 ×
            // 397) XOR the value's hash.
            return (index.GetHashCode() * 397) ^ value.GetHashCode();
        }
    }

    /// <inheritdoc />
    public static bool operator ==(VerticalAnchor left, VerticalAnchor right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public static bool operator !=(VerticalAnchor left, VerticalAnchor right)
    {
        return !left.Equals(right);
    }
}
