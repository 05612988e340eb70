/*
 * Yields points paired with labels as PointF and string tuples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ILabelledPointSource
{
    IEnumerable<Tuple<PointF, string>> GetLabelledPoints();
}
