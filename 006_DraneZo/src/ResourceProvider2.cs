/*
 * Holds a swappable resource handle that starts from a string taken from StringDecoder2.
 * BuildEntries always returns an empty array, and BuildLinkEntries wraps the current handle in a
 * single named link entry.
 */
using System;

internal sealed class ResourceProvider2 : IResources
{
	private NamedStringValue2 resourceHandle = new NamedStringValue2(StringDecoder2.GetString(1580720069));

	public NamedStringValue2 GetResourceHandle()
	{
		return resourceHandle;
	}

	public void SetResourceHandle(NamedStringValue2 value)
	{
		resourceHandle = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		return Array.Empty<ItemDescriptor2>();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[1]
		{
			new ItemDescriptor4(StringDecoder2.GetString(1580699598), (IResources)resourceHandle)
		};
	}
}
