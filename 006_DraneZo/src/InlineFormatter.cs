/*
 * Lays out the inline content of a host element and measures how far it overflows its box. The
 * host's namespace prefix picks one of two targets: an ItemLayout, or a ContentGroup2 created from
 * the extent node's rule type. AddFragment, GetFragmentTarget and LayoutInline all branch on that
 * same test. LayoutInline narrows the width by the metadata's border and color slots, then runs a
 * nested LineFlowPass. The pass gathers child lines, tracks overflow through OverflowSink and
 * OnLineRetained, and any overflow is reported through a resolved ResolutionReporter.
 */
#nullable disable
internal sealed class InlineFormatter : ContentElement
{
    public InlineFormatter(DocumentPageHandler pageHandler, ScriptElement element, ExtentAwareNode extentNode) : base(element)
    {
        this.Attach(pageHandler);
        this.extentNode = extentNode;
        // Only this constructor creates the group and sets the extent node; the other one leaves
        // both null and sets only itemLayout.
        this.group = this.GetRenderer().CreateGroup(this.extentNode.GetRuleType());
        this.metadata = element.GetSource();
    }

    public InlineFormatter(DocumentPageHandler pageHandler, ScriptElement element, ItemLayout itemLayout) : base(element)
    {
        this.Attach(pageHandler);
        this.itemLayout = itemLayout;
        this.metadata = element.GetSource();
    }

    public override global::System.Collections.Generic.List<IGraphicsState2> GatherLines(RenderOptions6 options, int position)
    {
        // Always throws; lines are gathered instead through LineFlowPass.GatherPassLines.
        throw new global::System.InvalidOperationException();
    }

    public override void LayoutChildren(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        NodeSequencer.ProcessNodes(this, cursor, options);
        // After the children are processed they are released and the group is dropped, so
        // group-path calls must come before this.
        this.ReleaseChildren();
        this.group = null;
    }

