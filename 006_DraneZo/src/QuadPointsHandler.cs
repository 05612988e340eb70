/*
 * Serializes QuadElement nodes: writing stores an element reference and four points under fixed
 * keys, and reading recovers them under the same keys. A missing reference makes reading return
 * null. A missing point yields an element built from the reference alone.
 */
using System.Drawing;

internal sealed class QuadPointsHandler : ElementHandler
{
    protected override string GetTypeName()
    {
        return StringTable.amnu(-293058918);
    }

    public override bool CanHandle(ElementNode a)
    {
        return a is QuadElement;
    }

    protected override void WriteProperties(ElementNode a, ElementSerializer b)
    {
        // Relies on CanHandle accepting the node first; for any other type c is null and the next
        // line throws NullReferenceException.
        QuadElement c = a as QuadElement;

        b.aqlw().cpzc(StringTable.amnu(-293058897), c.gepq());
        b.aqlw().cpyz(StringTable.amnu(-293414549), c.gepo().cojo());
        b.aqlw().cpyz(StringTable.amnu(-292727828), c.gepo().cojq());
        b.aqlw().cpyz(StringTable.amnu(-292727816), c.gepo().cojs());
        b.aqlw().cpyz(StringTable.amnu(-293414540), c.gepo().coju());
    }

    protected override ElementNode ReadElement(ElementReader a)
    {
        ElementRef b;
        if (a.gjlm(StringTable.amnu(-293058897), out b))
        {
            PointF c, d, e, f;
            // The && chain stops at the first missing point, so a partial set of points is
            // discarded.
            if (a.gjlq(StringTable.amnu(-293414549), out c)
                && a.gjlq(StringTable.amnu(-292727828), out d)
                && a.gjlq(StringTable.amnu(-292727816), out e)
                && a.gjlq(StringTable.amnu(-293414540), out f))
            {
                // The three-point constructor gets empty points, and then all four corners are set
                // one by one through the setters.
                var g = new QuadPoints(PointF.Empty, PointF.Empty, PointF.Empty);
                g.cojp(c);
                g.cojr(d);
                g.cojt(e);
                g.cojv(f);
                return new QuadElement(g, b);
            }

            return new QuadElement(b);
        }

        return null;
    }
}
