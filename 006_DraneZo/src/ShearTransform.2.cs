/*
 * Stores two shear angles in degrees and turns them into a GDI+ Matrix on request. Each angle is
 * converted to radians, and its tangent becomes the matrix shear factor for that axis.
 */
using System.Drawing.Drawing2D;

internal sealed class ShearTransform : TransformProvider
{
    private float shearX;

    private float shearY;

    public ShearTransform(float shearX, float shearY)
    {
        this.SetShearX(shearX);
        this.SetShearY(shearY);
    }

    internal override Matrix GetTransform()
    {
        Matrix matrix = new Matrix();
        // The division by 180f happens in float before the product widens to double. For example,
        // 45 degrees gives π/4 and tan(π/4) = 1, so x shifts by one unit for each unit of y.
        matrix.Shear((float)System.Math.Tan((double)(this.GetShearX() / 180f * 3.1415926535897931)), (float)System.Math.Tan((double)(this.GetShearY() / 180f * 3.1415926535897931)));
        return matrix;
    }

    public float GetShearX()
    {
        return this.shearX;
    }

    public void SetShearX(float shearX)
    {
        this.shearX = shearX;
    }

    public float GetShearY()
    {
        return this.shearY;
    }

    public void SetShearY(float shearY)
    {
        this.shearY = shearY;
    }
}
