/*
 * Lets a caller set a FontSubsetStrategy from the DraneZo namespace; no getter is declared.
 */
using DraneZo;

internal interface IFontSubsetting
{
	void SetStrategy(FontSubsetStrategy value);
}
