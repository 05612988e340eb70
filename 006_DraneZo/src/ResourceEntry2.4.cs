/// <summary>
/// All three fields are set once, at construction.
/// </summary>
internal sealed class ResourceEntry2
{
	private readonly string name;

	private readonly ResourceKind2 metadata;

	private readonly byte[] payload;

	internal ResourceEntry2(string subtype, ResourceKind2 paramsDict, byte[] data)
	{
		name = subtype;
		metadata = paramsDict;
		payload = data;
	}

	internal string GetName()
	{
		return name;
	}

	internal ResourceKind2 GetMetadata()
	{
		return metadata;
	}

	/// <summary>
	/// Returns the stored array itself, so changes made by callers show up in this entry.
	/// </summary>
	internal byte[] GetPayload()
	{
		return payload;
	}
}
