/// <summary>
/// Lists CSS token kinds: EOF is -1, and the rest count up from Whitespace at 1 to IncludeMatch at
/// 32. No member has the value 0, so default(CssTokenType) names no token.
/// </summary>
internal enum CssTokenType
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
