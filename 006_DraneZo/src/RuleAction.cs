/*
 * Lays out either an extent's fragment or a line box. The owner's block name picks which:
 * DIMENSION and LEADER use the line box, any other name uses the fragment. Layout reads color and
 * weight from the chosen source and stores them as the pending count and result code. It then runs
 * a FlowPass, which drains child layers, links segments and records a break count. When a break
 * was recorded and extent is set, Layout passes that count to an ItemAdjuster.
 */
using System;
using System.Collections.Generic;

internal sealed class RuleAction : ContainerBase2
{
    /// <summary>
    /// fragment is set only by the first constructor and cleared by Attach. lineBox is set only by
    /// the second constructor.
    /// </summary>
    private BoxFragment fragment;
    private LineBox lineBox;
    private ExtentElement extent;
    private int pendingCount = 0;
    private OutlineTree outline;
    /// <summary>
    /// Stays -1 until Layout stores the line weight here.
    /// </summary>
    private int resultCode = -1;
    public RuleAction(Context6 a, ResourceItem2 b, ExtentElement c) : base(b)
    {
        SetContext(a);
        extent = c;
        // The fragment is found in the fragment store by the extent's element id.
        fragment = GetFragmentStore().FindFragment(extent.GetElementId());
        outline = b.GetOwner();
    }

    /// <summary>
    /// Constructor for DIMENSION/LEADER blocks. Only lineBox and outline are set, and the block-name checks
    /// below pick lineBox instead of fragment.
    /// </summary>
    public RuleAction(Context6 a, ResourceItem2 b, LineBox c) : base(b)
    {
        SetContext(a);
        lineBox = c;
        outline = b.GetOwner();
    }

    public override System.Collections.Generic.List<IShapeLayer> CollectFragments(ShapeStyle4 a, int b)
    {
        // Always throws. Collecting for layout goes through FlowPass.CollectFragments instead.
        throw new System.InvalidOperationException();
    }

    public override void Attach(IValueCell<AnnotationEntry> a, ShapeStyle4 b)
    {
        ChainBuilder.LinkSegments(this, a, b);

        FinishLinking();

        // After linking, fragment is null. Write and SelectWriter read it for every block name
        // other than DIMENSION and LEADER.
        fragment = null;
    }

    public override void Write(ArgumentSet a)
    {
        // string.Equals is an ordinal, case-sensitive match, so "dimension" falls through to the
        // fragment path.
        if (GetOwnerContext().GetBlockName().Equals("DIMENSION") || GetOwnerContext().GetBlockName().Equals("LEADER"))
        {
            lineBox.Append((LineBox)a);
            return;
        }

        fragment.AddLine((LineBox)a);
    }

    public override ArgumentSet SelectWriter(ArgumentSet a)
    {
        if (GetOwnerContext().GetBlockName().Equals("DIMENSION") || GetOwnerContext().GetBlockName().Equals("LEADER"))
        {
            return lineBox;
        }

        return fragment;
    }

    public void Layout(ShapeStyle4 a)
    {
        int dimLineColor = 0;
        int dimLineWeight = 0;
        int arrowladeColor = 9;
        bool lineWeightRelatedParamIsInvalid = false;

        if (GetOwnerContext().GetBlockName().Equals("DIMENSION") || GetOwnerContext().GetBlockName().Equals("LEADER"))
        {
            dimLineColor = lineBox.GetColor();
            dimLineWeight = lineBox.GetLineWeight();
            // Only the DIMENSION/LEADER path can mark the weight unusable. A zero weight from a
            // fragment leaves the flag false.
            if (dimLineWeight == 0)
            {
                lineWeightRelatedParamIsInvalid = true;
            }

            arrowladeColor = 13;
        }
        else
        {
            dimLineColor = fragment.GetColor();
            dimLineWeight = fragment.GetLineWeight();
            arrowladeColor = extent.GetArrowColor();
        }

        // Subtracts both outline offsets, then zeroes the end offset. For example, color 10 with
        // end offset 2 and start offset 3 becomes 5.
        dimLineColor -= ((INumericValue2) outline.EndOffset).Offset(this) + ((INumericValue2) outline.StartOffset).Offset(this);
        outline.EndOffset.SetOffset(0);

        // The adjusted color becomes the pending count and the weight becomes the result code,
        // both before the pass runs.
        SetPendingCount(dimLineColor);
        SetResultCode(dimLineWeight);
        // FlowPass stores the adjusted color as its opacity and the arrow color as its kind.
        FlowPass flowTempObj = new FlowPass(this, dimLineColor, arrowladeColor);
        flowTempObj.Run(dimLineWeight, lineWeightRelatedParamIsInvalid, a);
        // Adjusts only when the pass recorded a break, the weight was usable and extent is set.
        // It reads extent, which only the first constructor sets.
        if (flowTempObj.HasBreak() && !lineWeightRelatedParamIsInvalid && extent != null)
        {
            // The adjuster gets the style's font family name, the extent position, the break count
            // and the owner's scale. The adjuster itself is resolved from the document's service
            // provider.
            string imaga3 = GetStyle().GetFont().GetFamily().GetName();
            ItemAdjuster hackedBlock = ServiceResolver2.ResolveService(GetOwnerContext().GetDocument().GetServiceProvider());
            // Dimension type 42 gives dimWithoutArrow false and inflatesAroundZero true. Type 57
            // gives true and true, and any other type gives true and false.
            bool dimWithoutArrow = !(extent.GetDimensionType() == 42);
            bool inflatesAroundZero = extent.GetDimensionType() == 57 || extent.GetDimensionType() == 42;
            hackedBlock.Adjust(this, extent.GetPosition(), imaga3, flowTempObj.GetBreakCount(), inflatesAroundZero, dimWithoutArrow, GetOwnerContext().GetScale());
        }
    }

