/// <summary>
/// Mutable pair of float coordinates; the constructor stores them through the same setters, which
/// do no validation.
/// </summary>
internal sealed class FloatPoint
{
    private float x;
    private float y;

    public FloatPoint(float x, float y)
    {
        SetX(x);
        SetY(y);
    }

    internal float GetX()
    {
        return x;
    }

    internal void SetX(float value)
    {
        x = value;
    }

    internal float GetY()
    {
        return y;
    }

    internal void SetY(float value)
    {
        y = value;
    }
}
