/*
 * Defines a closed set of token kinds as a value type that is compared by a byte code and a
 * CssValue identifier, so kinds can serve as keys and be compared with == and !=. Each named kind
 * is built from its own byte, from 0 to 10, with CssValue.None as its identifier. The CssValue
 * constructor fixes the byte at 11 and lets the identifier tell those kinds apart.
 */
using System;

/// <summary>Instances of the <see cref="TokenKind"/> enumerate a predefined set of token kinds.</summary>
internal struct TokenKind : IEquatable<TokenKind>, IKey
{
    private readonly byte value;
    private readonly CssValue identifier;
    private TokenKind(byte value)
    {
        this.value = value;
        this.identifier = CssValue.None;
    }

    /// <summary>
    /// Every kind built here shares byte 11, so two of them are equal only when their identifiers
    /// compare equal.
    /// </summary>
    private TokenKind(CssValue identifier)
    {
        this.value = 11;
        this.identifier = identifier;
    }

    /// <summary>Unknown token.</summary>
    public static readonly TokenKind Unknown = new TokenKind(0);
    /// <summary>Identifier token.</summary>
    public static readonly TokenKind Identifier = new TokenKind(1);
    /// <summary>Keyword token.</summary>
    public static readonly TokenKind Keyword = new TokenKind(2);
    /// <summary>Number token.</summary>
    public static readonly TokenKind Number = new TokenKind(3);
    /// <summary>String token.</summary>
    public static readonly TokenKind String = new TokenKind(4);
    /// <summary>Operator token.</summary>
    public static readonly TokenKind Operator = new TokenKind(5);
    /// <summary>Punctuation token.</summary>
    public static readonly TokenKind Punctuation = new TokenKind(6);
    /// <summary>Whitespace token.</summary>
    public static readonly TokenKind Whitespace = new TokenKind(7);
    /// <summary>Comment token.</summary>
    public static readonly TokenKind Comment = new TokenKind(8);
    /// <summary>End of file token.</summary>
    public static readonly TokenKind EndOfFile = new TokenKind(9);
    /// <summary>Error token.</summary>
    public static readonly TokenKind Error = new TokenKind(10);
    
    public bool Equals(TokenKind other)
    {
        // Both fields must match, because comparing the byte alone would make all kinds built from
        // an identifier equal to each other.
        return value == other.value && identifier == other.identifier;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        return obj is TokenKind ? Equals((TokenKind)obj) : false;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the same two fields that Equals compares, so equal kinds give equal hashes,
            // and unchecked lets the arithmetic wrap rather than throw.
            return (this.value.GetHashCode() * 397) ^ this.identifier.GetHashCode();
        }
    }

    public static bool operator ==(TokenKind a, TokenKind b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(TokenKind a, TokenKind b)
    {
        return !a.Equals(b);
    }
}
