/// <summary>
/// Disposable wrapper that exposes a FontResource through Handle.
/// </summary>
interface IFontHandle : System.IDisposable
{
    FontResource Handle();
}
