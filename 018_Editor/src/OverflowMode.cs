using System;

/// <summary>
/// Struct specifying what needs to happen if there is more content than can
/// be displayed in the generated box.
/// </summary>
internal struct OverflowMode : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<OverflowMode>
{
    /// <summary>
    /// Name of keyword used to represent this value.
    /// </summary>
    public const string Name = "overflow";

    /// <summary>
    /// Enum value that tells what to do with overflow case.
    /// </summary>
    private readonly byte value;

    /// <summary>
    /// Initializes a new instance of the <see cref="OverflowMode"/> struct.
    /// </summary>
    /// <param name="value">The mode value.</param>
    private OverflowMode(byte value)
    {
        // Values 0–6 match the static instances below. GetKeyword throws for any other value.
        this.value = value;
    }

    /// <summary>
    /// The default overflow mode.
    /// </summary>
    public static readonly OverflowMode Default = new OverflowMode(0);

    /// <summary>
    /// The scroll overflow mode.
    /// </summary>
    public static readonly OverflowMode Scroll = new OverflowMode(1);

    /// <summary>
    /// The clip overflow mode.
    /// </summary>
    public static readonly OverflowMode Clip = new OverflowMode(2);

    /// <summary>
    /// The visible overflow mode.
    /// </summary>
    public static readonly OverflowMode Visible = new OverflowMode(3);

    /// <summary>
    /// The hidden overflow mode. Applied to container box.
    /// </summary>
    public static readonly OverflowMode Hidden = new OverflowMode(4);

    /// <summary>
    /// The auto overflow mode. Applied to container box.
    /// </summary>
    public static readonly OverflowMode Auto = new OverflowMode(5);

    /// <summary>
    /// The inherited overflow mode. Applied to container box.
    /// </summary>
    public static readonly OverflowMode Inherit = new OverflowMode(6);

    public string GetNameText()
    {
        return StringResolver.GetString(-1069137310);
    }

    /// <summary>
    /// The value is always reported as not serializable, even though Serialize methods exist below.
    /// </summary>
    public bool IsSerializable() => false;

    public ValueKind GetValueKind() => ValueKind.Keyword;

    /// <summary>
    /// Gets a value indicating whether this value is default one.
    /// </summary>
    /// <value><c>true</c> if this value is default one; otherwise, <c>false</c>.</value>
    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this mode is applied to a container box.
    /// </summary>
    /// <returns><c>true</c> for container box modes; otherwise, <c>false</c>.</returns>
    public bool AppliesToContainer()
    {
        // Example: Hidden (4) and Inherit (6) give true, and Visible (3) gives false.
        return value >= 4 && value <= 6;
    }

    /// <summary>
    /// Gets the keyword that represents this mode.
    /// </summary>
    /// <returns>The keyword.</returns>
    public string GetKeyword()
    {
        switch (value)
        {
            case 0:
                return StringResolver.GetString(-1069105167);

            case 1:
                return StringResolver.GetString(-1069105277);

            case 2:
                return StringResolver.GetString(-1069105250);

            case 3:
                return StringResolver.GetString(-1069072309);

            case 4:
                return StringResolver.GetString(-1069031508);

            case 5:
                return StringResolver.GetString(-1069031580);

            case 6:
                return StringResolver.GetString(-1069031620);

            default:
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), value));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069137310), GetKeyword(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069137310), GetKeyword(), options, writer);
    }

    /// <summary>
    /// Tests whether two values are identical.
    /// </summary>
    /// <param name="other">The other value.</param>
    /// <returns>True if identical, false otherwise.</returns>
    public bool Equals(OverflowMode other)
    {
        return value == other.value;
    }

    /// <summary>
    /// The interface comparison goes through the object override, so any value that is not an
    /// OverflowMode compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Tests whether two values are identical.
    /// </summary>
    /// <param name="other">The other value.</param>
    /// <returns>True if identical, false otherwise.</returns>
    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        return other is OverflowMode && Equals((OverflowMode)other);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // The hash uses only the byte value, so it stays consistent with Equals.
        return value.GetHashCode();
    }

    /// <summary>
    /// Overrides equality operator for current type.
    /// </summary>
    /// <param name="left">First type to compare.</param>
    /// <param name="right">Second type to compare.</param>
    /// <returns>Returns true if values are equal. False otherwise.</returns>
    public static bool operator ==(OverflowMode left, OverflowMode right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Overrides inequality operator for current type.
    /// </summary>
    /// <param name="left">First type to compare.</param>
    /// <param name="right">Second type to compare.</param>
    /// <returns>Returns true if values are not equal. False otherwise.</returns>
    public static bool operator !=(OverflowMode left, OverflowMode right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Generates a value based on the given keyword.
    /// </summary>
    /// <param name="keyword">The keyword.</param>
    /// <returns>
    /// The value, or null if input was not valid for this property.
    /// </returns>
    public static OverflowMode? TryFromKeyword(string keyword)
    {
        if (StringResolver.GetString(-1069105167).Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Default;
        }

        if (StringResolver.GetString(-1069072309).Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Visible;
        }

        if (StringResolver.GetString(-1069105277).Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Scroll;
        }

        if (StringResolver.GetString(-1069105250).Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Clip;
        }

        if (Hidden.GetKeyword().Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Hidden;
        }

        if (Auto.GetKeyword().Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Auto;
        }

        if (Inherit.GetKeyword().Equals(keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Inherit;
        }

        return null;
    }
}
