/// <summary>
/// Config node whose two loaders read string items found by decoded keys; ParentNode returns a
/// fresh empty node, and the element name is a fixed decoded string.
/// </summary>
internal sealed class TemplateSource : ConfigNode
{
	internal override ConfigNode ParentNode()
	{
		return new TemplateSource();
	}

	internal string LoadPrimary()
	{
		return (string)FindItem(StringDecoder2.GetString(1579563307)).GetValue();
	}

	internal string LoadSecondary()
	{
		return (string)FindItem(StringDecoder2.GetString(1580919018)).GetValue();
	}

	internal static string GetDefaultName()
	{
		return StringDecoder2.GetString(1580697201);
	}

	internal override string GetElementName()
	{
		return GetDefaultName();
	}
}
