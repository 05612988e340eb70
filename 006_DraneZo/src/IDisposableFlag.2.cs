/// <summary>
/// Lets a caller ask whether an object has already been disposed.
/// </summary>
interface IDisposableFlag
{
    bool IsDisposed();
}
