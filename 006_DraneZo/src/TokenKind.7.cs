/// <summary>
/// Byte-backed token kinds numbered from zero, with Extension fixed at the byte maximum of 255.
/// </summary>
internal enum TokenKind : byte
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
