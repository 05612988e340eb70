/*
 * Produces a fill from image bytes: GetDefaultValue resolves the bytes through the decoder,
 * returns a transparent solid brush when there are none, and otherwise builds an ImageFill2 that
 * the encoder writes, then sizes and optionally rotates it. Sizing loads the dimensions from the
 * bytes, rescales them when flags is nonzero, insets them by the bounds margins and passes them to
 * the renderer. The decoder, bounds, renderer and encoder are created with defaults by their
 * getters on first use, so each can be replaced through its setter beforehand.
 */
using System.Drawing;

internal sealed class ImageRenderer2 : EvaluatorBase
{
    private ContentEntry decoder;
    private ShapeBase renderer;
    private uint flags;
    private bool rotated;
    private IContextVisitor encoder;
    private Margins5 bounds = new Margins5();

    public ImageRenderer2() { }

    public override ScaledSource GetDefaultValue(RenderContext6 aReport)
    {
        byte[] byte_Report = GetDecoder().ResolveBytes(aReport.GetScene());
        if (byte_Report == null)
        {
            // A scene without image bytes yields a transparent brush rather than null.
            return new SolidFillBrush(ColorValue9.Transparent);
        }
        ImageFill2 aBitmap = new ImageFill2(byte_Report);
        GetEncoder().WriteElement(aBitmap, aReport, GetDecoder().GetItems());
        ApplyImageBounds(aBitmap, aReport, byte_Report);
        // Rotation runs last and appends to the fill's existing transform.
        ApplyRotation(aBitmap, aReport);
        return aBitmap;
    }

    public override void Receive(IPathSegments aElement)
    {
    }

    public override EvaluatorBase CreateCopy()
    {
        ImageRenderer2 aObject = new ImageRenderer2();
        // Flags and rotation are copied by value, bounds and decoder are cloned and the renderer
        // goes through CreateCopy; the encoder is not copied, so the copy creates its own
        // ShapeDataWriter on first use.
        aObject.SetFlags(GetFlags());
        aObject.SetRotated(IsRotated());
        if (bounds != null)
        {
            aObject.SetBounds(bounds.Clone());
        }
        if (renderer != null)
        {
            aObject.SetRenderer(renderer.CreateCopy());
        }
        if (decoder != null)
        {
            aObject.SetDecoder(decoder.Clone());
        }
        return aObject;
    }

    public override ColorValue9 __na5eabb8ce8e56960a87aeb7f(RenderContext6 aReport)
    {
        return ColorValue9.Black;
    }

    private void ApplyImageBounds(ImageFill2 aWriter_Ext, RenderContext6 aReport, byte[] array_Report)
    {
        ScaledBounds size = ImageUtilities.LoadImage(array_Report);
        size = ApplyResolution(size);
        aWriter_Ext.SetBounds(GetBounds().InsetRectangle(new RectangleF(0f, 0f, (float)size.GetWidth(), (float)size.GetHeight())));
        GetRenderer().Render(aWriter_Ext, aReport, size);
    }

    private ScaledBounds ApplyResolution(ScaledBounds aSize)
    {
        // Zero leaves the loaded size as it is; any other value is passed as both trailing
        // arguments of FromCorners along with the four edges.
        if (GetFlags() == 0)
        {
            return aSize;
        }
        return ScaledBounds.FromCorners(aSize.GetLeft(), aSize.GetTop(), aSize.GetRight(), aSize.GetBottom(), GetFlags(), GetFlags());
    }

    private void ApplyRotation(ImageFill2 aWriter_Ext, RenderContext6 aReport)
    {
        if (!IsRotated())
        {
            return;
        }
        // This point is reached only when rotated, so the area is the report's bounds moved to the
        // origin and the pivot is its centre, for example 50, 25 for a 100 by 50 area.
        RectangleF imageArea = ((IsRotated() != true) ? aReport.GetBounds() : new RectangleF(0f, 0f, aReport.GetBounds().Width, aReport.GetBounds().Height));
        TransformMatrix4 ab = GeometryFactory2.Create(aReport, new PointF(imageArea.Width / 2f, imageArea.Height / 2f));
        aWriter_Ext.GetTransform().ffsh(ab, System.Drawing.Drawing2D.MatrixOrder.Append);
    }

    public ContentEntry GetDecoder()
    {
        if (decoder == null)
        {
            decoder = new ContentEntry();
        }
        return decoder;
    }

    public void SetDecoder(ContentEntry value)
    {
        decoder = value;
    }

    public uint GetFlags()
    {
        return flags;
    }

    public void SetFlags(uint value)
    {
        flags = value;
    }

    public bool IsRotated()
    {
        return rotated;
    }

    public void SetRotated(bool value)
    {
        rotated = value;
    }

    public Margins5 GetBounds()
    {
        if (bounds == null)
        {
            bounds = new Margins5();
        }
        return bounds;
    }

    public void SetBounds(Margins5 value)
    {
        bounds = value;
    }

    public ShapeBase GetRenderer()
    {
        if (renderer == null)
        {
            renderer = new ClipEffect();
        }
        return renderer;
    }

    public void SetRenderer(ShapeBase value)
    {
        renderer = value;
    }

    internal IContextVisitor GetEncoder()
    {
        if (encoder == null)
        {
            encoder = new ShapeDataWriter();
        }
        return encoder;
    }

    internal void SetEncoder(IContextVisitor value)
    {
        encoder = value;
    }
}
