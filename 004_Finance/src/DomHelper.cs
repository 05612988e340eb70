/*
 * Static helpers for the DOM types in use: node-type tests, detaching and adopting nodes,
 * attribute merging, node iteration, and mapping elements to parsing modes. PushElement,
 * PushBoundary and PopToBoundary treat a List<Element> as a stack whose null entries mark
 * boundaries; pushes compare only back to the latest boundary and pops remove down to it.
 */
using Aspose.Finance.Xbrl.Dom;

using System;
using System.Linq;
using System.Collections.Generic;
sealed partial class DomHelper {
	/// <summary>
	/// The values follow the W3C DOM nodeType codes.
	/// </summary>
	private const ushort ElementNodeType = 1;
	private const ushort TextNodeType = 3;
	private const ushort ProcessingInstructionNodeType = 7;
	private const ushort CommentNodeType = 8;
	private const ushort DocumentNodeType = 9;
	private const ushort DocumentTypeNodeType = 10;
	private const ushort DocumentFragmentNodeType = 11;

	public DomHelper()
	{
	}


	/// <summary>
	/// Documents, fragments and elements return false; every other node type returns true.
	/// </summary>
	public static bool IsLeafNode(Node node)
	{
		switch (node.NodeType) {
			case DocumentNodeType:
			case DocumentFragmentNodeType:
				return false;
		}
		return node.NodeType != ElementNodeType;
	}


	public static IEnumerable<Node> EnumerateSubtree(Node node)
	{
        AncestorIterator cur = new AncestorIterator(-2);
        cur.ehk = node;
       return cur;
	}


	public static void RemoveFromParent(Node node)
	{
		if (node.ParentNode != null)
		{
			node.ParentNode.RemoveChild(node);
		}
	}


	/// <summary>
	/// Scans backwards so RemoveAt does not shift unvisited entries; bindings whose label the
	/// element already has are removed from the caller's list, and only the rest are added.
	/// </summary>
	public static void RemoveAttributesNamed(Element element, List<NamedBinding> bindings)
	{
		for (int i = bindings.Count - 1; i >= 0; i--)
		{
			if (element.HasAttribute(bindings[i].Label())) {
				bindings.RemoveAt(i);
			}
		}
		AddAttributes(element, bindings);
	}


	public static void AddAttributes(Element element, List<NamedBinding> bindings)
	{
		NamedNodeMap attributes = element.Attributes;
		for (int i = 0; i < bindings.Count; i++)
		{
			NamedBinding binding = bindings[i];
			Attr newAttribute = new Attr(binding.Label(), binding.Target());
			attributes.AddAttribute(newAttribute);
		}
	}


	/// <summary>
	/// Returns the first direct child of type TNode, or null when node is null or no child matches.
	/// </summary>
	public static TNode FirstChildOfType<TNode>(Node node) where TNode : Node
	{
		if (node != null)
		{
			for (int i = 0; i < node.ChildNodes.Length; i++)
			{
				if (node.ChildNodes[i] is TNode) {
					return (TNode)((object)node.ChildNodes[i]);
				}
			}
		}
		return default(TNode);
	}


	public static IEnumerable<Node> EnumerateFollowing(Node node)
	{
		DescendantIterator cur;
        cur = new DescendantIterator(-2);
        cur.ehp = node;
		return cur;
	}


	public static IEnumerable<Node> EnumeratePreceding(Node node)
	{
	    DescendantIteratorExcludingRoot cur = new DescendantIteratorExcludingRoot(-2);
        cur.eii = node;
       return cur;
	}


	public static IEnumerable<Node> EnumerateAncestors(Node node)
	{

        DescendantIteratorSkippingExcludes cur = new DescendantIteratorSkippingExcludes(-2);
        cur.ehy = node;
       return cur;
	}


	/// <summary>
	/// Strict test that starts at node's parent, so a node is not its own descendant; false when
	/// node has no parent.
	/// </summary>
	public static bool IsDescendantOf(Node node, Node ancestor)
	{
		for (; node.ParentNode != null; node = node.ParentNode)
		{
			if (object.ReferenceEquals(node.ParentNode, ancestor)) {
				return true;
			}
		}
		return false;
	}


	public static bool IsSelfOrDescendantOf(Node node, Node other)
	{
		// Argument order matters: true when other equals node or lies somewhere under node.
		return other == node || IsDescendantOf(other, node);
	}


	/// <summary>
	/// Position by reference identity in enumeration order; -1 for a null target or when it is
	/// absent.
	/// </summary>
	public static int IndexOfNode(IEnumerable<Node> nodes, Node target)
	{
		if (target != null)
		{
			int j = 0;
			foreach (Node objA in nodes)
			{
				if (object.ReferenceEquals(objA, target)) {
					return j;
				}
				j++;
			}
		}
		return -1;
	}


