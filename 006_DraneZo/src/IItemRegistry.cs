/// <summary>
/// Adds and removes exq items through matching Register and Unregister calls.
/// </summary>
internal interface IItemRegistry
{
	void Register(exq item);

	void Unregister(exq item);
}
