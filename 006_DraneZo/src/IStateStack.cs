/// <summary>
/// Disposable stack of graphics contexts with accessors for the current context, the parent,
/// emptiness and history.
/// </summary>
internal interface IStateStack : System.IDisposable
{
    IDrawingContext GetCurrent();
    ley GetParent();
    void SetParent(ley parent);
    bool IsEmpty();
    System.Collections.Generic.Stack<IGraphicsContext> GetHistory();
}
