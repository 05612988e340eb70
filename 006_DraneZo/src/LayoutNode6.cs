/// <summary>
/// A node in a layout tree. It keeps its children in an untyped list, links back to its parent
/// through the inherited bizn field, and records in Extent how much of its height is used.
/// AddSpacer and both RemoveChild overloads change Extent, while AddChild and InsertChild only link
/// the child. The span counts come from the optional Inner table and are 0 when there is none.
/// </summary>
internal class LayoutNode6: LinkedNode {
    public bool IsMeasured;
    public bool IsArranged;
    public int Height6;
    public ChildContainer Style;
    public int Depth;
    public LayoutHost Host;
    public ColorTable Inner;
    private int offset;
    public int PositionX;
    public string Label;
    public System.Collections.ArrayList Children;
    public int InitialX;
    public int Extent;
    public ReportElement LeftEdge;
    public ReportElement RightEdge;
    public int Value;
    protected int Spacing;
    protected SessionOptions Layout;
    /// <summary>
    /// PositionX, InitialX and Height6 stay 0 here, so GetRemainingHeight starts at 0.
    /// </summary>
    public LayoutNode6() {
        Inner = null;
        Children = new System.Collections.ArrayList();
        Extent = 0;
        Depth = 0;
        offset = 0;
        IsMeasured = false;
        IsArranged = false;
    }
    public LayoutNode6(int x, int height) {
        Inner = null;
        Children = new System.Collections.ArrayList();
        Extent = 0;
        Depth = 0;
        offset = 0;
        IsMeasured = false;
        IsArranged = false;
        // InitialX starts equal to the position, the same pairing that SetPositionX keeps.
        PositionX = x;
        InitialX = x;
        Height6 = height;
    }
    /// <summary>
    /// This constructor sets only the base bounds and an empty Children list; the other fields keep
    /// their defaults.
    /// </summary>
    public LayoutNode6(int x, int y, int width, int height) {
        X = x;
        Y = y;
        Width = width;
        Height = height;
        Children = new System.Collections.ArrayList();
    }
    public virtual void SetHeight(int value) {Height6 = value;}
    public virtual void SetStyle(ChildContainer value) {Style = value;}
    /// <summary>
    /// Sets only the back link. Unlike AddChild, it does not add this node to the parent's
    /// Children.
    /// </summary>
    public virtual void SetParent(LayoutNode6 value) {bizn = value;}
    public virtual void SetDepth(int value) {Depth = value;}
    /// <summary>
    /// Not clamped: Height6 100 with Extent 30 gives 70, and an Extent above Height6 gives a
    /// negative result.
    /// </summary>
    public virtual int GetRemainingHeight() {return (Height6 - Extent);}
    public virtual int GetPositionX() {return PositionX;}
    public virtual LayoutHost GetHost() {return Host;}
    public virtual ColorTable GetInner() {return Inner;}
    public virtual System.Collections.ArrayList GetChildren() {return Children;}
    public virtual int GetExtent() {return Extent;}
    public virtual int GetInitialX() {return InitialX;}
    public virtual ReportElement GetLeftEdge() {return LeftEdge;}
    public virtual ReportElement GetRightEdge() {return RightEdge;}
    /// <summary>
    /// This and the other Count methods each pass false to a ColorTable reader and return 0 when
    /// Inner is null.
    /// </summary>
    public virtual int CountOuterSpans() {
        if ((Inner != null))
            return Inner.__nf7c866b1072f546dcad070de(false);
        return 0;
    }
    public virtual int CountTrailingSpans() {
        if ((Inner != null))
            return Inner.ReadEntryAt2(false);
        return 0;
    }
    /// <summary>
    /// Extent does not change here. Only AddSpacer grows it when a child is added.
    /// </summary>
    public virtual void AddChild(LinkedNode child) {
        Children.Add((object)child);
        child.bizn = this;
    }
    public virtual void InsertChild(LinkedNode child) {
        // Links the child the same way as AddChild, but puts it at the front of the list.
        Children.Insert(0, (object)child);
        child.bizn = this;
    }
    public virtual void AddSpacer(int size) {AddChild(new ConstantIndexProvider(size));Extent = (Extent + size);}
    public virtual void OnResize(int value) {}
    public virtual void OnArrange() {}
    /// <summary>
    /// Example: offset 10, leading spans 2 and Extent 30 give 42.
    /// </summary>
    public virtual int GetAbsoluteOffset() {return ((offset + CountLeadingSpans()) + Extent);}
    /// <summary>
    /// RemoveChild subtracts this amount from the parent's Extent when this node is removed.
    /// </summary>
    public virtual int GetSpanLength() {return ((Extent + CountLeadingSpans()) + CountMiddleSpans());}
    public virtual int GetHeight2() {return Height6;}
    public virtual LayoutNode6 FindRootAncestor() {
        // The search starts at the parent, not at this node, and returns null when no ancestor is
        // a TextRangeProperty.
        LayoutNode6 node = GetParent();
        while (((node != null) && !((object)node is TextRangeProperty)))
            node = node.GetParent();
        return node;
    }
    public virtual int CountMiddleSpans() {
        if ((Inner != null))
            return Inner.ReadPackedAt2(false);
        return 0;
    }
    public virtual int CountUpperSpans() {
        if ((Inner != null))
            return Inner.ReadPackedAt3(false);
        return 0;
    }
    public virtual int CountLowerSpans() {
        if ((Inner != null))
            return Inner.ReadPackedAt1(false);
        return 0;
    }
    public virtual int CountLeadingSpans() {
        if ((Inner != null))
            return Inner.__ndaecea4c037b8e03a86a4b03(false);
        return 0;
    }
    public virtual ChildContainer GetStyle() {return Style;}
    public virtual LayoutNode6 GetParent() {return bizn;}
    public virtual int GetDepth() {return Depth;}
    public virtual bool HasChildren() {return (Children.Count != 0);}
    public virtual bool HasNonSpacerChild() {
        if ((Children.Count > 0)) {
            foreach (object child in Children) {
                if (!(child is ConstantIndexProvider)) {
                    return true;
                }
            }
        }
        return false;
    }
    public virtual void AddExtent(int value) {Extent = (Extent + value);}
    public virtual bool GetIsMeasured() {return IsMeasured;}
    public virtual void SetIsMeasured(bool value) {IsMeasured = value;}
    public virtual bool GetIsArranged() {return IsArranged;}
    public virtual void SetIsArranged(bool value) {IsArranged = value;}
    /// <summary>
    /// A parent must be set, because the call goes through bizn with no null check.
    /// </summary>
    public virtual void RemoveFromParent() {bizn.RemoveChild(this);}
    public virtual void RemoveChild(LayoutNode6 child) {
        // Extent drops by the child's span length before the removal, whether or not the child is
        // in the list. The child's parent link is left as it was.
        Extent = (Extent - child.GetSpanLength());
        Children.Remove((object)child);
    }
    public virtual void RemoveChild(ConstantIndexProvider spacer) {
        Extent = (Extent - spacer.__n8cea5449398e0850cdedfc0f());
        Children.Remove((object)spacer);
    }
    public virtual void SetOffset(int value) {offset = value;}
    /// <summary>
    /// InitialX is reset as well, so the earlier starting position is lost.
    /// </summary>
    public virtual void SetPositionX(int value) {PositionX = value; InitialX = PositionX;}
    public virtual void SetHost(LayoutHost value) {Host = value;}
    public virtual void SetInner(ColorTable value) {Inner = value;}
    public virtual void SetRightEdge(ReportElement value) {RightEdge = value;}
    public virtual void ClampExtent(int value) {
        // Raises Extent to at least value, then caps it at GetHeight2. With Extent 20, value 50
        // and height 40 the result is 40, so the cap wins.
        if ((value > Extent))
            Extent = value;
        if ((Extent > GetHeight2()))
            Extent = GetHeight2();
    }
    public virtual void OnReset() {}
    /// <summary>
    /// Style must be set before this is called.
    /// </summary>
    public SessionOptions GetStyleLayout() {return Style.ResolveRoot();}
}
