/*
 * Reports a character count and a double advance, and finds the index of a wee.
 */
using System.Drawing.Drawing2D;

interface IMetricsSource
{
	int GetCharCount();

	double GetAdvance();

	int IndexOf(wee p0);
}
