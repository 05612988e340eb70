/// <summary>
/// Float bounds given as minimum and maximum X and Y.
/// </summary>
internal interface IPointBounds
{
    float GetMinX();

    float GetMinY();

    float GetMaxX();

    float GetMaxY();
}
