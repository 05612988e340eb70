/*
 * Keeps an ordered list of linked nodes and wires each new node to its neighbour in both
 * directions, whether it is added at the end or at the front. ToString prints one '#' per index, a
 * decoded string, and then each node on its own line.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;

internal sealed class OutlineItem : DrawingShape, IElementList, IScaleSettings
{
	private readonly List<ILinkedNode> items;

	private double priority;

	private int index;

	public OutlineItem(double space, int sideMargin)
	{
		SetPriority(space);
		SetIndex(sideMargin);
		items = new List<ILinkedNode>();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<ILinkedNode> GetItems()
	{
		return items;
	}

	/// <summary>
	/// Links the new node and the current last item to each other before appending. On an empty
	/// list the node is added with no links.
	/// </summary>
	public void AddItem(ILinkedNode node)
	{
		if (GetItems().Count != 0)
		{
			node.__nf12b697965a43ec9fa8ceecf(GetItems()[GetItems().Count - 1]);
			GetItems()[GetItems().Count - 1].__n63f457d13afbbed971d7bad6(node);
		}
		GetItems().Add(node);
	}

	/// <summary>
	/// Inserts the node at position 0 after linking it with the old first item in both directions.
	/// Nothing is removed, and an empty list simply gains the node.
	/// </summary>
	public void RemoveItem(ILinkedNode node)
	{
		if (GetItems().Count != 0)
		{
			ILinkedNode first = GetItems()[0];
			first.__nf12b697965a43ec9fa8ceecf(node);
			node.__n63f457d13afbbed971d7bad6(first);
		}
		GetItems().Insert(0, node);
	}

	public void __n8434553e4cedd6c23429b2a2(IEventSink2 sink)
	{
		sink.Accept(this);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetRotation()
	{
		return priority;
	}

	public void SetPriority(double space)
	{
		priority = space;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetIndex()
	{
		return index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetIndex(int value)
	{
		index = value;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < GetIndex(); i++)
		{
			stringBuilder.Append('#');
		}
		stringBuilder.Append(StringDecoder2.GetString(1580950911));
		foreach (ILinkedNode item in GetItems())
		{
			stringBuilder.Append((object?)item).Append('\n');
		}
		return stringBuilder.ToString();
	}
}
