/// <summary>
/// Attach takes an IAsyncSource, while Detach takes an IAttachable2.
/// </summary>
internal interface IAttachmentHost
{
    void Attach(IAsyncSource source);
    void Detach(IAttachable2 item);
}
