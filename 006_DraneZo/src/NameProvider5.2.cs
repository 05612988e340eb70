/// <summary>
/// Represents a named element that provides its display name.
/// </summary>
internal sealed class NameProvider5 : NameBase
{
	internal override string DisplayName()
	{
		// The name comes from the string table by this fixed key.
		return StringTable5.Lookup(-844786125);
	}
}
