/*
 * Represents the font-style property as one byte held by six fixed instances, turns that byte into
 * a keyword for serialization and a keyword back into an instance, and compares instances by the
 * byte alone. Serialize and SerializeTo both hand the property name and GetKeyword's result to
 * MarkupWriter.
 */
using System;

internal struct FontStyle2 : IEquatable<FontStyle2>, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    public const string Name = "font-style";

    /// <summary>
    /// Only the private constructor sets it, and only the six static fields call that constructor,
    /// so it holds 0 to 5.
    /// </summary>
    private readonly byte _value;

    private FontStyle2(byte value) => _value = value;

    public static readonly FontStyle2 Initial = new FontStyle2(0);

    public static readonly FontStyle2 Normal = new FontStyle2(1);

    public static readonly FontStyle2 Italic = new FontStyle2(2);

    public static readonly FontStyle2 Oblique = new FontStyle2(3);

    public static readonly FontStyle2 Inherit = new FontStyle2(4);

    public static readonly FontStyle2 Custom = new FontStyle2(5);

    public string GetPropertyName() => Name;

    public bool IsSerializable() => true;

    public ValueKind GetValueKind() => ValueKind.Keyword;

    public bool IsDefault => _value == 0;

    /// <summary>
    /// True for bytes 3, 4 and 5, whose keywords are "left", "right" and "mixed".
    /// </summary>
    public bool IsNonStandard() => _value >= 3 && _value <= 5;

    /// <summary>
    /// Maps by byte, not by field name: Initial (0) gives "normal", Normal (1) gives "italic",
    /// Italic (2) gives "oblique".
    /// </summary>
    public string GetKeyword()
    {
        switch (_value)
        {
            case 0:
                {
                    return "normal";
                }

            case 1:
                {
                    return "italic";
                }

            case 2:
                {
                    return "oblique";
                }

            case 3:
                {
                    return "left";
                }

            case 4:
                {
                    return "right";
                }

            case 5:
                {
                    return "mixed";
                }

            default:
                {
                    throw new InvalidOperationException(string.Format("Internal value {0} has not translation to string.", _value));
                }
        }
    }

    public string Serialize(ISerializationOptions notes) => MarkupWriter.SerializeAttribute(Name, this.GetKeyword(), notes);

    public void SerializeTo(ISerializationOptions notes, System.IO.TextWriter writer) => MarkupWriter.WriteAttribute(Name, this.GetKeyword(), notes, writer);

    public bool Equals(FontStyle2 other) => _value == other._value;

    /// <summary>
    /// Goes through Equals(object), so only a FontStyle2 with the same byte is equal; any other
    /// IOptionalValue type gives false.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object)other);

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is FontStyle2 && this.Equals((FontStyle2)obj);
    }

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(FontStyle2 a, FontStyle2 b) => a.Equals(b);

    public static bool operator !=(FontStyle2 a, FontStyle2 b) => a.Equals(b) == false;

    /// <summary>
    /// Creates a font-style keyword from the specified name.
    /// </summary>
    /// <param name="keyword">Name of the keyword to create.</param>
    /// <returns>
    /// The created instance or null if no such nameditem exists.
    /// </returns>
    public static FontStyle2? TryFromKeyword(string keyword)
    {
        // Matches ignoring case and returns the instance whose byte GetKeyword turns back into
        // that word, so "ITALIC" yields the byte-1 instance, which serializes as "italic"; the
        // keywords of bytes 3 to 5 give null.
        if ("normal".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Initial;
        }

        if ("italic".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Normal;
        }

        if ("oblique".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Italic;
        }

        return null;
    }
}
