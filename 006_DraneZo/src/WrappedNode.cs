/*
 * Wraps an IRankedItem as a tree node and answers queries from it, falling back to the node's own
 * fields or its first child. Index fields hold -1 until set and defer to the inner item's priority
 * until then. Rank and position come from the inner item when its value is meaningful, and
 * otherwise from the first child.
 */
using System.Text;

#nullable enable
internal class WrappedNode : ContainerBase {
    protected IRankedItem inner;

    public WrappedNode parent;

    /// <summary>
    /// -1 means unset. While startIndex or endIndex is unset and inner exists, the matching getter
    /// returns inner.GetPriority().
    /// </summary>
    public int startIndex = -1;

    public int endIndex = -1;

    public int tagValue = -1;

    public WrappedNode() {
    }

    /// <summary>
    /// Copies inner and both indexes but not tagValue or parent, so a clone starts with tagValue -1
    /// and no parent.
    /// </summary>
    public WrappedNode(WrappedNode a) : base((INode)a) {
        inner = a.inner;
        startIndex = a.startIndex;
        endIndex = a.endIndex;
    }

    public WrappedNode(IRankedItem a) {
        inner = a;
    }

    public virtual IRankedItem GetInner() {
        return inner;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEmpty() {
        return inner == null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int CountLevels() {
        if (inner == null) {
            return 0;
        }

        return inner.GetWeight();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel() {
        if (inner == null) {
            return null;
        }

        return inner.GetLabel();
    }

    /// <summary>
    /// Prefers a nonzero rank from inner, then the first child's level when GetDepth() is positive,
    /// and finally 0. FindPosition uses the same order with inner's depth when it isn't -1 and the
    /// first child's child count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override int FindMatch() {
        if (inner != null && inner.GetRank() != 0) {
            return inner.GetRank();
        }

        if (GetDepth() > 0) {
            return GetChild(0).GetLevel();
        }

        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int FindPosition() {
        if (inner != null && inner.GetDepth() != -1) {
            return inner.GetDepth();
        }

        if (GetDepth() > 0) {
            return GetChild(0).GetChildCount();
        }

        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetStartIndex() {
        if (startIndex != -1 || inner == null) {
            return startIndex;
        }

        return inner.GetPriority();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetStartIndex(int a) {
        startIndex = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetEndIndex() {
        if (endIndex != -1 || inner == null) {
            return endIndex;
        }

        return inner.GetPriority();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetEndIndex(int a) {
        endIndex = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetTagValue() {
        return tagValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetTagValue(int a) {
        tagValue = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override INode GetParent() {
        return parent;
    }

    /// <summary>
    /// Because of the cast, any non-null INode that is not a WrappedNode throws
    /// InvalidCastException.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetParent(INode a) {
        parent = (WrappedNode)a;
    }

    public override INode CloneNode() {
        return new WrappedNode(this);
    }

    /// <summary>
    /// An empty node and a node with zero levels each return a fixed decoded string; any other node
    /// returns the inner label.
    /// </summary>
    public override string ToString() {
        if (IsEmpty()) {
            return StringDecoder2.GetString(1580711277);
        }

        if (CountLevels() == 0) {
            return StringDecoder2.GetString(1580711271);
        }

        if (inner == null) {
            return null;
        }

        return inner.GetLabel();
    }
}
