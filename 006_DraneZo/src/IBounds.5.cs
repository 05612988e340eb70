/// <summary>
/// Bounding-box contract reporting minimum and maximum X and Y coordinates as doubles.
/// </summary>
internal interface IBounds
{
    double GetMinX();
    double GetMinY();
    double GetMaxX();
    double GetMaxY();
}
