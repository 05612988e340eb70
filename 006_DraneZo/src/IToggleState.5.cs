/// <summary>
/// Get and set pair for a single boolean on state.
/// </summary>
internal interface IToggleState
{
	bool IsOn();
	void SetOn(bool on);
}
