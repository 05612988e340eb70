/// <summary>
/// An ItemCollection9 whose display name is one fixed StringTable5 entry.
/// </summary>
internal sealed class StaticNameProvider : ItemCollection9
{
	internal override string GetDisplayName()
	{
		return StringTable5.Lookup(-844786125);
	}
}
