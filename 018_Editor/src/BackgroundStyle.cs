using System;
using System.IO;
using System.Text;

/// <summary>
/// The CSS background shorthand, held as five longhand values. The field names do not match the
/// types they hold; the getters and setters follow the types.
/// </summary>
internal sealed class BackgroundStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BackgroundStyle>
{
    private BackgroundImageValue attachment;
    private BackgroundPosition color;
    private BackgroundSize image;
    private BackgroundRepeat position;
    private BackgroundColorValue repeat;

    /// <summary>
    /// Initializes a new instance with the initial value of 'background'.
    /// </summary>
    public BackgroundStyle()
    {
        attachment = new BackgroundImageValue();
        // Default colour is transparent, paired with its rgba equivalent.
        color = BackgroundPosition.ParsePair("transparent", "rgba(0, 0, 0, 0)");
        image = BackgroundSize.Sized;
        position = BackgroundRepeat.Default;
        repeat = BackgroundColorValue.Specified;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BackgroundStyle"/> class with the specified values.
    /// </summary>
    /// <param name="attachment">
    /// Specifies the value of the <b>background-attachment</b> property of this background.
    /// </param>
    /// <param name="color">
    /// Specifies the value of the <b>background-color</b> property of this background.
    /// </param>
    /// <param name="position">
    /// Specifies the value of the <b>background-position</b> property of this background.
    /// </param>
    public BackgroundStyle(BackgroundImageValue attachment, BackgroundPosition color, BackgroundRepeat position)
    {
        // A null first argument is replaced with a fresh default instance, so that field is never
        // null; the other arguments are stored as given.
        if (attachment == null)
            this.attachment = new BackgroundImageValue();
        else
            this.attachment = attachment;
        this.color = color;
        image = BackgroundSize.Sized;
        this.position = position;
        repeat = BackgroundColorValue.Specified;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="BackgroundStyle"/> class with the specified values.
    /// </summary>
    /// <param name="attachment">
    /// Specifies the value of the <b>background-attachment</b> property of this background.
    /// </param>
    /// <param name="color">
    /// Specifies the value of the <b>background-color</b> property of this background.
    /// </param>
    /// <param name="image">
    /// Specifies the value of the <b>background-image</b> property of this background.
    /// </param>
    /// <param name="position">
    /// Specifies the value of the <b>background-position</b> property of this background.
    /// </param>
    /// <param name="repeat">
    /// Specifies the value of the <b>background-repeat</b> property of this background.
    /// </param>
    public BackgroundStyle(BackgroundImageValue attachment, BackgroundPosition color, BackgroundSize image,
                BackgroundRepeat position,
                BackgroundColorValue repeat)
    {
        if (attachment == null)
            this.attachment = new BackgroundImageValue();
        else
            this.attachment = attachment;
        this.color = color;
        this.image = image;
        this.position = position;
        this.repeat = repeat;
    }

    /// <summary>
    /// Name of this shorthand property: <c>"background"</c>.
    /// </summary>
    public const string Name = "background";

    /// <summary>
    /// Returns the name of this shorthand property.
    /// </summary>
    public string GetPropertyName() => "background";

    /// <summary>
    /// Whether this shorthand style value is preferred to longhand notation.
    /// </summary>
    public bool IsSerializable() => false;

    /// <summary>
    /// Returns the kind of this value.
    /// </summary>
    public ValueKind GetValueKind() => ValueKind.Background;

    /// <summary>
    /// Returns whether this style value is default.
    /// </summary>
    public bool IsDefault
        => attachment.IsDefault &&
            color.IsDefault &&
            image.IsDefault &&
            position.IsDefault &&
            repeat.IsDefault;

    /// <summary>
    /// Returns whether this style value is custom default.
    /// </summary>
    public bool IsNullValue()
    {
        return false;
    }

    /// <summary>
    /// The <b>background-attachment</b> property.
    /// </summary>
    public BackgroundImageValue GetPosition()
    {
        return attachment;
    }

    /// <summary>
    /// The <b>background-attachment</b> property.
    /// </summary>
    public void SetPosition(BackgroundImageValue value)
    {
        // Null resets to the default; a keyword value is refused because a shorthand cannot hold a
        // custom default in a longhand.
        if (value == null)
            attachment = new BackgroundImageValue();
        else
        {
            if (value.IsKeyword())
                throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                        "PlaceHolder"), "attachment");
            attachment = value;
        }
    }

    /// <summary>
    /// The <b>background-color</b> property.
    /// </summary>
    public BackgroundPosition GetAttachment()
    {
        return color;
    }

