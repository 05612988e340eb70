/// <summary>
/// Immutable holder for three floats fixed in the constructor: GetX returns the horizontal ratio,
/// GetY the vertical ratio and GetZ the angle.
/// </summary>
internal sealed class Vector32
{
    private readonly float _horizontalRatio;
    private readonly float _verticalRatio;
    private readonly float _angle;

    internal Vector32(float horizontalRatio, float verticalRatio, float angle)
    {
        _horizontalRatio = horizontalRatio;
        _verticalRatio = verticalRatio;
        _angle = angle;
    }

    internal float GetX()
    {
        return _horizontalRatio;
    }

    internal float GetY()
    {
        return _verticalRatio;
    }

    internal float GetZ()
    {
        return _angle;
    }
}
