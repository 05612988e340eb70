/*
 * Yields text runs as pairs of a PointF position and a string.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextRunSource
{
	IEnumerable<System.Tuple<PointF, string>> GetTextRuns();
}
