/// <summary>
/// Receives ScriptEvent notifications through one OnEvent callback.
/// </summary>
internal interface IEventHandler
{
	void OnEvent(ScriptEvent A_0);
}
