/*
 * Yields labels as tuples pairing a point with its text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ILabelProvider2
{
    IEnumerable<Tuple<PointF, string>> GetLabelPoints();
}
