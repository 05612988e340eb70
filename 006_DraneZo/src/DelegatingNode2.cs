/*
 * Forwards each IContentWriter member to the object returned by ApplyPendingTarget, cast to
 * IContentWriter on every call, so the wrapper keeps no writer of its own. The two shorter Open
 * overloads fill the missing flags with true before delegating to the three-argument form.
 */
using System;
using System.Collections.Generic;

internal class DelegatingNode2 : SpriteDecorator, IContentWriter, IPropertySet, IDisposable
{
    public IContentWriter Open(ElementNode5.ChildList children)
    {
        return Open(children, true, true);
    }

    public IContentWriter Open(ElementNode5.ChildList children, bool first)
    {
        return Open(children, first, true);
    }

    public IContentWriter Open(ElementNode5.ChildList children, bool first, bool second)
    {
        // The target is fetched again on each call, so if it does not implement IContentWriter the
        // cast throws InvalidCastException here.
        IContentWriter writer = (IContentWriter)ApplyPendingTarget();
        return writer.Open(children, first, second);
    }

    public IEnumerable<IPropertySet> GetChildren()
    {
        return ((IContentWriter)ApplyPendingTarget()).GetChildren();
    }

    public FlowContainer2 GetResources()
    {
        return ((IContentWriter)ApplyPendingTarget()).GetResources();
    }

    public void SetFlags(bool first, bool second)
    {
        IContentWriter writer = (IContentWriter)ApplyPendingTarget();
        writer.SetFlags(first, second);
    }

    public void Write(Direction3 direction)
    {
        IContentWriter writer = (IContentWriter)ApplyPendingTarget();
        writer.Write(direction);
    }
}
