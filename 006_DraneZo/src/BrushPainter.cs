/*
 * Paints fills and images. DrawShape sends solid colours to DrawSolidColor; for any other type it
 * resets state, sets a blend mode and emits a paint object from brushes. DrawImage emits a
 * placement matrix and then the encoded image.
 */
using System;
using System.Drawing;

internal sealed class BrushPainter
{
    private readonly DocumentContext5 context;

    private readonly BrushData brushes;
    private readonly FunctionObject output;

    internal BrushPainter(DocumentContext5 a, BrushData b, FunctionObject c)
    {
        context = a;
        brushes = b;
        output = c;
    }

    internal void DrawShape(ITypedObject a, bool b)
    {
        if (a.Type == qye.gdwo)
        {
            DrawSolidColor((IColorSource2)a, b);
            return;
        }
        BrushPaintBase e = brushes.cwql(a);
        context.GetDocumentState().hbml().hble();
        context.GetDocumentState().hbnc(BlendMode.fyal(), b);
        output.gque(StringTable5.Lookup(-845086754), e.gqpp(), b ? StringTable5.Lookup(-845086737) : StringTable5.Lookup(-844661757));
    }

    private void DrawSolidColor(IColorSource2 a, bool b)
    {
        Color c = a.GetColor();
        if (context.IsTrackingEnabled())
        {
            // When tracking is on, a colour with alpha below 255 is blended with opaque white
            // before use, so translucent colours never reach hbmx in that mode.
            if (a.GetColor().A < 255)
            {
                c = ColorBlender2.Blend(c, Color.FromArgb(255, 255, 255, 255));
            }
        }
        context.GetDocumentState().hbmx(c, b);
    }

    internal void DrawImage(byte[] a, RectangleF b, bool c)
    {
        IMatrix d;
        // With c set, the height is negated and the Y offset moves to b.Y + b.Height. For example,
        // b = (10, 20, 100, 50) gives (100, 0, 0, -50, 10, 70) instead of (100, 0, 0, 50, 10, 20).
        if (c)
        {
            d = ((IGraphicsBackend)context.GetStyles()).__nd31ae36acb27250cd87455a7(b.Width, 0f, 0f, -b.Height, b.X, b.Y + b.Height);
        }
        else
        {
            d = ((IGraphicsBackend)context.GetStyles()).__nd31ae36acb27250cd87455a7(b.Width, 0f, 0f, b.Height, b.X, b.Y);
        }
        output.gqui(d, StringTable5.Lookup(-844740031));
        ColorPaletteEncoder encoder = brushes.cwqn(a);
        output.gque(StringTable5.Lookup(-845086731), encoder.gqpp());
    }
}
