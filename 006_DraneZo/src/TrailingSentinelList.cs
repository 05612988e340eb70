/*
 * Collects nodes from other mergeable stacks until it is closed. TryMerge appends a whole stack,
 * but first may rebuild the trailing items when a narrow child-bearing node follows a
 * child-bearing node with a nonzero operand. Clone appends one sentinel record, marks the list
 * closed and returns the same instance, so no later merge is accepted.
 */
using System.Collections.Generic;

internal class TrailingSentinelList : NodeStack {
    
    /// <summary>
    /// Once set, it is never cleared, so CanContain rejects every later stack.
    /// </summary>
    private bool isClosed = false;
    
    public override bool SupportsMerge() {
        return true;
    }
    
    public override bool CanContain(NodeStack a) {
        if (a.SupportsMerge()) {
            return !this.isClosed;
        }
        return false;
    }
    
    public override bool TryMerge(NodeStack a) {
        if (!this.CanContain(a)) {
            return false;
        }
        WxyHolderBase b = this.LastItem();
        WxyHolderBase c = a.ItemAt(0);
        if (c.CanHaveChildren()) {
            if ((((OperandBase)(c)).IsWide() == false)) {
                if ((b.CanHaveChildren() && ((OperandBase)(b)).GetOperand() != 0)) {
                    this.RebuildTrailingElements();
                }
            }
        }
        this.AddRange(a);
        return true;
    }
    
    public override bool TryMerge(NodeStack a, bool b, OperatorRange c) {
        return this.TryMerge(a);
    }
    
    /// <summary>
    /// The sentinel is added only once; later calls just return the list.
    /// </summary>
    public override NodeStack Clone() {
        if ((this.isClosed == false)) {
            this.Add(new ValueRecord(0, -(OperandBase.DefaultLimit), false, null, false));
            this.isClosed = true;
        }
        return this;
    }
    
    /// <summary>
    /// Pops the last item, or the last four when that item is wide, copies them through the owner
    /// context and appends the copies in their original order. A wide item is left alone unless the
    /// three items before it match the required pattern.
    /// </summary>
    public void RebuildTrailingElements() {
        StatusDescriptor a = ((StatusDescriptor)(this.LastItem()));
        if (a.IsWide()) {
            if (((Count < 4) || !this.ItemAt((Count - 2)).IsReplaced() || !this.ItemAt((Count - 3)).IsFocusable() || !this.ItemAt((Count - 4)).CanHaveChildren())) {
                return;
            }
        }
        this.Pop();
        System.Collections.Generic.List<IGraphicsState2> b = new System.Collections.Generic.List<IGraphicsState2>();
        if ((a.IsWide() == false)) {
            b.Add(((IGraphicsState2)(a)));
        }
        else {
            b.Add(((IGraphicsState2)(a)));
            // Each inserted item goes to the front, so after three pops the list holds the items
            // in their original order.
            b.Insert(0, ((IGraphicsState2)(this.Pop())));
            b.Insert(0, ((IGraphicsState2)(this.Pop())));
            b.Insert(0, ((IGraphicsState2)(this.Pop())));
        }
        this.AddRange(((IListOperations)(a.GetOwnerContext())).CopyItems(b));
        // The host and style of the original content-bearing last item are carried over to its
        // copy.
        if ((a is LayoutItem3)) {
            if ((((LayoutItem3)(a)).HasContent() == true)) {
                ((LayoutItem3)(this.LastItem())).SetHost(((LayoutItem3)(a)).GetHost());
                ((LayoutItem3)(this.LastItem())).SetStyle(((LayoutItem3)(a)).GetStyle());
            }
        }
    }
}
