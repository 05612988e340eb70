/*
 * Base node of an in-memory markup tree. Children form a singly linked circle: LastChild points to
 * the final child, whose NextSibling wraps back to the first. Appending and finding the first
 * child therefore need no scan. GetNextSibling hides the wrap by returning null at the last child.
 * The text helpers, name caching, string serialization and path lookup are built on these links.
 */
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Xml;

/// <summary>
/// Node of a markup tree. Children are kept in a circular list that is entered through the last child.
/// </summary>
internal abstract class TreeNode2 : IEnumerable {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal TreeNode2 Parent;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal TreeNode2 NextSibling;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal TreeNode2 LastChild;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal XmlNodeType NodeKind;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Prefix;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string LocalName;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string TextValue;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string QualifiedNameCache;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool PrettyPrint;

	public abstract TreeNode2 CloneNode(bool deep);

	public TreeNode2(TreeNode2 parent, XmlNodeType kind) {
		Parent = parent;
		NodeKind = kind;
	}

	public virtual string GetText() {
		return GetInnerText();
	}

	/// <summary>
	/// With no children this returns an empty string. A single Text child returns its value
	/// directly. Otherwise the text of descendant Text leaves is concatenated depth-first.
	/// </summary>
	public virtual string GetInnerText() {
		TreeNode2 first = GetFirstChild();
		if (first == null) {
			return string.Empty;
		}
		if (first.GetNextSibling() == null && first.NodeKind == XmlNodeType.Text) {
			return first.TextValue;
		}
		StringBuilder builder = new StringBuilder();
		CollectText(builder);
		return builder.ToString();
	}

	/// <summary>
	/// A lone Text child is updated in place. Otherwise all children are dropped and a new
	/// LabelValue becomes the only child, linked to itself to close the circle.
	/// </summary>
	public virtual void SetText(string text) {
		TreeNode2 first = GetFirstChild();
		if (first != null && first.GetNextSibling() == null && first.NodeKind == XmlNodeType.Text) {
			first.TextValue = text;
			return;
		}
		ClearChildren();
		LabelValue node = new LabelValue(this);
		node.TextValue = text;
		LastChild = node;
		LastChild.NextSibling = LastChild;
	}

	/// <summary>
	/// Nulls every child's link. The walk ends because the first child's link is cleared on the
	/// first pass, so when the circle wraps back to it the next link read is null. Parent pointers
	/// are left as they are.
	/// </summary>
	public virtual void ClearChildren() {
		TreeNode2 node = GetFirstChild();
		TreeNode2 next = null;
		for (; node != null; node = next) {
			next = node.NextSibling;
			node.NextSibling = null;
		}
		LastChild = null;
		if (GetChildCollection() != null && GetChildCollection().Count > 0) {
			GetChildCollection().RemoveHidden();
		}
	}

	/// <summary>
	/// Recurses into nodes that have children. Only leaf nodes of Text kind add anything to the
	/// builder.
	/// </summary>
	private void CollectText(StringBuilder builder) {
		for (TreeNode2 node = GetFirstChild(); node != null; node = node.GetNextSibling()) {
			if (node.GetFirstChild() == null) {
				if (node.NodeKind == XmlNodeType.Text) {
					builder.Append(node.GetInnerText());
				}
			} else {
				node.CollectText(builder);
			}
		}
	}

	/// <summary>
	/// Splices the node between the current last and first child, making it the new last. An empty
	/// list gets a one-node circle. The node's old links are simply overwritten here.
	/// </summary>
	public TreeNode2 AppendChild(TreeNode2 node) {
		node.Parent = this;
		if (LastChild != null) {
			TreeNode2 first = LastChild.NextSibling;
			node.NextSibling = first;
			LastChild.NextSibling = node;
			LastChild = node;
		} else {
			node.NextSibling = node;
			LastChild = node;
		}
		return node;
	}

	/// <summary>
	/// The node is placed immediately before reference, and reference is returned. If reference is
	/// not found, nothing is inserted and node is returned. If reference is the first child, node
	/// becomes the new first child, because LastChild's link is what changes.
	/// </summary>
	public TreeNode2 InsertAfter(TreeNode2 node, TreeNode2 reference) {
		if (reference == null) {
			return AppendChild(node);
		}
		if (node == reference) {
			return node;
		}
		if (LastChild == null) {
			AppendChild(node);
		} else {
			TreeNode2 current = LastChild;
			do {
				if (current.NextSibling == reference) {
					node.Parent = this;
					current.NextSibling = node;
					node.NextSibling = reference;
					return reference;
				}
				current = current.NextSibling;
			} while (current != LastChild);
		}
		return node;
	}

	/// <summary>
	/// With one child, the list is cleared only if that child matches. Otherwise the method finds
	/// the predecessor and links around the child. Removing the last child makes the predecessor
	/// the new last. An unknown child leaves the list unchanged.
	/// </summary>
	public void RemoveChild(TreeNode2 child) {
		if (child == null) {
			return;
		}
		TreeNode2 node = LastChild;
		if (node.NextSibling == node) {
			if (node == child) {
				node.NextSibling = null;
				LastChild = null;
			}
			return;
		}
		do {
			if (node.NextSibling == child) {
				node.NextSibling = child.NextSibling;
				child.NextSibling = null;
				if (LastChild == child) {
					LastChild = node;
				}
				return;
			}
			node = node.NextSibling;
		} while (node != LastChild);
	}