	/// <summary>
	/// Of the declared codes only Document is refused; undeclared types are refused too.
	/// </summary>
	public static bool IsRenderable(Node node)
	{
		switch (node.NodeType) {
			case ElementNodeType:
			case CommentNodeType:
			case TextNodeType:
			case ProcessingInstructionNodeType:
			case DocumentFragmentNodeType:
			case DocumentTypeNodeType:
				return true;
		}
		return false;
	}


	/// <summary>
	/// Detaches the node from its current parent before switching its owner document; null is
	/// ignored.
	/// </summary>
	public static void AdoptNode(Document ownerDocument, Node node)
	{
		if (node != null)
		{
			if (node.ParentNode != null)
			{
				node.ParentNode.RemoveChild(node);
			}
			node.SetOwnerDocument(ownerDocument);
		}
	}

	public static void AppendCommentOrPi(Element element, Token token)
	{
		Node node;
		// Flagged tokens become processing instructions parsed from the token text, others become
		// comments.
		if (!token.IsFlagged())
		{
			node = new Comment(element.OwnerDocument, token.GetTextValue());
		}
		else
		{
			node = ProcessingInstruction.CreateFromText(element.OwnerDocument, token.GetTextValue());
		}
		element.AppendChildInternal(node);
	}


	public static void AddCommentOrPi(Document document, Token token)
	{
		Node node;
		if (!token.IsFlagged())
		{
			node = new Comment(document, token.GetTextValue());
		}
		else
		{
			node = ProcessingInstruction.CreateFromText(document, token.GetTextValue());
		}
		document.AppendChildInternal(node);
	}

	public static ModeKind? ClassifyElement(Element element, bool isBlock, Stack<ModeKind> modes)
	{
		// (flags | 256) == 256 holds only when flags is 0 or 256: flags 0 passes, while flags 1
		// gives 257 and skips the name table.
		if ((element.GetFlags() | 256) == 256)
		{
			string localName = element.LocalName;
			if (localName.Equals(XbrlNames.cdg))
			{
				return new ModeKind?(ModeKind.qy);
			}
			if (XbrlNames.cib.Contains(localName))
			{
				return new ModeKind?(isBlock ? ModeKind.dmo : ModeKind.dmk);
			}
			if (localName.Equals(XbrlNames.cby))
			{
				return new ModeKind?(ModeKind.dml);
			}
			if (XbrlNames.chv.Contains(localName))
			{
				return new ModeKind?(ModeKind.dmm);
			}
			if (localName.Equals(XbrlNames.cak))
			{
				return new ModeKind?(ModeKind.dmo);
			}
			if (localName.Equals(XbrlNames.cbs))
			{
				return new ModeKind?(ModeKind.dmq);
			}
			if (localName.Equals(XbrlNames.cbp))
			{
				return new ModeKind?(ModeKind.dmr);
			}
			if (localName.Equals(XbrlNames.cbr))
			{
				return new ModeKind?(ModeKind.dms);
			}
			// This name reuses the mode on top of the stack, and falls through to the later checks
			// when the stack is empty.
			if (localName.Equals(XbrlNames.cbn) && modes.Count > 0)
			{
				return new ModeKind?(modes.Peek());
			}
			if (localName.Equals(XbrlNames.caj))
			{
				return new ModeKind?(ModeKind.dmu);
			}
			if (localName.Equals(XbrlNames.cal))
			{
				return new ModeKind?(isBlock ? ModeKind.dmo : ModeKind.dmw);
			}
			if (localName.Equals(XbrlNames.cdk))
			{
				return new ModeKind?(ModeKind.eaj);
			}
		}
		// Unmatched block elements default to dmo; unmatched inline ones get null.
		if (isBlock)
		{
			return new ModeKind?(ModeKind.dmo);
		}
		return default(ModeKind?);
	}


	public static void PushBoundary(List<Element> elements)
	{
		elements.Add(null);
	}


	public static void PushElement(List<Element> elements, Element element)
	{
		// Looks back only to the nearest null boundary, counting entries with the same name,
		// namespace and attributes; the third match is dropped, so [null, A1, A2, A3] plus A4
		// becomes [null, A2, A3, A4].
		int num = 0;
		for (int i = elements.Count - 1; i >= 0; i--)
		{
			Element existing = elements[i];
			if (existing == null){
				break;
			}
			if (existing.NodeName.Equals(element.NodeName) && existing.NamespaceURI.Equals(element.NamespaceURI) && NamedNodeMap.HaveSameAttributes(existing.Attributes, element.Attributes) && ++num == 3)
			{
				elements.RemoveAt(i);
				break;
			}
		}
		elements.Add(element);
	}


	public static void PopToBoundary(List<Element> elements)
	{
		// Removes entries from the end up to and including the last null; with no null the list
		// ends empty.
		while (elements.Count != 0)
      {
                int num = elements.Count - 1;
                Element element = elements[num];
                elements.RemoveAt(num);
                if (element == null)
                {
                    break;
                }
                 
      }
	}
}
