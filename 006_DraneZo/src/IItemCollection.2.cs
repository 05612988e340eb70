/// <summary>
/// A counted collection of named collections, reachable by index or by name, with an enabled
/// switch.
/// </summary>
internal interface IItemCollection
{
	void SetEnabled(bool p0);

	int GetCount();

	INamedCollection this[int p0] { get; }

	INamedCollection GetByName(string name);
}
