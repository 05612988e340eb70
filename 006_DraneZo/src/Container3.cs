/// <summary>
/// Container3 keeps an ordered list of CounterNode children and an optional Span2 record, and
/// derives its size from those children. Any CounterNode attached through OnAttached joins the list
/// and gets this container as its parent. UpdateMetrics stacks the children, taking the widest
/// width and summing the heights, while MeasureSize lays them side by side and adds any Slot21
/// value to the width. ApplyAdjustment takes an amount off the Slot27/Slot28 insets or off the span
/// length, depending on the span kind, and the length case can call TryResolve, which pushes the
/// span's scale into the children.
/// </summary>
internal sealed class Container3 : LayoutBox7 {
    private int position;
    /// <summary>
    /// Null after the parameterless constructor, or after TryResolve finds that no child changed.
    /// Length then returns 0, but ApplyAdjustment and TryResolve read the span without a null
    /// check, so they need one to be set.
    /// </summary>
    private Container3.Span2 span;

    private System.Collections.Generic.List<CounterNode> children =
        new System.Collections.Generic.List<CounterNode>();

    public Container3() {
    }

    public Container3(int kind, int length, int start, int end) {
        span = new Container3.Span2(kind, length, start, end);
    }

    internal int Position() {
        return this.position;
    }

    internal void SetPosition(int value) {
        this.position = value;
    }

    public int Length() {
        return this.span == null
            ? 0
            : this.span.Length;
    }

    public override void OnAttached(LayoutBox7 box) {
        if (box is CounterNode) {
            this.AddChild((CounterNode)box);
            ((CounterNode)box).SetParent(this);
        }
    }

    public void AddChild(CounterNode node) {
        this.children.Add(node);
    }

    internal void InsertFirst(CounterNode node) {
        this.children.Insert(0, node);
    }

    internal void ClearChildren() {
        this.children.Clear();
    }

    /// <summary>
    /// Nodes that already have a parent keep it. The caller's list object becomes the child list,
    /// so later changes the caller makes to it show up here.
    /// </summary>
    public void SetChildren(System.Collections.Generic.List<CounterNode> nodes) {
        foreach (CounterNode node in nodes) {
            if (node.GetParent() == null) {
                node.SetParent(this);
            }
        }

        this.children = nodes;
    }

    public System.Collections.Generic.List<CounterNode> GetChildren() {
        return this.children;
    }

    public int GetStartInset() {
        return this.HasProperty(TypeRegistry5.Slot27)
            ? (int)this.GetIntProperty(TypeRegistry5.Slot27)
            : 0;
    }

    public int GetEndInset() {
        return this.HasProperty(TypeRegistry5.Slot28)
            ? (int)this.GetIntProperty(TypeRegistry5.Slot28)
            : 0;
    }

    public void UpdateMetrics() {
        int width = 0;
        int height = 0;

        // For example, children of 30x10 and 50x20 give a width of 50 and a height of 30.
        for (int i = 0, count = this.children.Count; i < count; ++i) {
            width = System.Math.Max(width, this.children[i].ComputeTotalWidth());
            height += this.children[i].ComputeTotalHeight();
        }

        this.SetWidth(width);
        this.SetHeight(height);
    }

    public void ApplyAdjustment(int amount) {
        int startInset = this.GetStartInset();
        int endInset = this.GetEndInset();

        // With FO_FOLIO_SUFFIX, integer division splits the amount across both insets, so an
        // amount of 5 takes 2 from each and drops 1.
        switch ((PropertyId)this.span.Kind) {
            case PropertyId.FO_FOLIO_SUFFIX:
                this.SetProperty(TypeRegistry5.Slot27, startInset - amount / 2);
                this.SetProperty(TypeRegistry5.Slot28, endInset - amount / 2);
                break;

            case PropertyId.FO_LEADER:
                this.SetProperty(TypeRegistry5.Slot27, startInset - amount);
                break;

            case PropertyId.FO_STATIC_CONTENT:
                // The scale is multiplied by the ratio of the new length to the old one, before
                // the length itself is reduced. A length of 100 and an amount of 20 multiply the
                // scale by 0.8 and leave a length of 80.
                this.span.Scale *=
                    (float)(this.span.Length - amount) / this.span.Length;

                this.span.Length -= amount;

                // The scale is pushed to the children only after an earlier TryResolve has set
                // HasScale.
                if (this.span.HasScale)
                    this.TryResolve();
                break;

            case PropertyId.PR_LAST_LINE_END_INDENT:
                this.SetProperty(TypeRegistry5.Slot28, endInset - amount);
                break;

            // Every span kind not listed above throws.
            default:
                throw new System.Exception();
        }
    }

    /// <summary>
    /// Runs only for span kind 70. The |= still calls ApplyScale on every child after one of them
    /// reports a change. If none changed, the span is dropped. Otherwise HasScale is set and the
    /// scale is reset to 1, so later adjustments build a new factor starting from 1.
    /// </summary>
    public void TryResolve() {
        if (this.span.Kind == 70) {
            var changed = false;

            for (int i = 0, count = this.children.Count; i < count; ++i) {
                changed |= this.children[i].ApplyScale(
                    this.span.Scale,
                    this.span.Start,
                    this.span.End);
            }

            if (!changed) {
                this.span = null;
                return;
            }

            if (!this.span.HasScale)
                this.span.HasScale = true;

            this.span.Scale = 1;
        }
    }

    /// <summary>
    /// MeasureSize uses the opposite layout to UpdateMetrics. Children of 30x10 and 50x20 measure
    /// 80x20, before any Slot21 width is added.
    /// </summary>
    internal override System.Drawing.Size MeasureSize(
        bool exact) {
        var size = System.Drawing.Size.Empty;

        if (this.children != null) {
            foreach (CounterNode child in this.children) {
                System.Drawing.Size childSize = child.MeasureSize(exact);

                size.Width += childSize.Width;
                size.Height = System.Math.Max(childSize.Height, size.Height);
            }
        }

        if (this.HasProperty(TypeRegistry5.Slot21)) {
            size.Width += (int)this.GetProperty(TypeRegistry5.Slot21);
        }

        return size;
    }

    private sealed class Span2 {
        internal int Kind;
        internal int Length;
        internal int Start;
        internal int End;
        internal double Scale;
        internal bool HasScale;

        internal Span2(int kind, int length, int start, int end) {
            this.Kind = kind;
            this.Length = length;
            this.Start = start;
            this.End = end;
            this.Scale = 1;
            this.HasScale = false;
        }

        /// <summary>
        /// Joins the type name and the four fields, separated by strings taken from StringDecoder2.
        /// </summary>
        public override string ToString() {
            return
                this.GetType().Name +
                StringDecoder2.GetString(1579568930) + this.Length +
                StringDecoder2.GetString(1579568944) + this.Scale +
                StringDecoder2.GetString(1579569117) + this.Start +
                StringDecoder2.GetString(1579569132) + this.End;
        }
    }
}
