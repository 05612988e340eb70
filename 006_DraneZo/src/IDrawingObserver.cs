/// <summary>
/// Extends IRenderContext with change notification, event binding and registration, dispatch, and
/// enqueueing and dequeueing of commands.
/// </summary>
internal interface IDrawingObserver : IRenderContext
{
	void Notify(ChangeArgs value);
	void Bind(EventArgsBase value);
	void Unbind(EventArgsBase value);
	void Register(EventArgsBase value);
	void Unregister(EventArgsBase value);
	void Dispatch(EventArgsBase value);
	void Enqueue(CommandArgs value);
	void Dequeue(CommandArgs value);
}
