using System;

/// <summary>
/// Represents the style of a text decoration.
/// </summary>
internal struct TextDecorationStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TextDecorationStyle> {
    /// <summary>
    /// Represents the unmodified name the text-decoration-style type has.
    /// </summary>
    public const string Name = "text-decoration-style";

    /// <summary>
    /// Values 0..4 are line styles and 5..7 are the universal keywords; no other value can be built
    /// through the shown members.
    /// </summary>
    readonly byte _value;

    TextDecorationStyle(byte value) {
        _value = value;
    }

    /// <summary>
    /// Represents a single solid line.
    /// </summary>
    public static readonly TextDecorationStyle Solid = new TextDecorationStyle(0);

    /// <summary>
    /// Represents two solid parallel lines.
    /// </summary>
    public static readonly TextDecorationStyle Double = new TextDecorationStyle(1);

    /// <summary>
    /// Represents a series of dots.
    /// </summary>
    public static readonly TextDecorationStyle Dotted = new TextDecorationStyle(2);

    /// <summary>
    /// Represents a series of short dashes.
    /// </summary>
    public static readonly TextDecorationStyle Dashed = new TextDecorationStyle(3);

    /// <summary>
    /// Represents a single wavy line.
    /// </summary>
    public static readonly TextDecorationStyle Wavy = new TextDecorationStyle(4);

    /// <summary>
    /// Represents the inherit keyword.
    /// </summary>
    public static readonly TextDecorationStyle Inherit = new TextDecorationStyle(5);

    /// <summary>
    /// Represents the initial keyword.
    /// </summary>
    public static readonly TextDecorationStyle Initial = new TextDecorationStyle(6);

    /// <summary>
    /// Represents the unset keyword.
    /// </summary>
    public static readonly TextDecorationStyle Unset = new TextDecorationStyle(7);

    /// <summary>
    /// Returns the unmodified name the text-decoration-style type has as a string.
    /// To serialize the value for use in CSS, use Serialize() instead.
    /// </summary>
    public string Keyword => StringResolver.bsm(-1069136764);

    /// <summary>
    /// Returns whether the instance is considered serializable.
    /// </summary>
    public bool IsSerializable => false;

    /// <summary>
    /// Returns the type of value the instance represents.
    /// </summary>
    public ValueKind ValueType => ValueKind.Initial;

    /// <summary>
    /// Returns the CSS representation of the rule.
    /// </summary>
    /// <returns>A string representation of the rule.</returns>
    public string InlineCode {
        // Each case must stay in step with the static members and with TryFromKeyword; a value
        // outside 0..7 throws instead of emitting CSS.
        get => 
            _value switch {
                0 => StringResolver.bsm(-1069109347),
                1 => StringResolver.bsm(-1069109335),
                2 => StringResolver.bsm(-1069109340),
                3 => StringResolver.bsm(-1069109321),
                4 => StringResolver.bsm(-1069109438),
                5 => StringResolver.bsm(-1069031508),
                6 => StringResolver.bsm(-1069031580),
                7 => StringResolver.bsm(-1069031620),
                _ => throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), _value))
            };
    }

    /// <summary>
    /// Gets whether the value is considered the default for the value it is used for.
    /// </summary>
    public bool IsDefault => _value == 0;

    /// <summary>
    /// Gets whether the value is one of the universal keywords (inherit, initial, unset).
    /// </summary>
    public bool IsUniversalValue => _value >= 5 && _value <= 7;

    /// <summary>
    /// Returns a CSS property string with the representation of the rule and the property name.
    /// </summary>
    /// <returns>A string representation of the rule prefixed with the rule's type.</returns>
    public string Serialize(ISerializationOptions options) {
        // Uses the same name key as Keyword so the property name and the value are written
        // together.
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069136764), InlineCode, options);
    }

    /// <summary>
    /// Writes a CSS property-declaration representation of the rule to the <see cref="System.IO.TextWriter"/> instance.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter destination) {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069136764), InlineCode, options, destination);
    }

    /// <summary>
    /// Returns a boolean result indicating whether the current instance is equal to the specified <see cref="TextDecorationStyle"/> rule.
    /// </summary>
    /// <param name="other">The <see cref="TextDecorationStyle"/> to compare with.</param>
    /// <returns>True if the current instance is equal to the other instance; otherwise false.</returns>
    public bool Equals(TextDecorationStyle other) => _value == other._value;

    /// <summary>
    /// Routes through Equals(object), so an IOptionalValue that is not a TextDecorationStyle
    /// compares unequal, and a null compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals((object)other);

    /// <summary>
    /// Returns a boolean result indicating whether the current instance is equal to the specified <see cref="object"/>.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with.</param>
    /// <returns>True if the current instance is equal to the other instance; otherwise false.</returns>
    public override bool Equals(object obj) {
        if (object.ReferenceEquals(obj, null))
            return false;

        return obj is TextDecorationStyle && Equals((TextDecorationStyle)obj);
    }

    /// <summary>
    /// Returns a hash code of the current instance.
    /// </summary>
    /// <returns>Returns a hash code of the current instance.</returns>
    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(TextDecorationStyle first, TextDecorationStyle second) {
        return first.Equals(second);
    }

    public static bool operator !=(TextDecorationStyle first, TextDecorationStyle second) {
        return !first.Equals(second);
    }

    /// <summary>
    /// Only the five line styles are recognised; inherit, initial and unset are never returned
    /// here, and an unmatched or null keyword yields null.
    /// </summary>
    public static TextDecorationStyle? TryFromKeyword(string keyword) {
        // Keywords match case-insensitively with ordinal rules, so the result does not depend on
        // the current culture.
        if (StringResolver.bsm(-1069109347).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Solid;

        if (StringResolver.bsm(-1069109335).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Double;

        if (StringResolver.bsm(-1069109340).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Dotted;

        if (StringResolver.bsm(-1069109321).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Dashed;

        if (StringResolver.bsm(-1069109438).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Wavy;

        return null;
    }
}
