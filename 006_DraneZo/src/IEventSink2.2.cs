/// <summary>
/// Receives start, stop, change and completion callbacks, each with its own node type.
/// </summary>
internal interface IEventSink2
{
	void OnStart(kbt structTreeRootNode);

	void OnStop(yki structTreeRootNode);

	void OnChange(fsf structTreeRootNode);

	void OnComplete(NamedItem structTreeRootNode);
}
