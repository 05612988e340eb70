/// <summary>
/// Subclasses handle messages and releases. Forward hands arguments to the sink given by SetSink,
/// which must be set first.
/// </summary>
internal abstract class MessageDispatcher
{
	private OwnedElementList _sink;

	public abstract bool HandleMessage(ActionArgs args);

	public abstract void HandleRelease(ActionArgs args);

	internal void SetSink(OwnedElementList sink)
	{
		_sink = sink;
	}

	protected void Forward(ActionArgs args)
	{
		_sink.DispatchFrom(args, this);
	}
}
