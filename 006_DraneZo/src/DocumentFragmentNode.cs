using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("DocumentFragment")]
[Scope(ElementKind.Read | ElementKind.Write)]
internal class DocumentFragmentNode : Node4, INodeFactory2, IElementTraversal
{
    /// <summary>
    /// The tree walker filter that shows text nodes.
    /// </summary>
    private const long ShowText = 4L;

    /// <summary>
    /// The tree walker filter that shows element nodes.
    /// </summary>
    private const long ShowElement = 1L;

    /// <summary>
    /// The node type of an element.
    /// </summary>
    private const ushort ElementNodeType = 1;

    /// <summary>
    /// The node type of a document fragment.
    /// </summary>
    private const ushort FragmentNodeType = 11;

    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    public override string NodeName
    {
        get
        {
            return Config2.Sentinels.Sentinel2.GetText();
        }
    }

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    /// <value>The type of the node.</value>
    public override ushort NodeType
    {
        get
        {
            return FragmentNodeType;
        }
    }

    /// <summary>
    /// Sets the inner HTML.
    /// </summary>
    /// <value>The inner HTML.</value>
    public string InnerHTML
    {
        set
        {
            // The parsed nodes replace every existing child of the fragment in one call rather
            // than being appended to them.
            ReplaceChildrenWith(((DocumentSession2)this.Owner.Context).ParseFragment(this, value), this);
        }
    }

    /// <summary>
    /// Sets the outer HTML.
    /// </summary>
    public string OuterHTML
    {
        // Assignments are accepted and then ignored.
        set { }
    }

    /// <summary>
    /// Gets or sets the inner text.
    /// </summary>
    public override string TextContent
    {
        get
        {
            var treeWalker = this.Owner.CreateTreeWalker(this, ShowText, null);

            var sb = StringBuilderPool.Rent();

            // The walker is created with the text-only filter, so the result joins only descendant
            // text nodes in document order and yields an empty string when there are none.
            while (treeWalker.NextNode() != null)
            {
                sb.Append(treeWalker.CurrentNode2);
            }

            string result = sb.ToString();

            // The builder goes back to the pool only after ToString has copied its contents;
            // returning it any earlier would let another caller overwrite the text.
            StringBuilderPool.Return(sb);

            return result;
        }

        set
        {
            Node4 textNode = null;

            // Null or empty input creates no text node, so all children are removed and nothing is
            // added in their place.
            if (String.IsNullOrEmpty(value) == false)
            {
                textNode = new TextNode5(value, this.Owner);
            }

            ReplaceChildrenWith(textNode, this);
        }
    }

    /// <summary>
    /// Gets the live <see cref="T:HtmlCollection"/>.
    /// </summary>
    public HtmlCollection Children
    {
        get { return new ItemList10(this, new ParentScorer(this)); }
    }

    /// <summary>
    /// Gets the first element child.
    /// </summary>
    public Element6 FirstElementChild
    {
        get
        {
            Element6 node = null;

            using (var iterator = ((IDomTreeFactory)this.OwnerDocument).CreateTreeWalker(this, ShowElement, null))
            {
                Element6 currentNode;

                // Because the walker shows elements only, FirstChild skips leading text and other
                // non-element children; null means the fragment has no element child.
                if ((currentNode = iterator.FirstChild() as Element6) != null)
                {
                    node = currentNode;
                }
            }

            return node;
        }
    }

    /// <summary>
    /// Gets the last element child.
    /// </summary>
    public Element6 LastElementChild
    {
        get
        {
            Element6 node = null;

            using (var iterator = ((IDomTreeFactory)this.OwnerDocument).CreateTreeWalker(this, ShowElement, null))
            {
                Element6 currentNode;

                // The same filter makes LastChild skip trailing non-element children.
                if ((currentNode = iterator.LastChild() as Element6) != null)
                {
                    node = currentNode;
                }
            }

            return node;
        }
    }

    /// <summary>
    /// Gets a reference to this node's previous element sibling.
    /// </summary>
    public Element6 PreviousElementSibling
    {
        get
        {
            Node4 node = PreviousSibling;

            // Walks back across non-element siblings and stops at the first node whose type is
            // element, returning null if it runs out of siblings.
            while (node != null)
            {
                if (node.NodeType == ElementNodeType)
                {
                    return (Element6)(object)node;
                }
                node = node.PreviousSibling;
            }

            return null;
        }
    }

    /// <summary>
    /// Gets a reference to this node's next element sibling.
    /// </summary>
    public Element6 NextElementSibling
    {
        get
        {
            Node4 node = NextSibling;

            // Walks forward in the same way, skipping every sibling that is not an element.
            while (node != null)
            {
                if (node.NodeType == ElementNodeType)
                {
                    return (Element6)(object)node;
                }

                node = node.NextSibling;
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the number of element child nodes.
    /// </summary>
    public int ChildElementCount
    {
        get
        {
            // Builds a new live collection on each call and takes its length, so the count always
            // reflects the children as they are now.
            return this.Children.Length;
        }
    }

    /// <summary>
    /// Queries all elements matching the selector.
    /// </summary>
    /// <param name="tagName">The selector.</param>
    public NodeList4 QuerySelectorAll(string tagName)
    {
        var matcher = ((DocumentSession2)this.Owner.Context).GetRenderState();

        return matcher.Create(tagName, this);
    }

    /// <summary>
    /// Queries the selector.
    /// </summary>
    /// <param name="text">The text.</param>
    public Element6 QuerySelector2(string text)
    {
        var matcher = ((DocumentSession2)this.Owner.Context).GetRenderState();

        return matcher.Open(text, this);
    }
}
