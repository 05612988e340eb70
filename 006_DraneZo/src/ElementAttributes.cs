using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Dynamic;

internal sealed class ElementAttributes : IResources
{
	private string primaryName;
	private string secondaryName;
	private BoolFlagValue link;
	
	public string GetPrimaryName()
	{
		return primaryName;
	}

	public void SetPrimaryName(string value)
	{
		primaryName = value;
	}

	public string GetSecondaryName()
	{
		return secondaryName;
	}

	public void SetSecondaryName(string value)
	{
		secondaryName = value;
	}

	public BoolFlagValue GetLink()
	{
		return link;
	}

	public void SetLink(BoolFlagValue value)
	{
		link = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		// Only the primary entry carries creator and category metadata.
		ItemDescriptor2 entry = new ItemDescriptor2(StringDecoder2.GetString(1580718051), primaryName);
		entry.Creator(StringDecoder2.GetString(1580718074));
		entry.Category(StringDecoder2.GetString(1580717644));
		list.Add(entry);
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580720110), secondaryName));
		// The link is added as a third entry even when it is null.
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580720124), (IIdentified2)link));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
