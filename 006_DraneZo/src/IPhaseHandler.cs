/// <summary>
/// Builds path and outline IPathSource objects from an ILayoutSource.
/// </summary>
interface IPhaseHandler
{
    IPathSource BuildPath(ILayoutSource source);
    IPathSource BuildOutline(ILayoutSource source);
}
