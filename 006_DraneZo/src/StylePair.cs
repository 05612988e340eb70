/// <summary>
/// Holds two CSS strings, text and display, both null until assigned.
/// </summary>
internal sealed class StylePair
{
	public string CssText;

	public string CssDisplay;
}
