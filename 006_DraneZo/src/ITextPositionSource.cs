/*
 * Yields text strings paired with their PointF positions as tuples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ITextPositionSource
{
	IEnumerable<Tuple<PointF, string>> GetPositionedText();
}
