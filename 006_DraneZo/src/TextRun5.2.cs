/// <summary>
/// An immutable pair of a paragraph format and a character format, built with the fixed base
/// arguments 5 and 37.
/// </summary>
internal sealed class TextRun5 : NameBase3
{
	private LineCapKind paragraphFormat;

	private CharacterFormat characterFormat;

	public TextRun5(LineCapKind paragraph, CharacterFormat character)
		: base(5, 37)
	{
		paragraphFormat = paragraph;
		characterFormat = character;
	}

	public CharacterFormat GetCharacterFormat()
	{
		return characterFormat;
	}

	public LineCapKind GetParagraphFormat()
	{
		return paragraphFormat;
	}
}
