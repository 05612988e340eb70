/*
 * A base for HTML/CSS document nodes, each stored as the value of its own TreeNode link.
 * Navigation properties read neighbours through that link and cast the stored values back to node
 * types. Every node also carries the document it is bound to and a one-byte depth. Remove,
 * AttachTo and the recursive UpdateSubtree methods keep the document and depth of every node in a
 * moved subtree in step with its new place, starting from the moved node.
 */
using System;
using System.IO;

/// <summary>
/// Base class for the nodes of the HTML/CSS document tree.
/// </summary>
internal abstract class NodeWrapper : IStringSerializable, IBindable
{
    /// <summary>
    /// Link of this node in the tree.
    /// </summary>
    internal readonly TreeNode<NodeWrapper> TreeLink;

    /// <summary>
    /// Document this node is bound to.
    /// </summary>
    protected HtmlCssDocument Context;

    /// <summary>
    /// Depth of this node in the tree.
    /// </summary>
    protected byte Depth;

    public abstract string Serialize(ISerializationOptions options);

    public abstract void SerializeTo(ISerializationOptions options, TextWriter writer);

    /// <summary>
    /// A node built this way gets a new tree of its own and starts at depth 1 with no document.
    /// </summary>
    protected NodeWrapper()
    {
        TreeLink = TreeNodeHelper.CreateTree<NodeWrapper>();
        TreeLink.SetValue(this);
        Depth = 1;
    }

    internal NodeWrapper(TreeNode<NodeWrapper> treeNode)
    {
        if (treeNode == null)
        {
            throw new ArgumentNullException("treeNode");
        }

        TreeLink = treeNode;
        // The depth is one more than that of the node currently stored in the given link, or 1 if
        // the link holds nothing. The link's value is then replaced by this node. The byte cast
        // wraps, so depth 255 plus one gives 0.
        if (TreeLink.GetValue() == null)
        {
            Depth = 1;
        }
        else
        {
            Depth = (byte)(TreeLink.GetValue().Depth + 1);
        }
        TreeLink.SetValue(this);
    }

    /// <summary>
    /// Parent node.
    /// </summary>
    public virtual Element3 Parent
    {
        get
        {
            TreeNode<NodeWrapper> parentNode = TreeLink.GetParent();
            if (parentNode == null)
            {
                return null;
            }
            // The cast throws InvalidCastException if the parent link holds a node that is not an
            // Element3.
            return (Element3)parentNode.GetValue();
        }
    }

    public virtual NodeWrapper PreviousSibling
    {
        get
        {
            if (TreeLink.GetPreviousSibling() != null)
            {
                return TreeLink.GetPreviousSibling().GetValue();
            }
            return null;
        }
    }

    public virtual NodeWrapper FirstChild
    {
        get
        {
            // This reads the first child link of this node.
            if (TreeLink.GetFirstChild() != null)
            {
                return TreeLink.GetFirstChild().GetValue();
            }
            return null;
        }
    }

    public virtual HtmlNode PreviousHtmlNode
    {
        get
        {
            // Siblings that are not HtmlNode instances are skipped. The walk goes back toward the
            // first sibling and returns null if none qualifies.
            for (TreeNode<NodeWrapper> sibling = TreeLink.GetPreviousSibling(); sibling != null; sibling = sibling.GetPreviousSibling())
            {
                HtmlNode htmlNode = sibling.GetValue() as HtmlNode;
                if (htmlNode != null)
                {
                    return htmlNode;
                }
            }
            return null;
        }
    }

    public virtual HtmlNode NextHtmlNode
    {
        get
        {
            // Like PreviousHtmlNode, but walks forward toward the last sibling.
            for (TreeNode<NodeWrapper> sibling = TreeLink.GetNextSibling(); sibling != null; sibling = sibling.GetNextSibling())
            {
                HtmlNode htmlNode = sibling.GetValue() as HtmlNode;
                if (htmlNode != null)
                {
                    return htmlNode;
                }
            }
            return null;
        }
    }

    public byte GetDepth()
    {
        return Depth;
    }

