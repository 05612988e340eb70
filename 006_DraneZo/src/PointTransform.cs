/*
 * Stores a mutable x/y offset and builds a translation-only Matrix from its current values.
 */
using System.Drawing.Drawing2D;

internal sealed class PointTransform : TransformBase3
{

    private float _minX;

    private float _minY;



    /// <summary>
    /// Each call creates a new Matrix, so later SetX or SetY calls do not alter matrices already
    /// returned.
    /// </summary>
    internal override Matrix BuildMatrix()
    {
        Matrix matrix = new Matrix();
        matrix.Translate(this.GetX(), this.GetY());
        return matrix;
    }



    public PointTransform(float minX, float minY)
    {
        this._minX = minX;
        this._minY = minY;
    }


    public float GetX()
    {
        return this._minX;
    }

    public void SetX(float value)
    {
        this._minX = value;
    }



    public float GetY()
    {
        return this._minY;
    }

    public void SetY(float value)
    {
        this._minY = value;
    }

}
