/// <summary>
/// Config node describing one named option group. Its name comes from the static GetDefaultName,
/// which works without an instance. GetChildNames builds a new ten-entry array on each call, with
/// one entry supplied by ImageElement6.
/// </summary>
internal sealed class OptionNames : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new OptionNames();
	}

	internal static string GetDefaultName()
	{
		return StringDecoder2.GetString(1580374099);
	}

	internal override string GetName()
	{
		return OptionNames.GetDefaultName();
	}

	internal override string[] GetChildNames()
	{
		return new string[10]
		{
			StringDecoder2.GetString(1580226420),
			StringDecoder2.GetString(1580670740),
			StringDecoder2.GetString(1580460384),
			StringDecoder2.GetString(1580449328),
			StringDecoder2.GetString(1580916829),
			StringDecoder2.GetString(1580695505),
			ImageElement6.GetElementName(),
			StringDecoder2.GetString(1580340959),
			StringDecoder2.GetString(1580669769),
			StringDecoder2.GetString(1580375630)
		};
	}
}
