/// <summary>
/// Named, disposable stream handler built on several interfaces, with an open state that can be
/// read and set.
/// </summary>
internal interface IStreamHandler : IResource, IContentSession, IElementNode3, System.IDisposable
{
    string GetName();

    bool IsOpen();

    void SetOpen(bool open);
}
