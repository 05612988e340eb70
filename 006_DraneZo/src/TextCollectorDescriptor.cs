/// <summary>
/// Descriptor whose kind name is a decoded display string, listing ModuleDescriptor's label as its
/// only child; ParentNode returns a fresh instance.
/// </summary>
internal sealed class TextCollectorDescriptor : FixedKindBase
{
	internal override ConfigNode ParentNode()
	{
		return new TextCollectorDescriptor();
	}

	internal override string[] GetChildNames()
	{
		return new string[1] { ModuleDescriptor.GetLabel() };
	}

	internal static string GetDisplayName()
	{
		return StringDecoder2.GetString(1579563476);
	}

	internal override string GetKindName()
	{
		return GetDisplayName();
	}
}
