/// <summary>
/// Returns a graphics surface for a start and end integer range.
/// </summary>
internal interface IRangeSource
{
    IGraphicsSurface GetRange(int start, int end);
}
