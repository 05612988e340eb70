/*
 * Token kinds stored in one byte: Unknown 0, BooleanLiteral through BigIntLiteral 1 to 11, and
 * Extension 255, the largest byte value.
 */
using DraneZo;


#pragma warning disable CS1591

internal enum TokenKind5 : byte
{
	Unknown = 0,//0x00000000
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

#pragma warning restore CS1591
