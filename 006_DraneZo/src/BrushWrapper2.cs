/*
 * Wraps a GDI+ brush built from a typed paint value. A color becomes a SolidBrush whose alpha
 * comes from the opacity, and an image becomes a TextureBrush. The second constructor also accepts
 * a pattern, which produces a texture object through CreateTexture instead of a brush. Any other
 * value kind throws NotImplementedException. Dispose releases the brush and ends the texture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BrushWrapper2 : ISessionHolder, IDisposable, IProducer<Brush>
{
    public BrushWrapper2(ITypedValue p, double opacity)
    {
        this.source = p;
        if (p is ColorValue)
        {
            Color c = (p as ColorValue).Produce();
            // The color's own alpha is replaced by the opacity scaled to 0–255, so opacity 0.5
            // gives (int)127.5 = 127. Color.FromArgb throws ArgumentException for results outside
            // 0–255, so opacity must lie in [0, 1].
            var clr = Color.FromArgb((int)(opacity * 255), (int)c.R, (int)c.G, (int)c.B);
            brush = new SolidBrush(clr);
        }
        else if (p is ImageValue)
        {
            brush = new TextureBrush((p as ImageValue).Produce());
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    public BrushWrapper2(ITypedValue p, double opacity, RenderedPage tilingPattern)
    {
        this.source = p;
        if (p is ColorValue)
        {
            Color c = (p as ColorValue).Produce();
            var clr = Color.FromArgb((int)(opacity * 255), (int)c.R, (int)c.G, (int)c.B);
            brush = new SolidBrush(clr);
        }
        else if (p is ImageValue)
        {
            var image = p as ImageValue;
            var texture = new TextureBrush(image.Produce());
            // The image's transform is multiplied into the texture's transform before any clamping
            // is applied.
            texture.MultiplyTransform((image.GetTransform() as PathProvider).Produce());
            if (image.IsClamped())
            {
                // With Clamp the image is painted once instead of being tiled across the filled
                // area.
                texture.WrapMode = WrapMode.Clamp;
            }
            brush = texture;
        }
        else if (p is PatternValue)
        {
            // In this branch the brush stays null, so Produce returns null and callers must use
            // GetTexture for pattern sources.
            texture = (p as PatternValue).CreateTexture(tilingPattern, opacity, true, default(BoundsOptions?));
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    private ILifecycleHooks texture;

    public ILifecycleHooks GetTexture()
    {
        return texture;
    }

    private Brush brush;

    public Brush Produce()
    {
        return brush;
    }

    /// <summary>
    /// The wrapper owns whatever brush is set here, and Dispose will dispose it. The brush being
    /// replaced is not disposed by this call.
    /// </summary>
    public void SetBrush(Brush value)
    {
        brush = value;
    }

    private ITypedValue source;

    public ITypedValue GetSession()
    {
        return source;
    }

    public void Dispose()
    {
        if (brush != null)
        {
            brush.Dispose();
            // Nulling the field means a second Dispose does not dispose the same brush again.
            brush = null;
        }
        if (texture != null)
        {
            texture.End();
        }
    }
}
