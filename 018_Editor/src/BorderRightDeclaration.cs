using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Represents the <c>border-right</c> shorthand property.
/// </summary>
internal sealed class BorderRightDeclaration : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderRightDeclaration>
{
    /// <summary>
    /// The property name.
    /// </summary>
    public const string Name = "border-right";

    /// <summary>
    /// The field types are swapped against their names: _width holds a BorderRightStyle and _style
    /// a BorderRightWidth. Accessors and the constructor follow the same pairing, so keep it
    /// consistent when editing.
    /// </summary>
    BorderRightStyle _width;
    BorderRightWidth _style;
    BorderRightColor _color;


    #region --- Constructors ---

    /// <summary>
    /// Initializes an instance of the <see cref="BorderRightDeclaration" />
    /// class.
    /// </summary>
    public BorderRightDeclaration()
    {
        // Defaults are a none keyword, zero and the initial colour, so a new instance reports
        // IsDefault only if each part considers these its default.
        _width = BorderRightStyle.FromKeyword( BorderStyle2.None );
        _style = BorderRightWidth.Zero;
        _color = BorderRightColor.Initial;
    }

    /// <summary>
    /// Initializes an instance of the <see cref="BorderRightDeclaration" />
    /// class.
    /// </summary>
    /// <param name="width">
    /// A <see cref="BorderRightStyle" /> value for the border width.
    /// </param>
    /// <param name="style">
    /// A <see cref="BorderRightWidth" /> value for the border style.
    /// </param>
    /// <param name="color">
    /// A <see cref="BorderRightColor" /> value for the border color.
    /// </param>
    public BorderRightDeclaration(
        BorderRightStyle width,
        BorderRightWidth style,
        BorderRightColor color )
    {
        _width = width;
        _style = style;
        _color = color;
    }

    #endregion


    [SpecialName]
    public string PropertyName(  )
    {
        return StringResolver.bsm( -1069133829 );
    }

    [SpecialName]
    public bool IsSerializable(  )
    {
        return false;
    }

    [SpecialName]
    public ValueKind GetValueKind(  )
    {
        return ValueKind.BorderRight;
    }

    public bool IsDefault
    {
        get
        {
            return
                _width.IsDefault &&
                _style.IsDefault &&
                _color.IsDefault;
        }
    }

    [SpecialName]
    public bool IsGlobalKeyword(  )
    {
        // True only when all three parts are keywords at once; a mix counts as not global.
        return
            _width.IsGlobalKeyword() &&
            _style.IsGlobalKeyword() &&
            _color.IsKeyword();
    }

    /// <summary>
    /// Gets the border width.
    /// </summary>
    /// <value>
    /// The border width.
    /// </value>
    public BorderRightStyle Width()
    {
        return _width;
    }

    /// <summary>
    /// Sets the border width.
    /// </summary>
    /// <value>
    /// The border width.
    /// </value>
    public void Width( BorderRightStyle value )
    {
        // Global keywords cannot be set on one part of the shorthand, so the setter rejects them.
        if ( value.IsGlobalKeyword() )
        {
            throw new ArgumentException( string.Format(
                StringResolver.bsm( -1069118874 ),
                StringResolver.bsm( -1069137823 ) ),
                StringResolver.bsm( -1069120756 ) );
        }
        _width = value;
    }

    /// <summary>
    /// Gets the border style.
    /// </summary>
    /// <value>
    /// The border style.
    /// </value>
    public BorderRightWidth Style()
    {
        return _style;
    }

    /// <summary>
    /// Sets the border style.
    /// </summary>
    /// <value>
    /// The border style.
    /// </value>
    public void Style( BorderRightWidth value )
    {
        if ( value.IsGlobalKeyword() )
        {
            throw new ArgumentException( string.Format(
                StringResolver.bsm( -1069118874 ),
                StringResolver.bsm( -1069136940 ) ),
                StringResolver.bsm( -1069120743 ) ) ;
        }
        _style = value;
    }

    /// <summary>
    /// Gets the border color.
    /// </summary>
    /// <value>
    /// The border color.
    /// </value>
    public BorderRightColor Color()
    {
        return _color;
    }

    /// <summary>
    /// Sets the border color.
    /// </summary>
    /// <value>
    /// The border color.
    /// </value>
    public void Color( BorderRightColor value )
    {
        // The colour setter rejects any keyword, which is wider than the global-keyword check the
        // other two setters use.
        if ( value.IsKeyword() )
        {
            throw new ArgumentException( string.Format(
                StringResolver.bsm( -1069118874 ),
                StringResolver.bsm( -1069137057 ) ),
                StringResolver.bsm( -1069120746 ) ) ;
        }
        _color = value;
    }

    /// <summary>
    /// Gets a value indicating whether the width differs from its initial
    /// keyword value.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the width is not a keyword value or is a keyword other
    /// than the initial one; otherwise, <c>false</c>.
    /// </returns>
    public bool HasNonInitialWidth()
    {
        // Any non-keyword value counts as non-initial, even one that renders the same as none.
        return
            !_width.IsKeywordValue() ||
            _width.ToEnumValue() != BorderStyle2.None;
    }

    [SpecialName]
    public string GetValueText(  )
    {
        // The style part is written before the width part; both parts feed the shared format
        // string.
        return string.Format(
            StringResolver.bsm( -1069121096 ),
            _style.GetValueText(),
            _width.GetValueText(),
            _color.GetValueText()
             );
    }

    /// <summary>
    /// Serializes the declaration to a string.
    /// </summary>
    public string Serialize( ISerializationOptions options )
    {
        return MarkupWriter.SerializeAttribute(
            StringResolver.bsm( -1069133829 ),
            GetValueText(),
            options );
    }

    /// <summary>
    /// Serializes the declaration to the given writer.
    /// </summary>
    public void SerializeTo( ISerializationOptions options, TextWriter writer )
    {
        MarkupWriter.WriteAttribute(
            StringResolver.bsm( -1069133829 ),
            GetValueText(),
            options,
            writer );
    }

    static bool Equals( BorderRightDeclaration left, BorderRightDeclaration right )
    {
        if ( ReferenceEquals( left, right ) )
            return true;

        // Reaching here means the two references differ, so a single null side is enough to return
        // false.
        if ( ReferenceEquals( right, null ) )
            return false;
        if ( ReferenceEquals( left, null ) )
            return false;

        // Each part uses its own == operator, so equality is only as precise as those types define
        // it.
        return
            left._width == right._width &&
            left._style == right._style &&
            left._color == right._color;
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
    public bool Equals( BorderRightDeclaration other )
    {
        return Equals( this, other );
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
        {
            return false;
        }
        // A non-matching type becomes null and compares unequal, because this instance is never
        // null here.
        var obj = (other as BorderRightDeclaration);
        return Equals( this, obj );
    }

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            int hash = EqualityComparer<BorderRightStyle>.Default.GetHashCode( _width );
            hash = hash * 31 + EqualityComparer<BorderRightWidth>.Default.GetHashCode( _style );
            hash = hash * 31 + EqualityComparer<BorderRightColor>.Default.GetHashCode( _color );
            return hash;
        }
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
    public static bool operator == ( BorderRightDeclaration left, BorderRightDeclaration right )
    {
        return Equals( left, right );
    }

    public static bool operator !=( BorderRightDeclaration left, BorderRightDeclaration right )
    {
        return !( Equals( left, right ) );
    }
}
