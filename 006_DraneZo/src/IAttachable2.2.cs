/// <summary>
/// Attach and Detach calls that each take a zaj argument.
/// </summary>
internal interface IAttachable2
{
    void Attach(zaj p0);
    void Detach(zaj p0);
}
