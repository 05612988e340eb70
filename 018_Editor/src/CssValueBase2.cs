using System;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Base class of CSS property values holding a width value or a keyword
/// </summary>
internal abstract partial class CssValueBase2 : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    /// <summary>
    /// Internal type of CSS property value instance
    /// </summary>
    protected readonly byte kind;

    /// <summary>
    /// Internally stored width value of the property
    /// </summary>
    protected readonly WidthValue value;

    /// <summary>
    /// Initializes a new instance of the <see cref="CssValueBase2"/> class.
    /// </summary>
    protected CssValueBase2()
    {
        this.kind = 0;
        this.value = WidthValue.Zero;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CssValueBase2"/> class.
    /// </summary>
    /// <param name="instance">Type of CSS property's value instance </param>
    protected CssValueBase2(byte instance)
    {
        this.kind = instance;
        this.value = WidthValue.Zero;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CssValueBase2"/> class.
    /// </summary>
    /// <param name="value">width value of the property</param>
    protected CssValueBase2(WidthValue value)
    {
        this.kind = 0;
        this.value = value;
    }

    public bool IsSerializable => false;

    public ValueKind Category => ValueKind.Length;

    /// <summary>
    /// Only the plain value kind with a zero width counts as default.
    /// </summary>
    public bool IsDefault => this.kind == 0 && this.value.IsZero();

    /// <summary>
    /// Kinds 1 to 3 are the keywords thick, medium and thin.
    /// </summary>
    public bool IsKeyword => this.kind >= 1 && this.kind <= 3;

    /// <summary>
    /// Checks whether the value is a full percentage.
    /// </summary>
    /// <returns><c>true</c> if the value is not a keyword and is a full percentage</returns>
    public bool IsAbsolute()
    {
        return this.kind == 0 && this.value.IsFullPercent();
    }

    /// <summary>
    /// Checks whether the value is not a full percentage.
    /// </summary>
    /// <returns><c>true</c> if the value is not a keyword and not a full percentage</returns>
    public bool IsRelative()
    {
        return this.kind == 0 && !this.value.IsFullPercent();
    }

    /// <summary>
    /// Returns length value of the property.
    /// </summary>
    /// <returns>Length value</returns>
    /// <exception cref="InvalidOperationException">Thrown if value is keyword or a full percentage</exception>
    public Length GetLength()
    {
        // A full percentage is not a length, so it throws like a keyword does.
        if (this.IsRelative())
        {
            return this.value.GetLength();
        }

        throw new InvalidOperationException("this instance of CSS property value has non-length value");
    }

    /// <summary>
    /// Returns width value of the property
    /// </summary>
    /// <returns>Width value</returns>
    /// <exception cref="InvalidOperationException">Thrown if value is a keyword</exception>
    public WidthValue GetValue()
    {
        if (this.kind == 0)
        {
            return this.value;
        }

        throw new InvalidOperationException("this instance of CSS property value has length value");
    }

    public string Text
    {
        get
        {
            switch (this.kind)
            {
                // Kind 0 writes the stored width; any kind above 3 throws here and during
                // serialization.
                case 0: return this.value.SerializeValue();
                case 1: return "thick";
                case 2: return "medium";
                case 3: return "thin";
                default: throw new InvalidOperationException($"instance = {this.kind}");
            }
        }
    }

    /// <summary>
    /// Converts the property value to a <see cref="System.String"/> using the specified serialization options.
    /// </summary>
    /// <param name="serializer">Serialization options</param>
    /// <returns>The value represented as a string.</returns>
    public string Serialize(ISerializationOptions serializer)
    {
        return MarkupWriter.SerializeAttribute(this.PropertyName, this.Text, serializer);
    }

    /// <summary>
    /// Writes the property value using the specified serialization options.
    /// </summary>
    /// <param name="serializer">Serialization options</param>
    /// <param name="writer">The output.</param>
    public void SerializeTo(ISerializationOptions serializer, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(this.PropertyName, this.Text, serializer, writer);
    }

    public override int GetHashCode()
    {
        return (this.kind.GetHashCode() * 397) ^ this.value.GetHashCode();
    }

    /// <summary>
    /// Returns a value indicating if the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="IOptionalValue" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(IOptionalValue obj)
    {
        return AreEqual(this, obj);
    }

    /// <summary>
    /// Checks if the objects are equal
    /// </summary>
    /// <param name="a">First instance</param>
    /// <param name="b">Second instance</param>
    /// <returns><c>true</c> if both objects are equal, otherwise <c>false</c></returns>
    protected static bool AreEqual(CssValueBase2 a, object b)
    {
        if (!(b is CssValueBase2))
        {
            return false;
        }

        return AreEqual(a, (CssValueBase2)b);
    }

    /// <summary>
    /// Checks if the instances are equal
    /// </summary>
    /// <param name="a">First instance</param>
    /// <param name="b">Second instance</param>
    /// <returns><c>true</c> if instances are equal, otherwise <c>false</c></returns>
    protected static bool AreEqual(CssValueBase2 a, CssValueBase2 b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        // Subclasses with the same kind and width still differ, since each stands for another
        // property.
        if (a.GetType() != b.GetType())
        {
            return false;
        }

        if (a.kind == b.kind)
        {
            return a.value.Equals(b.value);
        }

        return false;
    }
}
