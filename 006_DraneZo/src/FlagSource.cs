using System;

/// <summary>
/// Serializable holder that pairs a name with a node; both can be replaced after construction.
/// </summary>
[Serializable]
internal sealed class FlagSource
{
	private string name;

	private ElementBase5 node;

	public FlagSource(string name, ElementBase5 node)
	{
		SetName(name);
		SetNode(node);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public ElementBase5 GetNode()
	{
		return node;
	}

	public void SetNode(ElementBase5 value)
	{
		node = value;
	}
}
