/// <summary>
/// Receives one rmy item at a time through Handle.
/// </summary>
internal interface IVisitorHandler
{
    void Handle(rmy item);
}
