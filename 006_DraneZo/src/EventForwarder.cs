/// <summary>
/// Adapts a StateChangedHandler to IEventListener by passing each event's CurrentTarget and the
/// event itself to the handler. Equality and hash code follow the wrapped handler, so two
/// forwarders around the same handler count as equal.
/// </summary>
internal sealed class EventForwarder : ObservableModel, IEventListener
{
	private readonly StateChangedHandler handler;

	public EventForwarder(StateChangedHandler handler)
	{
		this.handler = handler;
	}

	public void HandleEvent(DomEvent domEvent)
	{
		handler.Invoke(domEvent.CurrentTarget, domEvent);
	}

	public override bool Equals(object obj)
	{
		return IsEqualTo(obj as EventForwarder);
	}

	private bool IsEqualTo(EventForwarder other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		return object.Equals(handler, other.handler);
	}

	public override int GetHashCode()
	{
		return handler.GetHashCode();
	}

	public override System.Type GetListenerType()
	{
		return typeof(IEventListener);
	}
}
