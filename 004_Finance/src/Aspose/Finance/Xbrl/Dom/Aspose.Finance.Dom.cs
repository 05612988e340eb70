/*
 * Implements a small DOM used for inline XBRL documents: an abstract Node with a parent link, an
 * owner document, a child NodeList and an integer of property flags, plus Text and
 * ProcessingInstruction nodes and element classes for the XBRL instance and linkbase vocabularies.
 * Tree edits go through InsertChildAt, RemoveChildAt and AppendChildInternal, which set each
 * child's parent pointer as they change the list; the public AppendChild, RemoveChild and
 * ReplaceChild build on them. Siblings are not stored but found by scanning the parent's child
 * list. WriteTo serializes a subtree by walking the nodes DomHelper.EnumerateFollowing yields and
 * writing each element's closing output once its last descendant is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.XbrlInstance;
using Aspose.Finance.Xbrl.Dom.XbrlLinkbase;
using Aspose.Finance.Xbrl.Inline;
using System.Xml;

namespace Aspose.Finance.Xbrl.Dom
{
    /// <summary>
    /// Represents any XML node.
    /// </summary>
    public abstract class Node
    {
        internal ushort m_NodeType;
        /// <summary>
        /// An explicitly set base URI. When it is null, GetBaseContext falls back to other nodes
        /// and then to the owner document.
        /// </summary>
        internal UriReference m_BaseUri;
        internal Node m_ParentNode;
        internal NodeList m_ChildNodes;
        internal Document m_OwnerDocument;
        /// <summary>
        /// A bit set of the property flags declared below, read back through GetFlags.
        /// </summary>
        internal int m_nodeProperties;

        // Node types.

        /// <summary>
        /// Comment Node
        /// </summary>
        public const ushort COMMENT_NODE = 8;
        /// <summary>
        /// Document Node
        /// </summary>
        public const ushort DOCUMENT_NODE = 9;
        /// <summary>
        /// Document type node
        /// </summary>
        public const ushort DOCUMENT_TYPE_NODE = 10;
        /// <summary>
        /// Element Node
        /// </summary>
        public const ushort ELEMENT_NODE = 1;
        /// <summary>
        /// Processing instruction node
        /// </summary>
        public const ushort PROCESSING_INSTRUCTION_NODE = 7;
        /// <summary>
        /// Text node
        /// </summary>
        public const ushort TEXT_NODE = 3;        

        /// <summary>
        /// Fragments never stay in a tree. InsertBefore and ReplaceAllChildren insert their
        /// children instead of the fragment itself.
        /// </summary>
        private const ushort DOCUMENT_FRAGMENT_NODE = 11;

        // Node property flags.
        internal const int IS_EMPTY = 1;
        /// <summary>
        /// These are single bits in m_nodeProperties. IS_EMPTY makes WriteTo format an element as
        /// empty. RAW_TEXT on a parent makes its character data written unescaped. PRESERVE_WS
        /// turns on the leading-newline handling in WriteTo. IS_XBRL_ELEM is added by the XBRL
        /// element classes. For example, IS_EMPTY | RAW_TEXT is 5.
        /// </summary>
        internal const int RAW_TEXT = 4;
        internal const int PRESERVE_WS = 8;
        internal const int IS_XBRL_ELEM = 0x10000000;

        internal Node(Document doc, ushort type = Node.ELEMENT_NODE, int nodeProperties = 0)
        {
            this.m_OwnerDocument = doc;
            this.m_NodeType = type;
            // When DomHelper.FirstChildOfType is true for the node, it shares the static
            // NodeList.EmptyList instead of getting its own list. Anything added to that shared
            // instance would appear under every node that uses it.
            this.m_ChildNodes = !DomHelper.FirstChildOfType(this) ? new NodeList() : NodeList.EmptyList;
            this.m_nodeProperties = nodeProperties;
        }

        /// <summary>
        /// Gets the name of this node
        /// </summary>
        public abstract string NodeName { get; }

        internal abstract Node CloneNode(bool deep);

        /// <summary>
        /// Gets the node type
        /// </summary>
        public ushort NodeType
        {
            get { return this.m_NodeType; }
        }

        internal int GetFlags()
        {
            return this.m_nodeProperties;
        }        

        /// <summary>
        /// Gets the parent of this node
        /// </summary>
        public Node ParentNode
        {
            get { return this.m_ParentNode; }
        }

        internal void SetParentNode(Node value)
        {
            this.m_ParentNode = value;
        }

        /// <summary>
        /// Gets the URI
        /// </summary>
        public virtual string BaseURI
        {
            // Returns the normalized base URI, or an empty string when no base can be found.
            get
            {
                string uri = string.Empty;
                UriReference absoluteUri = this.GetBaseContext();

                if (absoluteUri != null)
                {
                    uri = absoluteUri.GetNormalizedString();
                }

                return uri;
            }
        }

        /// <summary>
        /// Resolution order is this node's own base URI, then the first base URI among the nodes
        /// DomHelper.EnumerateSubtree yields (only when there is a parent), then the owner
        /// document's base URI or its source URI.
        /// </summary>
        internal UriReference GetBaseContext()
        {
            if (this.m_BaseUri != null)
            {
                return this.m_BaseUri;
            }

            if (this.m_ParentNode != null)
            {
                foreach (Node parentNode in DomHelper.EnumerateSubtree(this))
                {
                    if (parentNode.m_BaseUri != null)
                    {
                        return parentNode.m_BaseUri;
                    }
                }
            }

            Document ownerDocument = this.OwnerDocument;

            if (ownerDocument != null)
            {
                return ownerDocument.m_BaseUri ?? ownerDocument.GetUriSource();
            }

            // A Document reaches this branch because OwnerDocument returns null for document
            // nodes; it then answers with its own source URI.
            if (this.m_NodeType == Node.DOCUMENT_NODE)
            {
                Document document = (Document)this;
                return document.GetUriSource();
            }

            return null;
        }

        internal void SetBaseContext(UriReference value)
        {
            this.m_BaseUri = value;
        }        

        /// <summary>
        /// Gets the Owner document
        /// </summary>
        public Document OwnerDocument
        {
            // A document node has no owner, so this returns null for it even if m_OwnerDocument
            // holds a value.
            get
            {
                if (this.m_NodeType == Node.DOCUMENT_NODE)
                {
                    return null;
                }

                return this.m_OwnerDocument;
            }
        }

        internal void SetOwnerDocument(Document value)
        {            
            // Sets the owner on every node DomHelper.EnumerateFollowing yields from this node, so
            // a moved subtree is re-owned in a single pass.
            foreach (Node node in DomHelper.EnumerateFollowing(this))
            {
                node.m_OwnerDocument = value;
            }
        }

        /// <summary>
        /// Gets all the child nodes
        /// </summary>
        public NodeList ChildNodes
        {
            get { return this.m_ChildNodes; }
        }

        internal void SetChildNodes(NodeList value)
        {
            this.m_ChildNodes = value;
        }

        /// <summary>
        /// Gets the node value of current node
        /// </summary>
        public virtual string NodeValue
        {
            // The base node has no value and ignores assignments; subclasses override this where
            // they have one.
            get
            {
                return null;
            }
            set
            {
                // Ignore
            }
        }

        /// <summary>
        /// Gets the text content for this node
        /// </summary>
        public virtual string TextContent
        {
            get
            {
                return null;
            }
            set
            {
                // Ignore
            }
        }

        /// <summary>
        /// Gets the local name
        /// </summary>
        public virtual string LocalName
        {
            get
            {
                return null;
            }
            protected set
            {
            }
        }

        /// <summary>
        /// Gets or sets the prefix
        /// </summary>
        public virtual string Prefix
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the namespace
        /// </summary>
        public virtual string NamespaceURI
        {
            get
            {
                return null;
            }
        }

        internal virtual void SetBaseUri(string value)
        {
        }

        /// <summary>
        /// Gets a value indicating whether Child exists
        /// </summary>
        public bool HasChildNodes
        {
            // Counts list entries only, so a node sharing the empty list always reports false.
            get { return this.m_ChildNodes.Length != 0; }
        }

        /// <summary>
        /// Gets the previous sibling
        /// </summary>
        public Node PreviousSibling
        {
            // Found by scanning the parent's child list by reference, so each call costs time
            // linear in the number of siblings. A detached node or a first child gives null.
            get
            {
                if (this.m_ParentNode != null)
                {
                    int count = this.m_ParentNode.m_ChildNodes.Length;
                    // The scan starts at index 1 because the child at index 0 has no previous
                    // sibling.
                    for (int current = 1; current < count; current++)
                    {
                        if (object.ReferenceEquals(this.m_ParentNode.m_ChildNodes[current], this))
                        {
                            return this.m_ParentNode.m_ChildNodes[current - 1];
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the next sibling
        /// </summary>
        public Node NextSibling
        {
            get
            {
                if (this.m_ParentNode != null)
                {
                    // The scan stops before the last index because the last child has no next
                    // sibling.
                    int count = this.m_ParentNode.m_ChildNodes.Length - 1;
                    for (int current = 0; current < count; current++)
                    {
                        if (object.ReferenceEquals(this.m_ParentNode.m_ChildNodes[current], this))
                        {
                            return this.m_ParentNode.m_ChildNodes[current + 1];
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the first child
        /// </summary>
        public Node FirstChild
        {
            get
            {
                if (this.m_ChildNodes.Length > 0)
                {
                    return this.m_ChildNodes[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the last child
        /// </summary>
        public Node LastChild
        {
            get
            {
                if (this.m_ChildNodes.Length > 0)
                {
                    return this.m_ChildNodes[this.m_ChildNodes.Length - 1];
                }

                return null;
            }
        }

        internal bool IsDescendantOf(Node refInNode)
        {
            return DomHelper.IsSelfOrDescendantOf(this, refInNode);
        }

        /// <summary>
        /// Inserts newNode before refNode among this node's children and returns newNode.
        /// </summary>
        internal Node InsertBefore(Node newNode, Node refNode)
        {
            int refPos = DomHelper.IndexOfNode(this.m_ChildNodes, refNode);
            // A refNode that is null or not a child of this node makes the insertion an append.
            if (refPos == -1)
            {
                refPos = this.m_ChildNodes.Length;
            }

            // A fragment's children are moved over one by one in order. For example, a fragment
            // holding a and b inserted at position 2 puts a at 2 and b at 3. The fragment ends up
            // empty.
            if (newNode.m_NodeType == Node.DOCUMENT_FRAGMENT_NODE)
            {
                int actPos = refPos;
                while (newNode.HasChildNodes)
                {
                    Node child = newNode.ChildNodes[0];
                    // Removing the child from the fragment first shrinks the fragment, which is
                    // what ends the while loop.
                    newNode.RemoveChild(child);
                    this.InsertChildAt(actPos, child);
                    actPos++;
                }
            }
            else
            {
                this.InsertChildAt(refPos, newNode);
            }

            return newNode;
        }

        /// <summary>
        /// Appends child node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Node AppendChild(Node node)
        {
            return this.InsertBefore(node, null);
        }

        /// <summary>
        /// Removes child
        /// </summary>
        /// <param name="node"></param>
        public void RemoveChild(Node node)
        {
            // A node that is not a child gives index -1, and List.RemoveAt then throws
            // ArgumentOutOfRangeException.
            int current = DomHelper.IndexOfNode(this.m_ChildNodes, node);
            this.RemoveChildAt(current, node);
        }

        /// <summary>
        /// Does not check that node is the child at that index; callers must pass a matching pair.
        /// </summary>
        internal void RemoveChildAt(int current, Node node)
        {
            node.SetParentNode(null);
            this.m_ChildNodes.RemoveAt(current);
        }

        internal void InsertChildAt(int offset, Node node)
        {
            node.SetParentNode(this);
            this.m_ChildNodes.InsertAt(offset, node);
        }

        internal void AppendChildInternal(Node node)
        {
            node.SetParentNode(this);
            this.m_ChildNodes.Add(node);
        }

        /// <summary>
        /// Replaces every child with node, or with the children of a fragment. A null node simply
        /// empties this node.
        /// </summary>
        internal void ReplaceAllChildren(Node node)
        {
            Document doc;
            int i;
            int j;
            NodeList removedNodes;
            NodeList insertedNodes;

            doc = this.OwnerDocument;
            if (node != null)
            {
                // The new content is adopted into this node's owner document before it is
                // attached.
                DomHelper.AdoptNode(doc, node);
            }

            removedNodes = new NodeList();
            insertedNodes = new NodeList();
            // The current children and the fragment's children are copied into separate lists
            // first, because the removals and insertions below change the live lists.
            removedNodes.AddRange(this.m_ChildNodes);
            if (node != null)
            {
                if (node.m_NodeType == Node.DOCUMENT_FRAGMENT_NODE)
                {
                    insertedNodes.AddRange(node.m_ChildNodes);
                }
                else
                {
                    insertedNodes.Add(node);
                }
            }

            for (i = 0; i < removedNodes.Length; i++)
            {
                this.RemoveChild(removedNodes[i]);
            }

            // Each piece is appended with InsertBefore using a null reference, so the pieces keep
            // their original order.
            for (j = 0; j < insertedNodes.Length; j++)
            {
                this.InsertBefore(insertedNodes[j], null);
            }
        }

        /// <summary>
        /// Replaces child node
        /// </summary>
        /// <param name="node">Node to be replaced</param>
        /// <param name="child">Child node to be placed</param>
        /// <returns></returns>
        public Node ReplaceChild(Node node, Node child)
        {
            // Check if node is allowed to be child
            if (DomHelper.IsRenderable(node))
            {
                // The new node is inserted where the old child stood, and the old child is
                // returned. When DomHelper.IsRenderable rejects the new node, nothing changes and
                // null is returned. The insertion point is taken as the old child's next sibling
                // before the old child is removed.
                Node nextRefNode = child.NextSibling;
                Document doc = this.OwnerDocument;
                // If the new node already sits right after the old child, it cannot serve as its
                // own reference point, so the sibling after it is used instead.
                if (object.ReferenceEquals(nextRefNode, node))
                {
                    nextRefNode = node.NextSibling;
                }

                DomHelper.AdoptNode(doc, node);

                // remove child
                this.RemoveChild(child);
                this.InsertBefore(node, nextRefNode);

                return child;
            }

            return null;
        }

        /// <summary>
        /// Adjacent text is merged. If the last child is a Text, its data grows; otherwise a new
        /// Text is appended. For example, a last child "ab" plus "c" gives one child "abc".
        /// </summary>
        internal void AppendText(string cdata)
        {
            if (this.LastChild is Text)
            {
                Text text = (Text)this.LastChild;
                text.AppendData(cdata);
                return;
            }

            this.AppendChildInternal(new Text(this.OwnerDocument, cdata));
        }

        /// <summary>
        /// Inserts character data at child position offset, merging with neighbouring text where
        /// possible.
        /// </summary>
        internal void InsertText(int offset, string cdata)
        {
            // A Text just before the offset takes the data at its end. For children [Element, Text
            // "x"], offset 2 gives "x" followed by the data.
            if (offset > 0 && offset <= this.m_ChildNodes.Length && this.m_ChildNodes[offset - 1] is Text)
            {
                Text text = (Text)this.m_ChildNodes[offset - 1];
                text.AppendData(cdata);
                return;
            }

            // Otherwise a Text at the offset takes the data at its start. For children [Element,
            // Text "x"], offset 1 gives the data followed by "x".
            if (offset >= 0 && offset < this.m_ChildNodes.Length && this.m_ChildNodes[offset] is Text)
            {
                Text text = (Text)this.m_ChildNodes[offset];
                text.InsertData(0, cdata);
                return;
            }

            // With no neighbouring text, a new Text node is inserted at the offset.
            this.InsertChildAt(offset, new Text(this.OwnerDocument, cdata));
        }

        internal void CopyPropertiesTo(Node newNode, bool deep)
        {
            // Copies base URI, flags and node type. Parent and owner are not copied; the new node
            // keeps those from its own constructor.
            newNode.m_BaseUri = this.m_BaseUri;            
            newNode.m_nodeProperties = this.m_nodeProperties;
            newNode.m_NodeType = this.m_NodeType;

            // A deep copy clones each child recursively and attaches it with AppendChildInternal,
            // which sets the clone's parent.
            if (deep)
            {
                foreach (Node nodeChild in this.m_ChildNodes)
                {
                    if (nodeChild != null)
                    {
                        Node node = nodeChild;
                        Node newChild = node.CloneNode(true);
                        newNode.AppendChildInternal(newChild);
                    }
                }
            }
        }

        /// <summary>
        /// Writes this node and its descendants through the shared XmlNodeFormatter.
        /// </summary>
        internal void WriteTo(StreamWriter w)
        {
            XmlNodeFormatter formatter = XmlNodeFormatter.Instance;
            // This node's parent element is where the closing climb below stops, so output never
            // goes past the subtree being written.
            Element parentElem = this.ParentNode as Element;
            foreach (Node child in DomHelper.EnumerateFollowing(this))
            {
                if (child is Comment)
                {
                    Comment comment = (Comment)child;
                    w.Write(formatter.FormatComment(comment));
                }
                else if (child is ProcessingInstruction)
                {
                    // This branch is tested before CharacterData because ProcessingInstruction
                    // derives from CharacterData; otherwise instructions would be written as text.
                    ProcessingInstruction pi = (ProcessingInstruction)child;
                    w.Write(formatter.FormatProcessingInstruction(pi));
                }
                else if (child is CharacterData)
                {
                    CharacterData data = (CharacterData)child;
                    Node dataParent = data.ParentNode;
                    // Text is written raw only when the parent has the RAW_TEXT bit set; otherwise
                    // it is escaped.
                    if (dataParent != null && (dataParent.GetFlags() & Node.RAW_TEXT) == Node.RAW_TEXT)
                    {
                        w.Write(formatter.FormatCharacterData(data));
                    }
                    else
                    {
                        w.Write(formatter.FormatEscapedCharacterData(data));
                    }
                }
                else if (child is XbrlElementNode)
                {
                    // Tested before the Element branch so that these nodes are written as a
                    // document type.
                    XbrlElementNode documentType = (XbrlElementNode)child;
                    w.Write(formatter.FormatDocumentType(documentType));
                }
                else if (child is Element)
                {
                    Element element = (Element)child;
                    int elementProperties = element.GetFlags();
                    bool isEmpty = (elementProperties & Node.IS_EMPTY) == Node.IS_EMPTY;
                    w.Write(formatter.FormatElementOpenTag(element, isEmpty));
                    // For a non-empty PRESERVE_WS element whose first child is text starting with
                    // a newline, one extra newline is written after the open tag.
                    if (!isEmpty && (elementProperties & Node.PRESERVE_WS) == Node.PRESERVE_WS && element.FirstChild is Text)
                    {
                        Text firstChild = (Text)element.FirstChild;
                        if (StringUtil.HasCharAt(firstChild.Data, '\n', 0))
                        {
                            w.Write('\n');
                        }
                    }

                    // An element with no children gets its FormatElementStartTag output at once,
                    // since no descendant will trigger the climb for it.
                    if (!child.HasChildNodes)
                    {
                        w.Write(formatter.FormatElementStartTag(element, isEmpty));
                    }
                }

                // After the last node of a sibling run, the loop climbs through the ancestors and
                // writes each one's FormatElementStartTag output.
                if (!child.HasChildNodes && child.NextSibling == null)
                {
                    Element pl = child.ParentNode as Element;
                    while (!object.ReferenceEquals(pl, parentElem))
                    {
                        w.Write(formatter.FormatElementStartTag(pl, (pl.GetFlags() & Node.IS_EMPTY) == Node.IS_EMPTY));
                        // The climb continues upward only while each ancestor is itself a last
                        // child; otherwise it jumps to parentElem to end. For example, writing
                        // <a><b/></a> from a, after b the climb writes a's output and stops at a's
                        // parent.
                        pl = pl.NextSibling == null ? pl.ParentNode as Element : parentElem;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Represents list of DOM nodes
    /// </summary>
    public class NodeList : IEnumerable<Node>
    {
        /// <summary>
        /// Holds the nodes in document order. The list sets no parent pointers itself; Node's
        /// insert and remove methods do that.
        /// </summary>
        private List<Node> nodes;

        internal NodeList()
        {
            this.nodes = new List<Node>();
        }

        /// <summary>
        /// A single instance shared by every node given an empty list in the Node constructor.
        /// </summary>
        internal static NodeList EmptyList = new NodeList();

        /// <summary>
        /// Gets the node at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Node this[int index]
        {
            get
            {
                return this.nodes[index];
            }

            // Replaces the slot only; the parent pointers of the old and new node are left as they
            // were.
            internal set 
            {
                this.nodes[index] = value; 
            }
        }

        /// <summary>
        /// Gets the length of List of DOM Nodes
        /// </summary>
        public int Length
        {
            get
            {
                return this.nodes.Count;
            }
        } // get

        /// <summary>
        /// Adds node
        /// </summary>
        /// <param name="node"></param>
        public void Add(Node node)
        {
            this.nodes.Add(node);
        } // Add

        internal void AddRange(NodeList list)
        {
            // Copies the references present at the time of the call, which lets ReplaceAllChildren
            // keep a stable snapshot.
            this.nodes.AddRange(list.nodes);
        }

        internal void InsertAt(int offset, Node node)
        {
            this.nodes.Insert(offset, node);
        }

        internal void Remove(Node node)
        {
            // Removes only the first occurrence, matched by List<T>.Remove equality.
            this.nodes.Remove(node);
        }

        internal void RemoveAt(int current)
        {
            this.nodes.RemoveAt(current);
        }

        internal bool Contains(Node node)
        {
            return this.nodes.Contains(node);
        }

        /// <summary>
        /// Returns an enumerator over the nodes
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Node> GetEnumerator()
        {
            return this.nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.nodes.GetEnumerator();
        }
    }

    /// <summary>
    /// Represents Processing Instruction node
    /// </summary>
    public class ProcessingInstruction : CharacterData
    {
        /// <summary>
        /// The instruction target; it also serves as NodeName.
        /// </summary>
        private string target;

        internal ProcessingInstruction(Document doc, string target) : base(doc, Node.PROCESSING_INSTRUCTION_NODE)
        {
            this.target = target;
        }

        /// <summary>
        /// Gets Node name
        /// </summary>
        public override string NodeName
        {
            get
            {
                return this.target;
            }
        } // nodeName

        internal static ProcessingInstruction CreateFromText(Document doc, string content)
        {
            // Splits at the first space. The target is the text before it, and the data starts at
            // the space itself, so the data keeps a leading space. For example, "target a=1" gives
            // target "target" and data " a=1". Content with no space, or one starting with a
            // space, becomes the whole target with no data.
            int current = content.IndexOf(' ');
            ProcessingInstruction pi = new ProcessingInstruction(doc, current <= 0 ? content : content.Substring(0, current));
            if (current > 0)
            {
                pi.Data = content.Substring(current);
            }

            return pi;
        }

        internal override Node CloneNode(bool deep)
        {
            // The clone keeps the target; CopyPropertiesTo then copies flags, type and base URI,
            // and the children as well when deep is true.
            ProcessingInstruction newNode = new ProcessingInstruction(this.OwnerDocument, this.target);
            this.CopyPropertiesTo(newNode, deep);
            return newNode;
        }
    }

    /// <summary>
    /// Represents Text node
    /// </summary>
    public class Text : CharacterData
    {
        internal Text(Document doc) : this(doc, string.Empty)
        {
        }

        internal Text(Document doc, string data) : base(doc, Node.TEXT_NODE, data)
        {
        }

        /// <summary>
        /// The node has no owner document. Data is copied only from an XmlText node; any other node
        /// type leaves the data empty.
        /// </summary>
        internal Text(XmlNode node) : base(null, Node.TEXT_NODE, string.Empty)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                this.Data = ((XmlText)node).Data;
            }
        }

        /// <summary>
        /// Gets name of the node
        /// </summary>
        public override string NodeName
        {
            get
            {
                return "#text";
            }
        }

        /// <summary>
        /// Walks back over adjacent Text siblings to the first one, then joins them forward up to
        /// the next non-text node. For [Text "a", Text "b", Element], starting from "b" gives "ab".
        /// Each step scans the parent's child list.
        /// </summary>
        internal string GetWholeText()
        {
            Node first = this.PreviousSibling;
            Text current = this;
            StringBuilder value = new StringBuilder();
            while (first is Text)
            {
                current = (Text)first;
                first = current.PreviousSibling;
            }

            do
            {
                value.Append(current.Data);
                current = current.NextSibling as Text;
            }
            while (current != null);

            return value.ToString();
        }

        /// <summary>
        /// Keeps the characters before offset in this node and moves the rest into a new Text node.
        /// For "hello" with offset 2, this node keeps "he" and the new node gets "llo".
        /// </summary>
        internal Text SplitText(int offset)
        {
            int end;
            Text placeHolder;
            Node parent;
            int head = this.Length;
            // end is the number of characters from offset to the end of the data.
            end = head - offset;
            string data = this.Substring(offset, end);
            placeHolder = new Text(this.OwnerDocument, data);
            parent = this.ParentNode;

            // The new node is placed right after this one only when there is a parent; a detached
            // node just returns it.
            if (parent != null)
            {
                parent.InsertBefore(placeHolder, this.NextSibling);
            }            

            this.ReplaceData(offset, end, string.Empty);
            return placeHolder;
        }

        internal override Node CloneNode(bool deep)
        {
            // The clone copies the data itself, then CopyPropertiesTo copies flags, type and base
            // URI.
            Text newNode = new Text(this.OwnerDocument, this.Data);
            this.CopyPropertiesTo(newNode, deep);
            return newNode;
        }
    }
}

namespace Aspose.Finance.Xbrl.Dom.XbrlInstance
{
    /// <summary>
    /// Represents xbrl:context element in XBRL instace document
    /// </summary>
    public class XbrlInstanceContextElement : XbrlInstanceElement
    {
        /// <summary>
        /// An instance element whose local name is fixed to XbrlNames.Context; only the prefix can
        /// vary.
        /// </summary>
        internal XbrlInstanceContextElement(Document doc, string prefix = null) : base(doc, XbrlNames.Context, prefix)
        {
        }
    }

    /// <summary>
    /// Represents xbrldi:divide element in XBRL instace document
    /// </summary>
    public class XbrlInstanceDivideElement : XbrlInstanceElement
    {
        internal XbrlInstanceDivideElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.Divide, prefix)
        {
        }
    }

    /// <summary>
    /// Represents xbrldi XBRL instace document element
    /// </summary>
    public class XbrlInstanceElement : Element
    {
        /// <summary>
        /// Puts the element in the XbrlNames2.XbrlToken01 namespace and always adds IS_XBRL_ELEM to
        /// the given flags.
        /// </summary>
        internal XbrlInstanceElement(Document doc, string localName, string prefix = null, int nodeProperties = 0)
            : base(doc, localName, prefix, XbrlNames2.XbrlToken01, nodeProperties | Node.IS_XBRL_ELEM)
        {
        }

        internal override Node CloneNode(bool deep)
        {
            // The copy is created through the owning InlineXbrlDocument with the same local name
            // and prefix. CopyStateTo then fills it in, passing deep along.
            XbrlInstanceElement newNode = null;
            if (this.OwnerDocument is InlineXbrlDocument)
            {
                newNode = ((InlineXbrlDocument)this.OwnerDocument).CreateXbrlInstanceElement(this.LocalName, this.Prefix);
            }

            this.CopyStateTo(newNode, deep);
            return newNode;
        }
    }

    /// <summary>
    /// Represents xbrli:entity element in XBRL instace document
    /// </summary>
    public class XbrlInstanceEntityElement : XbrlInstanceElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.Entity.
        /// </summary>
        internal XbrlInstanceEntityElement(Document doc, string prefix = null) : base(doc, XbrlNames.Entity, prefix)
        {
        }
    }

    /// <summary>
    /// Represents xbrldi:measure element in XBRL instace document
    /// </summary>
    public class XbrlInstanceMeasureElement : XbrlInstanceElement
    {
        internal XbrlInstanceMeasureElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.Measure, prefix)
        {
        }
    }

    /// <summary>
    /// Represents xbrli:peroid element in XBRL instace document
    /// </summary>
    public class XbrlInstancePeroidElement : XbrlInstanceElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.Period.
        /// </summary>
        internal XbrlInstancePeroidElement(Document doc, string prefix = null) : base(doc, XbrlNames.Period, prefix)
        {
        }
    }

    /// <summary>
    /// Represents xbrli:unit element in XBRL instace document
    /// </summary>
    public class XbrlInstanceUnitElement : XbrlInstanceElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.Unit.
        /// </summary>
        internal XbrlInstanceUnitElement(Document doc, string prefix = null) : base(doc, XbrlNames.Unit, prefix)
        {
        }
    }
}

namespace Aspose.Finance.Xbrl.Dom.XbrlLinkbase
{
    /// <summary>
    /// Represents link:arcroleRef element in XBRL Linkbase document
    /// </summary>
    public class XbrlLinkbaseArcroleRefElement : XbrlLinkbaseElement
    {
        /// <summary>
        /// A linkbase element whose local name is fixed to XbrlNames.ArcroleRef.
        /// </summary>
        internal XbrlLinkbaseArcroleRefElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.ArcroleRef, prefix)
        {
        }
    }

    /// <summary>
    /// Represents XBRL:link XBRL Linkbase element
    /// </summary>
    public class XbrlLinkbaseElement : Element
    {
        /// <summary>
        /// Puts the element in XbrlNames2.LinkbaseNamespaceUri and always adds IS_XBRL_ELEM to the
        /// given flags.
        /// </summary>
        internal XbrlLinkbaseElement(Document doc, string localName, string prefix = null, int nodeProperties = 0)
            : base(doc, localName, prefix, XbrlNames2.LinkbaseNamespaceUri, nodeProperties | Node.IS_XBRL_ELEM)
        {
        }

        internal override Node CloneNode(bool deep)
        {
            // Cloned the same way as XbrlInstanceElement: created through the owning
            // InlineXbrlDocument with the same local name and prefix, then filled by CopyStateTo.
            XbrlLinkbaseElement element = null;
            if (this.OwnerDocument is InlineXbrlDocument)
            {
                element = ((InlineXbrlDocument)this.OwnerDocument).CreateXbrlLinkbaseElement(this.LocalName, this.Prefix);
            }

            this.CopyStateTo(element, deep);
            return element;
        }
    }

    /// <summary>
    /// Represents link:LinkbaseRef element in XBRL instace document
    /// </summary>
    public class XbrlLinkbaseLinkbaseRefElement : XbrlLinkbaseElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.LinkbaseRef.
        /// </summary>
        internal XbrlLinkbaseLinkbaseRefElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.LinkbaseRef, prefix)
        {
        }
    }

    /// <summary>
    /// Represents link:RoleRef element in XBRL Linkbase document
    /// </summary>
    public class XbrlLinkbaseRoleRefElement : XbrlLinkbaseElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.RoleRef.
        /// </summary>
        internal XbrlLinkbaseRoleRefElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.RoleRef, prefix)
        {
        }
    }

    /// <summary>
    /// Represents link:SchemaRef element in XBRL Linkbase document
    /// </summary>
    public class XbrlLinkbaseSchemaRefElement : XbrlLinkbaseElement
    {
        /// <summary>
        /// The local name is fixed to XbrlNames.SchemaRef.
        /// </summary>
        internal XbrlLinkbaseSchemaRefElement(Document doc, string prefix = null)
            : base(doc, XbrlNames.SchemaRef, prefix)
        {
        }
    }
}
