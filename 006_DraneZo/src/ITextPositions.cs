/*
 * Yields each text string paired with its PointF position, as tuples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ITextPositions
{
    IEnumerable<Tuple<PointF, string>> GetPositionedText();
}