	/// <summary>
	/// For children A, B, C, replacing B with X gives next = C. Removing B leaves A, C, and
	/// inserting before C yields A, X, C. A last child has next = null, so the new child is
	/// appended.
	/// </summary>
	public virtual TreeNode2 ReplaceChild(TreeNode2 newChild, TreeNode2 oldChild) {
		TreeNode2 next = oldChild.GetNextSibling();
		RemoveChild(oldChild);
		InsertAfter(newChild, next);
		return oldChild;
	}

	/// <summary>
	/// Walks Parent links up to the first Document-kind node and returns its owner. Returns null if
	/// no ancestor is a document.
	/// </summary>
	public IConverter GetDocument() {
		TreeNode2 node = this;
		for (; node != null && node.NodeKind != XmlNodeType.Document; node = node.Parent) {
		}
		if (node != null && node.NodeKind == XmlNodeType.Document) {
			return ((ContainerNode)node).Owner();
		}
		return null;
	}

	/// <summary>
	/// Splits at the first colon: "a:b" gives prefix "a" and local name "b". With no colon, the
	/// prefix is null.
	/// </summary>
	public NodeList2 CreateQualifiedSelector(string name) {
		int index = name.IndexOf(':');
		string localName = name;
		string prefix = null;
		if (index != -1) {
			prefix = name.Substring(0, index);
			localName = name.Substring(index + 1);
		}
		return new ElementCollection2(this, prefix, localName);
	}

	public NodeList2 CreateSelector(string name, string namespaceUri) {
		return new ElementCollection2(this, name);
	}

	public IEnumerator GetEnumerator() {
		return new NodeEnumerator(this);
	}

	/// <summary>
	/// The writer is closed in finally, even if WriteContent throws. PrettyPrint is passed as the
	/// escape setting.
	/// </summary>
	public virtual string SerializeToString() {
		StringBuilder builder = new StringBuilder();
		XmlStreamWriter writer = new XmlStreamWriter(builder);
		writer.SetEscapeInvalidChars(PrettyPrint);
		writer.SetFormatting(XmlFormatting.None);
		try {
			WriteContent(writer);
		} finally {
			writer.Close();
		}
		return builder.ToString();
	}

	[ConditionalWrite(true)]
	public virtual void WriteStart(XmlStreamWriter writer) {
	}

	[ConditionalWrite(true)]
	public virtual void WriteContent(XmlStreamWriter writer) {
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ConditionalWrite(true)]
	public virtual string XmlText {
		get {
			StringBuilder builder = new StringBuilder();
			XmlStreamWriter writer = new XmlStreamWriter(builder);
			writer.SetEscapeInvalidChars(PrettyPrint);
			try {
				WriteStart(writer);
			} finally {
				writer.Close();
			}
			return builder.ToString();
		}
		set {
		}
	}

	public bool HasChildren() {
		return LastChild != null;
	}

	public TreeNode2 GetLastChild() {
		return LastChild;
	}

	/// <summary>
	/// The cached name is built once and cleared only by SetQualifiedName, not when Prefix or
	/// LocalName are set directly.
	/// </summary>
	public virtual string GetQualifiedName() {
		if (QualifiedNameCache == null) {
			if (Prefix == null) {
				QualifiedNameCache = LocalName;
			} else {
				QualifiedNameCache = Prefix + StringTable.GetString2(-231449745) + LocalName;
			}
		}
		return QualifiedNameCache;
	}

	/// <summary>
	/// With no colon, only LocalName changes and the old Prefix stays. For example, after "a:b",
	/// setting "c" rebuilds the name from prefix "a" and local name "c".
	/// </summary>
	public virtual void SetQualifiedName(string name) {
		QualifiedNameCache = null;
		int index = name.IndexOf(':');
		if (index == -1) {
			LocalName = name;
			return;
		}
		Prefix = name.Substring(0, index);
		LocalName = name.Substring(index + 1);
	}

	public NodeList2 GetNavigator() {
		return new NodeList2(this);
	}

	public TreeNode2 GetFirstChild() {
		TreeNode2 last = LastChild;
		if (last != null) {
			return last.NextSibling;
		}
		return null;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public TreeNode2 this[string name] {
		get {
			return GetNavigator().FindByName(name);
		}
	}

	/// <summary>
	/// Returns null at the last child and for a node with no parent, even though NextSibling may be
	/// set.
	/// </summary>
	public TreeNode2 GetNextSibling() {
		if (Parent != null && Parent.LastChild != this) {
			return NextSibling;
		}
		return null;
	}

	public void LoadFields(NamePair2 fields) {
		LocalName = fields.GetSecond();
		Prefix = fields.GetFirst();
		NodeKind = fields.GetCategory();
		TextValue = fields.GetThird();
	}

	public virtual NamedItemCollection4 GetChildCollection() {
		return null;
	}

	/// <summary>
	/// Splits on '/' and looks up one name per step from the current node. For example, "a/b" finds
	/// child a, then b within it. Returns null as soon as a step fails.
	/// </summary>
	public TreeNode2 FindByPath(string path) {
		string[] parts = path.Split(new char[] { '/' });
		TreeNode2 node = this;
		for (int i = 0; i < parts.Length; i++) {
			node = node.GetNavigator().FindByName(parts[i]);
			if (node == null) {
				return null;
			}
		}
		return node;
	}

	public TreeNode2 Clone() {
		return CloneNode(true);
	}
}
