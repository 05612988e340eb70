/// <summary>
/// Contract for objects that can be attached to an arbitrary target object.
/// </summary>
internal interface IAttachable
{
    void Attach(object target);
}
