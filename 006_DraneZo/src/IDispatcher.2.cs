/// <summary>
/// Dispatches a sender and its DispatchArgs to a handler.
/// </summary>
internal interface IDispatcher
{
    void Dispatch(object sender, DispatchArgs args);
}
