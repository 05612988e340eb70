/*
 * Abstract tree adaptor that builds, clones, reshapes and indexes INode trees made from
 * IRankedItem tokens. Subclasses supply node creation, token handling, type and parent access. The
 * virtual methods here compose those primitives: CloneNodeDeep rebuilds a subtree through
 * CreateNode, SetNodeType and AppendChild, and MakeRoot and UnwrapNode collapse leaf-flagged
 * wrapper nodes. GetNodeId gives each node a stable number.
 */
using System;
using System.Collections.Generic;

internal abstract class NodeTree : IExpressionTree
{
    /// <summary>
    /// Created lazily by GetNodeId; maps each node seen to the id it first received.
    /// </summary>
    protected IDictionary<INode, int> nodeIds;

    public virtual INode CreateEmptyNode()
    {
        return CreateNodeFromToken(null);
    }

    public abstract INode CreateNode(INode p0);

    public virtual INode CreateNodeFromParts(EvaluationHost a, IRankedItem b, IRankedItem c, ResolutionException d)
    {
        return new VersionRange2(a, b, c, d);
    }

    public virtual bool IsLeafNode(INode a)
    {
        return a.IsLeaf();
    }

    public virtual INode CloneNode(INode a)
    {
        return CloneNodeDeep(a, null);
    }

    /// <summary>
    /// Returns null for a null node. Otherwise it copies the type, passes b to SetNodeSibling, then
    /// clones each child recursively and appends it in the original order.
    /// </summary>
    public virtual INode CloneNodeDeep(INode a, INode b)
    {
        if (a == null)
        {
            return null;
        }

        var eggVar = CreateNode(a);
        SetNodeType(eggVar, GetNodeType(a));
        SetNodeSibling(eggVar, b);
        // The child count comes from GetDepth through GetChildCount.
        for (int i = GetChildCount(a), j = 0; j < i; j++)
        {
            var eggVar2 = GetChildNode(a, j);
            var eggVar3 = CloneNodeDeep(eggVar2, a);
            AppendChild(eggVar, eggVar3);
        }

        return eggVar;
    }

    public virtual void AppendChild(INode a, INode b)
    {
        if (a != null && b != null)
        {
            a.AddChild(b);
        }
    }

    public virtual INode MakeRoot(INode a, INode b)
    {
        if (b == null)
        {
            return a;
        }

        // When a is a leaf-flagged wrapper holding one child, that child becomes the root instead.
        // With more than one child the method throws, because there is no single node to use. With
        // none, a is kept as the root.
        if (a.IsLeaf())
        {
            int num = a.GetDepth();
            switch (num)
            {
                case 1:
                    a = a.GetChild(0);
                    break;
                case > 1:
                    throw new SystemException(StringDecoder2.GetString(1580708603));
            }
        }

        // b always becomes the last child of the root that is returned.
        a.AddChild(b);
        return a;
    }

    public virtual INode UnwrapNode(INode a)
    {
        // A leaf-flagged wrapper with no children becomes null. One with a single child yields
        // that child, detached (parent null, index -1). Any other node is returned unchanged.
        if (a != null && a.IsLeaf())
        {
            if (a.GetDepth() == 0)
            {
                a = null;
            }
            else if (a.GetDepth() == 1)
            {
                a = a.GetChild(0);
                a.SetParent(null);
                a.SetIndex(-1);
            }
        }

        return a;
    }

    public virtual INode CreateWrappedNode(IRankedItem a, INode b)
    {
        return MakeRoot(CreateNodeFromToken(a), b);
    }

    public virtual INode CreateNodeWithType(int a, IRankedItem b)
    {
        // The weight and label are set on the token returned by CloneToken, not on the b passed
        // in.
        b = CloneToken(b);
        b.SetWeight(a);
        return CreateNodeFromToken(b);
    }

    public virtual INode CreateNodeWithTypeAndText(int a, IRankedItem b, string c)
    {
        b = CloneToken(b);
        b.SetWeight(a);
        b.SetLabel(c);
        return CreateNodeFromToken(b);
    }

    public virtual INode CreateNodeWithText(int a, string b)
    {
        var iuwVar = CreateToken(a, b);
        return CreateNodeFromToken(iuwVar);
    }

    public abstract INode CreateNodeFromToken(IRankedItem p0);

    public virtual int GetNodeLength(INode a)
    {
        return 0;
    }

    public virtual void SetNodeLength(INode a, int b)
    {
        throw new NotImplementedException(StringDecoder2.GetString(1580708533));
    }

    public virtual string GetNodeText(INode a)
    {
        return a.GetName();
    }

    public virtual void SetNodeText(INode a, string b)
    {
        throw new NotImplementedException(StringDecoder2.GetString(1580708533));
    }

    public abstract int GetNodeFlag(INode p0);

    public abstract int GetNodeDepth(INode p0);

    public virtual INode GetChildNode(INode a, int b)
    {
        return a.GetChild(b);
    }

    public virtual void SetChildNode(INode a, int b, INode c)
    {
        a.InsertChild(b, c);
    }

    /// <summary>
    /// Removes the child at index b and returns it.
    /// </summary>
    public virtual INode GetChildNodeAt(INode a, int b)
    {
        return a.RemoveChild(b);
    }

    public virtual int GetChildCount(INode a)
    {
        return a.GetDepth();
    }

    public abstract void SetAttribute(INode p0, IRankedItem p1, IRankedItem p2);

    public abstract IRankedItem GetNodeToken(INode p0);

    public abstract IRankedItem CreateToken(int p0, string p1);

    public abstract IRankedItem CloneToken(IRankedItem p0);

    public abstract INode GetParentNode(INode p0);

    public abstract void SetNodeSibling(INode p0, INode p1);

    public abstract int GetNodeType(INode p0);

    public abstract void SetNodeType(INode p0, int p1);

    public abstract void ReplaceChildren(INode p0, int p1, int p2, INode p3);

    /// <summary>
    /// Numbers nodes in order of first request, starting at nextNodeId. For example, nodes p, q, p
    /// receive 1, 2, 1.
    /// </summary>
    public int GetNodeId(INode a)
    {
        if (nodeIds == null)
        {
            nodeIds = new Dictionary<INode, int>();
        }

        if (nodeIds.ContainsKey(a))
        {
            return nodeIds[a];
        }

        int num = nextNodeId;
        nodeIds[a] = num;
        nextNodeId++;
        return num;
    }

    protected int nextNodeId = 1;
}
