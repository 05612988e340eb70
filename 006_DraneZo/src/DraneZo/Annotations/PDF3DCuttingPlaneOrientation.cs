/*
 * Holds three optional cutting-plane angles, where a null angle is the slot that PDF3DCrossSection
 * writes as a placeholder; that class accepts an orientation only when exactly one angle is null.
 * The parameterless constructor gives X null, Y 0 and Z 0.
 */
using System.Text;

namespace DraneZo.Annotations;

public class PDF3DCuttingPlaneOrientation
{
    private double? angleX;
    private double? angleY;
    private double? angleZ;

    public PDF3DCuttingPlaneOrientation()
    {
        angleX = null;
        angleY = 0d;
        angleZ = 0d;
    }
    public PDF3DCuttingPlaneOrientation(double? angleX, double? angleY, double? angleZ)
    {
        this.angleX = angleX;
        this.angleY = angleY;
        this.angleZ = angleZ;
    }

    public double? AngleX
    {
        get { return angleX; }
        set { angleX = value; }
    }
    public double? AngleY
    {
        get { return angleY; }
        set { angleY = value; }
    }
    public double? AngleZ
    {
        get { return angleZ; }
        set { angleZ = value; }
    }

    /// <summary>
    /// Joins the three angles with single spaces and writes "null" for a missing one, so the
    /// default orientation prints "null 0 0".
    /// </summary>
    public override string ToString()
    {
        StringBuilder result = new StringBuilder();
        if (AngleX != null) result.Append(((double) AngleX).ToString() + ' ');
        else result.Append("null ");
        if (AngleY != null) result.Append(((double) AngleY).ToString() + ' ');
        else result.Append("null ");
        if (AngleZ != null) result.Append(((double) AngleZ));
        else result.Append("null");

        return result.ToString();
    }
}
