/// <summary>
/// Intersects two cell ranges by taking the larger lower bound and the smaller upper bound on each
/// axis. Bounds are inclusive, so glw/glx 2..5 and 4..9 give 4..5, and disjoint ranges give null.
/// </summary>
internal class RectangleMath
{
    public RectangleMath()
    {
    }

    internal static object Intersect(CellRange2 range1, CellRange2 range2)
    {
        int num1 = range1.glw < range2.glw ? range2.glw : range1.glw;
        int num2 = range1.glx > range2.glx ? range2.glx : range1.glx;
        if (num1 > num2)
            return (object)null;
        int num3 = range1.gly < range2.gly ? range2.gly : range1.gly;
        int num4 = range1.glz > range2.glz ? range2.glz : range1.glz;
        if (num3 > num4)
            return (object)null;
        return (object)new CellRange2()
        {
            glw = num1,
            glx = num2,
            gly = num3,
            glz = num4
        };
    }
}
