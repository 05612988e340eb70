/// <summary>
/// Byte-sized token kinds numbered zero to eleven, with Extension fixed at 255.
/// </summary>
internal enum TokenKind4 : byte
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

    Extension = 255
}
