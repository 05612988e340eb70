/// <summary>
/// Holds text layout settings, an enabled flag, a buffer size that defaults to 192, and an owner.
/// The constructor turns on keep-together, justify, hyphenate, underline and strikethrough, and
/// leaves kerning, clip-to-bounds and auto-wrap off. The numbered setters forward to those
/// settings: the first to auto-wrap, the second to clip-to-bounds, the third to strikethrough and
/// the fourth to underline, which IsFlagSet reads back.
/// </summary>
internal sealed class DocumentOptions
{
	private TextLayoutSettings settings;
	private DocumentOwner owner;
	private bool enabled;
	private int bufferSize = 192;

	/// <summary>
	/// Default ctor
	/// </summary>
	public  DocumentOptions ()
	{
		settings = new TextLayoutSettings();
		settings.SetKeepTogether(true);
		settings.SetJustify(true);
		settings.SetHyphenate(true);
		settings.SetMode(default(AlignMode2));
		settings.SetUnderline(true);
		settings.SetStrikethrough(true);
		settings.SetKerning(false);
		settings.SetClipToBounds(false);
		settings.SetAutoWrap(false);
	}

	internal TextLayoutSettings GetSettings()
	{
		return settings;
	}

	public void SetFirstFlag(bool value )
	{
		settings.SetAutoWrap(value);
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value )
	{
		enabled = value;
	}

	public int GetBufferSize()
	{
		return bufferSize;
	}

	public void SetBufferSize(int value )
	{
		bufferSize = value;
	}

	public void SetSecondFlag(bool value )
	{
		settings.SetClipToBounds(value);
	}

	public void SetThirdFlag(bool value )
	{
		settings.SetStrikethrough(value);
	}

	public bool IsFlagSet()
	{
		return settings.GetUnderline();
	}

	public void SetFourthFlag(bool value )
	{
		settings.SetUnderline(value);
	}

	public DocumentOwner GetOwner()
	{
		return owner;
	}

	public void SetOwner(DocumentOwner value )
	{
		owner = value;
	}
}
