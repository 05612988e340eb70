/// <summary>
/// A configuration node whose name is the decoded key from GetKey; ParentNode returns a new
/// instance.
/// </summary>
internal sealed class KeyedTask : ConfigNode
{
	internal override ConfigNode ParentNode()
	{
		return new KeyedTask();
	}

	internal static string GetKey()
	{
		return StringDecoder2.GetString(1580918688);
	}

	internal override string GetName()
	{
		return GetKey();
	}
}
