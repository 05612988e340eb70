/// <summary>
/// Per-character metrics: the character itself plus integer width, height and offset.
/// </summary>
internal interface ICharMetrics
{
	char GetCharacter();

	int GetWidth();

	int GetHeight();

	int GetOffset();
}
