/// <summary>
/// Three token kinds, with Unknown at zero and therefore the default value.
/// </summary>
internal enum TokenKind
{
	Unknown,
	Identifier,
	Text
}
