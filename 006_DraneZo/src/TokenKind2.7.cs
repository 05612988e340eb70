/// <summary>
/// Three token kinds: Unknown at zero, then Identifier and Text.
/// </summary>
internal enum TokenKind2
{
	Unknown = 0,
	Identifier = 1,
	Text = 2
}
