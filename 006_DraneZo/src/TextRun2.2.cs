/*
 * Holds the text fragments that share one TextState, optionally tied to a table cell, together
 * with a set of page indexes, a merged flag and parent and next links for a linked node structure;
 * Attach passes the run to a visitor.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class TextRun2 : ILinkedNode
{
	private readonly List<TextFragment> fragments;

	public readonly HashSet<int> PageIndexes;

	public readonly CellItem ParentCell;

	public readonly TextState State;

	private bool merged;

	private ILinkedNode parent;

	private ILinkedNode next;

	public TextRun2(TextState state)
	{
		State = state;
		fragments = new List<TextFragment>();
		PageIndexes = new HashSet<int>();
	}

	public TextRun2(CellItem cell, TextState state)
		: this(state)
	{
		ParentCell = cell;
	}

	public bool IsMerged()
	{
		return merged;
	}

	public void SetMerged(bool value)
	{
		merged = value;
	}

	public List<TextFragment> GetFragments()
	{
		return fragments;
	}

	/// <summary>
	/// True only for runs built with the cell constructor and a non-null cell; it is unrelated to
	/// the link set through SetParent.
	/// </summary>
	public bool HasParent()
	{
		return ParentCell != null;
	}

	public void AddFragment(TextFragment fragment)
	{
		fragments.Add(fragment);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ILinkedNode GetParent()
	{
		return parent;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetParent(ILinkedNode node)
	{
		parent = node;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ILinkedNode GetNext()
	{
		return next;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetNext(ILinkedNode node)
	{
		next = node;
	}

	public void Attach(ContentVisitorBase visitor)
	{
		visitor.Visit(this);
	}
}
