using System;
using System.ComponentModel;
using System.IO;


/// <summary>
/// Represents the values (also known as keywords) of the CSS property
/// justify-content from the CSS Box Alignment Module.
/// </summary>
internal struct JustifyContentValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<JustifyContentValue>
{
    /// <summary>
    /// The name of the CSS property.
    /// </summary>
    public const string Name = "justify-content";

    /// <summary>
    /// The flags byte encodes the value. Values 0 to 3 are plain keywords. Low bits 4 mark a
    /// distribution value, with the distribution in the bits from 3 up. Low bits 5 mark a combined
    /// value, with the position in bits 3 to 5 and the overflow safety in bits 6 to 7.
    /// </summary>
    private readonly byte flags;

    private JustifyContentValue(byte flags)
    {
        this.flags = flags;
    }

    /// <summary>
    /// The default value of the
    /// <see cref="T:JustifyContentValue" /> structure.
    /// </summary>
    public static readonly JustifyContentValue Initial = new JustifyContentValue(0);

    public static readonly JustifyContentValue Keyword1 = new JustifyContentValue(1);

    public static readonly JustifyContentValue Keyword2 = new JustifyContentValue(2);

    public static readonly JustifyContentValue Keyword3 = new JustifyContentValue(3);

    /// <summary>
    /// Gets the name of the CSS property.
    /// </summary>
    public string GetPropertyName()
    {
        return StringResolver.GetString(-1069108166);
    }

    /// <summary>
    /// Always false, whatever the flags.
    /// </summary>
    public bool IsSerializable()
    {
        return false;
    }

    /// <summary>
    /// Always Initial, whatever the flags.
    /// </summary>
    public ValueKind GetValueKind()
    {
        return ValueKind.Initial;
    }

