/// <summary>
/// Byte-backed token kinds numbered 0 (Unknown) to 11 (BigIntLiteral) in order, with Extension set
/// to 255.
/// </summary>
internal enum JsTokenKind : byte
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
