/*
 * Applies a chosen font subsetting strategy.
 */
using DraneZo;

internal interface IFontSubsetOption
{
	void ApplyFontSubsetting(FontSubsetStrategy strategy);
}
