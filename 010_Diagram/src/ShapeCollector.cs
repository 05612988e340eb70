/*
 * Builds one ItemInfo for each top-level shape on a page and appends it to the context's style
 * collection. Each item gets an id, a display name, its hyperlinks, and bounds that cover the
 * shape and all its descendants. The bounds come from transforming each shape's four corners
 * through its own transform, its ancestors' transforms and the context glyph transform, then
 * taking the bounding rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Diagram;

internal sealed class ShapeCollector : ShapeGeometryBase

{
    private Page page;
    private ShapeContext context;
    public ShapeCollector(Page page, ShapeContext context)
    {
        this.page = page;
        this.context = context;
    }


    public override void Reset()
    {
        // Only direct shapes of the page get entries; nested shapes widen their parent's bounds
        // but get no item of their own.
        foreach (Shape shape in page.Shapes)
        {
            ItemInfo info;
            string id = string.Format(StringTable.GetString2(-231276857), shape.ID);
            string name = GetShapeName(shape);
            SizeAndOffset bounds = GetShapeBounds(shape);
            info = new ItemInfo(id, name, bounds, shape.UniqueID);
            AddHyperlinks(shape, info);
            AddDetails(shape, info);
            context.Style().AddAndGetIndex(info);
        }
    }

    private string GetShapeName(Shape shape)
    {
        // The default name is built from a constant and the ID; a non-empty NameU replaces it, and
        // otherwise the master's NameU is formatted with the ID.
        string name = string.Format(StringTable.GetString2(-231348330), StringTable.GetString2(-231364745), shape.ID);
        if (shape.NameU != string.Empty)
        {
            name = shape.NameU;
        }
        else if (shape.MasterShape != null && (shape.Master).NameU != null)
        {
            name = string.Format(StringTable.GetString2(-231348330), (shape.Master).NameU, shape.ID);
        }

        return name;
    }

    private SizeAndOffset GetShapeBounds(Shape shape)
    {
        PointCollection corners = new PointCollection();
        TransformMatrix transform = context.Glyph().ioy();
        CollectCorners(shape, corners, transform);
        RectangleF rectangle = GetArcBounds(corners);
        // Position is truncated to int and size cast to uint, so a rectangle at X 3.7 starts at 3.
        SizeAndOffset result = new SizeAndOffset((int)rectangle.X, (int)rectangle.Y, (uint)rectangle.Width, (uint)rectangle.Height);
        return result;
    }

    /// <summary>
    /// Adds the shape's transformed corner polyline to path, then recurses into child shapes.
    /// </summary>
    private void AddShapeOutline(Shape shape, GraphicsPath path)
    {
        TransformMatrix transform;
        PointF[] points;
        TransformMatrix parent = context.Glyph().ioy();
        transform = BuildTransform(shape.XForm);
        transform.yme(parent, MatrixOrder.Append);
        points = GetCornerPoints(shape.XForm);
        transform.yme(points);
        path.AddLines(points);
        foreach (Shape childShape in shape.Shapes)
        {
            AddShapeOutline(childShape, path);
        }
    }

    /// <summary>
    /// The local transform is composed with parent by appending, so local coordinates are
    /// transformed first and the parent's transform after. The composed matrix is passed down, so
    /// grandchildren inherit every ancestor's transform.
    /// </summary>
    private void CollectCorners(Shape shape, PointCollection collection, TransformMatrix parent)
    {
        PointF[] points;
        TransformMatrix transform = BuildTransform(shape.XForm);
        if (parent != (TransformMatrix)null)
        {
            transform.yme(parent, MatrixOrder.Append);
        }

        // Corners (0,0), (w,0), (w,h), (0,h) in the shape's local space, taken from the XForm
        // width and height.
        points = new PointF[4];
        points[0] = new PointF(0f, 0f);
        points[1] = new PointF(((float)(shape.XForm.Width).Value), 0f);
        points[2] = new PointF(((float)(shape.XForm.Width).Value), ((float)(shape.XForm.Height).Value));
        points[3] = new PointF(0f, ((float)(shape.XForm.Height).Value));
        PointF[] corners = points;
        transform.yme(corners);
        collection.AddRange(corners);
        foreach (Shape childShape in shape.Shapes)
        {
            CollectCorners(childShape, collection, transform);
        }
    }

    private void AddHyperlinks(Shape shape, ItemInfo info)
    {
        // Link numbers start at the shape ID and rise by one per hyperlink, so a shape with ID 5
        // and three hyperlinks gives titles built from 5, 6 and 7.
        long linkId = shape.ID;
        DocumentProperties3 link;
        foreach (Hyperlink hyperlink in shape.Hyperlinks)
        {
            link = new DocumentProperties3();
            link.SetTitle(string.Format(StringTable.GetString2(-231276838), linkId));
            link.SetSubject((hyperlink.Address).Value);
            link.SetComments((hyperlink.SubAddress).Value);
            link.SetKeywords((hyperlink.Description).Value);
            link.SetFlag((hyperlink.Default).Value);
            // Default hyperlinks go through omb with index 0; all others are appended with
            // AddAndGetIndex.
            if ((hyperlink.Default).Value == BOOL.True)
            {
                info.GetSettings().omb(0, link);
            }
            else
            {
                info.GetSettings().AddAndGetIndex(link);
            }

            linkId += 1;
        }
    }

    private void AddDetails(Shape shape, ItemInfo info)
    {
    }
}
