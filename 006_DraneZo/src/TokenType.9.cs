/// <summary>
/// Byte-sized token types from 0 to 11, with Extension set to 255, the largest byte value.
/// </summary>
internal enum TokenType : byte
{
	Unknown = 0,
	BooleanLiteral = 1,
	EOF = 2,
	Identifier = 3,
	Keyword = 4,
	NullLiteral = 5,
	NumericLiteral = 6,
	Punctuator = 7,
	StringLiteral = 8,
	RegularExpression = 9,
	Template = 10,
	BigIntLiteral = 11,
	Extension = 255
}
