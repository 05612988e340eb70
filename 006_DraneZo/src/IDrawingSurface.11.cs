/// <summary>
/// Drawing contract whose BeginDraw returns an ITransformMatrix, the same type that Restore
/// accepts.
/// </summary>
internal interface IDrawingSurface
{
    ITransformMatrix BeginDraw(IWorkerSession session, IDataCursor cursor, RenderOptions options, bool clip);
    void Clear();
    void Flush();
    void EndDraw();
    void Restore(ITransformMatrix transform);
}
