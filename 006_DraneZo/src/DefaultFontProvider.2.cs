/// <summary>
/// Supplies fonts and a process-wide default size that starts at 10 and that any caller can change.
/// GetFont passes the requested name and the default font to FontLookup2.TryFindFont and returns
/// whatever that call leaves in its out argument.
/// </summary>
internal sealed class DefaultFontProvider
{
	private static float defaultSize = 10f;

	internal static DraneZo.Text.Font GetDefaultFont()
	{
		return DraneZo.Text.FontRepository.FindFont(StringTable5.Lookup(-844999423));
	}

	internal static DraneZo.Text.Font GetFont(string name)
	{
		DraneZo.Text.Font fontType1Standard = GetDefaultFont();
		FontLookup2.TryFindFont(name, fontType1Standard, out fontType1Standard);
		return fontType1Standard;
	}

	internal static float GetDefaultSize()
	{
		return defaultSize;
	}

	internal static void SetDefaultSize(float size)
	{
		defaultSize = size;
	}
}
