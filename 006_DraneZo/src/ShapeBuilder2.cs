/// <summary>
/// Appends path items to a drawing context that all methods share, reached through
/// factory.GetForms().GetContext(), and keeps the context's current position up to date. The
/// relative methods add their offsets to the stored position, and AddAbsoluteNode replaces it, so
/// each result depends on the calls made before it on the same context. Each new position is mapped
/// through the context options' Transform before the item is built. The item is then added to the
/// end of the store's list, which AddClosingSegment later scans from the newest item back.
/// </summary>
internal sealed class ShapeBuilder2
{
    public static Extent2 AddRelativePoint(IDocumentPartFactory factory, double dx, double dy)
    {
        ContextHolder6 context = factory.GetForms().GetContext();
        DoublePair2 current = context.GetState();
        // The state is updated before Transform runs, so the untransformed position is what later
        // relative calls build on, while only the transformed copy goes into the store.
        context.SetState(new DoublePair2(current.GetPrimary() + dx, current.GetSecondary() + dy));
        double x, y;
        context.GetOptions().Transform(context.GetState().GetPrimary(), context.GetState().GetSecondary(), out x, out y);
        Extent2 point = new Extent2(x, y);
        context.GetStore().GetItems().Add(point);
        return point;
    }

    public static DoublePair AddAbsoluteNode(IDocumentPartFactory factory, double px, double py)
    {
        ContextHolder6 context = factory.GetForms().GetContext();
        // Replaces the current position outright. Later relative calls start from (px, py), not
        // from any earlier position.
        context.SetState(new DoublePair2(px, py));
        double x, y;
        context.GetOptions().Transform(context.GetState().GetPrimary(), context.GetState().GetSecondary(), out x, out y);
        DoublePair node = new DoublePair(x, y);
        context.GetStore().GetItems().Add(node);
        return node;
    }

    public static DoublePair AddRelativeNode(IDocumentPartFactory factory, double dx, double dy)
    {
        ContextHolder6 context = factory.GetForms().GetContext();
        DoublePair2 current = context.GetState();
        context.SetState(new DoublePair2(current.GetPrimary() + dx, current.GetSecondary() + dy));
        double x, y;
        context.GetOptions().Transform(context.GetState().GetPrimary(), context.GetState().GetSecondary(), out x, out y);
        DoublePair node = new DoublePair(x, y);
        context.GetStore().GetItems().Add(node);
        return node;
    }

    public static BoundingBox3D AddCurve(IDocumentPartFactory factory, double dx1, double dy1, double dx2, double dy2, double dx3, double dy3)
    {
        ContextHolder6 context = factory.GetForms().GetContext();
        // Each control offset is measured from the previous point, not from the start. From state
        // (10, 10) with offsets (1, 0), (2, 0) and (3, 0), the points are (11, 10), (13, 10) and
        // (16, 10).
        double firstX = context.GetState().GetPrimary() + dx1;
        double firstY = context.GetState().GetSecondary() + dy1;
        double secondX = firstX + dx2;
        double secondY = firstY + dy2;
        double endX = secondX + dx3;
        double endY = secondY + dy3;
        // Only the end point becomes the new current position. The two control points are not kept
        // in the state.
        context.SetState(new DoublePair2(endX, endY));
        double x1, y1;
        context.GetOptions().Transform(firstX, firstY, out x1, out y1);
        double x2, y2;
        context.GetOptions().Transform(secondX, secondY, out x2, out y2);
        double x3, y3;
        context.GetOptions().Transform(endX, endY, out x3, out y3);
        BoundingBox3D curve = new BoundingBox3D(x1, y1, x2, y2, x3, y3);
        context.GetStore().GetItems().Add(curve);
        return curve;
    }

    internal static SizeValue AddClosingSegment(IDocumentPartFactory factory)
    {
        ContextHolder6 context = factory.GetForms().GetContext();
        SizeValue closing = null;
        // Walks backwards so that the newest Extent2 in the list is the one that is matched.
        for (int index = context.GetStore().GetItems().Count - 1; index >= 0; index--)
        {
            if (context.GetStore().GetItems()[index] is Extent2 start)
            {
                // Copies the width and height of that Extent2 into a new item added at the end of
                // the list. The current position in the state is not changed.
                closing = new SizeValue(start.GetWidth(), start.GetHeight());
                context.GetStore().GetItems().Add(closing);
                break;
            }
        }

        // Returns null, and adds nothing, when the list is empty or holds no Extent2.
        return closing;
    }
}
