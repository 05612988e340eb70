/// <summary>
/// Reports a state and a target, and has a settable enabled flag.
/// </summary>
internal interface IToggleState
{
	sef GetState();

	kny GetTarget();

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
