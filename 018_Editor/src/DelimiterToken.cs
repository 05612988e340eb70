using System;

/// <summary>
/// Represents a token implementation, which defines the delimiter.
/// </summary>
sealed class DelimiterToken : Token
{
    readonly TextSpan delimCharPart; // the corresponding part of the input string


    /// <summary>
    /// Initializes a new instance of the <see cref="T:DelimiterToken"/> class.
    /// </summary>
    /// <param name="part">The string part which should be exactly 1 character long. The value 
    /// may not be <c>null</c>.</param>
    /// <exception cref="T:System.ArgumentNullException">When <paramref name="part"/> is <c>null</c>.</exception>
    /// <exception cref="T:System.ArgumentException">
    /// When <paramref name="part"/> does not designate exactly 1 character.
    /// </exception>
    internal DelimiterToken(TextSpan part)
    {
        // The null check comes first so the length check never runs on a null part.
        if (part == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069125519));
        }
        // Exactly one character is required; GetChar reads index 0 and would give the wrong answer
        // on longer parts.
        if (part.Count() != 1)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069125618), StringResolver.Resolve(-1069125594));
        }

        delimCharPart = part;
    }

    /// <summary>
    /// Gets the delimiter character.
    /// </summary>
    /// <returns>The delimiter character.</returns>
    internal char GetChar()
    {
        // Always in range because the constructor accepted only one-character parts.
        return delimCharPart[0];
    }

    /// <summary>
    /// Gets the string part.
    /// </summary>
    /// <returns>The input string part which represents the delimiter. May not be <c>null</c>.</returns>
    public TextSpan GetTextSpan()
    {
        return delimCharPart;
    }

    /// <summary>
    /// Gets the type of the token.
    /// </summary>
    /// <returns>The token type.</returns>
    public CssTokenKind TokenKind() { return CssTokenKind.DelimToken; }



    /// <summary>
    /// Returns a string representation of the token.
    /// </summary>
    /// <returns>The string containing the delimiter character.</returns>
    public override string ToString()
    {
        return GetChar().ToString();
    }
}
