/// <summary>
/// Extends IToggleSource with an enabled getter and setter and a parameterless Toggle method.
/// </summary>
internal interface IFlagToggle : IToggleSource

{
	void SetEnabled(bool enabled);

	bool IsEnabled();

	void Toggle();

}
