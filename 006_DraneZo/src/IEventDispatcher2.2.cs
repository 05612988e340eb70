/// <summary>
/// Dispatches a ChangeInfo change on behalf of a sender object.
/// </summary>
internal interface IEventDispatcher2
{
    void Dispatch(object sender, ChangeInfo change);
}
