/*
 * Holds X and Y scale factors and builds a new scaling Matrix from them on each BuildMatrix call.
 * Changes made through the setters therefore show up in later matrices but not in earlier ones.
 */
using System.Drawing.Drawing2D;

internal sealed class ScaleTransform2 : TransformBase3
{
    private float scaleX;
    private float scaleY;

    public ScaleTransform2(float a, float b)
    {
        scaleX = a;
        scaleY = b;
    }

    internal override Matrix BuildMatrix()
    {
        // A fresh identity matrix scaled by the factors; e.g. (2, 3) doubles x and triples y.
        var matrix = new Matrix();
        var matrix2 = matrix;
        matrix2.Scale(GetScaleX(), GetScaleY());
        return matrix;
    }

    public float GetScaleX()
    {
        return scaleX;
    }

    public void SetScaleX(float a)
    {
        scaleX = a;
    }

    public float GetScaleY()
    {
        return scaleY;
    }

    public void SetScaleY(float a)
    {
        scaleY = a;
    }
}
