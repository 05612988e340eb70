/// <summary>
/// A node whose parent lookup returns a fresh EmptyDescriptor and whose label comes from GetLabel.
/// </summary>
internal sealed class EmptyDescriptor : ConfigNode
{
	internal override ConfigNode ParentNode()
	{
		return new EmptyDescriptor();
	}

	internal static string GetLabel()
	{
		return StringDecoder2.GetString(1580919334);
	}

	internal override string __nb54bbfe4de0a2a37b40b0702()
	{
		return GetLabel();
	}
}
