/// <summary>
/// Begin yields a graphics context from a render context, a source and options; the other methods
/// return nothing.
/// </summary>
internal interface ITransaction
{
    IGraphicsContext Begin(IRenderContext context, IStreamSource3 source, uwe options, bool flag);
    void Cancel();
    void Commit();
    void Close();
    void Attach(IGraphicsContext context);
}
