/*
 * Adjusts location and size in place through ref parameters and returns a bool.
 */
using System.Resources;
using System.Drawing;

internal interface IPointerConstraint
{
    bool Constrain(ref System.Drawing.PointF location, ref System.Drawing.SizeF size);
}
