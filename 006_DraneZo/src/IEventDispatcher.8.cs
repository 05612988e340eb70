/// <summary>
/// Dispatches a single gjj event argument object through Dispatch.
/// </summary>
internal interface IEventDispatcher
{
	void Dispatch(gjj eventArgs);
}
