/*
 * Holds three points and four ratios that FromSource reads from a ReaderStream, with a getter and
 * setter method of the same name for each. FromSource reads the three points first, each through a
 * fresh CreatePointReader(), and then the four ratios, each through a fresh CreateCharReader().
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PatchCoordinates : Pair6 {
    private System.Drawing.PointF point1;
    private System.Drawing.PointF point2;
    private System.Drawing.PointF point3;
    private System.Double ratio1;
    private System.Double ratio2;
    private System.Double ratio3;
    private System.Double ratio4;
    public System.Drawing.PointF Point1() => point1;
    public void Point1(System.Drawing.PointF value)
    {
        point1 = value;
    }
    public System.Drawing.PointF Point2() => point2;
    public void Point2(System.Drawing.PointF value)
    {
        point2 = value;
    }
    public System.Drawing.PointF Point3() => point3;
    public void Point3(System.Drawing.PointF value)
    {
        point3 = value;
    }
    public System.Double Ratio1() => ratio1;
    public void Ratio1(System.Double value)
    {
        ratio1 = value;
    }
    public System.Double Ratio2() => ratio2;
    public void Ratio2(System.Double value)
    {
        ratio2 = value;
    }
    public System.Double Ratio3() => ratio3;
    public void Ratio3(System.Double value)
    {
        ratio3 = value;
    }
    public System.Double Ratio4() => ratio4;
    public void Ratio4(System.Double value)
    {
        ratio4 = value;
    }
    /// <summary>
    /// Each value is taken in call order, so reordering these lines changes which member receives
    /// which value read from sh.
    /// </summary>
    public static PatchCoordinates FromSource(ReaderStream sh)
    {
        var toReturn = new PatchCoordinates();
        toReturn.Point1(sh.CreatePointReader().bzju());
        toReturn.Point2(sh.CreatePointReader().bzju());
        toReturn.Point3(sh.CreatePointReader().bzju());
        toReturn.Ratio1(sh.CreateCharReader().cenk());
        toReturn.Ratio2(sh.CreateCharReader().cenk());
        toReturn.Ratio3(sh.CreateCharReader().cenk());
        toReturn.Ratio4(sh.CreateCharReader().cenk());
        return toReturn;
    }
}
