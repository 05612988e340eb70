/// <summary>
/// Describes a label laid out from a document context. A run opens a canvas scope for the source
/// node around the base run. MeasureLabel measures the union of the label's rectangles and widens
/// that size to any nested svg element's width and height.
/// </summary>
internal sealed class LabelLayout : ign
{
    public LabelLayout(IGraphicsContext2 a, DocumentContext b)
        : base(null)
    {
        SetSourceNode(b);
        graphicsContext = a;
    }

    internal DocumentContext GetSourceNode()
    {
        return sourceNode;
    }

    private void SetSourceNode(DocumentContext a)
    {
        sourceNode = a;
    }

    public override void RunWithScope(IRenderingSession a, System.Threading.CancellationToken b)
    {
        try
        {
            // The closing canvas call sits in finally, so the scope is closed even when the base
            // run throws or is cancelled.
            a.GetCanvas().__n99875c88d087bfddd430ee27(this.GetSourceNode());
            base.RunWithScope(a, b);
        }
        finally
        {
            a.GetCanvas().__nfea8e18d0146ec296a91d26f();
        }
    }

    public override IRecord Clone()
    {
        // The clone shares the graphics context and source node with this record.
        return new LabelLayout(graphicsContext, this.GetSourceNode());
    }

    public System.Drawing.SizeF MeasureLabel(IRenderOptions a, IRenderOptions b)
    {
        // Union does not skip an empty rectangle, so seeding with Empty keeps the origin inside
        // the result. With no rectangles, the size is 0 by 0.
        System.Drawing.RectangleF empty = System.Drawing.RectangleF.Empty;
        System.Func<System.Drawing.RectangleF, System.Drawing.RectangleF, System.Drawing.RectangleF> func;
        // Builds the delegate on first use and keeps it in a static field for later calls.
        if ((func = LabelLayout.DelegateCache.UnionCache) == null)
        {
            func = (LabelLayout.DelegateCache.UnionCache = new System.Func<System.Drawing.RectangleF, System.Drawing.RectangleF, System.Drawing.RectangleF>(LabelLayout.DelegateCache.Instance.UnionRectangles));
        }
        System.Drawing.RectangleF rectangleF = System.Linq.Enumerable.Aggregate<System.Drawing.RectangleF, System.Drawing.RectangleF>(eqq.bjkg(graphicsContext, this, (float)b.gsvw().ckui(Unit.fjbe), null).Values, empty, func);
        System.Func<IRecord, bool> func2;
        if ((func2 = LabelLayout.DelegateCache.KgwFilter) == null)
        {
            func2 = (LabelLayout.DelegateCache.KgwFilter = new System.Func<IRecord, bool>(delegate(IRecord node)
            {
                return node is kgw;
            }));
        }
        // First throws if this record holds no kgw item. Inside that item, the first record whose
        // element is an SvgSvgElement is picked, or null if there is none.
        IRecord record = System.Linq.Enumerable.FirstOrDefault<IRecord>((System.Collections.Generic.IEnumerable<IRecord>)((kgw)System.Linq.Enumerable.First<IRecord>(this, func2)), new System.Func<IRecord, bool>(delegate(IRecord node)
        {
            return node.__n6bec40015defe97b261752b5() is SvgSvgElement;
        }));
        // Right and Bottom are used as width and height, so the size is measured from the origin.
        float num = rectangleF.Right;
        float num2 = rectangleF.Bottom;
        if (record != null)
        {
            SvgSvgElement svg = record.__n6bec40015defe97b261752b5() as SvgSvgElement;
            tbo tbo = new tbo(graphicsContext, a, (Element6)svg);
            // Each dimension keeps the larger of the rectangle's extent and the svg's own measure,
            // in the same unit.
            num = System.Math.Max(num, (float)tbo.__n7b948610bab4466b0d449a15().__n82ebfe51149e986c07e88cc6().ckui(Unit.fjbe));
            num2 = System.Math.Max(num2, (float)tbo.__n7b948610bab4466b0d449a15().__n075407b7edde781406566adf().ckui(Unit.fjbe));
        }
        return new System.Drawing.SizeF(num, num2);
    }

    private readonly IGraphicsContext2 graphicsContext;

    private DocumentContext sourceNode;

    /// <summary>
    /// Holds the delegates that MeasureLabel creates once and shares across instances.
    /// </summary>
    [global::System.Serializable]
    private sealed class DelegateCache
    {
        internal System.Drawing.RectangleF UnionRectangles(System.Drawing.RectangleF a, System.Drawing.RectangleF b)
        {
            return System.Drawing.RectangleF.Union(a, b);
        }

        public static System.Func<System.Drawing.RectangleF, System.Drawing.RectangleF, System.Drawing.RectangleF> UnionCache;

        public static System.Func<IRecord, bool> KgwFilter;

        public static System.Func<IRecord, bool> BbrFilter;

        public static readonly LabelLayout.DelegateCache Instance = new LabelLayout.DelegateCache();
    }
}
