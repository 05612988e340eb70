/*
 * Renders one page. It opens a page sized from the view box, clips to the area inside the margins,
 * and appends the offset transform. It then translates by the left and top margins, draws the base
 * content, unwinds both saved states and closes the page. GetBounds reports the same size shifted
 * by the offset. A PageLayout2 can supply the page size and the margins, and Clone carries the
 * view box, document and margins.
 */
using System.Threading;
using System.Drawing;

internal sealed partial class ShapeElement5 : ItemCollection16
{
    private LineSegment2 viewBox;

    /// <summary>
    /// May be null, in which case Draw applies no clip and no margin translation.
    /// </summary>
    private ProfileSet margins;

    private IPathBuilder4 offset;

    private DomDocument document;

    private IGraphicsFactory graphicsFactory;

    public ShapeElement5(PageLayout2 a, DomDocument b) : this(a.GetPageSize(), b)
    {
        margins = a.GetMargins();
    }

    internal LineSegment2 GetViewBox()
    {
        return viewBox;
    }

    internal void SetViewBox(LineSegment2 a)
    {
        viewBox = a;
    }

    public override RectangleF GetBounds()
    {
        // The width is read from the view box's End and the height from its Start.
        var rect = new RectangleF(
            0f,
            0f,
            (float) GetViewBox().End().ConvertTo(TagKind.Option14),
            (float) GetViewBox().Start().ConvertTo(TagKind.Option14));
        // X moves by the offset's radius and Y by minus its angle.
        rect.X += offset.GetRadius();
        rect.Y -= offset.GetAngle();
        return rect;
    }

    internal IPathBuilder4 GetOffset()
    {
        return offset;
    }

    internal void SetOffset(IPathBuilder4 a)
    {
        offset = a;
    }

    public override void Draw(IResourceSession a, CancellationToken b)
    {
        // Cancellation is checked only here, before any page is begun.
        b.ThrowIfCancellationRequested();
        float num3 = (float) GetViewBox().End().ConvertTo(TagKind.Option14);
        float num4 = (float) GetViewBox().Start().ConvertTo(TagKind.Option14);
        a.Source().BeginPage(new SizeF(num3, num4));
        a.Source().SaveState();
        var num5 = 0f;
        var num6 = 0f;
        // Empty margin parts count as 0. Primary is the top (y) and quaternary the left (x)
        // offset, and these two drive the later translation.
        if (margins != null)
        {
            num5 = (margins.GetPrimary().IsEmpty() ? 0f : ((float) margins.GetPrimary().GetValue().ConvertTo(TagKind.Option14)));
            num6 = (margins.GetQuaternary().IsEmpty() ? 0f : ((float) margins.GetQuaternary().GetValue().ConvertTo(TagKind.Option14)));
            var num7 = margins.GetSecondary().IsEmpty() ? 0f : ((float) margins.GetSecondary().GetValue().ConvertTo(TagKind.Option14));
            var num8 = margins.GetTertiary().IsEmpty() ? 0f : ((float) margins.GetTertiary().GetValue().ConvertTo(TagKind.Option14));
            if (num5 != 0f || num6 != 0f || num7 != 0f || num8 != 0f)
            {
                // Example: a 600×800 page with margins top 10, left 20, secondary 30, tertiary 40
                // clips to the rectangle (20, 10, 550, 750).
                num3 -= num6 + num7;
                num4 -= num5 + num8;
                a.Source()
                    .AddRectangle(
                        new RectangleF(num6, num5, num3, num4));
                a.Source().Clip(FillRule3.NonZero);
            }
        }

        a.Source().GetTransform().Append(offset);
        // The second save nests inside the first; the two RestoreState calls below undo the
        // translation, offset and clip in that order before EndPage.
        a.Source().SaveState();
        // Moves content so its origin sits at the top-left margin corner; skipped when both are 0.
        if (num6 != 0f || num5 != 0f)
        {
            a.Source()
                .GetTransform().Append(
                    graphicsFactory.SetMatrix(
                        1f,
                        0f,
                        0f,
                        1f,
                        num6,
                        num5));
        }

        base.Draw(a, b);
        a.Source().RestoreState();
        a.Source().RestoreState();
        using (DisposableFactories.ObjectScopes.CreateObjectScope(
                   document,
                   a.Source()))
        {
        }

        a.Source().EndPage();
    }

    public override FilterNode Clone()
    {
        var num = new ShapeElement5(GetViewBox(), document);
        var num2 = num;
        var profileSet = margins;
        num2.margins = profileSet;
        var result = num;
        return result;
    }
}
