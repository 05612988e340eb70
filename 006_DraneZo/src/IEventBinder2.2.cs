/// <summary>
/// Single-method contract that binds one ItemEntry.
/// </summary>
internal interface IEventBinder2
{
	void Bind(ItemEntry entry);
}
