/*
 * Lays out a container's children inside one ItemLayout render context and merges graphics-state
 * lists around separator nodes. The render method creates the context through EnsureContext and
 * drains the cursor into a queue of nodes that belong to another parent or are markers. It then
 * renders each queued child with options derived from the caller's, writes the context out with
 * the recorded start and end vectors, and clears it. Border and caption styles come from the root,
 * which is cqwf cast to TableStateTracker.
 */
using System.Collections.Generic;

internal sealed class ContainerNode6 : ContentElement, ITagBinder
{
    /// <summary>
    /// Set only between EnsureContext and the end of the render method, or until ClearCache runs;
    /// while it is null, AttachChild drops boxes.
    /// </summary>
    internal ItemLayout renderContext;

    private PlotRenderer plotRenderer;

    private ChartBarPanel chartPanel;

    /// <summary>
    /// These four flags are set only by MarkStartEmpty and MarkEndEmpty when they get a null
    /// vector, with one flag per side.
    /// </summary>
    private bool startEmptyAtStart;

    private bool startEmptyAtEnd;

    private bool endEmptyAtStart;

    private bool endEmptyAtEnd;

    /// <summary>
    /// Recorded per side by __n8d7dcabe94c693995f244b1a and handed to CacheWriter.fhto with the
    /// context once rendering finishes.
    /// </summary>
    private IntVector3 startVector;

    private IntVector3 endVector;

    /// <summary>
    /// The cast throws InvalidCastException if cqwf is not a TableStateTracker, and the border and
    /// caption getters below rely on it.
    /// </summary>
    public TableStateTracker GetRoot()
    {
        return (TableStateTracker)cqwf;
    }

    public override void __n700a670e724e2ecba4553b61()
    {
    }

    private StatusDescriptor CreateStatus()
    {
        return new StatusDescriptor(0, Resolve(new NodeBase6(this)), true);
    }

    internal override int ComputeExtent()
    {
        // Starts at 9 unless cqwf reports columns through IDimensions; if a chart panel exists,
        // the result is whichever of the two values HigherPriority returns.
        int num = 9;
        if (cqwf is IDimensions)
        {
            num = ((IDimensions)cqwf).GetColumns();
        }
        ContentElement panel = chartPanel;
        if (panel != null)
        {
            num = PriorityResolver.HigherPriority(num, panel.ComputeExtent());
        }
        return num;
    }

    /// <summary>
    /// An empty target simply takes all additions. Otherwise line-height shift adjustment prepends
    /// and flow source list appends, keeping separators at the outer edge, and any other property
    /// id leaves target unchanged. chartPanel must be set whenever a separator is rebuilt.
    /// </summary>
    private void MergeStates(List<IGraphicsState2> target, List<IGraphicsState2> additions, int propertyId)
    {
        if (target.Count == 0)
        {
            ListExtensions2.AppendAll(target, additions);
            return;
        }
        switch ((PropertyId)propertyId)
        {
            case PropertyId.PR_LINE_HEIGHT_SHIFT_ADJUSTMENT:
                // A leading separator is replaced by a fresh Start separator, followed by a status
                // and then the additions. For example, [S, a] with [x] becomes [S', status, x, a].
                if (target[0] is SeparatorNode)
                {
                    target.RemoveAt(0);
                    target.Insert(0, CreateSeparator(chartPanel.GetSideHandle(Position3.Start), Position3.Start));
                    target.InsertRange(1, additions);
                    target.Insert(1, CreateStatus());
                }
                else
                {
                    target.InsertRange(0, additions);
                }
                break;
            case PropertyId.FO_FLOW_SOURCE_LIST:
                // With a trailing separator, the additions go before it, the old separator is
                // removed, and a status and a fresh Center separator are appended. For example,
                // [a, S] with [x] becomes [a, x, status, S'].
                if (target[target.Count - 1] is SeparatorNode)
                {
                    target.InsertRange(target.Count - 1, additions);
                    target.RemoveAt(target.Count - 1);
                    target.Add(CreateStatus());
                    target.Add(CreateSeparator(chartPanel.GetSideHandle(Position3.Center), Position3.Center));
                }
                else if (target[target.Count - 1] is OperatorRange)
                {
                    // This is the same rebuild, but a trailing OperatorRange stays last. For
                    // example, [a, S, R] with [x] becomes [a, x, status, S', R].
                    if (target.Count > 1 && target[target.Count - 2] is SeparatorNode)
                    {
                        target.InsertRange(target.Count - 2, additions);
                        target.RemoveAt(target.Count - 2);
                        target.Insert(target.Count - 1, CreateStatus());
                        target.Insert(target.Count - 1, CreateSeparator(chartPanel.GetSideHandle(Position3.Center), Position3.Center));
                    }
                    else
                    {
                        // With no separator, the additions go just before the trailing
                        // OperatorRange.
                        target.InsertRange(target.Count - 1, additions);
                    }
                }
                else
                {
                    ListExtensions2.AppendAll(target, additions);
                }
                break;
        }
    }

