/*
 * Yields text runs as tuples of a PointF position and a string.
 */
using System.Drawing;

internal interface ITextRunSource
{
    System.Collections.Generic.IEnumerable<System.Tuple<PointF, string>> GetRuns();
}
