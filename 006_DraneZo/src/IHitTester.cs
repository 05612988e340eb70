/*
 * Hit test that returns a bool and takes the point and size by ref, so an implementation can
 * change either one.
 */
using System.Drawing;

internal interface IHitTester
{
    bool HitTest(ref PointF p0, ref SizeF p1);
}
