/// <summary>
/// Token kinds with EOF fixed at -1 and Whitespace at 1. The rest count up from String at 2 to
/// IncludeMatch at 32, so no member has the value 0.
/// </summary>
internal enum TokenKind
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
