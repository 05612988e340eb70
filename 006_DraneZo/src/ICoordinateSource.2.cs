/// <summary>
/// Exposes a region's first and last segments, its bounds, center and extent, and its row, column,
/// level and flags.
/// </summary>
internal interface ICoordinateSource
{
    qlx GetFirstSegment();
    qlx GetLastSegment();
    Resource GetMinBound();
    Resource GetMaxBound();
    Resource GetCenter();
    Resource GetExtent();
    int GetRow();
    int GetColumn();
    int GetLevel();
    int GetFlags();
}
