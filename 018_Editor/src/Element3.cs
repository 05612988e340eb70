/*
 * Base for editor elements whose children live in a tree reached through TreeLink, where each tree
 * node carries a NodeWrapper value that is either an element or a text item. Counting, positional
 * lookup and enumeration read that tree directly. Insertion goes through AppendElement,
 * PrependElement and four string helpers: each links a tree node and then calls UpdateSubtree, and
 * when an element is inserted it first runs the subclass PrependText<T> child check. Cloning,
 * adopting, unwrapping and searching build on these steps, and the nested collections give foreach
 * access to all children or to element children only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

internal abstract partial class Element3 : HtmlNode
{
    protected Element3()
    {
    }

    public virtual bool HasChildNodes()
    {
        return !TreeLink.IsChildless();
    }

    /// <summary>
    /// Created on first request and reused. The collection holds only its owner, so it always
    /// reflects the current children.
    /// </summary>
    public virtual ChildCollection ChildNodes()
    {
        if (childNodesCache == null)
        {
            childNodesCache = new ChildCollection(this);
        }
        return childNodesCache;
    }

    /// <summary>
    /// Cached like ChildNodes; each foreach gets a fresh ElementChildEnumerator over the live
    /// children.
    /// </summary>
    public virtual ElementChildCollection ChildElements()
    {
        if (childElementsCache == null)
        {
            childElementsCache = new ElementChildCollection(this);
        }
        return childElementsCache;
    }

    /// <summary>
    /// Counts every child, text items included, whereas ChildElementCount below counts only
    /// children whose value is an HtmlNode.
    /// </summary>
    public virtual int ChildCount()
    {
        return TreeLink.GetChildCount();
    }

    public virtual int ChildElementCount()
    {
        int count = 0;
        for (int i = 0; i < TreeLink.GetChildCount(); i++)
        {
            if (TreeLink.GetChild(i).GetValue() is HtmlNode)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns null when there are no children, and the result may be a text item, unlike
    /// FirstElementChild.
    /// </summary>
    public virtual NodeWrapper FirstChildNode()
    {
        TreeNode<NodeWrapper> first = TreeLink.GetFirstChild();
        return first != null ? first.GetValue() : null;
    }

    public virtual NodeWrapper LastChildNode()
    {
        TreeNode<NodeWrapper> last = TreeLink.GetLastChild();
        return last != null ? last.GetValue() : null;
    }

    /// <summary>
    /// Walks forward past text items to the first HtmlNode, returning null if there is none.
    /// </summary>
    public virtual HtmlNode FirstElementChild()
    {
        for (TreeNode<NodeWrapper> node = TreeLink.GetFirstChild(); node != null; node = node.GetNextSibling())
        {
            HtmlNode element = node.GetValue() as HtmlNode;
            if (element != null)
            {
                return element;
            }
        }
        return null;
    }

    public virtual HtmlNode LastElementChild()
    {
        for (TreeNode<NodeWrapper> node = TreeLink.GetLastChild(); node != null; node = node.GetPreviousSibling())
        {
            HtmlNode element = node.GetValue() as HtmlNode;
            if (element != null)
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Index 0 throws; positive indices count from 1 and negative ones from the end. With no
    /// children, any nonzero index returns null before the range check runs. With 4 children, 1
    /// maps to position 0, -1 to 3 and -4 to 0, while 5 or -5 throws.
    /// </summary>
    public virtual NodeWrapper GetChild(int index)
    {
        if (index == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069215401), index, StringResolver.GetString(-1069215380));
        }
        int count = ChildCount();
        if (count == 0)
        {
            return null;
        }
        if (Math.Abs(index) > count)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069215445), index, string.Format(StringResolver.GetString(-1069215456), index, count));
        }
        int position = index > 0 ? index - 1 : count + index;
        return TreeLink.GetChild(position).GetValue();
    }

    public virtual HtmlNode GetElementChild(int index)
    {
        if (index == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069215492), index, StringResolver.GetString(-1069215380));
        }
        if (ChildCount() == 0)
        {
            return null;
        }
        int elementCount = ChildElementCount();
        // Picks the scan direction that reaches the target sooner. With 5 elements, index 2 (4 <=
        // 5) and index -4 (8 >= 5) scan forward, the latter converted to target 2; index 4 (8 > 5)
        // scans backward for the 2nd element from the end.
        if (index > 0 && index * 2 <= elementCount || index < 0 && Math.Abs(index) * 2 >= elementCount)
        {
            int target = index > 0 ? index : elementCount + index + 1;
            int found = 0;
            for (TreeNode<NodeWrapper> node = TreeLink.GetFirstChild(); node != null; node = node.GetNextSibling())
            {
                HtmlNode element = node.GetValue() as HtmlNode;
                if (element != null && ++found == target)
                {
                    return element;
                }
            }
            // Reached only when fewer elements exist than the target; the message reports how many
            // were seen.
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069215607), index, string.Format(StringResolver.GetString(-1069215610), index, found));
        }
        // An index beyond the count makes targetFromEnd zero or negative, which never matches, so
        // the walk ends in the throw below. For example, 5 elements and index 7 give -1.
        int targetFromEnd = index < 0 ? Math.Abs(index) : elementCount - index + 1;
        int foundFromEnd = 0;
        for (TreeNode<NodeWrapper> node = TreeLink.GetLastChild(); node != null; node = node.GetPreviousSibling())
        {
            HtmlNode element = node.GetValue() as HtmlNode;
            if (element != null && ++foundFromEnd == targetFromEnd)
            {
                return element;
            }
        }
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069215622), index, string.Format(StringResolver.GetString(-1069215625), index, foundFromEnd));
    }

    /// <summary>
    /// Position is 1-based and counts only children assignable to TChild, skipping all others.
    /// Returns null instead of throwing when there are no children or too few matches.
    /// </summary>
    public virtual TChild GetChild<TChild>(int position) where TChild : HtmlNode
    {
        if (position < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069214763));
        }
        if (!HasChildNodes())
        {
            return default(TChild);
        }
        int found = 1;
        for (int i = 0; i < ChildCount(); i++)
        {
            TChild child = TreeLink.GetChild(i).GetValue() as TChild;
            if (child != null)
            {
                if (found == position)
                {
                    return child;
                }
                found++;
            }
        }
        return default(TChild);
    }

    /// <summary>
    /// Elements go to AppendElement. Text wrappers are not inserted themselves but rebuilt from
    /// their text: NamedItem through Prepend and TextElement through AppendComment. All three
    /// targets link with TreeLink.PrependChild, and the HtmlNode test runs first.
    /// </summary>
    public virtual void Append<T>(T node) where T : NodeWrapper
    {
        if (node == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069214750));
        }
        HtmlNode element = node as HtmlNode;
        if (element != null)
        {
            AppendElement(element);
            return;
        }
        NamedCssValue value = node as NamedCssValue;
        if (value != null)
        {
            if (node is NamedItem)
            {
                Prepend(value.GetText());
                return;
            }
            if (node is TextElement)
            {
                AppendComment(value.GetText());
                return;
            }
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069214721), value.GetType().FullName));
        }
        throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069214887), node.GetType().FullName));
    }

    /// <summary>
    /// Mirror of Append&lt;T&gt;. Every route here (PrependElement, PrependText, Append) links with
    /// TreeLink.AppendChild, and text wrappers are likewise rebuilt from their text.
    /// </summary>
    public virtual void Prepend<T>(T node) where T : NodeWrapper
    {
        if (node == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069214943));
        }
        HtmlNode element = node as HtmlNode;
        if (element != null)
        {
            PrependElement(element);
            return;
        }
        NamedCssValue value = node as NamedCssValue;
        if (value != null)
        {
            if (node is NamedItem)
            {
                PrependText(value.GetText());
                return;
            }
            if (node is TextElement)
            {
                Append(value.GetText());
                return;
            }
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069214914), value.GetType().FullName));
        }
        throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069215080), node.GetType().FullName));
    }

    public virtual T AppendElement<T>(T element) where T : HtmlNode
    {
        // The subclass child check runs before the tree node is created or linked, so a rejected
        // child leaves this element unchanged.
        PrependText<T>(element);
        // The element supplies its own tree node through IBindable. UpdateSubtree then runs with
        // this element's OwnerDocument and Depth once the node is linked.
        TreeNode<NodeWrapper> node = ((IBindable)element).CreateTreeNode();
        TreeLink.PrependChild(node);
        UpdateSubtree(element, OwnerDocument, Depth);
        return element;
    }

    /// <summary>
    /// Same steps as AppendElement, but linked with TreeLink.AppendChild.
    /// </summary>
    public virtual T PrependElement<T>(T element) where T : HtmlNode
    {
        PrependText<T>(element);
        TreeNode<NodeWrapper> node = ((IBindable)element).CreateTreeNode();
        TreeLink.AppendChild(node);
        UpdateSubtree(element, OwnerDocument, Depth);
        return element;
    }

    public virtual bool AllowsChildren
    {
        get { return true; }
    }

    /// <summary>
    /// Null or empty text is ignored and returns this, so calls can chain. Each string helper binds
    /// a fresh tree node to a new wrapper; AppendComment and Append both make a TextElement and
    /// differ only in using PrependChild versus AppendChild.
    /// </summary>
    public virtual Element3 AppendComment(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return this;
        }
        TreeNode<NodeWrapper> node = TreeNodeHelper.CreateTree<NodeWrapper>();
        TextElement textElement = new TextElement(node, text);
        TreeLink.PrependChild(node);
        UpdateSubtree(textElement, OwnerDocument, Depth);
        return this;
    }

    public virtual Element3 Append(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return this;
        }
        TreeNode<NodeWrapper> node = TreeNodeHelper.CreateTree<NodeWrapper>();
        TextElement textElement = new TextElement(node, text);
        TreeLink.AppendChild(node);
        UpdateSubtree(textElement, OwnerDocument, Depth);
        return this;
    }

    /// <summary>
    /// Prepend and PrependText make a NamedItem instead, again differing only in PrependChild
    /// versus AppendChild. No child check runs for text.
    /// </summary>
    public virtual Element3 Prepend(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return this;
        }
        TreeNode<NodeWrapper> node = TreeNodeHelper.CreateTree<NodeWrapper>();
        NamedItem item = new NamedItem(node, text);
        TreeLink.PrependChild(node);
        UpdateSubtree(item, OwnerDocument, Depth);
        return this;
    }

    public virtual Element3 PrependText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return this;
        }
        TreeNode<NodeWrapper> node = TreeNodeHelper.CreateTree<NodeWrapper>();
        NamedItem item = new NamedItem(node, text);
        TreeLink.AppendChild(node);
        UpdateSubtree(item, OwnerDocument, Depth);
        return this;
    }

    /// <summary>
    /// Concatenates each direct child's serialization in ChildNodes order. This element's own tag
    /// is not written here, and an element with no children gives an empty string.
    /// </summary>
    public virtual string ToMarkup(ISerializationOptions options)
    {
        StringBuilder markup = new StringBuilder();
        foreach (NodeWrapper child in ChildNodes())
        {
            markup.Append(child.Serialize(options));
        }
        return markup.ToString();
    }

    /// <summary>
    /// Requires a non-null wrapper, other than this element, for which IsInTree() is true, and the
    /// wrapper must pass the subclass child check. If this element has no children, it simply gains
    /// the wrapper as a child through PrependElement. Otherwise its children are moved into the
    /// wrapper's TreeLink, and UpdateSubtree is rerun from this element at one level above its
    /// depth.
    /// </summary>
    public virtual T Adopt<T>(T wrapper) where T : Element3
    {
        if (wrapper == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069215136));
        }
        if (ReferenceEquals(this, wrapper))
        {
            throw new ArgumentException(StringResolver.GetString(-1069215107), StringResolver.GetString(-1069215185));
        }
        if (!wrapper.IsInTree())
        {
            throw new ArgumentException(StringResolver.GetString(-1069215196), StringResolver.GetString(-1069214237));
        }
        PrependText<T>(wrapper);
        if (!HasChildNodes())
        {
            PrependElement(wrapper);
        }
        else
        {
            TreeLink.MoveChildrenInto(wrapper.TreeLink);
            UpdateSubtree(this, OwnerDocument, (byte)(GetDepth() - 1));
        }
        return wrapper;
    }

    /// <summary>
    /// Throws unless Parent is set and IsInTree() is false. A childless element is simply removed.
    /// </summary>
    public virtual void Unwrap()
    {
        if (Parent == null || IsInTree())
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069214216));
        }
        if (!HasChildNodes())
        {
            Remove();
            return;
        }
        // Parent and document are read before TreeLink.Unwrap because the two UpdateSubtree calls
        // after it need the values from before the tree changes. This element is reset with no
        // document at depth 0, then the old parent is refreshed one level above its depth.
        Element3 parent = Parent;
        HtmlCssDocument document = OwnerDocument;
        TreeLink.Unwrap();
        UpdateSubtree(this, null, 0);
        UpdateSubtree(parent, document, (byte)(parent.GetDepth() - 1));
    }

    /// <summary>
    /// CloneNode copies this element alone, and children are added one by one. Element3 must be
    /// tested before HtmlNode because every Element3 is an HtmlNode, and only Element3 children are
    /// cloned recursively. Every route links with AppendChild and runs the clone's child check. A
    /// text wrapper with empty text is dropped because the string helpers ignore empty text, and an
    /// unknown child type throws.
    /// </summary>
    public Element3 DeepClone()
    {
        Element3 clone = (Element3)CloneNode();
        foreach (NodeWrapper child in ChildNodes())
        {
            Element3 container = child as Element3;
            if (container != null)
            {
                clone.PrependElement(container.DeepClone());
                continue;
            }
            HtmlNode element = child as HtmlNode;
            if (element != null)
            {
                clone.Prepend(element.CloneNode());
                continue;
            }
            NamedItem item = child as NamedItem;
            if (item != null)
            {
                clone.PrependText(item.Text());
                continue;
            }
            TextElement text = child as TextElement;
            if (text != null)
            {
                clone.Append(text.GetText2());
                continue;
            }
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069214290), child.GetType().FullName));
        }
        return clone;
    }

    /// <summary>
    /// Order follows the depth-first forward traversal from TraverseFromSelf. The list is rebuilt
    /// on each call, and the three Find methods below scan it.
    /// </summary>
    public List<NodeWrapper> GetDescendants()
    {
        List<TreeNode<NodeWrapper>> nodes = TreeLink.TraverseFromSelf(TraversalStrategy.DepthFirst, ScanDirection.Forward);
        List<NodeWrapper> result = new List<NodeWrapper>(nodes.Count);
        foreach (TreeNode<NodeWrapper> node in nodes)
        {
            result.Add(node.GetValue());
        }
        return result;
    }

    /// <summary>
    /// Blank ids throw. Surrounding spaces and leading '#' characters are removed, so " #main "
    /// searches for main. TreeLink.FindNode applies the filter's Matches predicate in the chosen
    /// direction, and null comes back when nothing matches or the match is not an HtmlNode.
    /// </summary>
    public HtmlNode FindElement(string id, bool forward)
    {
        NameFilter filter = new NameFilter();
        if (StringHelpers.IsBlank(id))
        {
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069073051), StringResolver.GetString(-1069214345)), StringResolver.GetString(-1069214446));
        }
        filter.targetName = id.Trim().TrimStart('#');
        ScanDirection direction = forward ? ScanDirection.Forward : ScanDirection.Backward;
        TreeNode<NodeWrapper> found = TreeLink.FindNode(filter.Matches, direction);
        if (found == null)
        {
            return null;
        }
        return found.GetValue() as HtmlNode;
    }

    /// <summary>
    /// Leading '.' characters are stripped, so ".note" finds elements whose class list contains
    /// note exactly. Results keep descendant order.
    /// </summary>
    public List<HtmlNode> FindElementsByClass(string className)
    {
        if (StringHelpers.IsBlank(className))
        {
            throw new ArgumentException(StringResolver.GetString(-1069214417), StringResolver.GetString(-1069214517));
        }
        className = className.Trim().TrimStart('.');
        List<HtmlNode> result = new List<HtmlNode>();
        foreach (NodeWrapper node in GetDescendants())
        {
            HtmlNode element = node as HtmlNode;
            if (element != null && element.GetAttributes().GetClassList().Contains(className))
            {
                result.Add(element);
            }
        }
        return result;
    }

    /// <summary>
    /// Tags are compared ordinally and case-insensitively after trimming.
    /// </summary>
    public List<HtmlNode> FindElementsByTag(string tagName)
    {
        if (StringHelpers.IsBlank(tagName))
        {
            throw new ArgumentException(StringResolver.GetString(-1069214528), StringResolver.GetString(-1069214494));
        }
        tagName = tagName.Trim();
        List<HtmlNode> result = new List<HtmlNode>();
        foreach (NodeWrapper node in GetDescendants())
        {
            HtmlNode element = node as HtmlNode;
            if (element != null && element.TagName.Equals(tagName, StringComparison.OrdinalIgnoreCase))
            {
                result.Add(element);
            }
        }
        return result;
    }

    /// <summary>
    /// Three element types are refused outright. For any other type, the tag name comes from a
    /// field looked up by name on TElement and read with GetRawConstantValue, so that field must be
    /// a constant; a missing field or a blank value throws. Matches are compared as in
    /// FindElementsByTag and converted with As&lt;TElement&gt;.
    /// </summary>
    public List<TElement> FindElementsByTypeName<TElement>() where TElement : HtmlNode
    {
        Type type = typeof(TElement);
        if (type == typeof(HeadingElement))
        {
            throw new NotSupportedException(StringResolver.GetString(-1069214465));
        }
        if (type == typeof(CustomElement))
        {
            throw new NotSupportedException(StringResolver.GetString(-1069214540));
        }
        if (type == typeof(GenericElement))
        {
            throw new NotSupportedException(StringResolver.GetString(-1069214688));
        }
        FieldInfo field = type.GetField(StringResolver.GetString(-1069213794));
        if (field == null)
        {
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069213784), type.FullName));
        }
        string tagName = (string)field.GetRawConstantValue();
        if (StringHelpers.IsBlank(tagName))
        {
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069213945), type.FullName));
        }
        List<TElement> result = new List<TElement>();
        foreach (NodeWrapper node in GetDescendants())
        {
            HtmlNode element = node as HtmlNode;
            if (element != null && element.TagName.Equals(tagName, StringComparison.OrdinalIgnoreCase))
            {
                result.Add(element.As<TElement>());
            }
        }
        return result;
    }

    private sealed partial class NameFilter
    {
    }

    internal sealed partial class ElementChildCollection : IEnumerable<HtmlNode>
    {
        public ElementChildCollection(Element3 owner)
        {
            lastIndex = -1;
            this.owner = owner;
        }

        public IEnumerator<HtmlNode> GetEnumerator()
        {
            return new ElementChildEnumerator(owner);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal sealed partial class ElementChildEnumerator : IEnumerator<HtmlNode>
    {
        public ElementChildEnumerator(Element3 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Once finished, MoveNext keeps returning false until Reset is called.
        /// </summary>
        public bool MoveNext()
        {
            if (finished)
            {
                return false;
            }
            // Each step resumes at the next sibling of the last element returned.
            TreeNode<NodeWrapper> node = owner.TreeLink.GetFirstChild();
            // The previous element is found again by reference on every step, so each call rescans
            // from the first child. If that element was removed in the meantime, the search runs
            // off the end and enumeration stops.
            if (current != null)
            {
                while (node != null && !ReferenceEquals(node.GetValue(), current))
                {
                    node = node.GetNextSibling();
                }
                if (node != null)
                {
                    node = node.GetNextSibling();
                }
            }
            for (; node != null; node = node.GetNextSibling())
            {
                HtmlNode element = node.GetValue() as HtmlNode;
                if (element != null)
                {
                    current = element;
                    return true;
                }
            }
            finished = true;
            current = null;
            return false;
        }

        public HtmlNode Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Clearing current makes the next MoveNext start again from the first child.
        /// </summary>
        public void Reset()
        {
            current = null;
            finished = false;
        }
    }

    internal sealed partial class ChildEnumerator : IEnumerator<NodeWrapper>
    {
        public ChildEnumerator(Element3 owner)
        {
            this.owner = owner;
        }

        public NodeWrapper Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads the live child count on each call, so children added beyond the current index
        /// during enumeration are still visited. Children are fetched by position, not by sibling
        /// link.
        /// </summary>
        public bool MoveNext()
        {
            if (index < owner.TreeLink.GetChildCount())
            {
                current = owner.TreeLink.GetChild(index).GetValue();
                index++;
                return true;
            }
            current = null;
            return false;
        }

        public void Reset()
        {
            index = 0;
            current = null;
        }
    }

    internal sealed partial class ChildCollection : IEnumerable<NodeWrapper>
    {
        public ChildCollection(Element3 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Every call returns an independent enumerator.
        /// </summary>
        public IEnumerator<NodeWrapper> GetEnumerator()
        {
            return new ChildEnumerator(owner);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
