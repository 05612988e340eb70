/// <summary>
/// Describes an arc by a center, a scale and start and end angles, and turns the angles into end
/// points for the ColorPalette3 base. Both point methods add to the center the scale times
/// LayoutMath's cosine and sine of the angle, and return a new two-element array of x then y. The
/// setters change fields in place, so later point calls reflect them, while GetPayload gives a
/// separate copy.
/// </summary>
internal sealed class ArcSegment2 : ColorPalette3
{
    private float centerX;

    private float centerY;

    private float scale;

    private float startAngle;

    private float endAngle;

    public ArcSegment2(float centerX, float centerY, float scale, float startAngle, float endAngle)
    {
        this.centerX = centerX;
        this.centerY = centerY;
        this.scale = scale;
        this.startAngle = startAngle;
        this.endAngle = endAngle;
    }

    /// <summary>
    /// The point is rebuilt from the current fields on every call, so any setter change shows at
    /// once; a zero scale puts the point on the center.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override float[] StartPoints()
    {
        float x = (float)(centerX + scale * LayoutMath.CosineDegrees(startAngle));
        float y = (float)(centerY + scale * LayoutMath.SineDegrees(startAngle));
        return new float[] { x, y };
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override float[] EndPoints()
    {
        float x = centerX + scale * (float)LayoutMath.CosineDegrees(endAngle);
        float y = centerY + scale * (float)LayoutMath.SineDegrees(endAngle);
        return new float[] { x, y };
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public float GetStartAngle()
    {
        return startAngle;
    }

    public void SetStartAngle(float value)
    {
        startAngle = value;
    }

    public float GetEndAngle()
    {
        return endAngle;
    }

    public void SetEndAngle(float value)
    {
        endAngle = value;
    }

    public override object GetPayload()
    {
        // The five float fields are copied by value and the current model is handed to the copy,
        // so later setter calls on either object leave the other's geometry alone.
        ArcSegment2 copy = new ArcSegment2(centerX, centerY, scale, startAngle, endAngle);
        copy.SetModel(GetModel());
        return copy;
    }

    public float GetCenterX()
    {
        return centerX;
    }

    public void SetCenterX(float value)
    {
        centerX = value;
    }

    public float GetCenterY()
    {
        return centerY;
    }

    public void SetCenterY(float value)
    {
        centerY = value;
    }
}
