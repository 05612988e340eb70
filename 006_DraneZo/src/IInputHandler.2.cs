/// <summary>
/// Receives hq events and xmk commands through two separate void handlers.
/// </summary>
internal interface IInputHandler
{
	void HandleEvent(hq inputEvent);

	void HandleCommand(xmk command);
}
