/*
 * Holds lists of child and resource objects, writes a decoded name plus the entry count when it is
 * positive, and disposes both lists on Dispose.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class ContainerObject : ResourceBase2
{
	internal int EntryCount;

	internal List<ResourceBase2> Children = new List<ResourceBase2>();

	internal List<ResourceBase2> Resources = new List<ResourceBase2>();

	internal ContainerObject()
		: base(NodeKind13.useCMAPOBJECT)
	{
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
		writer.cgwc(StringDecoder2.GetString(1579635244));
		if (EntryCount > 0)
		{
			writer.cgvz(StringDecoder2.GetString(1579583120)).cgwf(EntryCount);
		}
	}

	public override void Dispose()
	{
		ResourceBase2.DisposeAll(Children);
		ResourceBase2.DisposeAll(Resources);
	}
}
