/*
 * Exposes a Node4 tree to System.Xml.XPath by keeping a cursor node and moving it in response to
 * the standard navigator calls. The root is the document node or the given node's owner document,
 * and upward moves stop there. Attribute stepping keeps its own index into the owner element's
 * attribute map, so MoveToNextAttribute relies on MoveToFirstAttribute having set it. Namespace
 * nodes are never exposed.
 */
using System;
using System.Xml.XPath;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

internal sealed class DocumentNodeNavigator : XPathNavigator
{
	public DocumentNodeNavigator(Node4 node, DomDocument document)
	{
		// True when the document's epve() matches either of two configured tokens. When false,
		// NamespaceURI reports a default namespace as an empty string.
		this.keepDefaultNamespace = (Config2.Tokens.Token06.Equals(document.epve()) || Config2.Tokens.Token09.Equals(document.epve()));
		this.root = ((node.NodeType == 9) ? node : node.OwnerDocument);
		this.current = node;
	}

	public override bool MoveToFirstChild()
	{
		bool result;
		if (this.current.FirstChild == null)
		{
			result = false;
		}
		else
		{
			this.current = this.current.FirstChild;
			result = true;
		}
		return result;
	}

	public override XPathNodeIterator SelectChildren(string name, string namespaceUri)
	{
		// The name test is resolved through the owning session's configuration. The iterator gets
		// a clone, so advancing it leaves this navigator where it is.
		NullableText nameTest = ((DocumentSession2)this.current.OwnerDocument.Context).GetConfiguration().crit(name);
		return new DocumentNodeNavigator.ChildNodeIterator(this.current, (DocumentNodeNavigator)this.Clone(), nameTest);
	}

	public override bool MoveToNext()
	{
		bool result;
		if (this.current.NextSibling == null)
		{
			result = false;
		}
		else
		{
			this.current = this.current.NextSibling;
			result = true;
		}
		return result;
	}

	public override XPathNavigator Clone()
	{
		// A shallow copy: the clone shares nodes and any name table already made, but moves its
		// own cursor and attribute index.
		return (DocumentNodeNavigator)base.MemberwiseClone();
	}

	public override bool MoveToParent()
	{
		// An attribute's parent is its owner element, not ParentNode. A move is refused at the
		// root even if that node has a parent.
		Node4 parent = (this.current.NodeType == 2) ? ((DomAttribute)this.current).OwnerElement : this.current.ParentNode;
		bool result;
		if (this.current.Equals(this.root))
		{
			result = false;
		}
		else if (parent == null)
		{
			result = false;
		}
		else
		{
			this.current = parent;
			result = true;
		}
		return result;
	}

	public override string LocalName
	{
		get
		{
			return this.current.LocalName;
		}
	}

	public override string Prefix
	{
		get
		{
			return this.current.Prefix;
		}
	}

	public override bool MoveToPrevious()
	{
		bool result;
		if (this.current.PreviousSibling == null)
		{
			result = false;
		}
		else
		{
			this.current = this.current.PreviousSibling;
			result = true;
		}
		return result;
	}

	public override bool IsEmptyElement
	{
		get
		{
			return false;
		}
	}

	public override string BaseURI
	{
		get
		{
			return this.current.BaseURI;
		}
	}

	public override XmlNameTable NameTable
	{
		get
		{
			bool flag = this.nameTable == null;
			if (flag)
			{
				this.nameTable = new System.Xml.NameTable();
			}
			return this.nameTable;
		}
	}

	public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
	{
		return false;
	}

	public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
	{
		return false;
	}

	public override bool MoveToNextAttribute()
	{
		AttributeNodeMap attributes = ((DomAttribute)this.current).OwnerElement.Attributes;
		bool result;
		// For three attributes, MoveToFirstAttribute sets index 0 and this moves to 1 and then 2.
		// The next call returns false because 3 equals 2 + 1.
		if (attributes.Length == this.attributeIndex + 1)
		{
			result = false;
		}
		else
		{
			this.current = attributes[this.attributeIndex = this.attributeIndex + 1];
			result = true;
		}
		return result;
	}

	public override XPathNodeType NodeType
	{
		get
		{
			bool flag = this.current.Equals(this.root);
			XPathNodeType result;
			if (flag)
			{
				result = XPathNodeType.Root;
			}
			else
			{
				switch (this.current.NodeType)
				{
					case 1:
						result = XPathNodeType.Element;
						break;
					case 2:
						result = XPathNodeType.Attribute;
						break;
					case 3:
						result = XPathNodeType.Text;
						break;
					case 8:
						result = XPathNodeType.Comment;
						break;
					case 9:
						result = XPathNodeType.Element;
						break;
					default:
						result = XPathNodeType.All;
						break;
				}
			}
			return result;
		}
	}

