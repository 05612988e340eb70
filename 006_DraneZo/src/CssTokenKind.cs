/// <summary>
/// Three token kinds; Unknown is zero and therefore the default value.
/// </summary>
internal enum CssTokenKind
{
	Unknown,
	Identifier,
	Text
}
