/*
 * A container node whose element name and single child name come from StringDecoder2.GetString.
 * ParentNode returns a new ConfigurationItem, and Clone returns null.
 */
using System;

internal sealed class ConfigurationItem : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new ConfigurationItem();
	}

	internal override string GetElementName()
	{
		return StringDecoder2.GetString(1580490032);
	}

	internal override string[] GetChildNames()
	{
        var names = new String[1] { StringDecoder2.GetString(1581164967) };
		return names;
	}

	public override object Clone()
	{
		return null;
	}

	internal override bool IsContainer()
	{
		return true;
	}
}
