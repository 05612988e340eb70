/// <summary>
/// Pairs a character with a label, an enabled flag and a LetterForm kind; after construction only
/// the enabled flag can change, through its internal setter.
/// </summary>
internal sealed class EncodingEntry
{
	private char character;

	private string label;

	private bool enabled;

	private LetterForm kind;

	/// <summary>
	/// The parameterless form leaves the character as '\0' and the label null, with the entry
	/// disabled and its kind GlyphPiecesNotContours.
	/// </summary>
	public EncodingEntry()
	{
		SetEnabled(value: false);
		SetKind(LetterForm.GlyphPiecesNotContours);
	}

	public EncodingEntry(char c, string src, bool repairMode = false, LetterForm pmode = LetterForm.GlyphPiecesNotContours)
	{
		SetCharacter(c);
		SetLabel(src);
		SetEnabled(repairMode);
		SetKind(pmode);
	}

	public char GetCharacter()
	{
		return character;
	}

	private void SetCharacter(char value)
	{
		character = value;
	}

	public string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	public LetterForm GetKind()
	{
		return kind;
	}

	private void SetKind(LetterForm value)
	{
		kind = value;
	}
}