    public override void AddFragment(LayoutBox7 fragment)
    {
        if (this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580719442)) || this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580609027)))
        {
            // The cast expects an ItemLayout on both paths; any other LayoutBox7 fails with an
            // InvalidCastException.
            this.itemLayout.Append2((ItemLayout)fragment);
            return;
        }
        this.group.AddItem((ItemLayout)fragment);
    }

    public override LayoutBox7 GetFragmentTarget(LayoutBox7 fragment)
    {
        if (this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580719442)) || this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580609027)))
        {
            return this.itemLayout;
        }
        return this.group;
    }

    public void LayoutInline(RenderOptions6 options)
    {
        int availableWidth = 0;
        int totalLength = 0;
        int wordSpace = 9;
        bool isEmpty = false;
        // On the item-layout path a zero height marks the content as empty, which later suppresses
        // the overflow report.
        if (this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580719442)) || this.GetHostElement().GetNamespacePrefix().Equals(StringDecoder2.GetString(1580609027)))
        {
            availableWidth = this.itemLayout.GetWidth();
            totalLength = this.itemLayout.GetHeight();
            if (totalLength == 0)
            {
                isEmpty = true;
            }
            wordSpace = 13;
        }
        else
        {
            availableWidth = this.group.GetWidth();
            totalLength = this.group.GetHeight();
            wordSpace = this.extentNode.GetWidth();
        }
        // Example: width 200 with border slot 10 and color slot 5 leaves 185. The border slot is
        // read before its level is reset to 0, so the reset affects only later reads.
        availableWidth -= this.metadata.Border.GetSlot(this) + this.metadata.Color.GetSlot(this);
        this.metadata.Border.SetLevel(0);
        this.SetPendingSize(availableWidth);
        this.SetLastOffset(totalLength);
        // The pass receives the narrowed width and wordSpace, and returns wordSpace as its layout
        // mode.
        InlineFormatter.LineFlowPass pass = new InlineFormatter.LineFlowPass(this, availableWidth, wordSpace);
        pass.LayoutPage(totalLength, isEmpty, options);
        if (pass.HasOverflow() && !isEmpty)
        {
            string localName = this.GetPlan().GetSettings().GetOwnerPage().GetIdentifier();
            ResolutionReporter reporter = ServiceLocator3.ResolveService(this.GetHostElement().GetContext().GetServiceKey());
            // Both flags come from comparing the extent node's height with fixed codes, and they
            // are passed to the reporter as they are.
            bool heightNotAuto = this.extentNode.GetHeight() != 42;
            bool heightAutoOrFit = this.extentNode.GetHeight() == 57 || this.extentNode.GetHeight() == 42;
            reporter.ReportOverflow(this, this.extentNode.GetName(), localName, pass.GetOverflowAmount(), heightAutoOrFit, heightNotAuto, this.GetHostElement().GetLocator());
        }
    }

    internal ScriptElement GetHostElement()
    {
        return (ScriptElement)this.Owner;
    }

    public override int GetPendingSize()
    {
        return this.pendingSize;
    }

    protected override void SetPendingSize(int pendingSize)
    {
        this.pendingSize = pendingSize;
    }

    public override int GetLastOffset()
    {
        return this.lastOffset;
    }

    private void SetLastOffset(int lastOffset)
    {
        this.lastOffset = lastOffset;
    }

    public override AlignmentKind GetPrimaryKind()
    {
        return AlignmentKind.Auto;
    }

    public override AlignmentKind GetSecondaryKind()
    {
        return AlignmentKind.Auto;
    }

    public override AlignmentKind GetTertiaryKind()
    {
        return AlignmentKind.Auto;
    }

    private ContentGroup2 group;

    private ItemLayout itemLayout;

    private ExtentAwareNode extentNode;

    private int pendingSize;

    private DocumentMetadata metadata;

    /// <summary>
    /// Stays -1 until LayoutInline stores the total length.
    /// </summary>
    private int lastOffset = -1;

    /// <summary>
    /// Runs one layout pass over the owner's children. GatherPassLines marks the owner dirty, and
    /// HasMorePages returns false once it is dirty, so the pass ends after one gathering round
    /// unless something clears the flag.
    /// </summary>
    private sealed class LineFlowPass : PageLayoutBase
    {
        public LineFlowPass(InlineFormatter owner, int availableWidth, int layoutMode)
        {
            this.owner = owner;
            this.layoutMode = layoutMode;
            this.availableWidth = availableWidth;
        }

        protected override void ValidateLine(global::System.Collections.Generic.List<IGraphicsState2> lineBoxes)
        {
            // Builds the label passed to the listeners: the namespace prefix, joined by a
            // separator string to the parent's declaration value when that value is non-empty.
            string language = this.owner.GetHostElement().GetNamespacePrefix();
            string id = ((Declaration2)this.owner.GetParent().GetBounds()).GetValue();
            if (id != null && id.Length > 0)
            {
                language = language + StringDecoder2.GetString(1580698598) + id;
            }
            ListenerRegistry3.NotifyListeners(lineBoxes, StringDecoder2.GetString(1580716182), language);
        }

        protected override bool AllowStretch()
        {
            return false;
        }

        public bool HasOverflow()
        {
            // Any non-zero total counts, including a negative one from OnLineRetained.
            return this.overflow != 0;
        }

        public int GetOverflowAmount()
        {
            return this.overflow;
        }

        protected override IGridSetter GetTextStyle()
        {
            return new InlineFormatter.LineFlowPass.OverflowSink(this);
        }

        protected override ILayoutNode2 GetCurrentContainer()
        {
            return this.owner;
        }

        protected override RenderOptions6 CloneContext(RenderOptions6 options)
        {
            // Each cloned context gets the narrowed available width as its depth.
            RenderOptions6 copy = base.CloneContext(options);
            copy.SetDepth(this.availableWidth);
            return copy;
        }

        protected override global::System.Collections.Generic.List<IGraphicsState2> GatherPassLines(RenderOptions6 options, int position)
        {
            global::System.Collections.Generic.List<IGraphicsState2> lineBoxes = new global::System.Collections.Generic.List<IGraphicsState2>();
            ILayoutNode2 child;
            while ((child = this.owner.ResolveNext()) != null)
            {
                // Each child gets fresh options that carry the parent's parse mode, depth and
                // sequence.
                RenderOptions6 childOptions = new RenderOptions6(0, options);
                childOptions.SetParseMode(options.GetParseMode());
                childOptions.SetDepth(options.GetDepth());
                childOptions.SetSequence(options.GetSequence());
                global::System.Collections.Generic.List<IGraphicsState2> childLines = null;
                bool isFloating = child is FloatingNode;
                // Dirty children are skipped; floating children are still collected, but their
                // lines are dropped.
                if (!child.IsDirty())
                {
                    childLines = child.Collect(childOptions, position);
                }
                if (childLines != null && !isFloating)
                {
                    this.owner.AppendLines(childLines, lineBoxes);
                }
            }
            // Merging runs once over the whole list, after every child has been added.
            SegmentMerger2.ProcessSequence(lineBoxes);
            this.owner.SetDirty(true);
            return lineBoxes;
        }

        protected override int GetLayoutMode()
        {
            return this.layoutMode;
        }

        protected override bool HasMorePages()
        {
            return !this.owner.IsDirty();
        }

        protected override void LayoutChildren(ICursor2<NodeBase6> cursor, RenderOptions6 options)
        {
            NodeSequencer.ProcessNodes(this.owner, cursor, options);
        }

        protected override void OnLineRetained(Document2 page, int lineCount, PageLayoutBase.LineBox previous, PageLayoutBase.LineBox current)
        {
            // Only when more than one line was kept is the gap between the page extent and the
            // space used up to the first area's ordinal added to the overflow. For example, extent
            // 300 and consumed 280 add 20.
            if (lineCount > 1)
            {
                PageLayoutBase.AreaSpec area = page.GetAreas()[0];
                int consumed = ElementScanner.SumRangeShallow((global::System.Collections.Generic.List<IGraphicsState2>)current, current.Spacing, area.GetOrdinal());
                this.overflow += page.Extent - consumed;
            }
            // Areas are cleared in every case before layout continues with a count of one.
            page.ClearAreas();
            this.ContinueLayout(page, 1, previous, current);
        }

        protected override void OnLineLaidOut(Document2 page, PageLayoutBase.AreaSpec area)
        {
        }

        protected override ILayoutNode2 GetParentContainer()
        {
            return null;
        }

        private InlineFormatter owner;

        private int layoutMode;

        private int availableWidth;

        private int overflow;

        internal sealed class OverflowSink : IGridSetter
        {
            internal OverflowSink(InlineFormatter.LineFlowPass pass)
            {
                this.pass = pass;
            }

            /// <summary>
            /// Only the first non-zero column is kept; a column of 0 leaves the value open for a
            /// later call.
            /// </summary>
            public void SetCell(int row, int column, TreeNodeBase node)
            {
                if (this.pass.overflow == 0)
                {
                    this.pass.overflow = column;
                }
            }

            private InlineFormatter.LineFlowPass pass;
        }
    }
}