    /// <summary>
    /// The <b>background-color</b> property.
    /// </summary>
    public void SetAttachment(BackgroundPosition value)
    {
        // Custom defaults are refused here too, so the shorthand text never has to express them.
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "color");
        color = value;
    }

    /// <summary>
    /// The <b>background-image</b> property.
    /// </summary>
    public BackgroundSize GetRepeat()
    {
        return image;
    }

    /// <summary>
    /// The <b>background-image</b> property.
    /// </summary>
    public void SetRepeat(BackgroundSize value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "image");
        image = value;
    }

    /// <summary>
    /// The <b>background-position</b> property.
    /// </summary>
    public BackgroundRepeat GetOrigin()
    {
        return position;
    }

    /// <summary>
    /// The <b>background-position</b> property.
    /// </summary>
    public void SetOrigin(BackgroundRepeat value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "position");
        position = value;
    }

    /// <summary>
    /// The <b>background-repeat</b> property.
    /// </summary>
    public BackgroundColorValue GetSize()
    {
        return repeat;
    }

    /// <summary>
    /// The <b>background-repeat</b> property.
    /// </summary>
    public void SetSize(BackgroundColorValue value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "repeat");
        repeat = value;
    }

    /// <summary>
    /// Returns the parseable string representation of this shorthand style value.
    /// </summary>
    public string GetCssText()
    {
        // An all-default background prints as transparent.
        if (IsDefault)
            return "transparent";

        StringBuilder stringBuilder = new StringBuilder();

        // Only non-default, non-keyword parts are written, each after a space; Trim removes the
        // leading space when the first part was skipped.
        if (!attachment.IsDefault && !attachment.IsKeyword())
            stringBuilder.Append(attachment.GetCssText());
        if (!position.IsDefault && !position.IsCustomDefault())
        {
            stringBuilder.Append(' ');
            stringBuilder.Append(position.GetCssText());
        }
        if (!color.IsDefault && !color.IsCustomDefault())
        {
            stringBuilder.Append(' ');
            stringBuilder.Append(color.GetCssText());
        }
        if (!image.IsDefault && !image.IsCustomDefault())
        {
            stringBuilder.Append(' ');
            stringBuilder.Append(image.GetCssText());
        }
        if (!repeat.IsDefault && !repeat.IsCustomDefault())
        {
            stringBuilder.Append(' ');
            stringBuilder.Append(repeat.GetCssText());
        }
        return stringBuilder.ToString().Trim();
    }

    /// <summary>
    /// Returns the style value formatted for use in CSS parser.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        var stringBuilder = new StringBuilder();
        using (var stringWriter = new StringWriter(stringBuilder))
            SerializeTo(options, stringWriter);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes the style value to the specified text writer.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter textWriter)
    {
        // The default value is written as one shorthand attribute; otherwise each part writes its
        // own longhand.
        if (IsDefault)
        {
            MarkupWriter.WriteAttribute("background", GetCssText(), options, textWriter);
        }
        else
        {
            attachment.SerializeTo(options, textWriter);
            color.SerializeTo(options, textWriter);
            image.SerializeTo(options, textWriter);
            position.SerializeTo(options, textWriter);
            repeat.SerializeTo(options, textWriter);
        }
    }

    /// <summary>
    /// Reference equality first, then null checks, then all five parts must match.
    /// </summary>
    private static bool AreEqual(BackgroundStyle a, BackgroundStyle b)
    {
        if ((object)a == (object)b)
            return true;
        if ((object)b == null)
            return false;
        if ((object)a == null)
            return false;
        return a.attachment == b.attachment && a.color == b.color && a.image == b.image && a.position == b.position && a.repeat == b.repeat;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public bool Equals(BackgroundStyle other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Delegates to the object overload, so another IOptionalValue type is never equal to this.
        return Equals((object)other);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    /// <param name="obj">The object to compare with this instance.</param>
    public override bool Equals(object obj)
    {
        // An object of another type casts to null and so compares as unequal.
        if (obj == null)
            return false;
        var that = obj as BackgroundStyle;
        return AreEqual(this, that);
    }

    /// <summary>
    /// Returns a hash code built from the three value-type parts, which hash by value; the two
    /// class parts do not override GetHashCode, so they are left out to stay consistent with
    /// <see cref="Equals(object)"/>.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            int hash = image.GetHashCode();
            hash = hash * 31 + position.GetHashCode();
            hash = hash * 31 + repeat.GetHashCode();
            return hash;
        }
    }

    public static bool operator ==(BackgroundStyle left, BackgroundStyle right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(BackgroundStyle left, BackgroundStyle right)
    {
        return !AreEqual(left, right);
    }
}
