/*
 * Holds a node with a kind flag, three child slots, two NodeState values, a fallback child and a
 * child list, and prints them through DocumentPrinter. The NodeKind4 read by fach() picks the
 * label WriteAttributes emits and whether the kind label and first slot are printed. The copy
 * constructor reuses the source's child list instance, and Dispose calls Dispose on the three
 * slots and bfvq on both states.
 */
using System.Collections.Generic;
using System.Linq;

class TagNode : Node2
{

    /// <summary>
    /// Read and written by GetParent and SetParent; WriteAttributes uses it to choose labels for
    /// kinds below Node30 and for Node31.
    /// </summary>
    private Kind kind;

    /// <summary>
    /// Set only through SetFallback and left at its default by both constructors; WriteAttributes
    /// casts it to ValueNode4 for Node28, so that kind needs a ValueNode4 here.
    /// </summary>
    private ChildNode4 fallback;

    /// <summary>
    /// Always three entries, reached by the First/Second/Third accessors or GetSlot index 0 to 2;
    /// any other index throws.
    /// </summary>
    private ChildNode4[] slots;

    private NodeState firstState;

    private NodeState secondState;

    private List<Node2> children;

    internal TagNode(NodeKind4 nodeKind, Kind kind) : base(nodeKind)
    {
        this.slots = new ChildNode4[3];
        this.firstState = NodeState.bfvi;
        this.secondState = NodeState.bfvi;
        this.children = new List<Node2>();
        this.kind = kind;
        // Each slot starts with an instance from DefaultFactory, so a fresh node has every slot
        // filled before Dispose or WriteAttributes read them.
        for (int i = 0; i < 3; i++)
        {
            this.slots[i] = DefaultFactory.GetInstance();
        }
    }

    internal TagNode(TagNode source, NodeKind4 nodeKind) : base(nodeKind)
    {
        this.slots = new ChildNode4[3];
        this.firstState = NodeState.bfvi;
        this.secondState = NodeState.bfvi;
        this.children = new List<Node2>();
        this.kind = source.kind;
        this.SetFirstSlot(source.GetFirstSlot());
        this.SetSecondSlot(source.GetSecondSlot());
        this.SetThirdSlot(source.GetThirdSlot());
        this.firstState = source.firstState;
        this.secondState = source.secondState;
        // Assigns the source's list itself, so both nodes see the same children; the list created
        // above is replaced.
        this.children = source.children;
    }

    internal Kind GetParent()
    {
        return this.kind;
    }

    internal void SetParent(Kind value)
    {
        this.kind = value;
    }

    internal ChildNode4 GetFirstSlot()
    {
        return this.slots[0];
    }

    internal void SetFirstSlot(ChildNode4 value)
    {
        this.slots[0] = value;
    }

    internal ChildNode4 GetSecondSlot()
    {
        return this.slots[1];
    }

    internal void SetSecondSlot(ChildNode4 value)
    {
        this.slots[1] = value;
    }

    internal ChildNode4 GetThirdSlot()
    {
        return this.slots[2];
    }

    internal void SetThirdSlot(ChildNode4 value)
    {
        this.slots[2] = value;
    }

    internal ChildNode4 GetSlot(int index)
    {
        return this.slots[index];
    }

    internal void SetSlot(int index, ChildNode4 value)
    {
        this.slots[index] = value;
    }

    internal NodeState GetFirstState()
    {
        return this.firstState;
    }

    internal void SetFirstState(NodeState value)
    {
        this.firstState = value;
    }

    internal NodeState GetSecondState()
    {
        return this.secondState;
    }

    internal void SetSecondState(NodeState value)
    {
        this.secondState = value;
    }

    internal ChildNode4 GetFallback()
    {
        return this.fallback;
    }

    internal void SetFallback(ChildNode4 value)
    {
        this.fallback = value;
    }

    /// <summary>
    /// Same field as GetFirstState; WriteAttributes prints it for Node24, Node30 and Node31.
    /// </summary>
    internal NodeState GetActiveState()
    {
        return this.firstState;
    }

    internal void SetActiveState(NodeState value)
    {
        this.firstState = value;
    }

