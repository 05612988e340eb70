/// <summary>
/// Stored in a byte. Unknown through BigIntLiteral take values 0 to 11, and Extension is fixed at
/// 255, the byte maximum.
/// </summary>
internal enum TokenType : byte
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
    Extension = 255,
}
