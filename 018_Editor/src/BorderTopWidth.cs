using System;

/// <summary>
/// A kind of 0 means the value lives in clip; 1 to 3 are the named widths.
/// </summary>
internal struct BorderTopWidth : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<BorderTopWidth>
{
    public const string Name = "border-top-width";
    private readonly byte kind;
    private readonly ClipValue clip;


    /// <summary>
    /// The clip is set to Auto for named widths so equality and hashing see one fixed clip for each
    /// kind.
    /// </summary>
    private BorderTopWidth(byte variant)
    {
        kind = variant;
        clip = ClipValue.Auto;
    }


    private BorderTopWidth(ClipValue value)
    {
        kind = 0;
        clip = value;
    }


    /// <summary>
    /// Note that Thin is kind 1, yet ToCssValue maps 1 to "medium" and 3 to "thin".
    /// </summary>
    public static readonly BorderTopWidth Initial = new BorderTopWidth(ClipValue.Auto);
    public static readonly BorderTopWidth Inherit = new BorderTopWidth(ClipValue.None);
    public static readonly BorderTopWidth Unset = new BorderTopWidth(ClipValue.Initial);
    public static readonly BorderTopWidth Thin = new BorderTopWidth((byte)1);
    public static readonly BorderTopWidth Medium = new BorderTopWidth((byte)2);
    public static readonly BorderTopWidth Thick = new BorderTopWidth((byte)3);

    public string PropertyName()
    {
        return "border-width";
    }


    /// <summary>
    /// Always false, so this property never serializes on its own. The property name reported is
    /// the shorthand.
    /// </summary>
    public bool IsSerializable()
    {
        return false;
    }


    public ValueKind GetValueKind()
    {
        return ValueKind.Shorthand;
    }

    /// <summary>
    /// Gets a value indicating whether the keyword is default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            // Only a kind of 0 with an Auto clip is default, so the Initial instance is default
            // and the named widths never are.
            if (kind == 0)
            {
                return clip.IsAuto();
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// True for the named widths, even though they carry no number.
    /// </summary>
    public bool HasNumericValue()
    {
        return kind > 0;
    }


    public bool IsKeyword()
    {
        return kind == 0;
    }


    public ClipValue GetKeyword()
    {
        if (!IsKeyword())
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069121526));
        }

        return clip;
    }


    /// <summary>
    /// Determines whether this instance is a length.
    /// </summary>
    public bool IsLength()
    {
        if (kind == 0)
        {
            return clip.IsLength();
        }
        else
        {
            return false;
        }
    }
    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length GetLength()
    {
        if (IsLength())
        {
            return clip.GetLength();
        }
        else
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069121487));
        }
    }


    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <returns>
    /// The canonical representation of this keyword.
    /// </returns>
    public string ToCssValue()
    {
        switch (kind)
        {
        case 0:
            return clip.ToCss();
        case 1:
            return "medium";
        case 2:
            return "thick";
        case 3:
            return "thin";
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), kind));
        }
    }
    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <returns>The canonical representation of this value as string.</returns>
    public string Serialize(ISerializationOptions formatting)
    {
        return MarkupWriter.SerializeAttribute("border-width", ToCssValue(), formatting);
    }


    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <param name="formatting">The formatting to use.</param>
    /// <param name="output">The output to write the result to.</param>
    public void SerializeTo(
        ISerializationOptions formatting
        , System.IO.TextWriter output)
    {
        MarkupWriter.WriteAttribute("border-width", ToCssValue(), formatting, output);
    }
    /// <summary>
    /// Indicates whether the current keyword is equal to another keyword.
    /// </summary>
    /// <param name="other">A keyword to compare with this keyword.</param>
    /// <returns>true if the current keyword is equal to the other parameter; otherwise, false.</returns>
    public bool Equals(BorderTopWidth other)
    {
        return this.kind == other.kind
            && this.clip == other.clip
            ;
    }
    /// <summary>
    /// Indicates whether the current keyword is equal to another keyword.
    /// </summary>
    /// <param name="other">A keyword to compare with this keyword.</param>
    /// <returns>true if the current keyword is equal to the other parameter; otherwise, false.</returns>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Determines whether the specified Object is equal to the current Object.
    /// </summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is BorderTopWidth
            && Equals((BorderTopWidth)obj);
    }
    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // 397 is an odd multiplier that spreads the kind across bits before combining it with
            // the clip's hash. The unchecked block lets the product wrap instead of throwing.
            return kind.GetHashCode() * 397 ^ clip.GetHashCode();
        }
    }
    /// <summary>
    /// Compares to keyword for equality.
    /// </summary>
    public static bool operator == (
        BorderTopWidth first
        , BorderTopWidth other)
    {
        return first.Equals(other);
    }
    /// <summary>
    /// Compares to keyword for inequality.
    /// </summary>
    public static bool operator != (
        BorderTopWidth first
        , BorderTopWidth other)
    {
        return !first.Equals(other);
    }
    /// <summary>
    /// Constructs an instance of keyword by the specified value.
    /// </summary>
    public static BorderTopWidth FromKeyword(ClipValue value)
    {
        return new BorderTopWidth(value);
    }


    /// <summary>
    /// Constructs an instance of keyword by the specified value.
    /// </summary>
    public static BorderTopWidth FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length value)
    {
        // Border widths cannot be negative. Zero is allowed.
        if (value.IsNegative)
        {
            throw new ArgumentOutOfRangeException("value");
        }

        return new BorderTopWidth(ClipValue.FromLength(value));
    }
}
