/// <summary>
/// Visitor with BeginPage, per-item Visit and EndPage calls.
/// </summary>
internal interface IPageVisitor
{
    void BeginPage();

    void Visit(fro item);

    void EndPage();
}
