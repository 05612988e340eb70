/// <summary>
/// ShearTransform holds two shear factors and builds a new matrix from their current values on
/// every BuildMatrix call. A setter change affects only matrices built after it.
/// </summary>
internal sealed class ShearTransform : TransformBase3
{
    private float shearX;

    private float shearY;

    public ShearTransform(float shearX, float shearY)
    {
        this.shearX = shearX;
        this.shearY = shearY;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override System.Drawing.Drawing2D.Matrix BuildMatrix()
    {
        var matrix = new System.Drawing.Drawing2D.Matrix();
        // On a new identity matrix this maps a point (x, y) to (x + shearX·y, y + shearY·x); for
        // example, shearX 0.5 moves (0, 2) to (1, 2).
        matrix.Shear(GetShearX(), GetShearY());
        return matrix;
    }

    public float GetShearX()
    {
        return shearX;
    }

    public void SetShearX(float value)
    {
        shearX = value;
    }

    public float GetShearY()
    {
        return shearY;
    }

    public void SetShearY(float value)
    {
        shearY = value;
    }
}
