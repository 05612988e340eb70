/// <summary>
/// Immutable holder for a name, a PixelRect kind and a byte array, all set once in the constructor;
/// the array is returned as given.
/// </summary>
internal sealed class ResourceEntry
{
	private readonly string entryName;

	private readonly PixelRect entryKind;

	private readonly byte[] entryData;

	internal ResourceEntry(string name, PixelRect kind, byte[] data)
	{
		entryName = name;
		entryKind = kind;
		entryData = data;
	}

	internal string GetEntryName()
	{
		return entryName;
	}

	internal PixelRect GetEntryKind()
	{
		return entryKind;
	}

	internal byte[] GetEntryData()
	{
		return entryData;
	}
}
