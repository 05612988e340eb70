/// <summary>
/// A node stack that is never closed and takes in another open stack's items until it is cloned.
/// Clone returns this same instance, not a copy, and marks it shared, after which CanContain and
/// the three-argument Merge refuse every merge.
/// </summary>
internal class ActiveNodeSet : NodeStack {
    private bool isShared;

    public override bool IsClosed() {
        return false;
    }

    public override bool CanContain(NodeStack other) {
        if (other.IsClosed()) {
            return false;
        }

        return !isShared;
    }

    public override bool Merge(NodeStack other) {
        return false;
    }

    public override bool Merge(NodeStack other, bool useDefaultLimit, OperatorRange range) {
        if (!CanContain(other)) {
            return false;
        }

        if (useDefaultLimit) {
            range.SetIndex(OperandBase.DefaultLimit);
            Add(range);
        } else {
            if (!LastItem().IsReplaced()) {
                range.SetIndex(0);
                Add(range);
            }
        }

        // Items from other are added after the range, in other's enumeration order.
        foreach (var item in other) {
            Add(item);
        }

        return true;
    }

    public override NodeStack Clone() {
        isShared = true;
        return this;
    }
}
