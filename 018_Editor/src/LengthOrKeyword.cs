using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// A CSS value that is either a length or a keyword.
/// </summary>
internal struct LengthOrKeyword : ICssValue, IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<LengthOrKeyword>
{
    /// <summary>
    /// Name of this property.
    /// </summary>
    public const string Name = "right";

    /// <summary>
    /// Discriminator of the value.
    /// </summary>
    private readonly byte choice;

    /// <summary>
    /// Custom length.
    /// </summary>
    private readonly Length angle;

    /// <summary>
    /// Keyword choices carry no length; the unitless zero keeps equality and hashing stable across
    /// keyword instances.
    /// </summary>
    private LengthOrKeyword(byte choice)
    {
        this.choice = choice;
        angle = Length.UnitlessZero;
    }

    private LengthOrKeyword(Length angle)
    {
        // Discriminator 1 is reserved for a held length; keywords use 0 and 2 to 4.
        choice = 1;
        this.angle = angle;
    }

    /// <summary>
    /// Instances of choices.
    /// </summary>
    public static readonly LengthOrKeyword Unset = new LengthOrKeyword(0);

    /// <summary>
    /// Discriminators: 0 is unset, 1 is a length, 2 to 4 are the keywords below.
    /// </summary>
    public static readonly LengthOrKeyword Auto = new LengthOrKeyword(2);

    public static readonly LengthOrKeyword Center = new LengthOrKeyword(3);

    public static readonly LengthOrKeyword Stretch = new LengthOrKeyword(4);

    public string GetPropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.LengthOrKeyword;
    }

    /// <summary>
    /// Gets a value indicating whether this is the default value.
    /// </summary>
    public bool IsDefault
    {
        get { return choice == 0; }
    }

    /// <summary>
    /// Gets a value indicating whether this is a keyword.
    /// </summary>
    public bool IsKeyword()
    {
        // Unset (0) and length (1) are not keywords; only 2, 3 and 4 count.
        return choice > 1 && choice <= 4;
    }

    /// <summary>
    /// Gets a value indicating whether this holds a length.
    /// </summary>
    public bool HasLength()
    {
        return choice == 1;
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    public Length AsLength()
    {
        // Throws for every keyword and for unset, so callers should check HasLength first.
        if (HasLength())
            return angle;
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Gets this keyword.
    /// </summary>
    public string GetKeyword()
    {
        // The discriminator maps to serialized text here, so adding a choice needs a case here and
        // in IsKeyword.
        switch (choice)
        {
            case 0:
                return "to Bottom";
            case 1:
                return angle.SerializeDefault();
            case 2:
                return "to Top";
            case 3:
                return "to Right";
            case 4:
                return "to Left";
            default:
                throw new System.InvalidOperationException(
                    string.Format("Unknown discriminator {0}.", choice));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetKeyword(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, GetKeyword(), options, writer);
    }

    public bool Equals(LengthOrKeyword other)
    {
        // The length takes part in equality, so two length choices with different lengths are
        // unequal.
        return choice == other.choice && angle == other.angle;
    }

    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is LengthOrKeyword && Equals((LengthOrKeyword)obj);
    }

    public override int GetHashCode()
    {
        // The shifted discriminator hash keeps the same length under different choices from
        // colliding.
        return choice.GetHashCode() * 397 ^ angle.GetHashCode();
    }

    public static bool operator ==(LengthOrKeyword left, LengthOrKeyword right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(LengthOrKeyword left, LengthOrKeyword right)
    {
        return !left.Equals(right);
    }

    public static LengthOrKeyword FromLength(Length length)
    {
        // A length with an undefined unit is rejected, so every length choice has a concrete unit.
        if (length.UnitType == Length.Unit.Undefined)
        {
            throw new System.ArgumentOutOfRangeException(nameof(length));
        }

        return new LengthOrKeyword(length);
    }
}
