/*
 * Font-like metrics: weight, ascent, descent, line gap, leading, name and bounds.
 */
using DraneZo;

internal interface IMetricsSource
{
	short GetWeight();

	int GetAscent();

	int GetDescent();

	string GetName();

	int GetLineGap();

	int GetLeading();

	ILabelled GetBounds();
}
