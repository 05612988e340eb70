/*
 * Abstract base node holding an order number, a Start/Length span, an owner state and a lazily
 * created list of children; its written form is a decoded label, Start, '+', Length, another label
 * and the order.
 */
using System.Collections.Generic;

internal abstract partial class BaseNode : ResourceBase2
{
    internal int order;
    internal int Start;
    internal int Length;
    private List<ResourceBase2> _siblings;
    private NodeState _struct;

    internal static int Marker = -1073741824;

    internal List<ResourceBase2> GetChildren()
    {
        // Creates the list on first use, so callers never get null, even after SetChildren(null)
        // or Dispose.
        return _siblings != null ? _siblings : (_siblings = new List<ResourceBase2>());
    }

    internal void SetChildren(List<ResourceBase2> siblings)
    {
        _siblings = siblings;
    }

    internal NodeState GetOwner()
    {
        return _struct;
    }

    internal void SetOwner(NodeState value)
    {
        _struct = value;
    }

    internal virtual ResourceBase2 GetParentNode()
    {
        return null;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter stream)
    {
        OutputWriter s = stream.cgvz(StringDecoder2.GetString(1579583108));
        s.cgwo(Start).cgvy('+').cgwo(Length).cgvz(StringDecoder2.GetString(1579583129)).cgwo(order);
    }

    public override void Dispose()
    {
        _siblings = null;
    }
}
