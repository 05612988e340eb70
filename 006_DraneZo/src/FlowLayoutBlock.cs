/*
 * A document tree node that reads its frame, size, row and column counts and three keep settings
 * from a ParseContext, and holds at most one child of each of two kinds. HandleAttribute checks
 * child elements by namespace and local name before they arrive, enforcing their order and count.
 * AddChild then stores each child by its type code. RegisterIdentity adds the node to the registry
 * and Validate removes it again. AppendChildren gathers text spans from the first child and then
 * the second.
 */
using System;

internal sealed class FlowLayoutBlock : TreeNodeBase, IDimensions, IFrameSource, IDimensionProvider
{
	private StringPair3 frame;
	private StyleSpec contentArea;
	private DocumentMetadata box;
	private int rows;
	private int columns;
	private Node6 keepTogether;
	private Node6 keepWithNext;
	private Node6 keepWithPrevious;
	private TrackedElement firstChild;
	private AttachableItem secondChild;
	private int width;
	private int height;

	public int GetWidth()
	{
		return width;
	}

	public int GetHeight()
	{
		return height;
	}

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		frame = StringPair3.Create(context);
		// Width and height come from numeric property ids rather than named PropertyId members.
		width = context.GetProperty(95).GetInt();
		height = context.GetProperty(70).GetInt();
		contentArea = context.GetStyleSpec();
		box = context.GetMetadata();
		rows = context.GetProperty(PropertyId.FO_REGION_BODY).GetInt();
		columns = context.GetProperty(PropertyId.FO_REGION_END).GetInt();
		keepTogether = context.GetProperty(PropertyId.PR_KEEP_TOGETHER).GetKeep();
		keepWithNext = context.GetProperty(PropertyId.PR_KEEP_WITH_NEXT).GetKeep();
		keepWithPrevious = context.GetProperty(PropertyId.PR_KEEP_WITH_PREVIOUS).GetKeep();
	}

	internal override void RegisterIdentity()
	{
		base.RegisterIdentity();
		// Pairs with the Unregister call in Validate, so the node stays in the registry between
		// these two calls.
		GetRegistry().Register(this);
	}

	internal override void Validate()
	{
		// Both children are required. The check runs before Unregister, so any report is issued
		// while the node is still registered.
		if (firstChild == null || secondChild == null)
		{
			ReportMissingChild(StringDecoder2.GetString(1579540606));
		}
		GetRegistry().Unregister(this);
	}

	internal override void HandleAttribute(IViewportInfo viewport, string namespaceUri, string localName)
	{
		// Only elements in this one namespace are checked; elements from any other namespace pass
		// with no report.
		if (StringDecoder2.GetString(1580666737).Equals(namespaceUri))
		{
			// This name is accepted only while no first child exists; once one does, it is
			// reported as out of order relative to the first child's kind.
			if (localName.Equals(StringDecoder2.GetString(1580666699)))
			{
				if (firstChild != null)
				{
					ReportNodesOutOfOrder(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579540527));
					return;
				}
			}
			else if (localName.Equals(StringDecoder2.GetString(1580719023)))
			{
				if (firstChild != null)
				{
					ReportTooManyNodes(viewport, StringDecoder2.GetString(1579540527));
					return;
				}
			}
			else if (localName.Equals(StringDecoder2.GetString(1580672034)))
			{
				// The second kind needs a first child already present and no earlier second child,
				// so the order is first then second, one of each.
				if (firstChild == null)
				{
					ReportNodesOutOfOrder(viewport, StringDecoder2.GetString(1579540527), StringDecoder2.GetString(1579540534));
					return;
				}
				if (secondChild != null)
				{
					ReportTooManyNodes(viewport, StringDecoder2.GetString(1579540534));
					return;
				}
			}
			else
			{
				ReportInvalidChild(viewport, namespaceUri, localName);
			}
		}
	}

	internal override void AddChild(Node10 child)
	{
		// Code 43 sets firstChild, 42 sets secondChild, and 44 registers the child as a named
		// marker; other codes are ignored. A repeated code overwrites the earlier child, so
		// duplicates are held back only by HandleAttribute.
		int typeCode = child.GetTypeCode();
		if (typeCode != 43)
		{
			if (typeCode != 42)
			{
				if (typeCode == 44)
				{
					RegisterNamed((MarkerClassHandler)(object)child);
				}
			}
			else
			{
				secondChild = (AttachableItem)(object)child;
			}
		}
		else
		{
			firstChild = (TrackedElement)(object)child;
		}
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}

	public DocumentMetadata GetBox()
	{
		return box;
	}

	public StyleSpec GetContentArea()
	{
		return contentArea;
	}

	public int GetRows()
	{
		return rows;
	}

	public int GetColumns()
	{
		return columns;
	}

	public Node6 GetKeepWithNext()
	{
		return keepWithNext;
	}

	public Node6 GetKeepWithPrevious()
	{
		return keepWithPrevious;
	}

	public Node6 GetKeepTogether()
	{
		return keepTogether;
	}

	public TrackedElement GetFirstChild()
	{
		return firstChild;
	}

	public AttachableItem GetSecondChild()
	{
		return secondChild;
	}

	public override string GetLocalName()
	{
		return StringDecoder2.GetString(1580672018);
	}

	public override int GetTypeCode()
	{
		// Code 41 identifies this node; the children it accepts use codes 42 to 44.
		return 41;
	}

	protected override System.Collections.Generic.Stack<TextSpanBuilder> AppendChildren(System.Collections.Generic.Stack<TextSpanBuilder> spans, TextSpanBuilder builder)
	{
		// Each call receives the stack returned by the previous one, so the first child's spans
		// are pushed before the second child's.
		TrackedElement first = GetFirstChild();
		if (first != null)
		{
			spans = first.CollectSpans(spans);
		}
		AttachableItem second = GetSecondChild();
		if (second != null)
		{
			spans = second.CollectSpans(spans);
		}
		return spans;
	}
}
