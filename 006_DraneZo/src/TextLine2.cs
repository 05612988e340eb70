/// <summary>
/// A fixed-size line box that stacks LineBreaker4 segments by Extent. EnsureSegment returns the
/// open segment or starts one. CreateSegment aligns and commits the open segment before starting
/// the next. Both return null when another LineHeight would not fit. Committing adds the segment as
/// a child with spacers on each side, then tries to lay out each pending hook and hands any hook
/// that does not fit to the style container. Margins and indents are stored together with start
/// positions derived from them, so they are changed through the paired setters.
/// </summary>
internal sealed class TextLine2 : LayoutNode6 {
    public int Alignment;
    public int VerticalAlignment;
    public int LeftMargin;
    public int LineWidth;
    public int LineHeight;
    public System.Collections.ArrayList Items;
    public int IndentWidth;
    public int RightIndent;
    public LineBreaker4 CurrentSegment;
    public int TrailingSpacing;
    public int ExtraSpacing;
    public TokenInfo2 Decorator;
    public ItemTrack Owner;
    protected System.Collections.ArrayList PendingHooks;

    public TextLine2(SessionOptions options, int width, int height, int indent, int leftMargin, int rightIndent, int alignment, int verticalAlignment, int lineHeight) : base(width, height) {
        Items = null;
        IndentWidth = indent;
        LeftMargin = leftMargin;
        RightIndent = rightIndent;
        // Example: width 200, indent 10 and left margin 5 give an InitialX of 185.
        InitialX = width - indent - leftMargin;
        Alignment = alignment;
        VerticalAlignment = verticalAlignment;
        LineHeight = lineHeight;
    }
    public int GetLeftMargin() {
        return LeftMargin;
    }
    public int GetWidth2() {
        return LineWidth;
    }
    public int GetIndent() {
        return IndentWidth;
    }
    public void CommitSegment(LineBreaker4 segment) {
        // An empty segment is not added, but the pending hooks below are still processed.
        if (!segment.IsEmpty2()) {
            segment.AdjustMargins();
            AddSpacer(LineWidth);
            int length = segment.GetSpanLength();
            AddChild(segment);
            AddExtent(length);
            AddSpacer(LineWidth);
        }
        if (PendingHooks != null) {
            for (int index = 0; index < PendingHooks.Count; index++) {
                SignatureWidget hook = (SignatureWidget)PendingHooks[index];
                ChildContainer container = GetStyle();
                if (!FrameLayoutPass.TryLayoutLine(container, hook, this)) {
                    container.AddPendingHandler(hook);
                }
            }
            // Hooks are handled once per commit; the list is dropped whether or not each hook fit.
            PendingHooks = null;
        }
    }
    public void SetIndentAndMargin(int indent, int leftMargin) {
        IndentWidth = indent;
        LeftMargin = leftMargin;
        // Recomputed from PositionX rather than the constructor's width.
        InitialX = PositionX - indent - leftMargin;
    }
    public override void OnReset() {
    }
    public LineBreaker4 EnsureSegment() {
        // Returns null once another LineHeight would run past the height, for example extent 90
        // plus 12 against 100. An already open segment is not returned in that case either.
        if (Extent + LineHeight > base.GetHeight2()) {
            return null;
        }
        if (CurrentSegment == null) {
            // A segment started here gets the sum of trailing and extra spacing and no
            // predecessor, unlike one made by CreateSegment.
            CurrentSegment = new LineBreaker4(Layout, LineHeight, LineWidth, base.GetPositionX(), TrailingSpacing + ExtraSpacing, LeftMargin, null);
            CurrentSegment.SetOptions(Decorator);
        }
        return CurrentSegment;
    }
    public void AttachOwner(ItemTrack owner) {
        if (owner != null) {
            Owner = owner;
            // The owner's cursor is set to the Extent at the moment it is attached.
            owner.SetCursor(Extent);
        }
    }
    public override int GetRemainingHeight() {
        // Subtracts the current extent and all four span counts from the box height.
        return Height6 - Extent - (CountLeadingSpans() + CountMiddleSpans() + CountInnerSpans() + CountTrailingSpans());
    }
    public void SetDecorator(TokenInfo2 decorator) {
        Decorator = decorator;
    }
    public void SetTrailingSpacing(int trailingSpacing, int leftMargin) {
        TrailingSpacing = trailingSpacing;
        LeftMargin = leftMargin;
        Spacing = PositionX - trailingSpacing - leftMargin;
    }
    public LineBreaker4 CreateSegment() {
        if (CurrentSegment != null) {
            CurrentSegment.ApplyAlignment(Alignment);
            CommitSegment(CurrentSegment);
        }
        // The open segment has already been committed before this check, so when no room is left
        // its content is kept and CurrentSegment is cleared.
        if (Extent + LineHeight > Height6) {
            CurrentSegment = null;
            return null;
        }
        // CurrentSegment still refers to the segment just committed, which is passed in as the new
        // segment's predecessor.
        CurrentSegment = new LineBreaker4(Layout, LineHeight, LineWidth, PositionX, TrailingSpacing, LeftMargin, CurrentSegment);
        CurrentSegment.SetOptions(Decorator);
        return CurrentSegment;
    }
    public void AddPendingHook(SignatureWidget hook) {
        // The hook list is created only when the first hook arrives, and CommitSegment sets it
        // back to null.
        if (PendingHooks == null) {
            PendingHooks = new System.Collections.ArrayList();
        }
        PendingHooks.Add(hook);
    }
}
