/*
 * Lays out a document's rows to measure the space they take, and draws the collection with the
 * document handed to the session first. Draw wraps the base drawing between two calls on
 * session.Source(). The second call is in a finally block, so it runs even when drawing throws.
 * MeasureSize unions the row rectangles from LineLayouter. If a ShapeElement5 child holds a
 * Document7, it widens the result to that nested document's surface.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;

/// <summary>
/// Draws a document's content and measures the size it takes up.
/// </summary>
internal sealed class BoundsMeasurer : ItemCollection16
{
    private readonly IGraphicsContext graphics;
    private DomDocument document;

    public BoundsMeasurer(IGraphicsContext graphics, DomDocument document) : base(null)
    {
        SetDocument(document);
        this.graphics = graphics;
    }

    internal DomDocument GetContent()
    {
        return document;
    }

    private void SetDocument(DomDocument value)
    {
        document = value;
    }

    public override void Draw(IResourceSession session, CancellationToken cancellationToken)
    {
        try
        {
            session.Source().__ne944fd3f26fa3565be26a376(GetContent());
            base.Draw(session, cancellationToken);
        }
        finally
        {
            session.Source().__n1b5aa5cfe44d5ed664c26556();
        }
    }

    public override FilterNode Clone()
    {
        return new BoundsMeasurer(graphics, GetContent());
    }

    public SizeF MeasureSize(TrimmedBounds available, TrimmedBounds maximum)
    {
        var rowBounds = LineLayouter.ComputeRowBounds(graphics, this, (float)maximum.GetMaxCorner().bbms(TagKind.Option15), null).Values;
        // Seeding with RectangleF.Empty keeps the origin in the union, so Right and Bottom are
        // measured from zero: rows (0,0,50,12) and (0,12,80,12) give 80 by 24, and no rows give 0
        // by 0.
        RectangleF bounds = rowBounds.Aggregate(RectangleF.Empty, (first, second) => RectangleF.Union(first, second));
        float width = bounds.Right;
        float height = bounds.Bottom;

        // First, unlike FirstOrDefault, throws when no child is a ShapeElement5; only the nested
        // Document7 lookup may come back empty.
        FilterNode documentNode = (this.First(node => node is ShapeElement5) as ShapeElement5)
            .FirstOrDefault(node => node.GetContext() is Document7);
        if (documentNode != null)
        {
            Document7 nestedDocument = documentNode.GetContext() as Document7;
            ImageElement4 image = new ImageElement4(graphics, available, (Element6)nestedDocument);
            width = Math.Max(width, (float)image.GetSurface().__n369fe395814d45047ff539cc().bbms(TagKind.Option15));
            height = Math.Max(height, (float)image.GetSurface().__ncc02530504502cde4ea37be1().bbms(TagKind.Option15));
        }

        return new SizeF(width, height);
    }
}