    /// <summary>
    /// Relies on NodeKind4 ordering: true from Node16 up to Node29, so Node24 gives true while
    /// Node30 or Node31 give false.
    /// </summary>
    internal bool IsInActiveRange()
    {
        if (this.fach() < NodeKind4.Node16)
        {
            return false;
        }
        bool result = this.fach() < NodeKind4.Node30;
        return result;
    }

    internal List<Node2> GetChildren()
    {
        return this.children;
    }

    internal void SetChildren(List<Node2> value)
    {
        this.children = value;
    }

    internal virtual void WriteAttributes(DocumentPrinter printer, int depth, string prefix)
    {
        // Writes one looked-up label per kind; kinds not listed write nothing here.
        switch (this.fach())
        {
            case NodeKind4.Node16:
                printer.AppendPrefixed(StringTable5.Lookup(-843647191));
                break;
            case NodeKind4.Node17:
                printer.AppendPrefixed(StringTable5.Lookup(-843647173));
                break;
            case NodeKind4.Node18:
                printer.AppendPrefixed(StringTable5.Lookup(-843647026));
                break;
            case NodeKind4.Node19:
                printer.AppendPrefixed(StringTable5.Lookup(-843647024));
                break;
            case NodeKind4.Node20:
                printer.AppendPrefixed(StringTable5.Lookup(-843647006));
                break;
            case NodeKind4.Node21:
                printer.AppendPrefixed(StringTable5.Lookup(-843646989));
                break;
            case NodeKind4.Node22:
                printer.AppendPrefixed(StringTable5.Lookup(-843647101));
                break;
            case NodeKind4.Node23:
                printer.AppendPrefixed(StringTable5.Lookup(-843647085));
                break;
            case NodeKind4.Node27:
                printer.AppendPrefixed(StringTable5.Lookup(-844704723));
                break;
            case NodeKind4.Node26:
                printer.AppendPrefixed(StringTable5.Lookup(-844748523));
                break;
            case NodeKind4.Node29:
                printer.AppendPrefixed(StringTable5.Lookup(-843661200));
                break;
            case NodeKind4.Node24:
                printer.AppendPrefixed(StringTable5.Lookup(-844868772));
                this.firstState.bfvp(printer);
                break;
            // Writes no label and delegates to the fallback, which must be a ValueNode4; a null or
            // other fallback throws.
            case NodeKind4.Node28:
                ((ValueNode4)this.fallback).fspz(printer);
                break;
            case NodeKind4.Node30:
                printer.AppendPrefixed(StringTable5.Lookup(-844736838));
                this.GetActiveState().bfvp(printer);
                break;
            case NodeKind4.Node31:
                // Picks one of two labels by whether kind is Default, then prints the active
                // state.
                printer.AppendPrefixed(this.kind == Kind.Default ? StringTable5.Lookup(-844726658) : StringTable5.Lookup(-844704514));
                this.GetActiveState().bfvp(printer);
                break;
            // Writes no label but still reaches the slot output below.
            case NodeKind4.Node25:
                break;
        }
        // Kinds below Node30 add a label for a non-default kind (one for Alternate, another for
        // any other) and print the first slot; Node30 and Node31 skip both.
        if (this.fach() < NodeKind4.Node30)
        {
            if (this.kind != Kind.Default)
            {
                printer.AppendPrefixed((this.kind == Kind.Alternate) ? StringTable5.Lookup(-843648960) : StringTable5.Lookup(-843647041));
            }
            printer.WriteNodeByKind(this.GetFirstSlot(), prefix + StringTable5.Lookup(-844757322), depth);
        }
        // The second and third slots are written for every kind, each under prefix plus its own
        // suffix at the same depth.
        printer.WriteNodeByKind(this.GetSecondSlot(), prefix + StringTable5.Lookup(-844751009), depth);
        printer.WriteNodeByKind(this.GetThirdSlot(), prefix + StringTable5.Lookup(-844751033), depth);
    }

    /// <summary>
    /// Leaves the fallback and the child list untouched.
    /// </summary>
    public override void Dispose()
    {
        this.GetFirstSlot().Dispose();
        this.GetSecondSlot().Dispose();
        this.GetThirdSlot().Dispose();
        this.firstState.bfvq();
        this.secondState.bfvq();
    }

    internal static TagNode CreateDefault()
    {
        TagNode result = new TagNode(NodeKind4.Node16, Kind.Default);
        return result;
    }
}
