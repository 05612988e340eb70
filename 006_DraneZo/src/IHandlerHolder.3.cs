/// <summary>
/// Stores a dat handler with a getter and setter, and reports an oku owner.
/// </summary>
internal interface IHandlerHolder
{
    void SetHandler(dat handler);
    dat GetHandler();
    oku GetOwner();
}
