internal sealed partial class StringOption : SerializableGroup
{
	/// <summary>
	/// Two shared instances, each wrapping a NodeClone built from its own decoded string.
	/// </summary>
	public static readonly StringOption Primary = new StringOption(new NodeClone(StringDecoder2.GetString(1581238773)));

	public static readonly StringOption Secondary = new StringOption(new NodeClone(StringDecoder2.GetString(1581238663)));
}
