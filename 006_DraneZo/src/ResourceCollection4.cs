/*
 * Provides no plain entries and one link entry per held resource. Each link entry uses the same
 * decoded label and the resource cast to IResources.
 */
using System.Collections.Generic;

internal sealed class ResourceCollection4 : IResources
{
	private List<pbk> resources = new List<pbk>();

	public ItemDescriptor2[] BuildEntries()
	{
		return new ItemDescriptor2[0];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		foreach (pbk item in resources)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719891), (IResources)item));
		}
		return list.ToArray();
	}
}
