/*
 * Yields points paired with label strings as tuples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ILabelProvider
{
    IEnumerable<Tuple<PointF, string>> GetLabeledPoints();
}
