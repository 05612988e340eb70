/// <summary>
/// Checks the font's CharacterFlags: placeholders, flag two and flag 512 reject; flag eight accepts
/// even with flag four set; flag four alone rejects; otherwise the font is accepted.
/// </summary>
internal sealed class VisibilityFilter : IValidatable
{
	private readonly OpenTypeFont _font;

	public VisibilityFilter(OpenTypeFont font)
	{
		_font = font;
	}

	public bool IsValid()
	{
		CharacterFlags flags = CellHelper.GetStyleHandle(_font);
		return !flags.IsPlaceholder() && IsAccepted(flags);
	}

	private bool IsAccepted(CharacterFlags flags)
	{
		if (flags.IsFlagTwoSet())
			return false;
		if (flags.IsFlag512Set())
			return false;
		if (flags.IsFlagEightSet())
			return true;
		if (flags.IsFlagFourSet())
			return false;
		return true;
	}
}
