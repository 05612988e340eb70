/// <summary>
/// Token kinds named after the CSS syntax token types; EOF is minus one and the rest count up from
/// Whitespace at one.
/// </summary>
internal enum TokenKind2
{
	EOF = -1,
	Whitespace = 1,
	String,
	BadString,
	Hash,
	Delimiter,
	SuffixMatch,
	LeftParenthesis,
	RightParenthesis,
	SubstringMatch,
	Number,
	Dimension,
	Percentage,
	Comma,
	Ident,
	Function,
	AtKeyword,
	Url,
	BadUrl,
	CDC,
	CDO,
	Comment,
	Column,
	Semicolon,
	Colon,
	LeftSquareBracket,
	RightSquareBracket,
	PrefixMatch,
	LeftCurlyBracket,
	RightCurlyBracket,
	UnicodeRange,
	DashMatch,
	IncludeMatch
}
