/// <summary>
/// Byte-sized token kinds numbered 0 to 11 in declaration order, with Extension pinned at 255 apart
/// from the rest.
/// </summary>
internal enum TokenKind2 : byte
{
    Unknown,
    BooleanLiteral,
    EOF,
    Identifier,
    Keyword,
    NullLiteral,
    NumericLiteral,
    Punctuator,
    StringLiteral,
    RegularExpression,
    Template,
    BigIntLiteral,
    Extension = byte.MaxValue
}
