using System;
using System.IO;
using System.Text;

/// <summary>
/// Describes CSS declaration that defines a property and its value.
/// </summary>
internal sealed class CssDeclaration2 : IEquatable<CssDeclaration2>, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    #region Fields

    private readonly string property;
    private string style;
    private bool inherited;
    private bool important;
    private ValueKind type;

    #endregion

    #region Properties

    public string GetName() { return property; }

    public string GetValue() { return style; }

    /// <summary>
    /// Sets the value of the CSS property.
    /// </summary>
    /// <exception cref="ArgumentException"><paramref name="value"/> is <c>null</c> or blank.</exception>
    public void SetValue(string value)
    {
        if (StringHelpers.IsBlank(value))
            throw new ArgumentException("Value of the !important string cannot be null or empty.", "value");

        style = value.Trim();
    }

    public bool IsDefault { get { return false; } }

    public bool HasValue() { return false; }

    public bool IsSerializable() { return inherited; }

    public void SetInherited(bool value) { inherited = value; }

    /// <summary>
    /// Gets the value of the <c>!important</c> writing condition.
    /// </summary>
    public bool GetImportant() { return important; }

    /// <summary>
    /// Sets the value of the <c>!important</c> writing condition.
    /// </summary>
    public void SetImportant(bool value) { important = value; }

    public ValueKind GetValueKind() { return type; }

    public void SetValueKind(ValueKind value) { type = value; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CssDeclaration2"/> class.
    /// </summary>
    /// <param name="property">The CSS property name.</param>
    /// <param name="style">The style to be written.</param>
    /// <exception cref="ArgumentException"><paramref name="property"/> or <paramref name="style"/> is <c>null</c> or blank.</exception>
    public CssDeclaration2(string property, string style)
    {
        if (StringHelpers.IsBlank(property))
            throw new ArgumentException("Name of CSS property cannot be null or empty string.", "property");

        if (StringHelpers.IsBlank(style))
            throw new ArgumentException(string.Format("CSS style reference \"{1}\" of property \"{0}\" is invalid.", property, ValueValidator2.DescribeInvalid(style)), "style");

        this.property = property.Trim();
        this.style = style.Trim();
    }
    #endregion

    #region Methods

    #region Equals
    /// <summary>
    /// Determines whether the specified <see cref="CssDeclaration2" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="CssDeclaration2" /> to compare with this instance.</param>
    /// <returns><c>true</c> if the specified <see cref="CssDeclaration2" /> is equal to this instance; otherwise, <c>false</c>.</returns>
    public bool Equals(CssDeclaration2 other)
    {
        if ((object)this == (object)other)
            return true;

        if (other == null)
            return false;

        return property.Equals(other.property, StringComparison.OrdinalIgnoreCase)
            && style.Equals(other.style, StringComparison.Ordinal);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        if (ValueValidator2.IsNull(other))
            return false;

        CssDeclaration2 declaration = other as CssDeclaration2;
        return Equals(declaration);
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(Object other)
    {
        if ((object)this == other)
            return true;

        if (other == null)
            return false;

        if (other.GetType() != GetType())
            return false;

        return Equals((CssDeclaration2)other);
    }
    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(property);
    }
    #endregion
    #region String

    /// <summary>
    /// Constructs a <see cref="String" /> that represents this <see cref="CssDeclaration2" /> instance.
    /// </summary>
    /// <param name="options"><see cref="ISerializationOptions" /> instance.</param>
    /// <returns>CSS declaration encoded as <c>string</c>.</returns>
    public string Serialize(ISerializationOptions options)
    {
        StringBuilder result = new StringBuilder();
        using (StringWriter tw = new StringWriter(result))
        {
            this.SerializeTo(options, tw);
        }
        return result.ToString();
    }

    /// <summary>
    /// Writes output of this <see cref="CssDeclaration2"/> instance.
    /// </summary>
    /// <param name="options"><see cref="ISerializationOptions"/> instance.</param>
    /// <param name="writer">The writer.</param>
    /// <seealso cref="System.IO.TextWriter"/>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        if (options.IsPrettyPrint())
            writer.Write('\t');

        writer.Write(property);
        writer.Write(": ");
        writer.Write(style);

        if (important)
        {
            writer.Write(' ');
            writer.Write("!important");
        }

        writer.Write(';');
        if (options.IsPrettyPrint())
            writer.WriteLine();
    }

    #endregion

    #endregion

}
