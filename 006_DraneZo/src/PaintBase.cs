/*
 * Base for paints that stores a fill kind fixed at construction and always reports no shader
 * support. It turns itself into a System.Drawing brush through DrawingConverter; Dispose does
 * nothing unless a subclass overrides it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal abstract class PaintBase : IShaderSupport, IPaint, System.IDisposable {
    private readonly FillKind fillKind;

    protected PaintBase(FillKind fillKind) {
        this.fillKind = fillKind;
    }

    public FillKind Type {
        get { return fillKind; }
    }

    public bool SupportsShader {
        get { return false; }
    }

    public object CreateBrush() {
        System.Drawing.Brush brush = DrawingConverter.ToBrush(this);
        return brush;
    }

    public virtual void Dispose() {
    }
}