    public virtual T As<T>() where T : HtmlNode
    {
        // Casting through object lets any T be requested. The cast throws InvalidCastException if
        // this node is not a T.
        return (T)(object)this;
    }

    public virtual bool IsAttached
    {
        get { return Context != null; }
    }

    public virtual HtmlCssDocument Document
    {
        get { return Context; }
    }

    public virtual void Remove()
    {
        // After the link is detached, this node and its whole subtree lose their document. Depths
        // restart at 1 for this node, 2 for its children, and so on.
        TreeLink.Detach();
        UpdateSubtree(this, null, 0);
    }

    public bool IsInTree()
    {
        // The result comes straight from the link's IsEmptyTree; AttachTo requires it to be true
        // for the target node.
        return TreeLink.IsEmptyTree();
    }

    public virtual NodeWrapper AttachTo<T>(T node) where T : HtmlNode
    {
        if (node == null)
        {
            throw new ArgumentNullException("node");
        }

        if ((object)this == (object)node)
        {
            throw new ArgumentException("A node cannot be attached to itself.", "node");
        }

        if (!node.IsInTree())
        {
            throw new ArgumentException("The node is not in a valid state.", "node");
        }

        // A node with no parent is placed at the front of the target Element3. HtmlNode instances
        // go in as elements, while NamedItem and TextElement go in as their text. Any other
        // pairing throws.
        Element3 parent = Parent;
        if (parent == null)
        {
            Element3 container = node as Element3;
            if (container != null)
            {
                HtmlNode htmlNode = this as HtmlNode;
                if (htmlNode != null)
                {
                    container.PrependElement<HtmlNode>(htmlNode);
                    return htmlNode;
                }

                if (this is NamedItem)
                {
                    container.PrependText(((NamedItem)this).Text);
                    return this;
                }

                if (this is TextElement)
                {
                    container.PrependText(((TextElement)this).GetText2());
                    return this;
                }

                throw new InvalidOperationException(string.Format("Node of type {0} cannot be attached.", GetType().FullName));
            }

            throw new InvalidOperationException(string.Format("Node of type {0} cannot contain node of type {1}.", node.GetType().FullName, GetType().FullName));
        }

        parent.PrependText<T>(node);
        // The index is read before Remove, because detaching the link would lose this node's
        // position among its siblings.
        int index = TreeLink.GetIndex();
        Remove();
        // The target takes this node's former slot under the parent, and this node becomes the
        // target's last child, so the target wraps this node.
        parent.TreeLink.InsertChildAt(((NodeWrapper)node).TreeLink, index);
        ((NodeWrapper)node).TreeLink.AppendChild(TreeLink);
        // The target gets the parent's document and depth plus one, and this node gets plus two.
        // For example, a parent at depth 2 gives the target 3 and this node 4.
        parent.UpdateSubtree(node, parent.Document, parent.GetDepth());
        return this;
    }

    TreeNode<NodeWrapper> IBindable.GetTreeNode()
    {
        return TreeLink;
    }

    void IBindable.BindTo(HtmlCssDocument document)
    {
        // Only this node's document is set; children are not bound by this call.
        Context = document;
    }

    protected void UpdateSubtree(NodeWrapper node, HtmlCssDocument context, byte depth)
    {
        if (node == null)
        {
            throw new ArgumentNullException("node");
        }

        // The depth passed in is the parent's depth, so the node itself gets depth plus one. Each
        // level of recursion adds one more.
        byte childDepth = (byte)(depth + 1);
        node.Context = context;
        node.Depth = childDepth;
        Element3 container = node as Element3;
        if (container != null)
        {
            foreach (NodeWrapper child in container.ChildNodes())
            {
                UpdateSubtree(child, context, childDepth);
            }
        }
    }

    internal static void UpdateSubtree(NodeWrapper node, HtmlCssDocument context)
    {
        // This overload changes only the document and leaves every depth untouched. Unlike the
        // protected overload, it does not check for a null node.
        node.Context = context;
        Element3 container = node as Element3;
        if (container != null)
        {
            foreach (NodeWrapper child in container.ChildNodes())
            {
                UpdateSubtree(child, context);
            }
        }
    }
}
