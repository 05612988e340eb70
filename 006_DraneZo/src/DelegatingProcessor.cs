/*
 * Forwards each registry call it declares, unchanged, to the IRegistry2<IElementAcceptor> passed
 * to the constructor. It implements no behaviour of its own. Every member is virtual, so a
 * subclass overrides only the calls it wants to intercept and can call the base method to keep
 * forwarding. Nothing is checked or changed on the way through.
 */
using System;

abstract class DelegatingProcessor : IRegistry2<IElementAcceptor>
{
    /// <summary>
    /// The wrapped registry. It is set once in the constructor and receives every forwarded call.
    /// </summary>
    private readonly IRegistry2<IElementAcceptor> inner;

    protected DelegatingProcessor(IRegistry2<IElementAcceptor> visitor)
    {
        inner = visitor;
    }

    public virtual bool TryAdd(ITypeDescriptor composite, IElementAcceptor node)
    {
        return inner.TryAdd(composite, node);
    }

    public virtual bool TryMerge(ITypeDescriptor leaf, ITypeDescriptor parent, IElementAcceptor node)
    {
        return inner.TryMerge(leaf, parent, node);
    }

    public virtual bool TryMerge(IAttributeHolder leaf, ITypeDescriptor composite, IElementAcceptor node)
    {
        return inner.TryMerge(leaf, composite, node);
    }

    public virtual void Store(ITypeDescriptor composite, IElementAcceptor node)
    {
        inner.Store(composite, node);
    }

    public virtual void VisitAttribute(ITypeDescriptor element, Type atType, Type inhType, IElementAcceptor node)
    {
        inner.VisitAttribute(element, atType, inhType, node);
    }

    public virtual void ExitLeaf(ITypeDescriptor leaf, IElementAcceptor parent)
    {
        inner.ExitLeaf(leaf, parent);
    }

    public virtual void Replace(ITypeDescriptor node, Type inhType, IElementAcceptor target)
    {
        inner.Replace(node, inhType, target);
    }

    public virtual void VisitCompleted(ITypeDescriptor root, IElementAcceptor node)
    {
        inner.VisitCompleted(root, node);
    }
}
