using System;

/// <summary>
/// CSS `background-color` property value.
/// </summary>
internal struct BackgroundColorValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BackgroundColorValue>
{
    /// <summary>
    /// Represents the corresponding CSS property's name.
    /// </summary>
    public const string Name = "background-color";

    /// <summary>
    /// Internal type of CSS property value instance
    /// </summary>
    private readonly byte instance;

    /// <summary>
    /// Internally stored `color` value of the property
    /// </summary>
    private readonly PackedColor color;

    /// <summary>
    /// Initializes a new instance of the <see cref="BackgroundColorValue"/> struct.
    /// </summary>
    /// <param name="instance">Internal type of property's value</param>
    private BackgroundColorValue(byte instance)
    {
        this.instance = instance;
        // Keyword instances carry an empty color, so equality and hashing compare only the
        // instance byte.
        this.color = PackedColor.NamedColors.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BackgroundColorValue"/> struct.
    /// </summary>
    /// <param name="color">`color` value of the property</param>
    private BackgroundColorValue(PackedColor color)
    {
        this.instance = 0;
        this.color = color;
    }

    /// <summary>
    /// Represents the CSS property's value with an empty color.
    /// </summary>
    public static readonly BackgroundColorValue Specified = new BackgroundColorValue(0);

    /// <summary>
    /// Represents the CSS property's `initial` value.
    /// </summary>
    public static readonly BackgroundColorValue Initial = new BackgroundColorValue(1);

    /// <summary>
    /// Represents the CSS property's `inherit` value.
    /// </summary>
    public static readonly BackgroundColorValue Inherit = new BackgroundColorValue(2);

    /// <summary>
    /// Represents a predefined keyword value of the property.
    /// </summary>
    public static readonly BackgroundColorValue Transparent = new BackgroundColorValue(3);

    /// <summary>
    /// Represents a predefined keyword value of the property.
    /// </summary>
    public static readonly BackgroundColorValue CurrentColor = new BackgroundColorValue(4);

    public string PropertyName => "background-color";

    public bool IsSerializable => false;

    public ValueKind Category => ValueKind.Color;

    /// <summary>
    /// Only instance 0 can be default, and only when its color is default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            if (instance == 0)
            {
                return color.IsDefault;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Instance 1 is not counted as a keyword, though Text writes it as a keyword word.
    /// </summary>
    public bool IsKeyword => this.instance >= 2 && this.instance <= 4;

    /// <summary>
    /// Returns the color value of the property.
    /// </summary>
    /// <returns>Color value</returns>
    /// <exception cref="InvalidOperationException">Thrown if value is a keyword</exception>
    public PackedColor GetColor()
    {
        // Only instance 0 carries a color; every keyword instance throws.
        if (this.instance == 0)
        {
            return this.color;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069117999));
    }

    public string Text
    {
        get
        {
            // A default color is written as transparent, an opaque one as rgb(...) and any other
            // as rgba(...).
            switch (this.instance)
            {
                case 0:
                    if (this.color.IsDefault)
                    {
                        return "transparent";
                    }

                    if (this.color.IsOpaque())
                    {
                        return this.color.ToRgbString();
                    }

                    return this.color.ToRgbaString();
                case 1: return "initial";
                case 2: return "inherit";
                case 3: return "transparent";
                case 4: return "currentcolor";
                // Any instance byte outside 0 to 4 throws here and in the serialization methods
                // that use Text.
                default: throw new InvalidOperationException($"{nameof(instance)} = {this.instance}");
            }
        }
    }

    /// <summary>
    /// Converts the property value to a <see cref="System.String" /> using the specified serialization options.
    /// </summary>
    /// <param name="serializer">Serialization options</param>
    /// <returns>The value represented as a string.</returns>
    public string Serialize(ISerializationOptions serializer)
    {
        return MarkupWriter.SerializeAttribute("background-color", this.Text, serializer);
    }

    /// <summary>
    /// Writes the property value using the specified serialization options.
    /// </summary>
    /// <param name="serializer">Serialization options</param>
    /// <param name="writer">The output.</param>
    public void SerializeTo(ISerializationOptions serializer, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute("background-color", this.Text, serializer, writer);
    }

    public bool Equals(BackgroundColorValue other)
    {
        return this.instance == other.instance && this.color == other.color;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Boxes this value and goes through the object overload, so only another
        // BackgroundColorValue compares equal.
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is BackgroundColorValue && this.Equals((BackgroundColorValue)obj);
    }

    public override int GetHashCode()
    {
        // The instance is multiplied by 397 before the XOR so that the instance and color values
        // spread differently in the hash.
        return (this.instance.GetHashCode() * 397) ^ this.color.GetHashCode();
    }

    public static bool operator ==(BackgroundColorValue left, BackgroundColorValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BackgroundColorValue left, BackgroundColorValue right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Creates the property value from a color.
    /// </summary>
    /// <param name="color">Color value</param>
    /// <returns> <see cref="BackgroundColorValue"/> instance</returns>
    public static BackgroundColorValue FromColor(PackedColor color)
    {
        return new BackgroundColorValue(color);
    }
}
