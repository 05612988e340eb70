/*
 * Replaces one Font with another, reports a fallback, and returns metrics.
 */
using DraneZo.Text;

internal interface IFontSubstitution
{
	void ReplaceFont(Font original, Font replacement);

	bool HasFallback();

	IElementList GetMetrics();
}
