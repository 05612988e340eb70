/// <summary>
/// Backed by byte with explicit values, so renaming members is safe but renumbering changes stored
/// tokens.
/// </summary>
internal enum TokenType : byte
{
    /// <summary>
    /// Specifies the Unknown token type.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Specifies the BooleanLiteral token type.
    /// </summary>
    BooleanLiteral = 1,
    /// <summary>
    /// Specifies the EOF token type.
    /// </summary>
    EOF = 2,
    /// <summary>
    /// Specifies the Identifier token type.
    /// </summary>
    Identifier = 3,
    /// <summary>
    /// Specifies the Keyword token type.
    /// </summary>
    Keyword = 4,
    /// <summary>
    /// Specifies the NullLiteral token type.
    /// </summary>
    NullLiteral = 5,
    /// <summary>
    /// Specifies the NumericLiteral token type.
    /// </summary>
    NumericLiteral = 6,
    /// <summary>
    /// Specifies the Punctuator token type.
    /// </summary>
    Punctuator = 7,
    /// <summary>
    /// Specifies the StringLiteral token type.
    /// </summary>
    StringLiteral = 8,
    /// <summary>
    /// Specifies the RegularExpression token type.
    /// </summary>
    RegularExpression = 9,
    /// <summary>
    /// Specifies the Template token type.
    /// </summary>
    Template = 10,
    /// <summary>
    /// Specifies the BigIntLiteral token type.
    /// </summary>
    BigIntLiteral = 11,

    /// <summary>
    /// 255 is the byte maximum, so new kinds must take values between 12 and 254.
    /// </summary>
    Extension = 255,
}