    protected SeparatorNode CreateSeparator(DualSurfaceState surface, Position3 side)
    {
        return new SeparatorNode(__n26cdb3c1e2429a3a7b75b116(), surface, side, true, false, this);
    }

    public override void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        // Ensures a context exists before any child renders, so AttachChild has an ItemLayout to
        // append to.
        EnsureContext(null);
        // Only a positive column width is applied, uniformly through ainq.
        if (options.GetColumnWidth() > 0)
        {
            ainq(0.0, IntVector3.CreateUniform(options.GetColumnWidth()));
        }
        ILayoutNode2 lastParent = null;
        RenderOptions6 childOptions = new RenderOptions6(0, options);
        childOptions.SetOffset(options.GetOffset());
        if (options.GetRowHeight() > 0)
        {
            childOptions.SetRowHeight(options.GetRowHeight());
        }
        List<NodeBase6> list = new List<NodeBase6>();
        NodeBase6 first = null;
        NodeBase6 last = null;
        // first and last track nodes with a non-negative index, and a NestedNode is replaced by
        // its next node. Only foreign-parented nodes or markers are queued, and lastParent ends as
        // the parent of the last queued node.
        while (cursor.__ndbd22bb0a490819411233f26())
        {
            NodeBase6 current = cursor.__nfecb5d066f4d3259369bb492();
            if (current.GetIndex() >= 0)
            {
                if (first == null)
                {
                    first = current;
                }
                last = current;
            }
            NodeBase6 node = current;
            if (current is NestedNode)
            {
                node = current.GetNext();
            }
            if (node != null && (node.GetParent() != this || node is MarkerNode))
            {
                list.Add(node);
                lastParent = node.GetParent();
            }
        }
        __n5144acd622a948a66c14ea7c();
        // cvcj is called with true before the child pass and with false after it, using the same
        // first and last values both times.
        cvcj(true, cvce(first), cvcf(last));
        // The same deferred cursor over the queue is passed to every child, and the loop ends when
        // GetValue returns null.
        DeferredValue<NodeBase6> deferred = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(list));
        ILayoutNode2 child;
        while ((child = deferred.GetValue()) != null)
        {
            // Flag 128 is recomputed for each child and is set only when the caller's options are
            // underlined and the child is lastParent.
            childOptions.SetFlag(128, options.IsUnderlined() && child == lastParent);
            childOptions.SetParseMode(options.GetParseMode());
            child.__n9cafc85f3995a260e5d88d6d(deferred, childOptions);
        }
        cvcj(false, cvce(first), cvcf(last));
        CacheWriter.fhto(renderContext, options.GetOffset(), startVector, endVector);
        __ndc89de43a53a37c187266b8f();
        // Clearing the context here makes the next render build a fresh ItemLayout.
        renderContext = null;
        cvcl(last);
    }

    /// <summary>
    /// Ignores box, creates the ItemLayout once with its width, registers it, and returns the same
    /// instance on repeated calls.
    /// </summary>
    public override LayoutBox7 EnsureContext(LayoutBox7 box)
    {
        if (renderContext == null)
        {
            renderContext = new ItemLayout();
            renderContext.SetWidth(__nf78588290f0cefe958850afb());
            cvbf.__n0ff354f30d1099c00519f3ce(renderContext);
            ainp(renderContext);
        }
        return renderContext;
    }

    public override void AttachChild(LayoutBox7 box)
    {
        if (renderContext != null)
        {
            // The box must be an ItemLayout, or the cast throws.
            renderContext.Append2((ItemLayout)box);
        }
    }

    public override int ComputeOffset(int value, OperandBase operand)
    {
        return 0;
    }

    public override void ApplyFormat(Segment segment)
    {
    }

    public override Node6 GetStartBorder()
    {
        return GetRoot().GetTableStyle();
    }

    public override Node6 GetEndBorder()
    {
        return GetRoot().GetColumnStyle();
    }

    public override Node6 __nd1e04b031534f0f8eadc9e77()
    {
        return GetRoot().GetCaptionStyle();
    }

    public void __n8d7dcabe94c693995f244b1a(Position3 side, IntVector3 vector)
    {
        // Any side other than Start is stored as the end vector.
        if (Position3.Start == side)
        {
            startVector = vector;
        }
        else
        {
            endVector = vector;
        }
    }

    public void MarkStartEmpty(Position3 side, IntVector3 vector)
    {
        // A non-null vector changes nothing, and once a flag is set it stays set.
        if (vector == null)
        {
            if (Position3.Start == side)
            {
                startEmptyAtStart = true;
            }
            else
            {
                startEmptyAtEnd = true;
            }
        }
    }

    public void MarkEndEmpty(Position3 side, IntVector3 vector)
    {
        if (vector == null)
        {
            if (Position3.Start == side)
            {
                endEmptyAtStart = true;
            }
            else
            {
                endEmptyAtEnd = true;
            }
        }
    }

    public override void ClearCache()
    {
        base.ClearCache();
        renderContext = null;
    }
}
