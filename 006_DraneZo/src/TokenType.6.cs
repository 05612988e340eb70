/// <summary>
/// Token kinds with EOF fixed at -1 and Whitespace at 1, so the others run from 2 to 32. No member
/// is 0, so default(TokenType) names none.
/// </summary>
internal enum TokenType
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
