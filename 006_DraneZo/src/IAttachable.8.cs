/// <summary>
/// Contract for objects that can be attached to an aaen target.
/// </summary>
internal interface IAttachable
{
    void Attach(aaen target);
}
