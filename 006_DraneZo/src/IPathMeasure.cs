/// <summary>
/// Reports whether a path is closed and finds points or segments at a distance along it.
/// </summary>
internal interface IPathMeasure
{
    bool IsClosed();

    jdg GetPointAt(abej entry, double distance);

    jdg GetSegmentAt(abej entry, double distance);
}
