/// <summary>
/// Region bounds given as min and max extents, four corner points and integer left, top, right and
/// bottom edges.
/// </summary>
internal interface IRegionBounds
{
    ExtentPoint GetMin();

    ExtentPoint GetMax();

    CornerPoint GetTopLeft();

    CornerPoint GetTopRight();

    CornerPoint GetBottomLeft();

    CornerPoint GetBottomRight();

    int GetLeft();

    int GetTop();

    int GetRight();

    int GetBottom();
}
