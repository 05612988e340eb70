/// <summary>
/// Enumerates CSS token kinds, from strings, numbers and identifiers to match operators and
/// brackets. EOF is -1 and the rest run 1 to 32, so zero names no member.
/// </summary>
internal enum CssTokenType
{
	EOF = -1,
	Whitespace = 1,
	String = 2,
	BadString = 3,
	Hash = 4,
	Delimiter = 5,
	SuffixMatch = 6,
	LeftParenthesis = 7,
	RightParenthesis = 8,
	SubstringMatch = 9,
	Number = 10,
	Dimension = 11,
	Percentage = 12,
	Comma = 13,
	Ident = 14,
	Function = 15,
	AtKeyword = 16,
	Url = 17,
	BadUrl = 18,
	CDC = 19,
	CDO = 20,
	Comment = 21,
	Column = 22,
	Semicolon = 23,
	Colon = 24,
	LeftSquareBracket = 25,
	RightSquareBracket = 26,
	PrefixMatch = 27,
	LeftCurlyBracket = 28,
	RightCurlyBracket = 29,
	UnicodeRange = 30,
	DashMatch = 31,
	IncludeMatch = 32
}