    internal ResourceItem2 GetOwnerContext()
    {
        // Assumes the source passed to the base constructor is a ResourceItem2.
        return (ResourceItem2) source;
    }

    public override int GetPendingCount()
    {
        return pendingCount;
    }

    protected override void SetPendingCount(int a)
    {
        pendingCount = a;
    }

    public override int GetResultCode()
    {
        return resultCode;
    }

    private void SetResultCode(int a)
    {
        resultCode = a;
    }

    public override ColorFlags2 GetFirstKind()
    {
        return ColorFlags2.None;
    }

    public override ColorFlags2 GetSecondKind()
    {
        return ColorFlags2.None;
    }

    public override ColorFlags2 GetThirdKind()
    {
        return ColorFlags2.None;
    }

    private sealed class FlowPass : WriterBase2
    {
        private RuleAction owner;
        private int kind;
        private int opacity;
        private int breakCount = 0;

        public FlowPass(RuleAction a, int b, int c)
        {
            owner = a;
            opacity = b;
            kind = c;
        }

        protected override void Announce(List<IShapeLayer> a)
        {
            string block = owner.GetOwnerContext().GetBlockName();
            string name = ((FixedPageNode) owner.Clone().GetLayout()).GetName();
            // For example, block "LEADER" with layout name "A" is announced as "LEADER - A". A
            // null or empty name leaves the block name alone.
            if (name != null)
            {
                if (name.Length > 0)
                {
                    block = block + " - " + name;
                }
            }

            ListenerHub.Broadcast(a, "INSERT", block);
        }

        protected override bool IsDeferred()
        {
            return false;
        }

        public bool HasBreak()
        {
            return breakCount != 0;
        }

        public int GetBreakCount()
        {
            return breakCount;
        }

        protected override IPixelWriter CreateCallback()
        {
            return new FirstBreakRecorder(this);
        }

        protected override ITreeNode GetOwnerFlow()
        {
            return owner;
        }
        
        protected override ShapeStyle4 CreateLine(ShapeStyle4 a)
        {
            ShapeStyle4 b = base.CreateLine(a);
            // Each line created by the pass carries the adjusted color as its opacity.
            b.SetOpacity(opacity);
            return b;
        }

        protected override List<IShapeLayer> CollectFragments(ShapeStyle4 a, int b)
        {
            List<IShapeLayer> list = new List<IShapeLayer>();
            ITreeNode child;
            // Drains the owner's children through NextChild until it returns null, giving each one
            // a fresh style with its line kind, opacity and paint copied from a.
            while ((child = owner.NextChild()) != null)
            {
                ShapeStyle4 b2 = new ShapeStyle4(0, a);
                b2.SetLineKind(a.GetLineKind());
                b2.SetOpacity(a.GetOpacity());
                b2.SetPaint(a.GetPaint());

                List<IShapeLayer> list2 = null;
                // Locked children are not collected. A SkippedNode's layers are collected but then
                // discarded.
                bool flag = child is SkippedNode;
                if (!child.IsLocked())
                {
                    list2 = child.CollectNodes(b2, b);
                }

                if (list2 != null && !flag)
                {
                    owner.AppendLayers(list2, list);
                }
            }

            EditResolver.MergeEdits(list);
            // Locking the owner after collection makes HasNoPendingWork return false from then on.
            owner.SetLocked(true);
            return list;
        }

        protected override int GetKind()
        {
            return kind;
        }

        protected override bool HasNoPendingWork()
        {
            return !owner.IsLocked();
        }

        protected override void Attach(IValueCell<AnnotationEntry> a, ShapeStyle4 b)
        {
            ChainBuilder.LinkSegments(owner, a, b);
        }

        protected override void ProcessSegment(Pager a, int b, WriteContext c, WriteContext d)
        {
            // Only when b is above 1 does the pass add the pager position minus the measured
            // offset of the first range's start. It then resets the pager and attaches it in every
            // case.
            if (b > 1)
            {
                RangeInfo range = (RangeInfo) a.GetRanges()[0];
                int b2 = SegmentHelper.MeasureOffset(d, d.Origin, range.GetStart());
                breakCount += a.Position - b2;
            }

            a.Reset();
            Attach(a, 1, c, d);
        }

        protected override void OnItemEnd(Pager a, RangeInfo b)
        {
        }

        protected override ITreeNode GetNextFlow()
        {
            return null;
        }

        internal sealed class FirstBreakRecorder : IPixelWriter
        {
            private RuleAction.FlowPass pass;

            internal FirstBreakRecorder(RuleAction.FlowPass a)
            {
                pass = a;
            }

            public void WriteRun(int a, int b, ElementBase4 c)
            {
                // Only the first run that finds breakCount at 0 sets it. A run with b of 0 leaves
                // it 0, so a later run can still set it.
                if (pass.breakCount == 0)
                {
                    pass.breakCount = b;
                }
            }
        }
    }
}
