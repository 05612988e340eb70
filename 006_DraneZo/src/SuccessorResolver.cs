/*
 * Resolves an XML node's kind through a chain: the wrapped collection answers when it matches the
 * node, otherwise the successor set by Combine is asked. At the end of the chain the result is
 * NodeKind4.Default.
 */
using System;
using System.Xml;

internal sealed class SuccessorResolver : IPathNode
{
	private IPathNode successor;

	private readonly IEntryCollection previous;

	[System.Runtime.CompilerServices.SpecialName]
	public IPathNode GetSuccessor()
	{
		return successor;
	}

	/// <summary>
	/// Replaces any earlier successor and returns this, so links can be added in a single
	/// expression.
	/// </summary>
	public IPathNode Combine(IPathNode value)
	{
		successor = value;
		return this;
	}

	public SuccessorResolver(IEntryCollection prev)
	{
		if (prev == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581222090));
		}
		previous = prev;
	}

	public NodeKind4 Resolve(XmlNode node)
	{
		if (previous != null && previous.Matches(node))
		{
			return previous.GetKind();
		}
		if (GetSuccessor() != null)
		{
			return GetSuccessor().Resolve(node);
		}
		return NodeKind4.Default;
	}
}
