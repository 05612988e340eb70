/// <summary>
/// Dispatches one set of event arguments to a path geometry target.
/// </summary>
internal interface IEventDispatcher
{
    void Dispatch(IPathGeometry target, IEventArgs args);
}
