/// <summary>
/// Immutable triple of a name, bounds and a payload. The byte array is stored and returned as
/// given, so every holder shares it.
/// </summary>
internal sealed class ResolvedEntry
{
	private readonly string name;

	private readonly ShapeBounds descriptor;

	private readonly byte[] payload;

	internal ResolvedEntry(string entryName, ShapeBounds bounds, byte[] data)
	{
		name = entryName;
		descriptor = bounds;
		payload = data;
	}

	internal string GetName()
	{
		return name;
	}

	internal ShapeBounds GetDescriptor()
	{
		return descriptor;
	}

	internal byte[] GetPayload()
	{
		return payload;
	}
}
