/*
 * Group of aqo children that renders with its content handed to the canvas, and measures itself
 * from its children's rectangles. Execute wraps base rendering between two canvas calls.
 * MeasureSize unions the rectangles from aon.akxr, then widens the result using a dvr element
 * found inside the first nck child. DelegateCache keeps those lambdas as reusable static
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

internal sealed class MeasuredGroup : ieq
{
    public MeasuredGroup(IGraphicsContext graphics, ElementQuery content)
        : base(null)
    {
        this.SetContent(content);
        this.graphics = graphics;
    }

    public ElementQuery GetContent()
    {
        return this.content;
    }

    private void SetContent(ElementQuery value)
    {
        this.content = value;
    }

    public override void Execute(IRenderSurface surface, CancellationToken cancellationToken)
    {
        try
        {
            // The finally block makes the closing canvas call even when base.Execute throws, so
            // the two canvas calls stay paired.
            surface.GetCanvas().__n236d5f66da27dc0a62b9fc7b(this.GetContent());
            base.Execute(surface, cancellationToken);
        }
        finally
        {
            surface.GetCanvas().__n18deccb3208f8f020b061ee8();
        }
    }

    public override aqo Clone()
    {
        // The clone shares the same graphics and content objects rather than copying them.
        return new MeasuredGroup(this.graphics, this.GetContent());
    }

    public SizeF MeasureSize(jnd context, jnd available)
    {
        Dictionary<aqo, RectangleF>.ValueCollection values = aon.akxr(this.graphics, this, (float)available.cwoy().dzvx(aapd.gtcz)).Values;
        RectangleF empty = RectangleF.Empty;
        Func<RectangleF, RectangleF, RectangleF> func;
        if ((func = MeasuredGroup.DelegateCache.UnionFunc) == null)
        {
            func = (MeasuredGroup.DelegateCache.UnionFunc = new Func<RectangleF, RectangleF, RectangleF>(MeasuredGroup.DelegateCache.Instance.UnionRects));
        }
        // Seeding with RectangleF.Empty pulls the union to the origin, so Right and Bottom measure
        // from (0,0). For example, (10,10,20,5) and (5,30,10,10) give 30 by 40, and an empty set
        // gives 0 by 0.
        RectangleF bounds = Enumerable.Aggregate(values, empty, func);
        float width = bounds.Right;
        float height = bounds.Bottom;
        Func<aqo, bool> func2;
        if ((func2 = MeasuredGroup.DelegateCache.NckPredicate) == null)
        {
            func2 = (MeasuredGroup.DelegateCache.NckPredicate = new Func<aqo, bool>(MeasuredGroup.DelegateCache.Instance.IsNck));
        }
        // First throws if no child is an nck. The dvr search looks only inside that first nck, and
        // a miss leaves the union size unchanged.
        aqo child = Enumerable.FirstOrDefault((IEnumerable<aqo>)(Enumerable.First<aqo>(this, func2) as nck), MeasuredGroup.DelegateCache.DvrPredicate ?? (MeasuredGroup.DelegateCache.DvrPredicate = new Func<aqo, bool>(MeasuredGroup.DelegateCache.Instance.IsDvr)));
        bool found = child != null;
        if (found)
        {
            dvr element = child.__n2e49c7780d329581579d384b() as dvr;
            eba measurer = new eba(this.graphics, context, (ElementNode)element);
            width = Math.Max(width, (float)measurer.__n5aaf5d7e13ed2ed3151f2920().__n0192f416740e60cf9dc25b53().dzvx(aapd.gtcz));
            height = Math.Max(height, (float)measurer.__n5aaf5d7e13ed2ed3151f2920().__n231b9acd42c14799b2d3b567().dzvx(aapd.gtcz));
        }
        return new SizeF(width, height);
    }

    private readonly IGraphicsContext graphics;

    private ElementQuery content;

    [Serializable]
    private sealed class DelegateCache
    {
        internal RectangleF UnionRects(RectangleF first, RectangleF second)
        {
            return RectangleF.Union(first, second);
        }

        internal bool IsNck(aqo item)
        {
            return item is nck;
        }

        internal bool IsDvr(aqo item)
        {
            return item.__n2e49c7780d329581579d384b() is dvr;
        }

        public static Func<RectangleF, RectangleF, RectangleF> UnionFunc;

        public static Func<aqo, bool> NckPredicate;

        public static Func<aqo, bool> DvrPredicate;

        public static readonly MeasuredGroup.DelegateCache Instance = new MeasuredGroup.DelegateCache();
    }
}
