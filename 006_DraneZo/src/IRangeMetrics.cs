/*
 * Extends IFontMetrics2 with an integer minimum and maximum.
 */
using DraneZo;

internal interface IRangeMetrics : IFontMetrics2
{
    int GetMinimum();
    int GetMaximum();
}
