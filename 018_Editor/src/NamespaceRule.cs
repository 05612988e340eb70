using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// A CSS <c>@namespace</c> rule
/// </summary>
/// <remarks>
/// The <c>@namespace</c> at-rule declares a namespace prefix and associates
/// it with a given namespace (a string that is the name of the namespace).
/// </remarks>
internal sealed class NamespaceRule : IDescriptor, CssItem, Element2, IStringSerializable, IEquatable<CssItem>, IEquatable<NamespaceRule>
{
    string _namespace;
    string _url;

    /// <summary>
    /// Initializes an instance of the <see cref="NamespaceRule"/> class.
    /// </summary>
    /// <param name="url">
    /// The URL of the namespace. Must be a valid URI. <c>null</c> is
    /// invalid.
    /// </param>
    public NamespaceRule( string url )
    {
        // The constructor routes through the validating setter, so a blank or unparsable URL
        // throws here and no instance is created without a URL.
        Uri( url );
    }

    /// <summary>
    /// Initializes an instance of the <see cref="NamespaceRule"/> class.
    /// </summary>
    /// <param name="url">
    /// The URL of the namespace. Must be a valid URI. <c>null</c> is
    /// invalid.
    /// </param>
    /// <param name="prefix">
    /// A prefix for the namespace. <c>null</c> indicates a default
    /// namespace rule.
    /// </param>
    public NamespaceRule( string url, string prefix ) : this( url )
    {
        // The prefix is applied only after the URL has passed validation, so an invalid URL is
        // reported before any prefix error.
        Prefix( prefix );
    }

    [SpecialName]
    public string GetRuleName(  )
    {
        return StringResolver.bsm( -1069068403 );
    }

    [SpecialName]
    public CssRuleKind GetRuleKind(  )
    {
        return CssRuleKind.Namespace;
    }

    [SpecialName]
    public string GetDisplayName(  )
    {
        return string.Format( StringResolver.bsm( -1069068388 ), _namespace == null ? string.Empty : _namespace + StringResolver.bsm( -1069069169 ), _url );
    }

    /// <summary>
    /// Gets a prefix for the namespace.
    /// </summary>
    /// <value>
    /// The namespace to use. <c>null</c> is valid.
    /// </value>
    public string Prefix(  )
    {
        return _namespace;
    }

    /// <summary>
    /// Sets a prefix for the namespace.
    /// </summary>
    /// <param name="value">
    /// The prefix to use. <c>null</c>, the empty string, or whitespace
    /// indicates a default namespace rule.
    /// </param>
    public void Prefix( string value )
    {
        // Blank input is treated as "no prefix" rather than as an error, which makes the rule a
        // default namespace rule.
        if ( StringHelpers.IsBlank( value ) )
        {
            _namespace = null;
            return;
        }

        // A non-null result names the first problem found in the identifier; null means the prefix
        // is usable as given.
        NamedOwner errorInIdentifier = CssIdentifierValidator.ValidateKeyword( value );
        if ( errorInIdentifier != null )
        {
            throw new ArgumentException( string.Format(
                StringResolver.bsm( -1069068371 ),
                value,
                errorInIdentifier.GetName()
                ),
                StringResolver.bsm( -1069068530 ) );
        }

        // Only a non-blank prefix that passed validation is stored, so the field is either null or
        // a valid identifier.
        _namespace = value;
    }

    /// <summary>
    /// Gets the URL of the namespace.
    /// </summary>
    /// <value>
    /// The URL of the namespace.
    /// </value>
    public string Uri(  )
    {
        return _url;
    }

    /// <summary>
    /// Sets the URL of the namespace.
    /// </summary>
    /// <param name="value">
    /// The URL of the namespace. Must be a valid URI. <c>null</c> is
    /// invalid.
    /// </param>
    public void Uri( string value )
    {
        // Null, empty and whitespace-only URLs are all rejected, unlike the prefix, where blank
        // means default.
        if ( StringHelpers.IsBlank( value ) )
        {
            throw new ArgumentException(
                StringResolver.bsm( -1069068517 ),
                StringResolver.bsm( -1069068605 ) );
        }

        System.Uri uri;
        // RelativeOrAbsolute accepts relative references too, so a value such as a bare path
        // passes; only strings that cannot form any URI are rejected.
        if ( !System.Uri.TryCreate( value, UriKind.RelativeOrAbsolute, out uri ) )
        {
            throw new ArgumentException( string.Format(
                StringResolver.bsm( -1069068584 ),
                value ),
                StringResolver.bsm( -1069068557 ) );
        }

        // The raw string is kept, not the parsed Uri, so serialization writes back exactly what
        // the caller gave.
        _url = value;
    }

    /// <summary>
    /// Serializes the rule to a string.
    /// </summary>
    public string Serialize( ISerializationOptions options )
    {
        // The pooled builder must go back through Release, which also yields the result; returning
        // builder.ToString() directly would leak it from the pool.
        StringBuilder builder = StringBuilderPool.Acquire();
        using ( StringWriter writer = new StringWriter( builder ) )
        {
            SerializeTo( options, writer );
        }
        return StringBuilderPool.Release( builder );
    }

    /// <summary>
    /// Serializes the rule to the given writer.
    /// </summary>
    public void SerializeTo( ISerializationOptions options, TextWriter writer )
    {
        writer.Write( '@' );
        writer.Write( StringResolver.bsm( -1069068664 ) );
        writer.Write( ' ' );
        // The prefix and its separating space are written only when set, so a default rule
        // serializes with a single space before the quoted URL.
        if ( Prefix() != null )
        {
            writer.Write( Prefix() );
            writer.Write( ' ' );
        }
        writer.Write( '"' );
        // The URL is written between quotes without escaping, so a URL containing a double quote
        // produces output that will not parse back.
        writer.Write( Uri() );
        writer.Write( '"' );
        writer.Write( ';' );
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
    public bool Equals( NamespaceRule other )
    {
        if ( ReferenceEquals( this, other ) )
            return true;
        if ( other == null )
            return false;
        // Ordinal, case-sensitive comparison; two null prefixes compare equal, so two default
        // rules with the same URL are equal.
        return
            string.Equals( _url, other._url ) &&
            string.Equals( _namespace, other._namespace );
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
        // A non-NamespaceRule becomes null here, and Equals(NamespaceRule) then returns false for
        // it.
        NamespaceRule obj = (other as NamespaceRule);
        return Equals( obj );
    }

    #region --- IEquatable<CssItem> ---

    bool IEquatable<CssItem>.Equals( CssItem other )
    {
        return Equals( (object)other );
    }
    #endregion
}
