/// <summary>
/// Disposable holders, one yielding a CloneableContext, the other a RenderOptions3 value.
/// </summary>
internal interface IDisposableContext : System.IDisposable
{
    CloneableContext GetContext();
}
internal interface IScopeHolder : System.IDisposable
{
    RenderOptions3 GetContent();
}
