using System;

internal sealed class NodeContainer : ValueDescriptor, IPairedNode
{
	private NodeDefinition definition;

	private NodeCollection2 nodes = new NodeCollection2();

	public NodeContainer(Context6 context, NodeDefinition definition, ItemNode item, byte flags)
		: base((BindingFlags2)1)
	{
		// The definition is assigned first, so it is already set when this instance is passed to
		// CallExpression.
		SetDefinition(definition);
		SetValue(new CallExpression(context, this, item, flags));
	}

	/// <summary>
	/// This form leaves the definition null.
	/// </summary>
	public NodeContainer(ScriptValue2 value)
		: base(value, (BindingFlags2)1)
	{
	}

	public NodeDefinition GetFirst()
	{
		return definition;
	}

	private void SetDefinition(NodeDefinition value)
	{
		definition = value;
	}

	public NodeCollection2 GetSecond()
	{
		return nodes;
	}

	public override string ToString()
	{
		// Reads nodes[0], or gives the prefix alone while the collection, which starts empty, has
		// no node.
		if (nodes.GetItemCount() == 0)
		{
			return string.Format(StringDecoder2.GetString(1580461411), Array.Empty<object>());
		}
		return string.Format(StringDecoder2.GetString(1580461411) + nodes[0].__nc06104b4d979c3dfe87074fa(), Array.Empty<object>());
	}
}
