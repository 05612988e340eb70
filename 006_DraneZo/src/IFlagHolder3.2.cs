/// <summary>
/// Flag holder with an enabled state, linked to a parent of the same type so that holders can form
/// a chain.
/// </summary>
internal interface IFlagHolder3
{
	void SetEnabled(bool value);

	bool IsEnabled();

	IFlagHolder3 GetParent();

	void SetParent(IFlagHolder3 parent);
}