    /// <summary>
    /// Gets a value indicating whether this instance of the structure of
    /// this type is default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return this.flags == 0;
        }
    }

    /// <summary>
    /// Determines whether the value is any valid.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the specified value is valid; otherwise,
    /// <c>false</c>.
    /// </returns>
    public bool IsValid()
    {
        // The plain keywords 1 to 3, distribution values and combined values count as valid;
        // Initial returns false.
        return (this.flags >= 1 && this.flags <= 3) || this.IsDistribution() || this.IsCombined();
    }

    /// <summary>
    /// Checks whether the value of this instance of the structure of
    /// this type is keyword CSS spacing.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the value of this instance of the structure of
    /// this type is keyword CSS spacing; otherwise,
    /// <c>false</c>.
    /// </returns>
    private bool IsDistribution()
    {
        return (this.flags & 7) == 4;
    }

    /// <summary>
    /// Checks whether the value of this instance of the structure of
    /// this type is combined.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the value of this instance of the structure of
    /// this type is combined; otherwise,
    /// <c>false</c>.
    /// </returns>
    private bool IsCombined()
    {
        return (this.flags & 7) == 5;
    }

    /// <summary>
    /// Return CSS-compliant, culture invariant text of the structure
    /// of this type.
    /// </summary>
    /// <returns>
    /// CSS-compliant, culture invariant string of the structure of
    /// this type.
    /// </returns>
    public string GetCssValue()
    {
        // Any value that is neither plain, distribution nor combined throws here.
        switch (this.flags)
        {
            case 0:
                return StringResolver.GetString(-1069146214);
            case 1:
                return StringResolver.GetString(-1069031508);
            case 2:
                return StringResolver.GetString(-1069031580);
            case 3:
                return StringResolver.GetString(-1069031620);
            default:
                if (this.IsDistribution())
                {
                    // For example, a flags value of 20 (binary 10100) decodes as distribution 2,
                    // because 20 >> 3 = 2.
                    switch ((ContentDistribution)(this.flags >> 3))
                    {
                        case ContentDistribution.SpaceBetween:
                            return StringResolver.GetString(-1069107252);
                        case ContentDistribution.SpaceAround:
                            return StringResolver.GetString(-1069107248);
                        case ContentDistribution.SpaceEvenly:
                            return StringResolver.GetString(-1069107227);
                        case ContentDistribution.Stretch:
                            return StringResolver.GetString(-1069119302);
                        default:
                            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069107318), (this.flags >> 3).ToString()));
                    }
                }
                else if (this.IsCombined())
                {
                    // The overflow safety needs no mask because the byte has only two bits above
                    // bit 5.
                    byte overflowValue = (byte)(this.flags >> 6);
                    OverflowSafety overflow = (OverflowSafety)overflowValue;
                    // Masking with 56 keeps bits 3 to 5, so the overflow bits are not read as part
                    // of the position.
                    byte positionValue = (byte)((this.flags & 56) >> 3);
                    JustifyContent position = (JustifyContent)positionValue;
                    string text;
                    switch (overflow)
                    {
                        case OverflowSafety.None:
                            // With no overflow safety the text is the position keyword alone;
                            // otherwise the position is appended to the safety text.
                            text = string.Empty;
                            break;
                        case OverflowSafety.Safe:
                            text = StringResolver.GetString(-1069118508);
                            break;
                        case OverflowSafety.Unsafe:
                            text = StringResolver.GetString(-1069118496);
                            break;
                        default:
                            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069118478), overflowValue.ToString()));
                    }
                    switch (position)
                    {
                        case JustifyContent.Center:
                            text += StringResolver.GetString(-1069048349);
                            break;
                        case JustifyContent.Start:
                            text += StringResolver.GetString(-1069118614);
                            break;
                        case JustifyContent.End:
                            text += StringResolver.GetString(-1069118618);
                            break;
                        case JustifyContent.FlexStart:
                            text += StringResolver.GetString(-1069118692);
                            break;
                        case JustifyContent.FlexEnd:
                            text += StringResolver.GetString(-1069118685);
                            break;
                        case JustifyContent.Left:
                            text += StringResolver.GetString(-1069068612);
                            break;
                        case JustifyContent.Right:
                            text += StringResolver.GetString(-1069068648);
                            break;
                        default:
                            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069107353), positionValue.ToString()));
                    }
                    return text;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), this.flags));
                }
        }
    }

    /// <summary>
    /// Return text of the structure of this type or its culture invariant
    /// CSS-compliant.
    /// </summary>
    /// <returns>
    /// String of the structure of this type.
    /// </returns>
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069108166), this.GetCssValue(), options);
    }

    /// <summary>
    /// Append CSS-compliant, culture invariant text of the structure of
    /// this type to the text writer.
    /// </summary>
    /// <param name="writer">
    ///  A text writer to append to.
    /// </param>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069108166), this.GetCssValue(), options, writer);
    }

    /// <summary>
    /// Boxing the argument makes every overload, the interface one included, compare only the
    /// flags; other types return false.
    /// </summary>
    private static bool AreEqual(JustifyContentValue value, object other)
    {
        if (other == null || !(other is JustifyContentValue))
        {
            return false;
        }
        return value.flags == ((JustifyContentValue)other).flags;
    }

    public static bool operator ==(JustifyContentValue left, JustifyContentValue right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(JustifyContentValue left, JustifyContentValue right)
    {
        return !AreEqual(left, right);
    }

    public bool Equals(JustifyContentValue other)
    {
        return AreEqual(this, other);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object other)
    {
        return AreEqual(this, other);
    }

    public override int GetHashCode()
    {
        return this.flags.GetHashCode();
    }

    /// <summary>
    /// Creates an instance of <see cref="T:JustifyContentValue" />
    /// structure from a value of enumeration
    /// <see cref="T:ContentDistribution" />
    /// taken from CSS Box Alignment Module.
    /// </summary>
    /// <param name="distribution">
    /// The value from the
    /// <see cref="T:ContentDistribution" />
    /// enumeration.
    /// </param>
    /// <returns>
    /// An instance of <see cref="T:JustifyContentValue" />
    /// structure, being constructed on the basis of the given
    /// value <paramref name="distribution" />.
    /// </returns>
    public static JustifyContentValue FromDistribution(ContentDistribution distribution)
    {
        // Undefined enum values are rejected before packing, so they cannot spill into other bits.
        if (!Enum.IsDefined(typeof(ContentDistribution), distribution))
        {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.GetString(-1069107496), (int)distribution, ((object)distribution).GetType());
        }
        // For example, distribution 3 gives 3 << 3 | 4 = 28.
        return new JustifyContentValue((byte)((byte)distribution << 3 | 4));
    }

    /// <summary>
    /// Creates an instance of <see cref="T:JustifyContentValue" />
    /// structure from two values: the first one is
    /// <see cref="T:OverflowSafety" />
    /// and the second one is
    /// <see cref="T:JustifyContent" />.
    /// </summary>
    /// <param name="overflow">
    /// The value from the
    /// <see cref="T:OverflowSafety" />
    /// enumeration.
    /// </param>
    /// <param name="position">
    /// The value from the
    /// <see cref="T:JustifyContent" />
    /// enumeration.
    /// </param>
    /// <returns>
    /// An instance of <see cref="T:JustifyContentValue" />
    /// structure, being constructed on the basis of the given
    /// values <paramref name="overflow" /> and
    /// <paramref name="position" />.
    /// </returns>
    public static JustifyContentValue FromAlignment(OverflowSafety overflow, JustifyContent position)
    {
        if (!Enum.IsDefined(typeof(OverflowSafety), overflow))
        {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.GetString(-1069118791), (int)overflow, ((object)overflow).GetType());
        }
        if (!Enum.IsDefined(typeof(JustifyContent), position))
        {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.GetString(-1069107482), (int)position, ((object)position).GetType());
        }
        // For example, overflow 1 with position 2 gives 64 | 16 | 5 = 85; positions must fit in
        // three bits and overflow values in two.
        return new JustifyContentValue((byte)((byte)overflow << 6 | (byte)position << 3 | 5));
    }
}
