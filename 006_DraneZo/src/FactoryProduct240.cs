/// <summary>
/// Named object whose display name is a fixed entry from the string table.
/// </summary>
internal sealed class FactoryProduct240 : NamedObjectBase
{
	protected override string GetDisplayName()
	{
		return StringTable5.Lookup(-844707176);
	}
}
