/// <summary>
/// Receives notifications as a sender object plus a dcu argument.
/// </summary>
internal interface ISubscriber
{
    void Notify(object value, dcu args);
}
