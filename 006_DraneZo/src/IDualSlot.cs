/// <summary>
/// Holds two slots, a primary and a secondary, each readable and replaceable.
/// </summary>
internal interface IDualSlot
{
	ISlot GetPrimary();

	void SetPrimary(ISlot slot);

	ISlot GetSecondary();

	void SetSecondary(ISlot slot);
}
