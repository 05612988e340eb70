/*
 * Base for XML-loaded tree nodes that share a resource registry and keep a lazily created child
 * list, a name and a caption. Accept passes a context down through the children. Reset empties the
 * node and marks it freed; after that, EnsureValid throws unless the registry reports it is
 * suspended.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal abstract class TreeNode4
{

    internal ResourceRegistry4 context3;
    private List<TreeNode4> children;
    private string name;
    private int depth;
    private string caption;
    private bool freed = false;

    internal abstract void LoadFromXml(XmlElement element);

    internal abstract TreeNode4 CreateChild(bool flag, ResourceRegistry4 registry);

    internal abstract void AddChild(TreeNode4 child);

    internal abstract void Emit(ContentVisitorBase visitor);

    internal TreeNode4(ResourceRegistry4 doc)
    {
        this.context3 = doc;
    }

    internal int Depth()
    {
        return depth;
    }

    internal string Name()
    {
        return name;
    }

    internal void SetName(string ch)
    {
        name = ch;
    }

    internal virtual void Prepare()
    {
    }

    internal virtual void Complete(bool flag)
    {
    }

    internal virtual void Accept(ContextBase context)
    {
        // The node itself is not visited, only its children, recursively. The enabled check is
        // repeated at each level, so a context disabled during the walk stops descent at the next
        // node reached.
        if (!context.IsEnabled() || children == null)
        {
            return;
        }
        foreach (TreeNode4 child in children)
        {
            child.Accept(context);
        }
    }

    internal virtual ElementKind5 ComputeValue()
    {
        return default;
    }

    internal void SetCaption(string id)
    {
        caption = id;
    }

    internal List<TreeNode4> Children()
    {
        // Created on first request, so a node that never asks for children carries no list.
        if (children == null)
        {
            children = new List<TreeNode4>();
        }
        return children;
    }

    internal virtual void OnChildAdded(TreeNode4 child)
    {
    }

    internal virtual void OnChildRemoved(TreeNode4 child)
    {
    }

    internal virtual void OnEmit(ContentVisitorBase visitor)
    {
    }

    internal void EnsureValid()
    {
        if (!freed || context3.GetIsSuspended())
        {
            return;
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1581241877));
    }

    internal virtual void Reset()
    {
        if (children != null)
        {
            // Clear keeps the same list object, so a caller holding the list returned by
            // Children() sees it emptied.
            children.Clear();
        }
        name = null;
        freed = true;
    }
}
