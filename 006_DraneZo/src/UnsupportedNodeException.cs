/*
 * Serializable processing exception that keeps the node it was given and formats that node into
 * its message through a StringTable5 template.
 */
using System;

[Serializable]
internal sealed class UnsupportedNodeException : ProcessingException
{
	private Value2 node;

	public UnsupportedNodeException(Value2 node)
		: base(string.Format(StringTable5.Lookup(-843792199), node))
	{
		SetNode(node);
	}

	internal Value2 GetNode()
	{
		return node;
	}

	private void SetNode(Value2 value)
	{
		node = value;
	}
}
