/// <summary>
/// Three token kinds numbered 0 to 2, with Unknown as the default value.
/// </summary>
internal enum TokenType
{
	Unknown,
	Identifier,
	Text
}
