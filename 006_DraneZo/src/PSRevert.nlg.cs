/*
 * Holds several internal pieces of a document engine. An operator reads rectangle operands, and
 * optionally a six-value matrix, from an evaluation stack and turns them into paths. An HTML
 * element holds a document fragment, and a lookup maps sample formats to type codes and names. An
 * XPath navigator walks the engine's own node tree, and its child iterator moves a cloned
 * navigator that it hands out as Current. A collection of name-assignment contexts saves its items
 * between a StateItem and a ShapeItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;

/// <summary>
/// Stack operator that builds one path per rectangle and passes it, with an optional matrix, to the
/// object the stack returns. Operands that match no form go to the error reporter.
/// </summary>
[Serializable]
internal sealed class TransformReader : ThrowingNode
{
    private bool initialized;
    /// <summary>
    /// Each new instance starts with initialized false, so InitializeTypes runs during every
    /// construction.
    /// </summary>
    public TransformReader()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public override string __n172f7ab4e214864383e712b5()
    {
        return StringTable5.Lookup(-844233716);
    }
    private void InitializeTypes()
    {
        // Records DocumentItem as the single converter type.
        ConverterTypes = new Type[1] { typeof(DocumentItem) };
    }
    /// <summary>
    /// A negative width or height moves the origin to the opposite edge, so sizes end up
    /// non-negative: x=10, width=-4 becomes x=6, width=4. A null matrix is passed on unchanged.
    /// </summary>
    private static void AppendRectangle(EvalStack stack, float x, float y, float width, float height, Matrix matrix)
    {
        if (height < 0f)
        {
            y += height;
            height = 0f - height;
        }
        if (width < 0f)
        {
            x += width;
            width = 0f - width;
        }
        RectangleF rect = new RectangleF(x, y, width, height);
        PathBuilder path = new PathBuilder();
        path.AddRectangle(rect);
        stack.__n9ceaa4ac80af10b144b7e2f3().__nd22796b214188bb967bcbd8d(path, matrix);
    }
    /// <summary>
    /// Reads the list as consecutive x, y, width, height groups. Integer division drops a trailing
    /// partial group, so 10 values give two rectangles and the last two values are ignored.
    /// </summary>
    private static void AppendRectangle(EvalStack stack, ValueList3 values, Matrix matrix)
    {
        for (int i = 0; i < values.Size() / 4; i++)
        {
            float b2 = ((ActionTypeBase)values.GetItem(i * 4)).__n45e1e132ab7d4f0057d922af();
            float b3 = ((ActionTypeBase)values.GetItem(i * 4 + 1)).__n45e1e132ab7d4f0057d922af();
            float b4 = ((ActionTypeBase)values.GetItem(i * 4 + 2)).__n45e1e132ab7d4f0057d922af();
            float b5 = ((ActionTypeBase)values.GetItem(i * 4 + 3)).__n45e1e132ab7d4f0057d922af();
            AppendRectangle(stack, b2, b3, b4, b5, matrix);
        }
    }
    /// <summary>
    /// Tries the operand forms in turn and consumes the first whose types match. Returns true in
    /// every case, including after reporting an error.
    /// </summary>
    public override bool Execute(EvalStack a)
    {
        if (a.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase)))
        {
            // The first number read becomes height and the fourth becomes x, so operands come back
            // in reverse of their x, y, width, height order.
            float num = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num2 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num3 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num4 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            AppendRectangle(a, num4, num3, num2, num, null);
        }
        else if (a.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ValueList3)))
        {
            // Here the list is read before the numbers, and its first six values become the matrix
            // elements m11, m12, m21, m22, dx, dy. A list shorter than six throws
            // IndexOutOfRangeException.
            float[] array = a.PeekAsOperation().ToFloatArray();
            Matrix obj = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
            float num5 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num6 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num7 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            float num8 = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            AppendRectangle(a, num8, num7, num6, num5, obj);
        }
        else if (a.MatchesTypes(typeof(ValueList3), typeof(ValueList3)))
        {
            // With two lists, the first one read is the matrix and the second holds the rectangle
            // values.
            float[] array2 = a.PeekAsOperation().ToFloatArray();
            Matrix c = new Matrix(array2[0], array2[1], array2[2], array2[3], array2[4], array2[5]);
            ValueList3 points = a.PeekAsOperation();
            AppendRectangle(a, points, c);
        }
        else if (a.MatchesTypes(typeof(ValueList3)))
        {
            ValueList3 points2 = a.PeekAsOperation();
            AppendRectangle(a, points2, null);
        }
        else
        {
            // No operand form matched, so no operands are read.
            DocumentItem.ReportError(a, new UnsupportedError());
        }
        return true;
    }
}

/// <summary>
/// HTML element whose fragment is taken from the owning document at construction. The private
/// setter leaves the constructor as its only writer.
/// </summary>
[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class ContentNode4 : HtmlElement, IContentHolder
{
    private DocumentFragmentBase content;
    internal ContentNode4(ElementContext2 context, DocumentContext document)
        : base(context, document)
    {
        Content = document.gwwa();
    }
    public DocumentFragmentBase Content
    {
        get
        {
            return content;
        }
        private set
        {
            content = value;
        }
    }
}

internal sealed class TextUtil
{
    /// <summary>
    /// Indexed by the numeric value of a SampleFormat. It must be assigned before GetTypeCode is
    /// called, and a value outside the array throws IndexOutOfRangeException.
    /// </summary>
    public static int[] TypeCodes;
    public static int GetTypeCode(SampleFormat format)
    {
        return TypeCodes[(int)format];
    }
    /// <summary>
    /// Any value not listed hits the default case, leaves the switch and throws
    /// NotSupportedException, whose message ends with the format.
    /// </summary>
    public static string GetTypeName(SampleFormat format)
    {
        switch (format)
        {
            default:
                break;
            case SampleFormat.ATTR_UBYTE:
                return StringTable5.Lookup(-844197670);
            case SampleFormat.ATTR_UINT16:
                return StringTable5.Lookup(-844197655);
            case SampleFormat.EMBEDDED_DATA:
                return StringTable5.Lookup(-844197753);
            case SampleFormat.EMBEDDED_DATA_BYTE:
                return StringTable5.Lookup(-844197741);
            case SampleFormat.REAL32:
                return StringTable5.Lookup(-844197718);
            case SampleFormat.REAL32_ARRAY:
                return StringTable5.Lookup(-844197699);
            case SampleFormat.REAL32_BOX:
                return StringTable5.Lookup(-844197558);
            case SampleFormat.REAL32_XY:
                return StringTable5.Lookup(-844197543);
            case SampleFormat.SBYTE:
                return StringTable5.Lookup(-844197527);
            case SampleFormat.SINT16:
                return StringTable5.Lookup(-844197507);
            case SampleFormat.SINT16_ARRAY:
                return StringTable5.Lookup(-844197632);
            case SampleFormat.SINT16_BOX:
                return StringTable5.Lookup(-844197603);
            case SampleFormat.SINT16_XY:
                return StringTable5.Lookup(-844197588);
            case SampleFormat.SINT32:
                return StringTable5.Lookup(-844197572);
            case SampleFormat.SINT32_ARRAY:
                return StringTable5.Lookup(-844197425);
            case SampleFormat.SINT32_BOX:
                return StringTable5.Lookup(-844197412);
            case SampleFormat.SINT32_XY:
                return StringTable5.Lookup(-844197397);
            case SampleFormat.UBYTE:
                return StringTable5.Lookup(-844197381);
            case SampleFormat.UBYTE_ARRAY:
                return StringTable5.Lookup(-844197489);
            case SampleFormat.UBYTE_BOX:
                return StringTable5.Lookup(-844197475);
            case SampleFormat.UBYTE_XY:
                return StringTable5.Lookup(-844197459);
            case SampleFormat.UINT16:
                return StringTable5.Lookup(-844197442);
            case SampleFormat.UINT16_ARRAY:
                return StringTable5.Lookup(-844197311);
            case SampleFormat.UINT16_BOX:
                return StringTable5.Lookup(-844197282);
            case SampleFormat.UINT16_XY:
                return StringTable5.Lookup(-844197267);
            case SampleFormat.UINT32:
                return StringTable5.Lookup(-844197251);
            case SampleFormat.UINT32_ARRAY:
                return StringTable5.Lookup(-844197376);
            case SampleFormat.UINT32_BOX:
                return StringTable5.Lookup(-844197347);
            case SampleFormat.UINT32_XY:
                return StringTable5.Lookup(-844197332);
        }
        throw new NotSupportedException(StringTable5.Lookup(-844197316) + format);
    }
}

internal sealed class DocumentNavigator : XPathNavigator
{
    private Node3 root;
    private Node3 current;
    /// <summary>
    /// Position of current within its owner element's attribute map. Only the attribute moves set
    /// it.
    /// </summary>
    private int attributeIndex;
    private NameTable nameTable;
    /// <summary>
    /// When false, NamespaceURI may report an empty namespace (see NamespaceURI).
    /// </summary>
    private bool preserveNamespaces;
    public DocumentNavigator(Node3 node, DocumentContext context)
    {
        // A start node of type 9 becomes the root itself; any other start node uses its owner
        // document.
        preserveNamespaces = AttributeNames.nmo.dirq.Equals(context.gwvx()) || AttributeNames.nmo.dirt.Equals(context.gwvx());
        root = node.NodeType == 9 ? node : node.OwnerDocument;
        current = node;
    }
    public override bool MoveToFirstChild()
    {
        if (current.FirstChild == null)
        {
            return false;
        }
        current = current.FirstChild;
        return true;
    }
    public override XPathNodeIterator SelectChildren(string name, string namespaceUri)
    {
        // The iterator gets a clone, so iterating never moves this navigator.
        AttributeKey3 key = ((CreationContext)current.OwnerDocument.Context).gqyu().buty(name);
        return new ChildIterator(current, (DocumentNavigator)Clone(), key);
    }
    public override bool MoveToNext()
    {
        if (current.NextSibling == null)
        {
            return false;
        }
        current = current.NextSibling;
        return true;
    }
    public override XPathNavigator Clone()
    {
        // Shallow copy: nodes, index, flag and any name table already created are shared, and
        // later moves change only the copy's own fields.
        return (DocumentNavigator)MemberwiseClone();
    }
    public override bool MoveToParent()
    {
        // Upward movement stops at root, even if root has a parent.
        if (current.Equals(root))
        {
            return false;
        }
        // An attribute's parent is its owner element rather than ParentNode.
        Node3 parentNode = current.NodeType == 2 ? ((AttributeNode2)current).OwnerElement : current.ParentNode;
        if (parentNode != null)
        {
            current = parentNode;
            return true;
        }
        return false;
    }
    public override string LocalName
    {
        get
        {
            return current.LocalName;
        }
    }
    public override string Prefix
    {
        get
        {
            return current.Prefix;
        }
    }
    public override bool MoveToPrevious()
    {
        if (current.PreviousSibling == null)
        {
            return false;
        }
        current = current.PreviousSibling;
        return true;
    }
    /// <summary>
    /// Always false, even for elements without children.
    /// </summary>
    public override bool IsEmptyElement => false;
    public override string BaseURI
    {
        get
        {
            return current.BaseURI;
        }
    }
    public override XmlNameTable NameTable
    {
        get
        {
            // Created on first access and reused afterwards.
            if (nameTable == null)
            {
                nameTable = new NameTable();
            }
            return nameTable;
        }
    }
    public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
    {
        // Namespace nodes are not exposed; both namespace moves return false.
        return false;
    }
    public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
    {
        return false;
    }
    /// <summary>
    /// Expects current to be an attribute, as after MoveToFirstAttribute. With three attributes and
    /// attributeIndex 2, Length equals 2 + 1, so the move fails and current stays on the last
    /// attribute.
    /// </summary>
    public override bool MoveToNextAttribute()
    {
        AttributeMap2 attributes = ((AttributeNode2)current).OwnerElement.Attributes;
        if (attributes.Length == attributeIndex + 1)
        {
            return false;
        }
        int index = attributeIndex + 1;
        attributeIndex = index;
        current = attributes[index];
        return true;
    }
    public override XPathNodeType NodeType
    {
        get
        {
            // The root check comes first, so a document node used as root reports Root while other
            // type-9 nodes report Element.
            if (current.Equals(root))
            {
                return XPathNodeType.Root;
            }
            switch (current.NodeType)
            {
                // Types 4 through 7 and any unlisted type report All.
                default:
                    return XPathNodeType.All;
                case 1:
                    return XPathNodeType.Element;
                case 3:
                    return XPathNodeType.Text;
                case 8:
                    return XPathNodeType.Comment;
                case 9:
                    return XPathNodeType.Element;
                case 2:
                    return XPathNodeType.Attribute;
                case 4:
                case 5:
                case 6:
                case 7:
                    return XPathNodeType.All;
            }
        }
    }
    public Node3 GetCurrentNode()
    {
        return current;
    }
    /// <summary>
    /// Takes position and flag from another DocumentNavigator but not its name table. Any other
    /// navigator type is refused and nothing changes.
    /// </summary>
    public override bool MoveTo(XPathNavigator other)
    {
        DocumentNavigator navigator = other as DocumentNavigator;
        if (navigator != null)
        {
            current = navigator.current;
            root = navigator.root;
            attributeIndex = navigator.attributeIndex;
            preserveNamespaces = navigator.preserveNamespaces;
            return true;
        }
        return false;
    }
    public override bool MoveToId(string id)
    {
        // If the id lookup finds no node, the navigator stays where it is.
        Node3 node = current.gnjq.__n6d0159565d384d40d6ffc7fa(id);
        if (node == null)
        {
            return false;
        }
        current = node;
        return true;
    }
    public override bool MoveToFirstAttribute()
    {
        // The index is reset before the type checks, so it is 0 even when the call fails.
        attributeIndex = 0;
        AttributeMap2 attributes;
        // From an element its own attributes are used; from an attribute its owner's, so the call
        // restarts at the first attribute.
        if (current.NodeType == 1)
        {
            attributes = ((Element6)current).Attributes;
        }
        else if (current.NodeType == 2)
        {
            attributes = ((AttributeNode2)current).OwnerElement.Attributes;
        }
        else
        {
            return false;
        }
        if (attributes.Length == 0)
        {
            return false;
        }
        current = attributes[attributeIndex];
        return true;
    }
    public override bool IsSamePosition(XPathNavigator other)
    {
        DocumentNavigator navigator = other as DocumentNavigator;
        if (navigator != null)
        {
            // Nodes are compared by reference; the attribute index is not compared, since an
            // attribute is itself the current node.
            if (ReferenceEquals(navigator.current, current) && ReferenceEquals(navigator.root, root) && navigator.preserveNamespaces == preserveNamespaces)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    public override string Name
    {
        get
        {
            return current.NodeName;
        }
    }
    public override string Value
    {
        get
        {
            // Elements give their whole text content, attributes and text their node value,
            // comments their Data, and other types fall back to ToString.
            switch (current.NodeType)
            {
                case 1:
                    return current.TextContent;
                case 2:
                case 3:
                    return current.NodeValue;
                case 8:
                    return ((ixg)current).Data;
                default:
                    return current.ToString();
            }
        }
    }
    public override string NamespaceURI
    {
        get
        {
            // Only when not preserving, a namespace for which gnkj returns true is reported as
            // empty. A null namespace also becomes empty, so the property never returns null.
            if (!preserveNamespaces)
            {
                if (current.gnkj(current.NamespaceURI))
                {
                    return string.Empty;
                }
            }
            if (current.NamespaceURI != null)
            {
                return current.NamespaceURI;
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// Yields, in order, the start node's children that the filter accepts, moving its navigator
    /// onto each one.
    /// </summary>
    internal sealed class ChildIterator : XPathNodeIterator
    {
        /// <summary>
        /// Current always returns this same instance, moved by each MoveNext; a caller that keeps
        /// it sees it move. Clone gives the copy its own navigator.
        /// </summary>
        private DocumentNavigator navigator;
        /// <summary>
        /// Number of children accepted so far: 0 before any MoveNext, 1 after the first success.
        /// </summary>
        private int position;
        private readonly NodeListBase children;
        /// <summary>
        /// Next child to test. It only grows, so once past the end MoveNext keeps returning false.
        /// </summary>
        private int index;
        private readonly Filter2 filter;
        internal ChildIterator(Node3 node, DocumentNavigator navigator, AttributeKey3 key)
        {
            children = Node3.ChildIterator.gnlf(node);
            filter = NodeFilter.Create(key, node);
            this.navigator = navigator;
        }
        /// <summary>
        /// The copy keeps index and position, so it resumes at the same child, and it shares the
        /// child list and filter.
        /// </summary>
        public override XPathNodeIterator Clone()
        {
            ChildIterator clone = (ChildIterator)MemberwiseClone();
            clone.navigator = (DocumentNavigator)navigator.Clone();
            return clone;
        }
        public override bool MoveNext()
        {
            while (index < children.Length)
            {
                Node3 node = children[index];
                short result = filter.Accept(node);
                // The index advances before the result is checked, so a rejected child is not
                // tested again. Only a result of 1 counts as accepted.
                index++;
                if (result != 1)
                {
                    continue;
                }
                navigator.current = node;
                position++;
                return true;
            }
            return false;
        }
        public override XPathNavigator Current
        {
            get
            {
                return navigator;
            }
        }
        public override int CurrentPosition
        {
            get
            {
                return position;
            }
        }
    }
}

internal sealed partial class NodeCollection4 : IEnumerable<NameAssignmentContext>, IEnumerable
{
    /// <summary>
    /// Items stay in insertion order, and this list backs GetItems, enumeration and Save.
    /// </summary>
    private readonly IList<NameAssignmentContext> items = new List<NameAssignmentContext>();
    public NodeCollection4()
    {
    }
    /// <summary>
    /// Copies the source's items in their order; later changes to the source are not seen here.
    /// </summary>
    public NodeCollection4(IEnumerable<NameAssignmentContext> source)
    {
        foreach (NameAssignmentContext item in source)
        {
            items.Add(item);
        }
    }
    /// <summary>
    /// Returns the live list rather than a copy, so a caller that adds or removes items changes
    /// this collection.
    /// </summary>
    internal IList<NameAssignmentContext> GetItems()
    {
        return items;
    }
    public void Add(NameAssignmentContext item)
    {
        items.Add(item);
    }
    public void Load(TextReader reader)
    {
        Load(new ufl(reader));
    }
    public void Save(TextWriter writer)
    {
        // The trailer is included by default.
        Save(writer, true);
    }
    public void Save(TextWriter writer, bool includeTrailer)
    {
        Save(new hce(writer), includeTrailer);
    }
    /// <summary>
    /// Each item is written in list order with the same includeTrailer flag. An empty collection
    /// still writes the opening StateItem and closing ShapeItem.
    /// </summary>
    public void Save(IElementAcceptor acceptor, bool includeTrailer)
    {
        acceptor.__nd099b83acaa350e2c3942213(new StateItem());
        foreach (NameAssignmentContext item in items)
        {
            item.WriteTo(acceptor, includeTrailer);
        }
        acceptor.__nd099b83acaa350e2c3942213(new ShapeItem());
    }
    public void Accept(IAcceptor acceptor)
    {
        // Lets the acceptor choose its handling from this collection's type.
        acceptor.Accept(this);
    }
    public IEnumerator<NameAssignmentContext> GetEnumerator()
    {
        // Changing the list during enumeration makes the enumerator throw
        // InvalidOperationException on its next move.
        return items.GetEnumerator();
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
