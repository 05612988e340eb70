/// <summary>
/// Three token kinds: Unknown 0, Identifier 1 and Text 2.
/// </summary>
internal enum TokenKind
{
	Unknown,
	Identifier,
	Text
}
