/*
 * Yields labels, each one a Tuple that pairs a PointF position with its string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ILabelSource
{
    IEnumerable<Tuple<PointF, string>> GetLabels();
}
