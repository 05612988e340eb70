// Token type
internal enum TokenType : byte
{
	/// <summary>
	/// Unknown is 0, so a default or uninitialized TokenType reads as Unknown.
	/// </summary>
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
	/// <summary>
	/// Extension is set to 255, the largest value the byte backing type allows.
	/// </summary>
	Extension = 255,
}
