#pragma warning disable 1591

using System.Drawing.Drawing2D;

/// <summary>
/// Transformation.
/// Translation.
/// </summary>
internal sealed class TranslationOffset : TransformProvider
{
    private float _x;

    private float _y;

    /// <summary>
    /// initializes a new instance of the Translation class.
    /// </summary>
    public TranslationOffset(float arg1, float arg2)
    {
        this._x = arg1;
        this._y = arg2;
    }

    /// <summary>
    /// Gets value for X axis.
    /// </summary>
    public float GetOffsetX()
    {
        return this._x;
    }

    /// <summary>
    /// Sets value for X axis.
    /// </summary>
    public void SetOffsetX(float value)
    {
        this._x = value;
    }

    /// <summary>
    /// Gets value for Y axis.
    /// </summary>
    public float GetOffsetY()
    {
        return this._y;
    }

    /// <summary>
    /// Sets value for Y axis.
    /// </summary>
    public void SetOffsetY(float value)
    {
        this._y = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override System.Drawing.Drawing2D.Matrix GetTransform()
    {
        Matrix result = new Matrix();
        result.Translate(this.GetOffsetX(), this.GetOffsetY());
        return result;
    }
}
