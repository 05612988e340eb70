/// <summary>
/// Five parameterless drawing steps (begin, end, flush, pop and commit), none of which returns a
/// value.
/// </summary>
internal interface IDrawingOps
{
    void Begin();

    void End();

    void Flush();

    void Pop();

    void Commit();
}
