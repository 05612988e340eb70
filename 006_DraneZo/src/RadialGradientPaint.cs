/*
 * Data holder for a radial gradient brush: six floats, a rectangle and a flag, each with a getter
 * and a setter that do no checks.
 */
using System.Drawing;

internal sealed class RadialGradientPaint : LayoutBase2
{
    private float centerX;
    private float centerY;
    private float focalX;
    private float focalY;
    private float radius;
    private float spread;
    private RectangleF bounds;
    private bool isEnabled;

    /// <summary>
    /// The arguments go into the fields by position: x0 to centerX, y0 to centerY, r0 to focalX, x1
    /// to focalY, y1 to radius and r1 to spread. Callers must pass values in this order. bounds and
    /// isEnabled keep their defaults, an empty rectangle and false, until they are set.
    /// </summary>
    public RadialGradientPaint(float x0, float y0, float r0, float x1, float y1, float r1) : base(BrushKind.RadialGradient)
    {
        this.SetCenterX(x0);
        this.SetCenterY(y0);
        this.SetFocalX(r0);
        this.SetFocalY(x1);
        this.SetRadius(y1);
        this.SetSpread(r1);
    }

    public float GetCenterX()
    {
        return this.centerX;
    }

    public void SetCenterX(float value)
    {
        this.centerX = value;
    }

    public float GetCenterY()
    {
        return this.centerY;
    }

    public void SetCenterY(float value)
    {
        this.centerY = value;
    }

    public float GetFocalX()
    {
        return this.focalX;
    }

    public void SetFocalX(float value)
    {
        this.focalX = value;
    }

    public float GetFocalY()
    {
        return this.focalY;
    }

    public void SetFocalY(float value)
    {
        this.focalY = value;
    }

    public float GetRadius()
    {
        return this.radius;
    }

    public void SetRadius(float value)
    {
        this.radius = value;
    }

    public float GetSpread()
    {
        return this.spread;
    }

    public void SetSpread(float value)
    {
        this.spread = value;
    }

    public RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }
}
