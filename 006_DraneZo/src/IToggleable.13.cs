/// <summary>
/// Toggles with a value and returns a state, while IsToggled reads it.
/// </summary>
internal interface IToggleable {
	ToggleState Toggle(bool value);
	bool IsToggled();
}
