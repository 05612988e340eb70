/// <summary>
/// Prints a canvas within a resource session and returns an IPathBuilder4.
/// </summary>
internal interface IPrinter
{
    IPathBuilder4 Print(IResourceSession session, Canvas canvas);
}
