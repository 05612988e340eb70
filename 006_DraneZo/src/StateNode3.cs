/*
 * Holds a node's depth, its start and end, a StateData with value, flags and extent, an owner, a
 * child list, an item list and an index that starts at -1. The copy constructor takes depth,
 * start, data, struct_element_id and that index from another node and sets a new end. It does not
 * copy owner, Payload, Items or Children, which start out fresh or unset.
 */
using System.Collections.Generic;

internal sealed class StateNode3
{
    internal int Depth;
    internal readonly List<ResourceBase2> Children;
    internal StateNode3.StateData Data;
    private int struct_element_id;
    private BaseNode owner;
    internal ChildBinding Payload;

    internal StateNode3(int depth, int end)
        : this()
    {
        Depth = depth;
        End = end;
    }

    internal int Start = 0;
    internal int End = 0;
    internal List<ColumnSpec> Items = new List<ColumnSpec>();
    private int real_end_position = -1;

    private StateNode3()
    {
        Children = new List<ResourceBase2>();
    }

    internal StateNode3(StateNode3 e, int end)
        : this()
    {
        Depth = e.Depth;
        Start = e.Start;
        End = end;
        // StateData is a struct, so Data is copied by value, and later setters on either node do
        // not change the other.
        Data = e.Data;
        struct_element_id = e.struct_element_id;
        real_end_position = e.real_end_position;
    }

    internal int GetValue()
    {
        return Data.Value;
    }

    internal void SetValue(int value)
    {
        Data.Value = value;
    }

    internal ushort GetFlags()
    {
        return Data.Flags;
    }

    internal void SetFlags(ushort value)
    {
        Data.Flags = value;
    }

    internal ushort GetExtent()
    {
        return Data.Extent;
    }

    internal void SetExtent(ushort value)
    {
        Data.Extent = value;
    }

    internal BaseNode GetOwner()
    {
        return owner;
    }

    internal void SetOwner(BaseNode value)
    {
        owner = value;
    }

    internal int GetIndex()
    {
        return real_end_position;
    }

    internal void SetIndex(int value)
    {
        real_end_position = value;
    }

    internal struct StateData
    {
        internal int Value;
        internal ushort Flags;
        internal ushort Extent;
    }
}
