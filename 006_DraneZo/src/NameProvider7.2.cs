/// <summary>
/// A ConfigNode2 whose clone is a fresh instance and whose name is one fixed StringTable5 entry.
/// </summary>
internal sealed class NameProvider7 : ConfigNode2
{
	internal override ConfigNode2 CloneTyped()
	{
		return new NameProvider7();
	}

	internal static string GetDefaultName()
	{
		return StringTable5.Lookup(-845010285);
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetDefaultName();
	}
}