	public Node4 GetCurrentNode()
	{
		return this.current;
	}

	public override bool MoveTo(XPathNavigator navigator)
	{
		DocumentNodeNavigator other = navigator as DocumentNodeNavigator;
		bool result;
		if (other != null)
		{
			this.current = other.current;
			this.root = other.root;
			this.attributeIndex = other.attributeIndex;
			this.keepDefaultNamespace = other.keepDefaultNamespace;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public override bool MoveToId(string id)
	{
		// Backslashes are escaped before quotes, so the backslashes added for quotes are not
		// doubled. For example, the id a"b is written as a\"b inside the selector.
		Node4 node = this.current.cthe.QuerySelector("[id=\"" + id.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"]");
		bool result;
		if (node == null)
		{
			result = false;
		}
		else
		{
			this.current = node;
			result = true;
		}
		return result;
	}

	public override bool MoveToFirstAttribute()
	{
		// The index is reset first. Called on an attribute, this restarts from its owner element's
		// first attribute; other node types return false.
		this.attributeIndex = 0;
		AttributeNodeMap attributes;
		bool result;
		if (this.current.NodeType == 1)
		{
			attributes = ((Element6)this.current).Attributes;
		}
		else if (this.current.NodeType == 2)
		{
			attributes = ((DomAttribute)this.current).OwnerElement.Attributes;
		}
		else
		{
			result = false;
			return result;
		}
		bool flag = attributes.Length == 0;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.current = attributes[this.attributeIndex];
			result = true;
		}
		return result;
	}

	public override bool IsSamePosition(XPathNavigator navigator)
	{
		DocumentNodeNavigator other = navigator as DocumentNodeNavigator;
		bool result;
		if (other == null)
		{
			result = false;
		}
		else
		{
			// Uses reference equality on nodes and also compares the namespace mode, so two
			// navigators on the same node can still differ.
			result = (other.current == this.current && other.root == this.root && other.keepDefaultNamespace == this.keepDefaultNamespace);
		}
		return result;
	}

	public override string Name
	{
		get
		{
			return this.current.NodeName;
		}
	}

	public override string Value
	{
		get
		{
			ushort num = this.current.NodeType;
			string result;
			switch (num)
			{
				case 1:
					result = this.current.TextContent;
					break;
				case 2:
				case 3:
					result = this.current.NodeValue;
					break;
				case 8:
					result = ((CommentNode2)this.current).Data;
					break;
				default:
					result = this.current.ToString();
					break;
			}
			return result;
		}
	}

	public override string NamespaceURI
	{
		get
		{
			return (!this.keepDefaultNamespace && this.current.IsDefaultNamespace(this.current.NamespaceURI)) ? string.Empty : ((this.current.NamespaceURI != null) ? this.current.NamespaceURI : string.Empty);
		}
	}

	/// <summary>
	/// Steps once through the parent's child list, moving the navigator onto each node whose filter
	/// result is 1.
	/// </summary>
	internal sealed class ChildNodeIterator : XPathNodeIterator
	{
		internal ChildNodeIterator(Node4 parent, DocumentNodeNavigator navigator, NullableText nameTest)
		{
			this.nodes = Node4.NodeAccess.GetChildNodeList(parent);
			this.filter = NodeMatchFilter.Create(nameTest, parent);
			this.navigator = navigator;
		}

		public override XPathNodeIterator Clone()
		{
			DocumentNodeNavigator.ChildNodeIterator clone = (DocumentNodeNavigator.ChildNodeIterator)base.MemberwiseClone();
			// The clone gets its own navigator so both iterators can advance independently. The
			// node list and filter are shared.
			clone.navigator = (DocumentNodeNavigator)this.navigator.Clone();
			return clone;
		}

		public override bool MoveNext()
		{
			while (this.index < this.nodes.Length)
			{
				Node4 node = this.nodes[this.index];
				this.index++;
				bool flag = this.filter.ResolveKind(node) != 1;
				if (!flag)
				{
					this.navigator.current = node;
					// Position starts at 0 and counts only matches, so CurrentPosition is 1 after
					// the first match. Skipped nodes still advance the index.
					this.position++;
					return true;
				}
			}
			return false;
		}

		public override XPathNavigator Current
		{
			get
			{
				// The same navigator object is returned every time and moved by MoveNext, so a
				// caller that keeps a position must Clone it.
				return this.navigator;
			}
		}

		public override int CurrentPosition
		{
			get
			{
				return this.position;
			}
		}

		private DocumentNodeNavigator navigator;

		private int position;

		private readonly NodeList4 nodes;

		private int index;

		private readonly NodeFlagSource filter;
	}

	private Node4 root;

	private Node4 current;

	private int attributeIndex;

	private System.Xml.NameTable nameTable;

	private bool keepDefaultNamespace;
}
