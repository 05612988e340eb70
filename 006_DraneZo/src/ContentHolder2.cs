/*
 * Tracks nested content operators during page rendering by keeping a stack of entered nodes and
 * sharing a ContentGroupFilter with callers. Enter pushes every node. For ItemSet3 nodes it also
 * pushes onto the filter and, when the canvas has tagging on and the first item has a non-empty
 * label, opens a marked-content section. It opens a second section when the document manifest maps
 * that item's position to a name. Exit pops and closes the same sections, so each Enter needs a
 * matching Exit.
 */
using System.Collections.Generic;

internal sealed class ContentHolder2
{
	private readonly ContentGroupFilter parser;

	private readonly Stack<SyntaxNode> nodes;

	public ContentHolder2(ManifestIndex manifestIndex)
	{
		parser = new ContentGroupFilter(manifestIndex);
		nodes = new Stack<SyntaxNode>();
	}

	public ContentGroupFilter Parser()
	{
		return parser;
	}

	public void Enter(SyntaxNode contentOperator, PageRenderer2 renderer)
	{
		nodes.Push(contentOperator);
		if (contentOperator is ItemSet3 itemSet && itemSet != null)
		{
			parser.Push(itemSet);
			if (renderer.GetCanvas().IsTaggingEnabled() && itemSet.GetItems() != null && itemSet.GetItems().Length != 0 && itemSet.GetItems()[0] != null)
			{
				string text = itemSet.GetItems()[0].GetLabel();
				if (!string.IsNullOrEmpty(text))
				{
					renderer.GetCanvas().BeginMarkedContent(text);
					if (renderer.GetPage().GetDocument().GetManifest().GetNamesByCode()
						.TryGetValue(itemSet.GetItems()[0].GetPosition(), out var value))
					{
						renderer.GetCanvas().BeginMarkedContent(value);
					}
				}
			}
		}
	}

	public void Exit(PageRenderer2 renderer)
	{
		// An Exit with no matching Enter returns quietly instead of popping an empty stack.
		if (nodes.Count <= 0)
		{
			return;
		}
		ItemSet3 itemSet = nodes.Pop() as ItemSet3;
		if (itemSet != null)
		{
			parser.Pop();
			if (renderer.GetCanvas().IsTaggingEnabled() && itemSet.GetItems() != null && itemSet.GetItems().Length != 0 && itemSet.GetItems()[0] != null)
			{
				string value = itemSet.GetItems()[0].GetLabel();
				if (!string.IsNullOrEmpty(value))
				{
					renderer.GetCanvas().EndMarkedContent();
					// Checks the same name map that Enter used, so the EndMarkedContent calls
					// match the BeginMarkedContent calls made on entry.
					if (renderer.GetPage().GetDocument().GetManifest().GetNamesByCode()
						.ContainsKey(itemSet.GetItems()[0].GetPosition()))
					{
						renderer.GetCanvas().EndMarkedContent();
					}
				}
			}
		}
	}
}
