/*
 * Adapts untyped node objects to AdapterBase by casting each to IPropertyList and forwarding to
 * one of its methods. Tokens are made as SourceSpan and wrapped in WrapperNode2, which
 * ResolveTarget unwraps. Most node methods return null, -1 or 0 for a null node, but DupNode,
 * AddChild, GetSize and SetOpacity cast directly and need a non-null node.
 */
using System;

internal class DefaultBuilder : AdapterBase
{
    public override object Unwrap(object a)
    {
        if (a != null) return ((IPropertyList)a).Parent();
        return null;
    }

    public override object Wrap(Token2 a)
    {
        return new WrapperNode2(a);
    }

    public override Token2 Create(int a, string b)
    {
        return new SourceSpan(a, b);
    }

    public override Token2 Create(Token2 a)
    {
        return new SourceSpan(a);
    }

    public override void SetBounds(object a, Token2 b_arg, Token2 c_arg)
    {
        // A null node is ignored, so neither RemoveAt nor Resize runs.
        if (a == null) return;
        int b = 0;
        int c = 0;
        if (b_arg != null)
            b = b_arg.GetStartLine();
        if (c_arg != null)
            c = c_arg.GetStartLine();
        (a as IPropertyList).RemoveAt(b);
        (a as IPropertyList).Resize(c);
    }

    public override int GetIndex(object a)
    {
        if (a != null) return ((IPropertyList)a).IndexOf();
        return -1;
    }

    public override int GetLength(object a)
    {
        if (a != null) return ((IPropertyList)a).Rank();
        return -1;
    }

    public override string GetName(object a)
    {
        if (a != null) return ((IPropertyList)a).Name();
        return null;
    }

    public override int GetFlags(object a)
    {
        if (a != null) return ((IPropertyList)a).Version();
        return 0;
    }

    public override Token2 ResolveTarget(object a)
    {
        // Only a WrapperNode2 yields a token; any other object, including an IPropertyList node,
        // gives null.
        if (a is WrapperNode2 node)
            return node.InnerValue();
        return null;
    }

    public override object GetChild(object a, int b)
    {
        if (a != null) return ((IPropertyList)a).Slice(b);
        return null;
    }

    public override int GetDepth(object a)
    {
        if (a != null) return ((IPropertyList)a).Capacity();
        return 0;
    }

    public override object DupNode(object a)
    {
        return ((IPropertyList)a).Clone();
    }

    public override void AddChild(object a, object b)
    {
        ((IPropertyList)a).CopyFrom((IPropertyList)b);
    }

    public override int GetSize(object a)
    {
        return ((IPropertyList)a).Size();
    }

    public override void SetOpacity(object a, int b)
    {
        ((IPropertyList)a).SetSize(b);
    }

    public override void ReplaceChildren(object a, int b, int c, object d)
    {
        // A null target is skipped rather than cast.
        if (a != null)
            ((IPropertyList)a).ReplaceChildren(b, c, d);
    }
}
