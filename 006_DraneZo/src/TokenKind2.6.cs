/*
 * Token kinds of a CSS-style tokenizer, from strings and numbers to brackets, match operators and
 * comments.
 */
using System;

internal enum TokenKind2
{
    /// <summary>
    /// EOF sits at -1, and default(TokenKind2) is 0, which names no kind.
    /// </summary>
    EOF = -1,
    /// <summary>
    /// The explicit 1 makes String 2 and so on, up to IncludeMatch at 32.
    /// </summary>
    Whitespace = 1,
    String,
    BadString,
    Hash,
    Delimiter,
    SuffixMatch,
    LeftParenthesis,
    RightParenthesis,
    SubstringMatch,
    Number,
    Dimension,
    Percentage,
    Comma,
    Ident,
    Function,
    AtKeyword,
    Url,
    BadUrl,
    CDC,
    CDO,
    Comment,
    Column,
    Semicolon,
    Colon,
    LeftSquareBracket,
    RightSquareBracket,
    PrefixMatch,
    LeftCurlyBracket,
    RightCurlyBracket,
    UnicodeRange,
    DashMatch,
    IncludeMatch
}
