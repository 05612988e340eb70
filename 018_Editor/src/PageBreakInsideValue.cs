using System;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Represents the <c>page-break-inside</c> property.
/// </summary>
internal struct PageBreakInsideValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PageBreakInsideValue>
{
    /// <summary>
    /// The property name.
    /// </summary>
    public const string Name = "page-break-inside";

    /// <summary>
    /// Only the values 0 to 4 are ever created, through the static fields;
    /// default(PageBreakInsideValue) equals Auto because both hold 0.
    /// </summary>
    readonly byte _value;

    private PageBreakInsideValue( byte value )
    {
        _value = value;
    }

    /// <summary>
    /// Gets the default <see cref="PageBreakInsideValue" />.
    /// </summary>
    public readonly static PageBreakInsideValue Auto = new PageBreakInsideValue( 0 );

    /// <summary>
    /// Gets the unspecified <see cref="PageBreakInsideValue" />.
    /// </summary>
    public readonly static PageBreakInsideValue Unspecified = new PageBreakInsideValue( 1 );

    /// <summary>
    /// Gets the <see cref="PageBreakInsideValue" /> for value = avoid.
    /// </summary>
    public readonly static PageBreakInsideValue Avoid = new PageBreakInsideValue( 2 );

    /// <summary>
    /// Gets the <see cref="PageBreakInsideValue" /> for value = avoid-page.
    /// </summary>
    public readonly static PageBreakInsideValue AvoidPage = new PageBreakInsideValue( 3 );

    /// <summary>
    /// Gets the <see cref="PageBreakInsideValue" /> for value = avoid-column.
    /// </summary>
    public readonly static PageBreakInsideValue AvoidColumn = new PageBreakInsideValue( 4 );

    [SpecialName]
    public string PropertyName(  )
    {
        return StringResolver.bsm( -1069110601 );
    }

    [SpecialName]
    public bool IsSerializable(  )
    {
        return false;
    }

    [SpecialName]
    public ValueKind GetValueKind(  )
    {
        return ValueKind.PageBreakInside;
    }

    /// <summary>
    /// Gets a value that indicates this instance is the default value.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is the default value; otherwise, <c>false</c>.
    /// </value>
    public bool IsDefault
    {
        get
        {
            // default(PageBreakInsideValue) also reports as default, since its byte is 0.
            return _value == Auto._value;
        }
    }

    [SpecialName]
    public bool IsGlobalKeyword(  )
    {
        // Relies on the byte order of the static fields: values 2 to 4 fall in this range, while
        // Auto (0) and Unspecified (1) do not.
        return Avoid._value <= _value && _value <= AvoidColumn._value;
    }

    [SpecialName]
    public string GetValueText(  )
    {
        // Cases match the bytes given to the static fields; a new value needs a case here or it
        // will throw.
        switch ( _value )
        {
            case 0:
                return StringResolver.bsm( -1069072309 );

            case 1:
                return StringResolver.bsm( -1069110637 );

            case 2:
                return StringResolver.bsm( -1069031508 );

            case 3:
                return StringResolver.bsm( -1069031580 );

            case 4:
                return StringResolver.bsm( -1069031620 );

            default:
                throw new InvalidOperationException( string.Format(
                    StringResolver.bsm( -1069114007 ),
                    _value ) );
        }
    }

    /// <summary>
    /// Serializes the value to a string.
    /// </summary>
    public string Serialize( ISerializationOptions options )
    {
        return MarkupWriter.SerializeAttribute(
            StringResolver.bsm( -1069110601 ),
            GetValueText(),
            options );
    }

    /// <summary>
    /// Serializes the value to the given writer.
    /// </summary>
    public void SerializeTo( ISerializationOptions options, TextWriter writer )
    {
        MarkupWriter.WriteAttribute(
            StringResolver.bsm( -1069110601 ),
            GetValueText(),
            options,
            writer );
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of
    /// the same type.
    /// </summary>
    /// <param name="other">
    /// An object to compare with this object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the current object is equal to the <paramref
    /// name="other"/> parameter; otherwise <c>false</c>.
    /// </returns>
    public bool Equals( PageBreakInsideValue other )
    {
        return _value == other._value;
    }

    bool IEquatable<IOptionalValue>.Equals( IOptionalValue other )
    {
        return Equals( (object)other );
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current
    /// object.
    /// </summary>
    /// <param name="other">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals( object other )
    {
        if ( System.Object.ReferenceEquals( other, null ) )
            return false;
        // Boxed values of other types, including other IOptionalValue structs, are unequal.
        return
            other is PageBreakInsideValue &&
            this.Equals( (PageBreakInsideValue)other );
    }

    /// <summary>
    /// Serves as the default hash function.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    public override int GetHashCode()
    {
        // Hashes the same byte that Equals compares, so equal values share a hash.
        return _value.GetHashCode();
    }

    /// <summary>
    /// Indicates whether two instances are equal.
    /// </summary>
    /// <param name="left">
    /// The first instance.
    /// </param>
    /// <param name="right">
    /// The second instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if both instances are equal; otherwise <c>false</c>.
    /// </returns>
    public static bool operator == ( PageBreakInsideValue left, PageBreakInsideValue right)
    {
        return left.Equals( right );
    }

    public static bool operator != ( PageBreakInsideValue left, PageBreakInsideValue right)
    {
        return !left.Equals( right );
    }
}
