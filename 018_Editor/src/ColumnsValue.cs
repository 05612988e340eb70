using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Represents a 'columns' property value.
/// </summary>
sealed class ColumnsValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ColumnsValue>
{
    public const string Name = "columns";

    /// <summary>
    /// Zero means width and count hold the value; 1 to 3 stand for the keyword instances below.
    /// </summary>
    readonly byte state;
    ColumnWidth width;
    ColumnCount count;

    /// <summary>
    /// Keyword instances leave width and count at their default values.
    /// </summary>
    private ColumnsValue(byte state)
    {
        this.state = state;
    }

    /// <summary>
    /// State is left at 0, so values built this way are never keywords.
    /// </summary>
    private ColumnsValue(ColumnWidth width, ColumnCount count)
    {
        this.width = width;
        this.count = count;
    }

    /// <summary>
    /// These shared instances are reached by reference; their state never changes, but width and
    /// count still can through the setters.
    /// </summary>
    public static readonly ColumnsValue Custom = new ColumnsValue((byte)0);

    public static readonly ColumnsValue Uniform = new ColumnsValue((byte)1);

    public static readonly ColumnsValue Sided = new ColumnsValue((byte)2);

    public static readonly ColumnsValue Balanced = new ColumnsValue((byte)3);

    public string GetKeyword() { return StringResolver.Resolve(-1069106233); }

    public bool IsSerializable() { return false; }

    /// <summary>
    /// Gets the value kind.
    /// </summary>
    public ValueKind GetValueKind() { return ValueKind.Shorthand; }



    /// <summary>
    /// Gets a value indicating whether this <see cref="T:ColumnsValue"/> is default.
    /// </summary>
    /// <value>
    /// <c>true</c> if this CSS declaration value is default; otherwise, <c>false</c>.
    /// </value>
    public bool IsDefault
    {
        get
        {
            // Only the non-keyword form with both parts default counts as default; a keyword never
            // does.
            return (state == 0 && width.IsDefault && count.IsDefault);
        }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="T:ColumnsValue"/> is a keyword.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is a keyword; otherwise, <c>false</c>.
    /// </returns>
    public bool IsKeyword()
    {
        return state > 0;
    }

    /// <summary>
    /// Gets the column width.
    /// </summary>
    /// <returns>The column width.</returns>
    public ColumnWidth GetWidth()
    {
        return width;
    }

    /// <summary>
    /// Sets the column width.
    /// </summary>
    /// <param name="newValue">The new value, which may not be a keyword.</param>
    public void SetWidth(ColumnWidth newValue)
    {
        // A keyword width is rejected because the shorthand prints width and count together as one
        // value.
        if (newValue.IsKeyword())
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069137160)), StringResolver.Resolve(-1069106223));
        }
        width = newValue;
    }

    /// <summary>
    /// Gets the column count.
    /// </summary>
    /// <returns>The column count.</returns>
    public ColumnCount GetSpacing()
    {
        return count;
    }

    /// <summary>
    /// Sets the column count.
    /// </summary>
    /// <param name="newValue">The new value, which may not be a keyword.</param>
    public void SetSpacing(ColumnCount newValue)
    {
        if (newValue.IsKeyword())
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069137132)), StringResolver.Resolve(-1069106194));
        }
        count = newValue;
    }

    /// <summary>
    /// Gets the CSS value text.
    /// </summary>
    /// <returns>The CSS value text.</returns>
    public string CssValue()
    {
        byte ordinal = state;

        switch (ordinal)
        {
            case 0:
                // Fixed text when both parts are default; otherwise only the part that is not
                // default is printed.
                if (count.IsDefault && width.IsDefault)
                { return StringResolver.Resolve(-1069106181); }
                if (count.IsDefault)
                { return width.CssValue(); }
                if (width.IsDefault)
                { return count.CssValue(); }

                // With both parts set, the count comes first, then the separator, then the width.
                return count.GetNumber().ToString() + StringResolver.Resolve(-1069069169) + width.CssValue();

            case 1:
                return StringResolver.Resolve(-1069031508);

            case 2:
                return StringResolver.Resolve(-1069031580);

            case 3:
                return StringResolver.Resolve(-1069031620);
        }

        // Reached only for a state above 3, which none of the constructors shown ever produces.
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), state));
    }



    /// <summary>
    /// Serializes to a CSS representation.
    /// </summary>
    /// <param name="options">The serialization options.</param>
    /// <returns>
    /// The CSS representation which may not be <c>null</c>.
    /// </returns>
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069106233), CssValue(), options);
    }

    /// <summary>
    /// Serializes to a CSS representation and writes the result to a specified text writer.
    /// </summary>
    /// <param name="options">The serialization options.</param>
    /// <param name="textWriter">The text writer. May not be <c>null</c>.</param>
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter textWriter)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069106233), CssValue(), options, textWriter);
    }



    /// <summary>
    /// Null checks use object casts so that the overloaded == is not called here and cannot
    /// recurse.
    /// </summary>
    private static bool ValueEquals(ColumnsValue value1, ColumnsValue value2)
    {
        if (System.Object.ReferenceEquals(value1, value2))
        {
            return true;
        }

        if ((object)value2 == null)
        {
            return false;
        }

        if ((object)value1 == null)
        {
            return false;
        }

        // State is compared first, so a keyword never equals a value built from width and count.
        if (value1.state != value2.state)
        {
            return false;
        }

        return (value1.count == value2.count && value1.width == value2.width);
    }

    /// <summary>
    /// Checks whether this object is equal to another one.
    /// </summary>
    /// <param name="other">The other.</param>
    /// <returns>
    /// <c>true</c> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(ColumnsValue other)
    {
        return ValueEquals(this, other);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
    /// </returns>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // Other types are never equal, even when they print the same CSS text.
        return obj is ColumnsValue && Equals((ColumnsValue)obj);
    }

    /// <summary>
    /// Serves as a hash function consistent with <see cref="Equals(object)"/>.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            int hash = state.GetHashCode();
            hash = hash * 31 + ((object)width == null ? 0 : width.GetHashCode());
            hash = hash * 31 + ((object)count == null ? 0 : count.GetHashCode());
            return hash;
        }
    }


    /// <summary>
    /// Determines whether two values are equal.
    /// </summary>
    /// <param name="value1">The first object.</param>
    /// <param name="value2">The second object.</param>
    /// <returns>
    /// <c>true</c> if objects are equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==(ColumnsValue value1, ColumnsValue value2)
    {
        return ValueEquals(value1, value2);
    }

    /// <summary>
    /// Checks whether two values are not equal.
    /// </summary>
    /// <param name="value1">The first object.</param>
    /// <param name="value2">The second object.</param>
    /// <returns>
    /// <c>true</c> if objects are not equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=(ColumnsValue value1, ColumnsValue value2)
    {
        return !ValueEquals(value1, value2);
    }



    /// <summary>
    /// The count has to fit in a byte, so only 0 to 255 columns can be stated.
    /// </summary>
    public static ColumnsValue Create(Length width, byte count)
    {
        return new ColumnsValue(ColumnWidth.FromLength(width), ColumnCount.FromNumber(count));
    }
}
