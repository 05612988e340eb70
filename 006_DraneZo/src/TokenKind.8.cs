/// <summary>
/// Classifies a token as unknown, an identifier or text.
/// </summary>
internal enum TokenKind
{
	Unknown = 0,
	Identifier = 1,
	Text = 2
}
