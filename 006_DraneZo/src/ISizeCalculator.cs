/*
 * TryAdjust can rewrite the location and size through ref, and reports success as a Boolean.
 */
using System;
using System.Drawing;

internal interface ISizeCalculator
{
    Boolean TryAdjust(ref PointF location, ref SizeF size);
}
