/// <summary>
/// Observable owner of a settable Receiver stream and a DomElement handler.
/// </summary>
internal interface IStreamProvider : IObservable
{
    Receiver GetStream();
    void SetStream(Receiver stream);
    DomElement GetHandler();
}
